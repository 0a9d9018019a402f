/*
 * Switches which full-screen menu canvas is visible in response to button callbacks, starting from
 * the main menu. Each public method plays the "click" sound through the scene's AudioManager and
 * then sets every canvas field active or inactive, so after any call exactly one of the seven
 * managed canvases is shown. The methods share no state beyond these scene references, so they can
 * be called in any order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class canvascontrolscript : MonoBehaviour
{
    public GameObject shopcanvas;
    public GameObject settingcanvas;
    public GameObject mainmenucanvas;
    public GameObject stagecanvas;
    public GameObject privacycanvas;
    public GameObject reloadingcanvas;
    public GameObject canvas;
    public GameObject canvasloading;


    /// <summary>
    /// Only four canvases are set here; privacycanvas, reloadingcanvas and canvas keep whatever
    /// active state they have in the scene until the first button method runs.
    /// </summary>
    private void Start()
    {
        mainmenucanvas.SetActive(true);
        shopcanvas.SetActive(false);
        settingcanvas.SetActive(false);
        stagecanvas.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void playbuttontostages()
    {
        // The AudioManager is searched for on every call; if the scene has none, the call throws
        // here and no canvas changes.
        FindObjectOfType<AudioManager>().Play("click");
        stagecanvas.SetActive(true);
        mainmenucanvas.SetActive(false);
        shopcanvas.SetActive(false);
        settingcanvas.SetActive(false);
        privacycanvas.SetActive(false);
        // Every field is written in each method, not just the two that change, so the result does
        // not depend on which screen was showing before.
        canvas.SetActive(false);
        reloadingcanvas.SetActive(false);
    }

    public void fromStagetoMainmenu()
    {
        FindObjectOfType<AudioManager>().Play("click");
        stagecanvas.SetActive(false);
        mainmenucanvas.SetActive(true);
        shopcanvas.SetActive(false);
        settingcanvas.SetActive(false);
        privacycanvas.SetActive(false);
        canvas.SetActive(false);
        reloadingcanvas.SetActive(false);
    }

    public void fromStagetoreloadingscreen()
    {
        FindObjectOfType<AudioManager>().Play("click");
        stagecanvas.SetActive(false);
        mainmenucanvas.SetActive(false);
        shopcanvas.SetActive(false);
        settingcanvas.SetActive(false);
        privacycanvas.SetActive(false);
        canvas.SetActive(false);
        // Only the reloading canvas stays visible; this method shows that screen and does not load
        // anything itself.
        reloadingcanvas.SetActive(true);
    }

    public void fromMainMenutoShop()
    {
        FindObjectOfType<AudioManager>().Play("click");
        stagecanvas.SetActive(false);
        mainmenucanvas.SetActive(false);
        shopcanvas.SetActive(true);
        settingcanvas.SetActive(false);
        privacycanvas.SetActive(false);
        canvas.SetActive(false);
        reloadingcanvas.SetActive(false);
    }


    public void fromShoptoMainMenu()
    {
        FindObjectOfType<AudioManager>().Play("click");
        stagecanvas.SetActive(false);
        mainmenucanvas.SetActive(true);
        shopcanvas.SetActive(false);
        settingcanvas.SetActive(false);
        privacycanvas.SetActive(false);
        canvas.SetActive(false);
        reloadingcanvas.SetActive(false);
    }

    public void fromManiMenutoSettings()
    {
        FindObjectOfType<AudioManager>().Play("click");
        stagecanvas.SetActive(false);
        mainmenucanvas.SetActive(false);
        shopcanvas.SetActive(false);
        settingcanvas.SetActive(true);
        privacycanvas.SetActive(false);
        canvas.SetActive(false);
        reloadingcanvas.SetActive(false);
    }

    public void fromSettingtoMainMenu()
    {
        FindObjectOfType<AudioManager>().Play("click");
        stagecanvas.SetActive(false);
        mainmenucanvas.SetActive(true);
        shopcanvas.SetActive(false);
        settingcanvas.SetActive(false);
        privacycanvas.SetActive(false);
        canvas.SetActive(false);
        reloadingcanvas.SetActive(false);
    }
}
