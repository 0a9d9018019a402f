/*
 * When a Player-tagged collider enters this trigger, the bool named by animationsss is set true on
 * the assigned animator; nothing here resets it.
 */
using UnityEngine;

public class dooropen : MonoBehaviour
{
    public Animator anim;
    public string animationsss;

    // Start is called before the first frame update
    void Start()
    {
        anim.GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            anim.SetBool(animationsss, true);
            Debug.Log("door anim");
        }
    }
}
