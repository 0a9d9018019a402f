/*
 * Plays a timed chain of four explosions when the player enters the trigger, each paired with its
 * own camera view object. One coroutine steps through them: each new view replaces the previous
 * one, the previous blast is switched off, and the new blast starts 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class forblastsindifferentareas : MonoBehaviour
{
    public GameObject look1;
    public GameObject look2;
    public GameObject look3;
    public GameObject look4;

    public GameObject blast1;
    public GameObject blast2;
    public GameObject blast3;
    public GameObject blast4;

    public GameObject playercamreashake;
    public GameObject player;
    public GameObject horrorsound;

    // Start is called before the first frame update
    void Start()
    {
        horrorsound.SetActive(false);
        look1.SetActive(false);
        look2.SetActive(false);
        look3.SetActive(false);
        look4.SetActive(false);
        
        blast1.SetActive(false);
        blast2.SetActive(false);
        blast3.SetActive(false);
        blast4.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag =="Player")
        {
            horrorsound.SetActive(true);
            look1.SetActive(true);
            blast1.SetActive(true);
            StartCoroutine(blasteffect2());
            Destroy(GetComponent<Collider>());

        }
    }
    IEnumerator blasteffect2()
    {
        // Timeline from entry: view 2 at 3s, blast 2 at 4.5s, view 3 at 7.5s, blast 3 at 9s, view
        // 4 at 12s, blast 4 at 13.5s, and everything hidden at 15.5s.
        yield return new WaitForSeconds(3f);
        look2.SetActive(true);
        Destroy(look1);
        blast1.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        blast2.SetActive(true);

        yield return new WaitForSeconds(3f);
        look3.SetActive(true);
        Destroy(look2);
        blast2.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        blast3.SetActive(true);

        yield return new WaitForSeconds(3f);
        look4.SetActive(true);
        Destroy(look3);
        blast3.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        blast4.SetActive(true);

        yield return new WaitForSeconds(2f);
        Destroy(look4);
        blast4.SetActive(false);

        // The horror sound outlives the last blast by five seconds, ending 20.5 seconds after
        // entry.
        Destroy(horrorsound, 5f);
    }
}
