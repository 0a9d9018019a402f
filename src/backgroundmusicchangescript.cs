/*
 * Swaps the background music when the Player enters this trigger: the old music object is
 * deactivated and the new one activated, and the new one is hidden from Start on.
 */
using UnityEngine;

public class backgroundmusicchangescript : MonoBehaviour
{
    public GameObject backgroundmusic;
    public GameObject newbackgroundmusic;

    void Start()
    {
        newbackgroundmusic.SetActive(false);
    }
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Entering the trigger again just repeats the same swap.
        if (other.gameObject.tag == "Player")
        {
            backgroundmusic.SetActive(false);
            newbackgroundmusic.SetActive(true);
        }
    }
}
