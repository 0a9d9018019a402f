/*
 * Runs the tutorial intro. Start shows only camera1 along with the rocks and sounds, and hides the
 * player and the game canvas. When an object tagged cutsceneplayer enters this trigger, camera2
 * takes over and the Hide coroutine plays a timed sequence that ends by handing control to the
 * player. skipfunction jumps straight to that end state instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class camerachangeforplayerintutorial : MonoBehaviour
{
    public GameObject camera1;
    public GameObject camera2;
    public GameObject camera3;
    public GameObject canvas;
    public GameObject player;
    public GameObject particle1;
    public GameObject particle2;
    public GameObject rocks1;
    public GameObject playercutscene;
    public GameObject sounds;
    public GameObject canvasforskipbutton;
    public GameObject zombies;
    public GameObject cubetrigger;
    void Start()
    {
        camera1.SetActive(true);
        camera2.SetActive(false);
        camera3.SetActive(false);
        canvas.SetActive(false);
        player.SetActive(false);
        particle1.SetActive(false);
        particle2.SetActive(false);
        rocks1.SetActive(true);
        sounds.SetActive(true);
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "cutsceneplayer")

        {
            camera1.SetActive(false);
            camera2.SetActive(true);
            StartCoroutine(Hide());
        }
    }

    IEnumerator Hide()
    {
        // Together with the next wait, this makes camera3 take over 2.3 seconds after the trigger.
        yield return new WaitForSeconds(1.5f);
        yield return new WaitForSeconds(0.8f);
        camera2.SetActive(false);
        camera3.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        // playercutscene's Animator needs a bool parameter named shoot; this step fires at 4.1
        // seconds.
        playercutscene.GetComponent<Animator>().SetBool("shoot", true);
        yield return new WaitForSeconds(1.7f);
        // At 5.8 seconds the rocks disappear, particle2 starts and the sounds object is turned
        // off.
        rocks1.SetActive(false);
        particle2.SetActive(true);
        sounds.SetActive(false);
        yield return new WaitForSeconds(3.7f);
        // At 9.5 seconds the cutscene actor is replaced by the playable player, and the skip
        // button is hidden because nothing is left to skip.
        camera3.SetActive(false);
        playercutscene.SetActive(false);
        player.SetActive(true);
        canvas.SetActive(true);
        canvasforskipbutton.SetActive(false);
    }

    public void skipfunction()
    {
        camera1.SetActive(false);
        camera2.SetActive(false);
        camera3.SetActive(false);
        canvas.SetActive(true);
        player.SetActive(true);
        particle1.SetActive(false);
        particle2.SetActive(false);
        rocks1.SetActive(false);
        playercutscene.SetActive(false);
        sounds.SetActive(false);
        canvasforskipbutton.SetActive(false);
        // Unlike the timed path, skipping also hides the zombies and destroys cubetrigger.
        zombies.SetActive(false);
        Destroy(cubetrigger);

    }
}
