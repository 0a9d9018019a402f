/*
 * Reacts to touching a crate-tagged collider by flashing a hurt image, playing the hit sound and
 * taking damage from the shield first, then from health once the shield is used up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class forcratehitdamagescript : MonoBehaviour
{
    [SerializeField]
    private GameObject splashimage;
    
    public float howMuchDamageToGiveToPlayer = 10f;
    public float splashimagedisappeartime = 0.3f;
   
    // Start is called before the first frame update
    void Start()
    {
        




    }
    /// <summary>
    /// Hides the hurt image after splashimagedisappeartime seconds, 0.3 by default.
    /// </summary>
    IEnumerator Hide()
    {
        yield return new WaitForSeconds(splashimagedisappeartime);
        splashimage.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "crate") //when crate collider and player collides splash image and the hurt audio
        {



            splashimage.SetActive(true);
            StartCoroutine(Hide());

            FindObjectOfType<AudioManager>().Play("hit");

            // Both checks run on the same hit, so with damage 10 a shield of 10 drops to 0 and the
            // health values drop at once too.
            if (shieldbarscript.shield >= 1f)
            {
                shieldbarscript.shield -= howMuchDamageToGiveToPlayer;
            }
            if (shieldbarscript.shield <= 0f)
            {
                Debug.Log("health " + HealthBarScript.health);
                damagescript.health -= 1;
                HealthBarScript.health -= howMuchDamageToGiveToPlayer;
            }
        }

        
    
    }
    
}
