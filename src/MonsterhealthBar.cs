/*
 * Watches initialhealth, which is lowered from outside this class. Once it reaches zero or below,
 * it sets the animator's isDead flag, turns off its own Update so this happens once, and destroys
 * the object two seconds later; the coroutine keeps running after the component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class monsterhealthbar : MonoBehaviour
{
    public float initialhealth = 30f;
    public Animator anim ;
    void Start()
    {
       anim.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(initialhealth <=0)
        {
            Debug.Log(initialhealth);
            anim.SetBool("isDead",true);
            StartCoroutine(lerptext());
            enabled = false;
        }
    }
    IEnumerator lerptext(){
        yield return new WaitForSeconds(2);
        Destroy(this.gameObject);
    }
}
