/*
 * Each entry of a Player into this trigger plays the objectcollected sound and adds 100 to the
 * static money total.
 */
using UnityEngine;

public class coinstriggerscript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject.FindObjectOfType<AudioManager>().Play("objectcollected");
            GameControlScript.moneyAmount += 100;
        }
    }
}
