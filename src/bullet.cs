/*
 * Adds a forward force of bulletspeedvalue to the bullet's Rigidbody every frame, and schedules
 * its removal 4 seconds after its first frame.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
    public float bulletspeedvalue = 150f;
    void Start()
    {
    }

    void Update()
    {
        gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * bulletspeedvalue);
        Destroy(gameObject, 4f);
    }
}
