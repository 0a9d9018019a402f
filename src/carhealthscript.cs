/*
 * Once the shared health value reaches zero or below, stops the vehicle's animation, shows an
 * effect, silences its sound and removes the linked collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class carhealthscript : MonoBehaviour
{
    //car Health
    public static float carhealth = 0;
    public float maxhealth = 50;
    public GameObject particle;
    public GameObject lookatcollider;
    public GameObject sound;
    void Start()
    {
        // carhealth is static, so every instance shares it, and each Start resets it to its own
        // maxhealth.
        carhealth = maxhealth;
        particle.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //detection if car health has dropped to zero or below
        if (carhealth <= 0)
        {
            GetComponent<Animator>().enabled = false;
            particle.SetActive(true);
            // This branch repeats every frame while health stays at or below zero, each time
            // scheduling the removal two seconds ahead.
            Destroy(lookatcollider, 2);
            sound.SetActive(false);
        }
    }

    IEnumerator waittodisappear()
    {
        yield return new WaitForSeconds(0.7f);
        Destroy(lookatcollider, 1f);
    }
}
