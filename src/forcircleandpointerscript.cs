/*
 * Shows a circle, a tap pointer and a key panel while the player is inside this trigger, hiding
 * the panel on exit or once the saved keyhit flag is 1.
 */
using UnityEngine;

public class forcircleandpointerscript : MonoBehaviour
{
    public GameObject circle;
    public GameObject tap;
    public GameObject keypanel;

    // Start is called before the first frame update
    void Start()
    {
        circle.SetActive(false);
        tap.SetActive(false);
        keypanel.SetActive(false);


    }

    // Update is called once per frame
    void Update()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the panel is not hidden here until
        // keyhit is saved as 1.
        if(PlayerPrefs.GetInt("keyhit") == 1)
        {
            keypanel.SetActive(false);
           
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player") //when player enters then circle and pointer is set to active
        {
            circle.SetActive(true);
            tap.SetActive(true);
            keypanel.SetActive(true);

        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {

            keypanel.SetActive(false);

        }
    }
}
