/*
 * Plays a pickup sound and adds 100 to the shared HealthBarScript.health when the Player enters;
 * no cap is applied here.
 */
using UnityEngine;

public class healthtriggerscript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<AudioManager>().Play("objectcollected");
            HealthBarScript.health += 100;
        }
    }
}
