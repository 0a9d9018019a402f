/*
 * Runs a touch-driven hitscan shotgun. Update gates each shot on the reload flag, the fire-rate
 * timer and remaining ammo, then raycasts from the touch point and applies effects by the hit
 * collider's tag. Those effects change static state held by other scripts: money, head shots, car
 * health, lives, shield and the villager's health. An empty magazine shows the reload prompt, and
 * buttonReload starts the Reload coroutine, which refills the magazine and blocks firing for a
 * short time. Several short coroutines hide splash images, the circle prompt and the key menu
 * again after fixed delays.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Ungamed.Dismember;
using UnityEngine.EventSystems;
using UnityEngine.UI;



#pragma warning disable 168

public class shotgunscript : MonoBehaviour
{
    /// <summary>
    /// Damage passed to GenericDismembering and subtracted from car, enemy and monster health, and
    /// also the number that lerptext counts up to.
    /// </summary>
    [Header("How much damage to give when clicked")] public float amount = 10f;
    [Header("How much force to give")] public float forceAmount = 5f;
    public float fireRate = 15f;

    /// <summary>
    /// Starting at 1 means no shot can land before Time.time reaches one second.
    /// </summary>
    private float nextTimeToFire = 1f;
    public int maxAmmo = 10;
    public float reloadTime = 1f;
    
    public int damagehead=10;

    public Text scoretext;
    public GameObject reloadsoundobj, pickup;
    public ParticleSystem muzzleFlash;
    public GameObject impactEffect;
    private bool isReloading;
    /// <summary>
    /// Lets the circle animation start only once per empty-gun spell, until circlefalsefunction
    /// sets it back to true after 0.7 seconds.
    /// </summary>
    bool Isfirst;
    public int currentAmmo;
    public GameObject reloadingimage, background;
    
    public Animator anims;
    public GameObject pointimagesplash;

    /// <summary>
    /// checkgunbulletimages reads indices 0 and 1, so this array needs at least two entries.
    /// </summary>
    public GameObject[] bullets;
    public Animator circleanim;
    public Animator anim;
    public GameObject lookobject;

    public GameObject keyfoundmenu,circleimage;
  
    void Start()
    {
        circleimage.SetActive(false);
        keyfoundmenu.SetActive(false);
        Isfirst = true;
        reloadsoundobj.SetActive(false);
        pointimagesplash.gameObject.SetActive(false);
        // Starts with a full magazine, and the reload animator starts in its "off" state.
        currentAmmo = maxAmmo;
        reloadingimage.SetActive(false);
        anims.SetBool("isreloadingoff", true);
     
    
    }

    private void OnEnable()
    {
        background.SetActive(true);
        	// Clearing the flag on enable stops a reload that was cut short by deactivation from
        	// leaving firing blocked for good.
        	isReloading = false;
        reloadingimage.SetActive(false);
   
    }

    private void OnDisable()
    {
        background.SetActive(false);
    }

    /// <summary>
    /// Raycasts every UI element under the given screen position, so any hit means the touch is on
    /// UI and the shot is suppressed.
    /// </summary>
    bool IsPointerOverUIObject(Vector2 position)
    {
        Debug.Log("UI Clicked");
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = position;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }



    /// <summary>
    /// Turns the circle animation off after 0.7 seconds and re-arms Isfirst. circleimage itself
    /// stays active until Reload hides it.
    /// </summary>
    IEnumerator circlefalsefunction()
    {
        yield return new WaitForSeconds(0.7f);
        circleanim.SetBool("on", false);
        Isfirst = true;
        
    }

    void Anim_fun()
    {
        circleanim.SetBool("on", true);
        circleimage.SetActive(true);
        StartCoroutine(circlefalsefunction());
    }

    void Update()
    {
        
        // Forced to true every frame; the animator's "on" flag is what marks a hit.
        anim.SetBool("off", true);
        checkgunbulletimages();
        // Any frame with player health at or below zero refills the magazine.
        if (HealthBarScript.health <= 0)
        {
            currentAmmo = maxAmmo;

        }
        // While Reload is running, every input below is skipped, including reload requests.
        if (isReloading )
            return;
        // The Reload button only works once the magazine is empty; buttonReload also requires it
        // to be below maxAmmo.
        if (currentAmmo <= 0 && Input.GetButtonDown("Reload"))
        {
            buttonReload();
            return;
        }
        // Each touch that began this frame is one fire attempt. With no touches the loop body
        // never runs, so a mouse click alone does nothing.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began || Input.GetMouseButtonDown(0))
            {
                if (Time.time >= nextTimeToFire)
                {
                    // Example: with fireRate 15 the next shot is allowed about 0.067 seconds
                    // later. An empty-gun tap still uses up this window.
                    nextTimeToFire = Time.time + 1f / fireRate;


                    // The two ammo branches are exclusive because currentAmmo is not changed
                    // between them.
                    if (currentAmmo <= 0)
                    {
                        reloadsoundobj.SetActive(true);
                        circleimage.SetActive(true);
                        FindObjectOfType<AudioManager>().Play("Reloads");
                        if (Isfirst)
                        {
                            Anim_fun();
                            Isfirst = false;
                        }
                       

                        anims.SetBool("isreloadingoff", false);
                        anims.SetBool("isreloadingon", true);
                    }

                    if (currentAmmo > 0)
                    {
                        reloadsoundobj.SetActive(false);
                        
                        // The shot is spent only when the touch is not on UI; taps on buttons use
                        // no ammo.
                        if (!IsPointerOverUIObject(Input.GetTouch(i).position))
                        {
                            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                            muzzleFlash.Play();
                            FindObjectOfType<AudioManager>().Play("shotgun");
                            currentAmmo--;

                            RaycastHit hit;

                            // Effects reach only colliders within 100 units. Every tag check below
                            // runs on its own, so a collider gets the effects of each tag it
                            // matches.
                            if (Physics.Raycast(ray, out hit, 100f))
                            {
                                GenericDismembering dismember = hit.collider.gameObject.GetComponent<GenericDismembering>();
                                if (dismember)
                                {




                                    pointimagesplash.gameObject.SetActive(true);
                                    StartCoroutine(splashimagedisappear());
                                    StartCoroutine(lerptext());
                                    anim.SetBool("on", true);
                                    // The force points along this object's forward axis, not along
                                    // the ray.
                                    dismember.Damage(amount, transform.forward * forceAmount);

                                   
                                }

                                if (hit.collider.CompareTag("HEAD"))
                                {
                                    totalhitsscript.headshots += 1;
                                    Debug.Log("head shot");
                                    // A head shot adds damagehead to money on top of any dismember
                                    // damage from the same hit.
                                    GameControlScript.moneyAmount += damagehead;
                                }

                                if(hit.collider.CompareTag("car"))
                                {
                                    // The car hit subtracts the float damage from the static car
                                    // health.
                                    carhealthscript.carhealth -= amount;
                                }

                                if (hit.collider.CompareTag("gas"))
                                {
                                    Debug.Log("gassss");
                                    // The gas object's mesh is hidden at once and its first child
                                    // is activated, with the object destroyed after 5 seconds. The
                                    // child must exist or GetChild throws.
                                    hit.collider.GetComponent<MeshRenderer>().enabled = false;
                                    hit.collider.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                                    Destroy(hit.collider.gameObject, 5f);

                                }

                               
                                
                                if (hit.collider.CompareTag("Enemy"))
                                {
                                    // Assumes every Enemy-tagged collider has this health
                                    // component.
                                    hit.collider.GetComponent<zombiehealthwithoutdismembering>().health -= amount;

                                    Debug.Log("hitting");
                                }

                               


                                if (hit.collider.CompareTag("villeger"))
                                {
                                    Debug.Log("villeger hit");
                                    GameControlScript.moneyAmount -= 30;
                                    // Retagging makes later shots at the same villager skip this
                                    // penalty.
                                    hit.collider.tag = "Untagged";
                                    healthvilleger.health = 0;
                                    
                                    FindObjectOfType<AudioManager>().Play("villegerdeath");
                                }

                                
                                if (hit.collider.CompareTag("live"))
                                {
                                    FindObjectOfType<AudioManager>().Play("objectcollected");
                                    Debug.Log("live plus");
                                    // Lives rise by one but never above 3; the pickup is destroyed
                                    // either way.
                                    if (damagescript.lives < 3)
                                        damagescript.lives++;
                                    Destroy(hit.collider.gameObject);

                                }


                                if (hit.collider.CompareTag("crate"))
                                {
                                    Destroy(hit.collider.gameObject);

                                    // Spawned at the hit point facing along the surface normal,
                                    // then removed after 2 seconds.
                                    GameObject pickupEffect = Instantiate(pickup, hit.point, Quaternion.LookRotation(hit.normal));
                                    Destroy(pickupEffect, 2f);

                                    FindObjectOfType<AudioManager>().Play("crate");
                                }


                                if (hit.collider.CompareTag("shield"))
                                {
                                    Debug.Log("shield given");
                                    // Same full refill as the shield trigger, through the shared
                                    // static value.
                                    shieldbarscript.shield = shieldbarscript.maxShield;
                                    Destroy(hit.collider.gameObject);
                                    FindObjectOfType<AudioManager>().Play("objectcollected");
                                }

                                if (hit.collider.CompareTag("coins"))
                                {
                                    Debug.Log("coins given");
                                    GameControlScript.moneyAmount += 50;
                                    Destroy(hit.collider.gameObject);
                                    GameObject pickupEffect = Instantiate(pickup, hit.point, Quaternion.LookRotation(hit.normal));
                                    Destroy(pickupEffect, 2f);
                                    FindObjectOfType<AudioManager>().Play("objectcollected");

                                }

                                if (hit.collider.CompareTag("key"))
                                {
                                    FindObjectOfType<AudioManager>().Play("keyfound");
                                    keyfoundmenu.SetActive(true);
                                    // Removes the lookobject reference after 2 seconds, while the
                                    // key menu stays visible for 3.
                                    Destroy(lookobject,2f);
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


                                // An impact effect is spawned for every raycast hit, whatever the
                                // tag.
                                GameObject impact = Instantiate(impactEffect, hit.point, Quaternion.LookRotation(hit.normal));
                                Destroy(impact, 2f);

                            }

                      }

                   
               }
               




            }




            }
        }
    }

    IEnumerator disappearkeyfoundmenu()
    {
        yield return new WaitForSeconds(3f);
        keyfoundmenu.SetActive(false);
    }

    IEnumerator splashimagedisappear()
    {
        yield return new WaitForSeconds(0.5f);
        pointimagesplash.gameObject.SetActive(false);
        anim.SetBool("on", false);
    }

    /// <summary>
    /// Counts the score text from 0 up to amount: with amount 10 it shows 0 through 10. The very
    /// small wait resumes the coroutine on a later frame, so the count rises about once per frame.
    /// </summary>
    IEnumerator lerptext()
    {
        
        for (int i = 0; i <= amount; i++)
        {
            yield return new WaitForSeconds(9.990111e-24f);
            scoretext.text = i.ToString();
        }
    }


    /// <summary>
    /// The magazine is refilled at once and firing is blocked for reloadTime minus 0.25 seconds.
    /// With reloadTime 1 the reloading image shows for 0.5 seconds, then there is a further 0.25
    /// seconds.
    /// </summary>
    IEnumerator Reload()
    {
        anims.SetBool("isreloadingon", false);
        anims.SetBool("isreloadingoff", true);

        currentAmmo = maxAmmo;
        circleimage.SetActive(false);

        isReloading = true;
        Debug.Log("reloading....");
        reloadingimage.SetActive(true);
        yield return new WaitForSeconds(reloadTime-0.5f);
        reloadingimage.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        isReloading = false;

    }

    /// <summary>
    /// Does nothing when the magazine is already full; otherwise plays the reload sound and starts
    /// Reload.
    /// </summary>
    public void buttonReload()
    {
        if (currentAmmo < maxAmmo)
        {

            FindObjectOfType<AudioManager>().Play("shotgunreloading");


            StartCoroutine(Reload());

           

        }

        
    }


    /// <summary>
    /// Shows two bullet icons for two or more rounds, one for a single round, and none at zero.
    /// </summary>
    void checkgunbulletimages()
    {

        if (currentAmmo >= 2)
        {

            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
        }

        else if (currentAmmo == 1)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(false);

        }

        else if (currentAmmo == 0)
        {
            bullets[0].gameObject.SetActive(false);
            bullets[1].gameObject.SetActive(false);

        }

    }


}
