using UnityEngine;

public class livetriggerscript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<AudioManager>().Play("objectcollected");
            int livePlus = 1;
            if (damagescript.lives < 3)
            {
                damagescript.lives = damagescript.lives + livePlus;
            }
        }
    }
}
