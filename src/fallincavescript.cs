/*
 * Runs a one-time fall cutscene: when the player enters this trigger, the solid floor is
 * swapped for a breakable one, the player's Rigidbody is unfrozen so it can fall, and movement and
 * navigation are turned off under a cutscene camera. A coroutine later gives control and the main
 * camera back and freezes the Rigidbody again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fallincavescript : MonoBehaviour
{
    public GameObject player;
    public GameObject cameraa;
    public GameObject cameraon;
    public GameObject plancetodisappera;
    public GameObject breakableplane;
    public GameObject sounds;
    public GameObject scremesound;


    /// <summary>
    /// Seconds waittodisappear waits before handing control back.
    /// </summary>
    public float animationtimeofcutscene = 10f; //for cutscene how long would u want the animation
    // Start is called before the first frame update
    void Start()
    {
        scremesound.SetActive(false);
        sounds.SetActive(false);
        breakableplane.SetActive(false);
        plancetodisappera.SetActive(true);
        cameraon.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {

            cameraon.SetActive(true);
            breakableplane.SetActive(true);
            // Clearing every constraint lets physics pull the player down through the gap left by
            // the hidden floor.
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            plancetodisappera.SetActive(false);
            cameraa.SetActive(false);
            player.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            player.GetComponent<PlayerMovement>().enabled = false;
            scremesound.SetActive(true);


            StartCoroutine(waittodisappear());
            // The trigger removes itself after 120 seconds, well after the default cutscene.
            Destroy(gameObject, 120f);


        }

    }
    IEnumerator waittodisappear()
    {
        yield return new WaitForSeconds(animationtimeofcutscene);
        cameraon.SetActive(false);
        cameraa.SetActive(true);
        player.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        player.GetComponent<PlayerMovement>().enabled = true;
        player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

    }
}
