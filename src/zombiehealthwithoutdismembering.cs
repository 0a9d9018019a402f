using UnityEngine;

public class zombiehealthwithoutdismembering : MonoBehaviour
{
    // lowered by the weapons when they hit the Enemy tag.
    public float health = 50f;
    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (health <= 0)
        {
            anim.SetBool("isDead", true);
            Destroy(gameObject, 2f);
        }
    }
}
