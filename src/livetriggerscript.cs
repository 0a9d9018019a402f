/*
 * Plays a pickup sound and adds one life to damagescript.lives when the Player enters; lives
 * already at 3 stay at 3.
 */
using UnityEngine;

public class livetriggerscript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<AudioManager>().Play("objectcollected");
            if (damagescript.lives < 3)
            {
                damagescript.lives++;
            }
        }
    }
}
