/*
 * Each frame, turns one enemy toward an assigned target tagged "Player" and picks idle, walking or
 * attacking animator flags from its distance, until it stays inside a "stopenemy" trigger. Update
 * and OnTriggerStay share only the chasing flag and the same animator bools.
 */
using UnityEngine;

public class enemyChase : MonoBehaviour
{
    public Transform player;
    private Animator anim;
    public float Maindistance = 9f;
    public float SlerpMovement = 0.1f;
    public float ForWalking = 1.2f;
    public float ForAttacking = 0.3f;
    /// <summary>
    /// Cleared by OnTriggerStay and never set back, so once false Update does nothing for the rest
    /// of this component's life.
    /// </summary>
    bool chasing = true;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    private void Update()
    {
        if(chasing==true)
        {
         if (player.tag == "Player")
      {
          if (Vector3.Distance(player.position, transform.position) < Maindistance)
        {
            Vector3 relativePos = player.position - transform.position;

            // Flattening keeps the enemy upright, and the walk and attack thresholds below then
            // measure ground distance only, while the range check above uses full 3D distance.
            relativePos.y = 0;

            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), SlerpMovement);
            anim.SetBool("isIdle", false);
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
     private void OnTriggerStay(Collider other )
    {
        if(other.tag == "stopenemy")
        {
            // Update no longer reaches its branches, so every flag is set here.
            chasing = false;
             anim.SetBool("isIdle", true);
            anim.SetBool("isWalking", false);
            anim.SetBool("isAttacking", false);
         
            
            Debug.Log("yessssssssssssssssssssssssss");
        }

    }
}
