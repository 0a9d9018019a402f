/*
 * Tracks a villager's health, picks one random object from objectPool to show, and runs a one-time
 * death sequence once health reaches zero. health is static, so all instances share one value and
 * each Start resets it to initialHealth.
 */
using UnityEngine;

public class healthvilleger : MonoBehaviour
{
    public float initialHealth = 10;
    public static float health;
    public Animator anim;
    public GameObject lookatobject;
    public GameObject enemychasingvilleger;
    public GameObject floattex;
    public GameObject[] objectPool;   
    int currentIndex;
   

    void Start()
    {
        floattex.SetActive(false);
        health = initialHealth;
        anim.GetComponent<Animator>();

        NewRandomObject();
    }

  
    void Update()
    {
        
       
        if (health <= 0)
        {
            floattex.SetActive(true);
            // floattex is hidden after 1.1 s, before the object itself is destroyed at 2 s.
            Invoke("waits",1.1f);
            Debug.Log("villegerhitsanim");
            anim.SetBool("isDead", true);
            gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            gameObject.GetComponent<NPCsimplePetrolpoints>().enabled = false;
            Destroy(lookatobject, 2);
            Destroy(gameObject,2f);
            Destroy(enemychasingvilleger, 3);
            // Disabling this component stops Update, so the death sequence runs only once.
            enabled = false;
           
        }


    }
    public void waits()
    {
        floattex.SetActive(false);
     }
    public void NewRandomObject()
    {

        // objectPool must have at least one element; Random.Range with ints excludes the maximum,
        // so the index is always valid.
        var randomIndex = Random.Range(0, objectPool.Length);


        // currentIndex starts at 0, so the first call deactivates element 0 before activating the
        // random pick, which may be element 0 again.
        objectPool[currentIndex].SetActive(false);
        currentIndex = randomIndex;
        objectPool[currentIndex].SetActive(true);

    }
   
}
