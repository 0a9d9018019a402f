/*
 * Turns off the Animator on cameraanimator while this component is enabled and turns it back on
 * when the component is disabled, and stores camanim as 1 in PlayerPrefs on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class cameraanimatoronoffscript : MonoBehaviour
{
    public GameObject cameraanimator;

    void Start()
    {
    }

    void Update()
    {

    }
    private void OnEnable()
    {
        PlayerPrefs.SetInt("camanim", 1);
        // cameraanimator must have an Animator, or this throws.
        cameraanimator.GetComponent <Animator>().enabled = false;
    }

    private void OnDisable()
    {
        cameraanimator.GetComponent<Animator>().enabled = true;
    }
}
