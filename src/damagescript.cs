/*
 * Runs the player's health, lives and death flow each frame from the shared HealthBarScript
 * health: a low-health animation and heartbeat, a lost life with the died menu at zero, and the
 * game-over menu once no lives remain. Integer flags in PlayerPrefs act as signals for delayed
 * camera and image resets and for a restore when the finished flag reads 1. Checkpoint triggers
 * move respawnPoint, which both restore paths use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class damagescript : MonoBehaviour
{
    public Animator anim;

    public GameObject UI;
    public GameObject magzine;
    public GameObject blastimages1;
    public GameObject blastimage2;
    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;
    public GameObject gameOverMenu;
    public GameObject diedmenu;
    public GameObject live1;
    public GameObject live2;
    public GameObject live3;
    public static int health;
    public static int lives;
    public Button watchad;
    public Button restart;

    public GameObject maincameraa;

    public Vector3 respawnPoint;

    public GameObject heartbeat;

    // Start is called before the first frame update
    void Start()
    {
        // Clearing these flags on load lets the game-over flag be raised again and offers the ad
        // revive again in this run.
        PlayerPrefs.SetInt("Onetimegameover", 0);
        anim.GetComponent<Animator>();
        PlayerPrefs.SetInt("OneTime", 0);
        lives = 3;
        health = 3;
        HealthBarScript.health = HealthBarScript.maxHealth;
        anim.SetBool("healthdecreseoff", true);
        live1.gameObject.SetActive(true);
        live2.gameObject.SetActive(true);
        live3.gameObject.SetActive(true);
        gameOverMenu.gameObject.SetActive(false);
        diedmenu.gameObject.SetActive(false);
    }
    void Delay_loading()
    {
        blastimages1.SetActive(false);
        blastimage2.SetActive(false);
        PlayerPrefs.SetInt("image", 0);
    }
    void Delayforcameraanim()
    {
        maincameraa.GetComponent<Animator>().enabled = true;
        PlayerPrefs.SetInt("camanim", 0);
    }
    // Update is called once per frame
    void Update()
    {
        // While a flag stays 1, Invoke is queued again every frame until the delayed method, 0.3
        // seconds later, sets it back to 0.
        if(PlayerPrefs.GetInt("camanim") == 1)
        {
            Invoke("Delayforcameraanim", 0.3f);
        }

        if (PlayerPrefs.GetInt("image") == 1)
        {
            Invoke("Delay_loading", 0.3f);
        }

        // The finished flag restores play at the last checkpoint with one life added, full health
        // and normal time and sound, and sets OneTime to 1 so the ad button below turns red and
        // stops working.
        if(PlayerPrefs.GetInt("finished") == 1)
        {
            PlayerPrefs.SetInt("OneTime", 1);
            transform.position = respawnPoint;
            gameOverMenu.gameObject.SetActive(false);
            maincameraa.gameObject.SetActive(true);
            lives++;
            UI.SetActive(true);
            magzine.SetActive(true);
            GameControlScript.isPaused = false;
            GameControlScript.pause = false;
            HealthBarScript.health = HealthBarScript.maxHealth;
            heartbeat.SetActive(false);
            Time.timeScale = 1;
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("finished", 0);

        }

        // OneTime 0 means the ad revive is still offered; Start sets it to 0 and the finished
        // branch sets it to 1.
        if (PlayerPrefs.GetInt("OneTime") == 0)
        {
            watchad.interactable = true;
            watchad.GetComponent<Image>().color = Color.green;
        }
        if (PlayerPrefs.GetInt("OneTime") == 1)
        {
            restart.GetComponent<Image>().color = Color.green;
            watchad.interactable = false;
            watchad.GetComponent<Image>().color = Color.red;

        }
        healthBarAndLives();

   

    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Checkpoint")
        {
            // Only the position is kept; the latest checkpoint entered wins, and before any
            // checkpoint the value set on the component is used.
            respawnPoint = other.transform.position;
        }
    }
    /// <summary>
    /// Undoes the died-menu state: restores UI, unpauses, moves to respawnPoint, resumes time and
    /// sound, and starts the camera walking animation.
    /// </summary>
    public void respawncharacter()
    {
        
        UI.SetActive(true);
        magzine.SetActive(true);
        GameControlScript.pause = false;
        GameControlScript.isPaused = false;
        transform.position = respawnPoint;
        diedmenu.gameObject.SetActive(false);
        maincameraa.gameObject.SetActive(true);
        Time.timeScale = 1;
        AudioListener.volume = 1;
        maincameraa.GetComponent<Animator>().SetBool("isWalking", true);
        maincameraa.GetComponent<Animator>().SetBool("idle", false);
       
    }
    public void respawncharacterwithwatchadd()
    {
        // Only asks AdsManager to show a rewarded video; nothing in this method revives the
        // player.
        FindObjectOfType<AdsManager>().showRewardedVideo();
    }

    public void delayingameover()
    {
        // Called through Invoke 0.2 seconds after a death, which still elapses because time scale
        // is 1 then; 0 then freezes gameplay behind the died menu.
        Time.timeScale = 0;
    }

    private void healthBarAndLives()
    {
        // Caps health at maxHealth before the threshold checks.
        if (HealthBarScript.health >= HealthBarScript.maxHealth)
        {
            HealthBarScript.health = HealthBarScript.maxHealth;
        }

        // At 50 or below the low-health animation and heartbeat run, above 50 they stop; the two
        // tests are exclusive, so one applies each frame.
        if (HealthBarScript.health <= 50)
        {
            anim.SetBool("healthdecreseoff", false);
            anim.SetBool("healthdecrese", true);
            heartbeat.SetActive(true);

        }
        if(HealthBarScript.health > 50)
        {
            anim.SetBool("healthdecreseoff", true);
            anim.SetBool("healthdecrese", false);
            heartbeat.SetActive(false);
        }

        // Health is reset to maxHealth in this same step, so the branch fires once per death and
        // takes one life; lives 3 becomes 2, showing live1 and live2 only.
        if (HealthBarScript.health <= 0)
        {
            UI.SetActive(false);
            magzine.SetActive(false);

            diedmenu.SetActive(true);
            GameControlScript.pause = true;
            GameControlScript.isPaused = true;
            Invoke("delayingameover", 0.2f);
            HealthBarScript.health = HealthBarScript.maxHealth;
            lives--;
            heartbeat.SetActive(false);
            Debug.Log(lives);

            GameObject.FindObjectOfType<AudioManager>().Play("playerDeath");
            AudioListener.volume = 0;
        }


        if (lives == 3)
        {
            live1.gameObject.SetActive(true);
            live2.gameObject.SetActive(true);
            live3.gameObject.SetActive(true);
        }
        else if (lives == 2)
        {
            live1.gameObject.SetActive(true);
            live2.gameObject.SetActive(true);
            live3.gameObject.SetActive(false);
        }
        else if (lives == 1)
        {
            live1.gameObject.SetActive(true);
            live2.gameObject.SetActive(false);
            live3.gameObject.SetActive(false);
        }
        else
        {
            // With no lives left every marker is hidden and the game-over menu replaces the died
            // menu in the same frame.
            live1.gameObject.SetActive(false);
            live2.gameObject.SetActive(false);
            live3.gameObject.SetActive(false);
            GameControlScript.isPaused = true;
            GameControlScript.pause = true;
            gameOverMenu.gameObject.SetActive(true);
            UI.SetActive(false);
            magzine.SetActive(false);

            GameControlScript.isPaused = true;
            diedmenu.SetActive(false);
            
            // This branch repeats every frame once lives run out; Onetimegameover lets GameIsOver
            // be raised only once per scene load.
            if(PlayerPrefs.GetInt("Onetimegameover") == 0)
            {
                PlayerPrefs.SetInt("GameIsOver", 1);
                PlayerPrefs.SetInt("Onetimegameover", 1);
            }
            AudioListener.volume = 0;
        }
    }
}
