using UnityEngine;

public class healthandanimcontroller : MonoBehaviour
{
    // lowered by the weapons when they hit the monster tag; monsterhealthbar plays the death.
    public float health = 30f;

    void Update()
    {
        GetComponent<monsterhealthbar>().initialhealth = health;
    }
}
