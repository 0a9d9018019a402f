/*
 * Runs a click-to-fire rifle. Update reads mouse and reload input, limits the firing rate and
 * calls shooting, which raycasts from the mouse position and applies effects by the hit collider's
 * tag. currentAmmo is shared by shooting, Reload and checkgunbulletsimages, which redraws the
 * bullet icons every frame. isReloading blocks all firing input while the Reload coroutine runs,
 * and Isfirst keeps the empty-click circle animation from restarting until circlefalsefunction
 * clears it.
 */
using System.Collections; // used for IEnumerable
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class  riflescript: MonoBehaviour
{
   
      public Text scoretext;

    [HeaderAttribute("How much damage to give when clicked")]
    public float amount = 10f;
    [HeaderAttribute("How much force to give")]
    public float forceAmount = 5f;
    private bool isReloading = false;
  
    public int currentAmmo;
   

    public float fireRate = 15f;
   /// <summary>
   /// Holds the earliest Time.time at which the next shot may fire, so no click fires during the
   /// first second.
   /// </summary>
   private float nextTimeToFire = 1f;
    public GameObject reloadingimage;
   
     public GameObject background;

    public int maxAmmo = 10;
    public float reloadTime = 1f;
    public int damagehead = 10;
   
    /// <summary>
    /// When true, an empty click may start the circle animation; it is false while that animation
    /// runs.
    /// </summary>
    bool Isfirst;

  

    public Animator anims;
    



    public GameObject reloadsoundobj;

    public GameObject pickup;
    public GameObject pointimagesplash;

    public ParticleSystem muzzleFlash;

    public GameObject impactEffect;

    public GameObject[] bullets;
    public Animator anim;

   public   Animator circleanim;

    public GameObject lookobject;
    public GameObject keyfoundmenu;
    public GameObject circleimage;

    // Start is called before the first frame update
    void Start()
    {
   
        circleimage.SetActive(false);
        keyfoundmenu.SetActive(false);
        
        Isfirst = true;
       reloadsoundobj.SetActive(false);
        pointimagesplash.gameObject.SetActive(false);
        // Filling the magazine here means shooting works before any reload.
        currentAmmo = maxAmmo;
        reloadingimage.SetActive(false);
        anims.SetBool("isreloadingoff", true);
        
        

    }
    private void OnEnable()
    {
        background.SetActive(true);
        // If the object was deactivated mid-reload, the Reload coroutine stops before it clears
        // isReloading, so without this the rifle would stay locked.
        isReloading = false; //important
        reloadingimage.SetActive(false);
    }

    private void OnDisable()
    {


        background.SetActive(false);
    }

 

     /// <summary>
     /// Ends the circle animation after 0.7 s and allows the next empty click to play it again.
     /// </summary>
     IEnumerator circlefalsefunction()
    {
        yield return new WaitForSeconds(0.7f);
        circleanim.SetBool("on",false);
        Isfirst = true;
    }

    void Anim_fun()
    {
        circleanim.SetBool("on", true);
        circleimage.SetActive(true);
        StartCoroutine( circlefalsefunction()); 
    }


    // Update is called once per frame
   void Update()
    {

     // Refills the magazine on every frame while health is zero or below.
     if(HealthBarScript.health <=0)
         {
             currentAmmo = maxAmmo;
         }
        anim.SetBool("off",true);
          // The icons are redrawn before the reload check, so they stay current during a reload.
          checkgunbulletsimages();

        if (isReloading)
            return;


    
        // The Reload button is only honoured once the magazine is empty.
        if (currentAmmo <= 0 && Input.GetButtonDown("Reload"))
        {
            buttonReload();
            return;
        }

        if (Input.GetMouseButtonDown(0) && Time.time >= nextTimeToFire)
        {  
            // With fireRate 15, the next shot is allowed 1/15 s later, about 0.067 s. The cooldown
            // applies to empty clicks as well.
            nextTimeToFire = Time.time + 1f / fireRate;      
         
            if (currentAmmo <= 0)
            {
                circleimage.SetActive(true);

                reloadsoundobj.SetActive(true);
                FindObjectOfType<AudioManager>().Play("rifleempty");
                // Without this gate, each empty click would restart the circle coroutine.
                if(Isfirst)
                {
                    Anim_fun();
               
                  Isfirst = false;
                }
              
            anims.SetBool("isreloadingoff",false);
                anims.SetBool("isreloadingon",true); 
            }


           // These are separate checks, not an else branch, so one click either plays the empty
           // sound or fires, never both.
           if (currentAmmo > 0)
                        {
                                reloadsoundobj.SetActive(false);
                                    shooting();
                        }
           
        }

    }

    void shooting()
    {
        // Clicks that land on UI do not fire, spend ammo or play sounds.
        if (IsPointerOverUIObject() == false)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            muzzleFlash.Play();

            FindObjectOfType<AudioManager>().Play("riflefire");
            // Ammo is spent before the raycast, so a miss costs a bullet.
            currentAmmo = currentAmmo - 1;


            RaycastHit hit;
            // Only colliders within 100 units are affected.
            if (Physics.Raycast(ray, out hit, 100))
            {

                // The dismember check does not depend on the tag, so a tagged collider that also
                // has this component gets both effects.
                Ungamed.Dismember.GenericDismembering Target = hit.collider.gameObject.GetComponent<Ungamed.Dismember.GenericDismembering>();


                if (Target)
                {

                    pointimagesplash.gameObject.SetActive(true);
                    StartCoroutine(splashimagedisappear());


                    StartCoroutine(lerptext()); //show the hittime text

                    anim.SetBool("on", true);
                    Target.Damage(amount, transform.forward * forceAmount, true);



                }

                // Each tag is tested in its own if, and a collider has one tag, so at most one of
                // these blocks runs per shot.
                if (hit.collider.CompareTag("HEAD"))
                {

                    totalhitsscript.headshots++;
                    Debug.Log("head shot");
                    GameControlScript.moneyAmount += damagehead;


                }


                if (hit.collider.CompareTag("car"))
                {
                    carhealthscript.carhealth -= amount;



                }

                if (hit.collider.CompareTag("gas"))
                {
                    Debug.Log("gassss");

                    hit.collider.GetComponent<MeshRenderer>().enabled = false;

                    hit.collider.gameObject.transform.GetChild(0).gameObject.SetActive(true);

                    Destroy(hit.collider.gameObject, 5f);

                }

                if (hit.collider.CompareTag("Enemy"))
                {
                    hit.collider.GetComponent<zombiehealthwithoutdismembering>().health -= amount;
                    Debug.Log("hitting");
                }


                if (hit.collider.CompareTag("villeger"))
        {Debug.Log("villeger hit");

            GameControlScript.moneyAmount -= 30;
            // Removing the tag stops later shots from charging the penalty again.
            hit.collider.tag = "Untagged";
            healthvilleger.health = 0f;
            FindObjectOfType<AudioManager>().Play("villegerdeath");

            }


                            if (hit.collider.CompareTag("live"))
                {
                    FindObjectOfType<AudioManager>().Play("objectcollected");

                    Debug.Log("live plus");

                    // Lives are capped at 3. The pickup is still destroyed when the cap is
                    // reached.
                    if (damagescript.lives < 3)
                    {
                        damagescript.lives++;
                    }
                    
                                  Destroy(hit.collider.gameObject);
                   
                    
                }

                if (hit.collider.CompareTag("crate"))
                {


                    Destroy(hit.collider.gameObject);
                    GameObject effectClone = Instantiate(pickup, hit.point, Quaternion.LookRotation(hit.normal));
                   Destroy(effectClone, 2f);
                    FindObjectOfType<AudioManager>().Play("crate");
                    

                }

                   if (hit.collider.CompareTag("shield"))
                {
                    FindObjectOfType<AudioManager>().Play("objectcollected");


                    Debug.Log("shield given");
                    shieldbarscript.shield = shieldbarscript.maxShield;
                    Destroy(hit.collider.gameObject);
                   
                    
                    


                }


                if (hit.collider.CompareTag("coins"))
                {
                    FindObjectOfType<AudioManager>().Play("objectcollected");


                    Debug.Log("coins given");
                    GameControlScript.moneyAmount += 50;
                    Destroy(hit.collider.gameObject);
                     GameObject effectClone = Instantiate(pickup, hit.point, Quaternion.LookRotation(hit.normal));
                   Destroy(effectClone, 2f);
                    
                    
                }


             if (hit.collider.CompareTag("key"))
                {
                     FindObjectOfType<AudioManager>().Play("keyfound");
                    keyfoundmenu.SetActive(true);
                    // The look object is removed after 2 s, and the key menu is hidden after 3 s
                    // by disappearkeyfoundmenu.
                    Destroy(lookobject, 2f);
                    Destroy(hit.collider.gameObject);
                    StartCoroutine(disappearkeyfoundmenu());

                    


                }
                if (hit.collider.CompareTag("monster"))
                {
                    hit.collider.gameObject.GetComponent<healthandanimcontroller>().health -= amount;


                }

                if (hit.collider.CompareTag("destroys"))
                {
                    Destroy(hit.collider.gameObject);


                }













                // Every hit leaves an impact effect, whatever was struck, and the effect is
                // destroyed after 2 s.
                GameObject impactGO = Instantiate(impactEffect, hit.point, Quaternion.LookRotation(hit.normal));
                Destroy(impactGO, 2f);
                


            }


        }

    }




    IEnumerator disappearkeyfoundmenu()
    {
        yield return new WaitForSeconds(3f);
        keyfoundmenu.SetActive(false);
    }





    /// <summary>
    /// Returns true when any EventSystem raycaster finds an object under the mouse. It assumes
    /// EventSystem.current exists.
    /// </summary>
    bool IsPointerOverUIObject()
    {
        Debug.Log("UI Clicked");

        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();

        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        return results.Count > 0;
    }


    ///  splashimage
    IEnumerator splashimagedisappear()
    {
        yield return new WaitForSeconds(0.5f);
        pointimagesplash.gameObject.SetActive(false);
        // Clearing the flag here ends the hit animation that shooting turned on.
        anim.SetBool("on", false);
    }

    /// <summary>
    /// Counts the score text up from 0 to amount, one step per yield. WaitForSeconds resumes no
    /// sooner than the next frame, so amount 10 takes eleven steps over at least eleven frames.
    /// </summary>
    IEnumerator lerptext()
    {
        for (int i = 0; i <= amount; i++)
        {
            yield return new WaitForSeconds(9.990111e-24f);
            scoretext.text = i.ToString();
        }



    }

 
     IEnumerator Reload()
    {
         
            anims.SetBool("isreloadingon",false);
                anims.SetBool("isreloadingoff",true);
         // Ammo is refilled at the start of the coroutine, but firing stays blocked until the
         // waits below have finished.
         currentAmmo = maxAmmo;
        		circleimage.SetActive(false);

        isReloading = true;
        Debug.Log("reloading....");
        reloadingimage.SetActive(true);
        // With reloadTime 1, the reloading image shows for 0.5 s and input is blocked for 0.75 s
        // in total.
        yield return new WaitForSeconds(reloadTime - .5f);
         
        reloadingimage.SetActive(false);
         yield return new WaitForSeconds(0.25f);  
        isReloading = false;
    }

    public void buttonReload()
    {
  // A full magazine skips both the sound and the coroutine.
  if(currentAmmo < maxAmmo)

        
        {
            FindObjectOfType<AudioManager>().Play("riflereload");
            StartCoroutine(Reload());
        }

    }











    /// <summary>
    /// Shows the first currentAmmo bullet icons and hides the others. For example, with 4 rounds,
    /// icons 0 to 3 are shown and 4 to 14 are hidden.
    /// </summary>
    void checkgunbulletsimages()
    {
        // Counts outside 0 to 15 leave the icons as they were.
        if (currentAmmo < 0 || currentAmmo > 15)
        {
            return;
        }

        for (int i = 0; i < 15; i++)
        {
            bullets[i].gameObject.SetActive(i < currentAmmo);
        }

    }
}
