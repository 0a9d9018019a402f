/*
 * When a Player-tagged collider enters this trigger, the bool named by Animname on the assigned
 * animator is set true; cameraAnimFalse clears it.
 */
using UnityEngine;

public class cameraAnimScript : MonoBehaviour
{
    public Animator anim;
    public string Animname;

    // Start is called before the first frame update
    void Start()
    {
        anim.GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            anim.SetBool(Animname, true);
            Debug.Log("zoomed");
        }
    }
}
