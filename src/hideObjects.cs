/*
 * Keeps UiObject hidden: deactivates it at start and again whenever the Player enters this
 * trigger.
 */
using UnityEngine;

public class hideObjects : MonoBehaviour
{
    public GameObject UiObject;
    public float values = 1;
    // Start is called before the first frame update
    void Start()
    {
        UiObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider player)
    {
        if (player.gameObject.tag == "Player")
        {
           
            Debug.Log("Wrking");
            UiObject.SetActive(false);
           
        }
    }
}
