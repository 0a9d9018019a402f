/*
 * Turns an enemy toward any assigned target within range, with no tag check, and raises a throw
 * animation flag instead of walking or attacking.
 */
using UnityEngine;

public class EnemyThrow : MonoBehaviour
{
    public Transform player;
    private Animator anim;
    public float Maindistance = 9f;
    public float SlerpMovement = 0.1f;
    public float ForAttacking = 0.3f;
    public GameObject prefab;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (Vector3.Distance(player.position, transform.position) < Maindistance)
        {
            Vector3 relativePos = player.position - transform.position;

            relativePos.y = 0;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), SlerpMovement);
            anim.SetBool("isIdle", false);
            // isThrow is set true only here; when closer than ForAttacking it is left unchanged,
            // and it returns to false only once the target leaves Maindistance.
            if (relativePos.magnitude > ForAttacking)
            {
                //To Attack
                anim.SetBool("isThrow", true);
            }

        }
        else
        {
            //To Idle
            anim.SetBool("isIdle", true);
            anim.SetBool("isThrow", false);

        }
    }
}
