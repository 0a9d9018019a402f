/*
 * Uses the same range, turning and walk/attack switching as the land chaser, but acts only while
 * the assigned target is tagged "villeger", and no zone stops it.
 */
using UnityEngine;

public class enemychasevilleger : MonoBehaviour
{
    public Transform player;
    private Animator anim;
    public float Maindistance = 9f;
    public float SlerpMovement = 0.1f;
    public float ForWalking = 1.2f;
    public float ForAttacking = 0.3f;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    private void Update()
    {
        // With any other tag nothing is touched, not even the idle reset, so the animator keeps
        // its last flags.
        if (player.tag == "villeger")
      {
          if (Vector3.Distance(player.position, transform.position) < Maindistance)
        {
            Vector3 relativePos = player.position - transform.position;

            relativePos.y = 0;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), SlerpMovement);
            anim.SetBool("isIdle", false);
            // Example: 5 units away on the ground walks, 0.8 attacks, and 0.2 matches neither
            // branch, so walking and attacking keep whatever they were.
            if (relativePos.magnitude > ForWalking)
            {
                //To Walk
                anim.SetBool("isWalking", true);
                anim.SetBool("isAttacking", false);
            }
            else if (relativePos.magnitude > ForAttacking)
            {
                //To Attack
                anim.SetBool("isAttacking", true);
                anim.SetBool("isWalking", false);
            }

        }
        else
        {
            //To Idle
            anim.SetBool("isIdle", true);
            anim.SetBool("isWalking", false);
            anim.SetBool("isAttacking", false);

        }
      }
    }
}
