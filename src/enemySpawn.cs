/*
 * When the Player enters this trigger, it spawns a copy of enemy at enemyPos after 0.5 s and then
 * every 5 s. It removes its trigger collider one second later, so later entries start no new
 * repeats.
 */
using UnityEngine;

public class enemySpawn : MonoBehaviour
{
    public GameObject enemy;
    public Transform enemyPos;
    float repeatRate = 5;
    void Start()
    {
       
    }
 
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
         
            InvokeRepeating("EnemySpawner", .5f, repeatRate);
            Destroy(GetComponent<Collider>(),1.0f);
        }
    }
 
    void EnemySpawner()
    {
        
        Instantiate(enemy, enemyPos.position, enemyPos.rotation);
    }
}
