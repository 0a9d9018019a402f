/*
 * Drives an animated enemy that turns toward the player and picks idle, walking or attacking
 * animator flags by distance. The public blast method swaps the bomb sprite for its collider and
 * particle object, and dead removes the enemy; neither is called here.
 */
using UnityEngine;

public class bomblastchaseenemie : MonoBehaviour
{
    public Transform player;
    Animator anim;
    public GameObject colliderandparticlesystem;
    public GameObject spriteimagebomb;

    public float Maindistance = 9;
    public float SlerpMovement = 0.1f;
    public float ForWalking = 1.2f;
    public float ForAttacking = 0.3f;

    void Start()
    {
        anim = GetComponent<Animator>();

        // The collider and particle object stays hidden until blast shows it.
        colliderandparticlesystem.SetActive(false);
    }

    void Update()
    {
        
                if (player.tag == "Player")
        {

            if (Vector3.Distance(player.position, transform.position) < Maindistance)
            {
                Vector3 direction = player.position - transform.position;
                // Flattening y keeps the turn horizontal and makes the walk and attack thresholds
                // measure ground distance, while the chase test above uses full 3D distance.
                direction.y = 0;

                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), SlerpMovement);

                anim.SetBool("isIdle", false);

                // With the defaults, a gap of 5 walks, 1.0 attacks, and 0.2 matches neither
                // branch, so the walk and attack flags keep their last values.
                if (direction.magnitude > ForWalking)
                {
                    anim.SetBool("isWalking", true);
                    anim.SetBool("isAttacking", false);
                }
                else if (direction.magnitude > ForAttacking)
                {
                    anim.SetBool("isAttacking", true);
                    anim.SetBool("isWalking", false);
                }
            }
            else
            {
                anim.SetBool("isIdle", true);
                anim.SetBool("isWalking", false);
                anim.SetBool("isAttacking", false);
            }
        }
    }
    public void blast()
    {
        colliderandparticlesystem.SetActive(true);
        spriteimagebomb.SetActive(false);
    }
    public void dead()
    {
        Destroy(gameObject);
    }
}
