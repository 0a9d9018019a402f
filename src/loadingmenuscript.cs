/*
 * Drives a loading screen. On start it hides the load button and, after 2.4 s, shows it and hides
 * the loading bar. Loadlevel waits 1 s, then loads the given scene asynchronously while a slider
 * shows the progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loadingmenuscript : MonoBehaviour
{
    public GameObject loadbtn;
    public GameObject loadingbar;
    public Slider slider;
    public GameObject loadingscreen;
  

    // Start is called before the first frame update
    void Start()
    {
        loadbtn.SetActive(false);
        StartCoroutine(waitforloading());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void Delay()
    {
        
    }
    void OnEnable()
    {
       
    }

    public void Loadlevel(int sceneIndex)
    {
        StartCoroutine(waitforloading(sceneIndex));
    }

    /// <summary>
    /// The parameterless overload is the startup timer; Loadlevel uses the overload that takes an
    /// index.
    /// </summary>
    IEnumerator waitforloading()
    {
        yield return new WaitForSeconds(2.4f);
        loadbtn.SetActive(true);
        loadingbar.SetActive(false);
    }

    IEnumerator waitforloading(int index)
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(LoadAsynchronously(index));
    }
    IEnumerator LoadAsynchronously(int  sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        loadingscreen.SetActive(true);

        while(!operation.isDone)
        {
            // LoadSceneAsync reports progress up to 0.9 until the scene activates, so dividing by
            // 0.9 maps that range onto 0 to 1; for example, 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
             slider.value = progress;
            yield return null;
        }

    }


}
