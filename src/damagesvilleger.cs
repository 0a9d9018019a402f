/*
 * Each time a villeger-tagged collider enters this trigger, the static healthvilleger.health drops
 * by 11.
 */
using UnityEngine;

public class damagesvilleger : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "villeger")
        {
            healthvilleger.health = healthvilleger.health - 11;
        }
    }
}
