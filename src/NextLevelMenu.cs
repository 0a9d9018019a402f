/*
 * Works as a level-exit trigger. Start sets both animators to their off state and hides the
 * next-stage menu. When a collider tagged Player enters, it reports the win to
 * GameControlScript.instance, shows the menu and switches both animators on. After 0.8 s of scaled
 * time, the wait coroutine mutes all audio and sets timeScale to 0, freezing the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevelMenu : MonoBehaviour
{
    public GameObject NextStageMenu;
    public Animator anims ;
     public Animator magzineanimator;



    // Start is called before the first frame update
    void Start()
    {
        anims.GetComponent<Animator>();
        magzineanimator.GetComponent<Animator>();
        anims.SetBool("animoff",true);
        anims.SetBool("animon",false);
            magzineanimator.SetBool("animoff",true);
        magzineanimator.SetBool("animon",false);
        NextStageMenu.gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
             GameControlScript.instance.youWin();
            NextStageMenu.gameObject.SetActive(true);
           StartCoroutine(wait());
            
          
            anims.SetBool("animoff",false);
            anims.SetBool("animon",true);
             magzineanimator.SetBool("animoff",false);
            magzineanimator.SetBool("animon",true);

            
             
        }
    }
    IEnumerator wait()
    {
        // The delay runs on scaled time, still 1 at this point, so the menu animations play before
        // the freeze; this class never restores the volume or the time scale.
        yield return new WaitForSeconds(0.8f);
        AudioListener.volume = 0;
        Time.timeScale = 0;
    }
}
