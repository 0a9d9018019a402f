/*
 * Runs one gameplay level. On start it hides the loading overlay, resets time scale and audio from
 * PlayerPrefs, loads the saved money and enables only the gun stored under CurrentGunSold. The
 * static pause and isPaused flags, the pause methods and the coroutines share time scale and audio
 * state. Pausing shows a panel for 0.8 s before freezing time, and resuming cancels that pending
 * freeze. Update keeps the money label and audio preferences current while unpaused. youWin
 * records progress; the other public methods load a scene or quit, and two of them save money
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControlScript : MonoBehaviour
{
    public AdsManager adcaller;
    public GameObject loading_panel;
    public GameObject reloadingpanelafterrestarting;
    /// <summary>
    /// Set by the first Start to run; any later instance destroys its own GameObject.
    /// </summary>
    public static GameControlScript instance;
    /// <summary>
    /// Static, so it keeps its value across scene loads; while it is false, Update reapplies the
    /// audio preferences every frame.
    /// </summary>
    public static bool pause = false; 
    int sceneIndex;
    int levelpassed;
    /// <summary>
    /// True once the pause menu or win state is up; while true, OnApplicationPause does not open
    /// the background pause menu.
    /// </summary>
    public static bool isPaused;
    public Text moneyAmountText;
    /// <summary>
    /// Static and shared with scripts that add coins; in this class it is written to PlayerPrefs
    /// only by mainMenuAfterStageCompletion and nextlevel, and Start reloads it from PlayerPrefs.
    /// </summary>
    public static int moneyAmount;
    public GameObject pausemenu;
    public string nextstagename;

    public AudioSource foot;
    public AudioSource breath;
    public GameObject idleBreath;

    string currentGunSold;
    public Animator anims;
    public Animator magzineanimator;
    public GameObject magnum;
    public GameObject desertEagle;
    public GameObject oldshotgun;
    public GameObject newshotgun;
    public GameObject oldrifle;
    public GameObject newrifle;
    public GameObject defaultgun;
    public GameObject backgroundsound;
    public GameObject panel_for_pausemenu;

    // Start is called before the first frame update
    void Start()
    {
        
        // Invoke runs on scaled time; timeScale is set to 1 just below, so this 0.4 s delay still
        // elapses after a frozen previous scene.
        Invoke("Delay_loading",0.4f);
 
        isPaused = false;
        panel_for_pausemenu.SetActive(false);
        reloadingpanelafterrestarting.SetActive(false);
       
        // Time.timeScale is global and carries across scene loads, so this undoes a 0 left behind
        // by the pause coroutines.
        Time.timeScale  = 1f;
        // Audio preferences are applied 0.1 s in; until then the volume is forced to 1 a few lines
        // below.
        Invoke("Sound_delay", .1f);
 
        // Clears any game over flag left in PlayerPrefs, so Update does not react to a stale
        // value.
        PlayerPrefs.SetInt("GameIsOver", 0);
        AudioListener.volume = 1;

        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Destroy is deferred to the end of the frame, so the rest of Start still runs on the
            // duplicate.
            Destroy(gameObject);
        }

        sceneIndex = SceneManager.GetActiveScene().buildIndex;
        // Read once here; youWin compares against this value.
        levelpassed = PlayerPrefs.GetInt("LevelPassed");
        // animoff and animon are always set as an opposite pair; this pair is the unpaused state,
        // which pauseMenuoff also sets.
        anims.SetBool("animoff", true);
        anims.SetBool("animon", false);

        magzineanimator.SetBool("animoff", true);
        magzineanimator.SetBool("animon", false);
        moneyAmount = PlayerPrefs.GetInt("MoneyAmount");
        currentGunSold = PlayerPrefs.GetString("CurrentGunSold");
        pausemenu.SetActive(false);

        // Each gun check runs in turn. A match turns that gun on and the default and other guns
        // off; a miss turns off only its own gun, so later checks never undo an earlier match. For
        // "Oldrifle", the else branches turn off magnum, desertEagle and both shotguns, the rifle
        // branch turns oldrifle on and defaultgun off, and newrifle goes off. A value matching
        // none turns all six off and leaves defaultgun as the scene set it.
        if(PlayerPrefs.GetString("CurrentGunSold") == "Magnum")
        {
            magnum.SetActive(true);
            defaultgun.SetActive(false);
            newrifle.SetActive(false);
            oldrifle.SetActive(false);
            desertEagle.SetActive(false);
            oldshotgun.SetActive(false);
            newshotgun.SetActive(false);
        }
        else
        {
            magnum.SetActive(false);
        }
        if(PlayerPrefs.GetString("CurrentGunSold") == "Desarteagle")
        {
            desertEagle.SetActive(true);
            magnum.SetActive(false);
            defaultgun.SetActive(false);
            oldrifle.SetActive(false);
            newrifle.SetActive(false);
            newshotgun.SetActive(false);
            oldshotgun.SetActive(false);
        }
        else
        {
            desertEagle.SetActive(false);
        }

        ////////////////shotgun working

        if (currentGunSold == "Oldshotgun")
        {
            oldshotgun.SetActive(true);
            newshotgun.SetActive(false);
            defaultgun.SetActive(false);
            desertEagle.SetActive(false);
            magnum.SetActive(false);
            newrifle.SetActive(false);
            oldrifle.SetActive(false);
        }

        else
        {
            oldshotgun.SetActive(false);
        }

        if (currentGunSold == "Newshotgun")
        {
            newshotgun.SetActive(true);
            oldshotgun.SetActive(false);
            defaultgun.SetActive(false);
            desertEagle.SetActive(false);
            magnum.SetActive(false);
            newrifle.SetActive(false);
            oldrifle.SetActive(false);
            
        }
        else
        {
            newshotgun.SetActive(false);
        }
        ////////////////////gun working

        if(currentGunSold == "Oldrifle")
        {
            oldrifle.SetActive(true);
            newrifle.SetActive(false);
            defaultgun.SetActive(false);
            magnum.SetActive(false);
            desertEagle.SetActive(false);
            oldshotgun.SetActive(false);
            newshotgun.SetActive(false);
        }
        
        else
        {
            oldrifle.SetActive(false);
        }

        if(currentGunSold == "Newrifle")
        {
            newrifle.SetActive(true);
            oldrifle.SetActive(false);
            defaultgun.SetActive(false);
            magnum.SetActive(false);
            desertEagle.SetActive(false);
            oldshotgun.SetActive(false);
            newshotgun.SetActive(false);
         
        }
        else
        {
            newrifle.SetActive(false);
        }

    }




    void Delay_loading()
    {
        loading_panel.SetActive(false);
    }
    void GameOver()
    {
  
    }

    void Sound_delay()
    {
        // A missing key reads as 0, so sound is on by default; values other than 0 and 1 leave the
        // current volume. For backgroundsound, 1 hides the background sound object.
        if (PlayerPrefs.GetInt("mute")  == 1)
        {
            AudioListener.volume = 0;
            print("Mute");
        }
        else if (PlayerPrefs.GetInt("mute") == 0)
        {
            AudioListener.volume = 1;
            print("Un mute");
        }
        if (PlayerPrefs.GetInt("backgroundsound") == 1)
        {
            backgroundsound.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("backgroundsound") == 0)
        {
            backgroundsound.SetActive(true);
        }
    }

    /// <summary>
    /// Unity calls this with true when the app is paused. It opens the background pause menu only
    /// if the player has not already paused, and that path requests no ad.
    /// </summary>
    private void OnApplicationPause(bool value)
    {
        if (!isPaused)
        {
            if (value == true)
            {
                pause = true;
                
                pauseMenuforBG();
   
            }
        }
    }
    void Update()
    { 
        // Skipped while paused, so the muting done by the pause methods is not undone each frame.
        if (pause == false)
        {
            if (PlayerPrefs.GetInt("mute") == 1)
            {
                AudioListener.volume = 0;
                print("Mute");
            }
            else if (PlayerPrefs.GetInt("mute") == 0)
            {
                AudioListener.volume = 1;
                print("Un mute");
            }
            if (PlayerPrefs.GetInt("backgroundsound") == 1)
            {
                backgroundsound.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("backgroundsound") == 0)
            {
                backgroundsound.SetActive(true);
            }
        }
            // Consumes the flag: GameOver runs once, and resetting the flag to 0 stops it firing
            // every frame.
            if (PlayerPrefs.GetInt("GameIsOver") == 1)
        {
            GameOver();
            PlayerPrefs.SetInt("GameIsOver", 0);
        }
        

        // Refreshed every frame, so coins added by other scripts show at once.
        moneyAmountText.text = moneyAmount.ToString();
        
    }

    public void youWin()
    {
        pause = true;
        isPaused = true;
        panel_for_pausemenu.SetActive(false);
        Time.timeScale = 1;
        int deviceRam = SystemInfo.systemMemorySize;
        // systemMemorySize is in megabytes, so the level-clear ad is requested only on devices
        // with more than 1500 MB.
        if (deviceRam > 1500)
        {
            adcaller.callLevelClearAd();
        }
       // Build index 10 is treated as the final stage and records nothing.
       if(sceneIndex == 10)
        {
            Debug.Log("you win all stages");
        }
       else
        {

       // Progress only moves forward: with 3 stored, winning scene 5 stores 5, but winning scene 2
       // later leaves 5.
       if(levelpassed < sceneIndex)
        {
            PlayerPrefs.SetInt("LevelPassed", (sceneIndex));
        }

        Debug.Log("stage player pref set");
        }
    }

    public void mainmenu()
    {
        FindObjectOfType<AudioManager>().Play("click");
        loading_panel.SetActive(true);
        Invoke("Delay_loading",0.4f);
        
        // Time is unfrozen before loading because timeScale carries into the next scene.
        Time.timeScale = 1;
        loading_panel.SetActive(true);
        loading_panel.GetComponent<Image>().enabled = true;
        // Unlike mainMenuAfterStageCompletion, this does not write moneyAmount to PlayerPrefs.
        SceneManager.LoadScene("MainMenu");
      
    }
    public void mainMenuAfterStageCompletion()
    {
        loading_panel.SetActive(true);
        Invoke("Delay_loading", 0.4f);
        FindObjectOfType<AudioManager>().Play("click");
        loading_panel.SetActive(true);
        loading_panel.GetComponent<Image>().enabled = true;
        Time.timeScale = 1;
        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);
        SceneManager.LoadScene("MainMenu");
    }



    public void pauseMenuOn()
    {


        pause = true;
        AudioListener.volume = 0;
        isPaused = true;
        int deviceRam = SystemInfo.systemMemorySize;
        // Same 1500 MB threshold as youWin, here for the pause ad.
        if(deviceRam > 1500)
        {
            adcaller.callPauseAd();
        }
        panel_for_pausemenu.SetActive(true);
        FindObjectOfType<AudioManager>().Play("click");
        anims.SetBool("animoff", false);
        anims.SetBool("animon", true);
        AudioListener.volume = 0;
        magzineanimator.SetBool("animoff", false);
        magzineanimator.SetBool("animon", true);
        foot.Stop();
        breath.Stop();
        idleBreath.SetActive(false);
        pausemenu.SetActive(true);
        backgroundsound.SetActive(false);
        // waitss keeps the panel up for 0.7 s, hides it, and sets timeScale to 0 another 0.1 s
        // later; these waits run on scaled time, which is still 1.
        StartCoroutine(waitss());

    }
    void pauseMenuforBG()
    {
        // Time is kept at 1 so the scaled waits in waitssss can elapse before it freezes time.
        // Unlike pauseMenuOn, this does not set isPaused.
        Time.timeScale = 1;
        pause = true;

        panel_for_pausemenu.SetActive(true);
        FindObjectOfType<AudioManager>().Play("click");
        anims.SetBool("animoff", false);
        anims.SetBool("animon", true);
        AudioListener.volume = 0;
        magzineanimator.SetBool("animoff", false);
        magzineanimator.SetBool("animon", true);
        foot.Stop();
        breath.Stop();
        idleBreath.SetActive(false);
        pausemenu.SetActive(true);
        backgroundsound.SetActive(false);
        StartCoroutine(waitssss());

    }


    public void pauseMenuoff()
    {
        // Cancels a pending waitss or waitssss, so it cannot set timeScale to 0 after the game
        // resumes.
        StopAllCoroutines();
        panel_for_pausemenu.SetActive(false);
        Time.timeScale = 1;
        isPaused = false; 
        anims.SetBool("animoff", true);
        anims.SetBool("animon", false);
        magzineanimator.SetBool("animoff", true);
        magzineanimator.SetBool("animon", false);
        FindObjectOfType<AudioManager>().Play("click");
        foot.Play();
        breath.Play();
        pausemenu.SetActive(false);
        // Sets timeScale to 1 again after 0.8 s, the same span as the pause coroutines' two waits.
        StartCoroutine(wait());

        // Restores audio from PlayerPrefs because the pause methods forced the volume to 0 and hid
        // the background sound.
        if (PlayerPrefs.GetInt("mute") == 1)
        {
            AudioListener.volume = 0;
            print("Mute");
        }
        else if (PlayerPrefs.GetInt("mute") == 0)
        {
            AudioListener.volume = 1;
            print("Un mute");
        }
        if (PlayerPrefs.GetInt("backgroundsound") == 1)
        {
            backgroundsound.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("backgroundsound") == 0)
        {
            backgroundsound.SetActive(true);
        }

    }

    public void Quit()
    {
        FindObjectOfType<AudioManager>().Play("click");
        Application.Quit();
    }
    /// <summary>
    /// The parameter hides the sceneIndex field; this loads the given build index after saving
    /// moneyAmount.
    /// </summary>
    public void nextlevel(int sceneIndex)
    {
        reloadingpanelafterrestarting.SetActive(true);
        FindObjectOfType<AudioManager>().Play("click");
        Time.timeScale = 1;
      
        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);


        SceneManager.LoadScene(sceneIndex);
    }

    public void restartlevel()
    {
        FindObjectOfType<AudioManager>().Play("click");
        reloadingpanelafterrestarting.SetActive(true);
        Time.timeScale = 1;
        // Reloads the currently loaded scene asynchronously without saving moneyAmount.
        Application.LoadLevelAsync(Application.loadedLevel);
     }


    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.8f);
        Time.timeScale = 1;
    }
    IEnumerator waitss()
    {
        yield return new WaitForSeconds(0.7f);
        panel_for_pausemenu.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0;
    }
    IEnumerator waitssss()
    {
        yield return new WaitForSeconds(0.7f);
        panel_for_pausemenu.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0;
    }


    void delays()
    {
        Time.timeScale = 0;
    }
    void loading_delay()
    {
        // Uses the build index stored in Start, so this reloads the current scene.
        SceneManager.LoadScene(sceneIndex);
    }

}
