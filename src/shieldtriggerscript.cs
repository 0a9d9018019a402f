/*
 * When a collider tagged Player enters this trigger, plays a pickup sound and refills the static
 * shield to its maximum.
 */
using UnityEngine;

public class shieldtriggerscript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="Player")
        {
            FindObjectOfType<AudioManager>().Play("objectcollected");
            shieldbarscript.shield = shieldbarscript.maxShield;
            Debug.Log("shiel value" + shieldbarscript.shield);

        }
    }
}
