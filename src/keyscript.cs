/*
 * On each left click, it casts a ray up to 100 units from the main camera through the mouse
 * position and collects whatever tagged pickup it hits. A key shows the key-found menu for 3 s and
 * removes lookobject; a shield refills the shield; coins add 50 money; a live adds one life up to
 * 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class keyscript : MonoBehaviour
{
    public GameObject keyfoundmenu;
    public GameObject lookobject;
    void Start()
    {
       
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // A collider has one tag, so at most one branch below applies.
            if (Physics.Raycast(ray, out hit, 100))
            {

                if (hit.collider.CompareTag("key"))
                {
                    FindObjectOfType<AudioManager>().Play("keyfound");
                    keyfoundmenu.SetActive(true);
                    Destroy(lookobject,2);
                    // Destroy is deferred to the end of the frame, so the later CompareTag calls
                    // on this collider still work.
                    Destroy(hit.collider.gameObject);
                    
                  
                   
                    StartCoroutine(disappearkeyfoundmenu());
                }
                if (hit.collider.CompareTag("shield"))
                {
                    Debug.Log("shield given");
                    // Sets the static shield to its maximum rather than adding to it.
                    shieldbarscript.shield = shieldbarscript.maxShield;
                    Destroy(hit.collider.gameObject);
                }
                if (hit.collider.CompareTag("coins"))
                {
                    Debug.Log("coins given");
                    // This only changes the shared static; it reaches PlayerPrefs only when
                    // GameControlScript saves it.
                    GameControlScript.moneyAmount = GameControlScript.moneyAmount + 50;
                    Destroy(hit.collider.gameObject);
                }
                if (hit.collider.CompareTag("live"))
                {
                    Debug.Log("live plus");
                    // Lives are capped at 3: 2 becomes 3, while 3 stays 3.
                    if(damagescript.lives < 3)
                    {
                        damagescript.lives++;
                    }
                    Destroy(hit.collider.gameObject);
                }


            }


        }


    }

   


    IEnumerator disappearkeyfoundmenu()
    {
           
            yield return new WaitForSeconds(3f);
            keyfoundmenu.SetActive(false);



    }
}
