/*
 * Hides the first element of look at start and shows it when the Player enters this trigger; other
 * elements are untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameObjectONOFF : MonoBehaviour
{
    public GameObject[] look;
   void Start()
    {
        look[0].gameObject.SetActive(false);
    }

  

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            look[0].gameObject.SetActive(true);
        }
    }
   
}
