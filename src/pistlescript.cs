using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Ungamed.Dismember;


public class pistlescript : MonoBehaviour
{


    //public for score text
    public Text scoretext;
    public GameObject reloadsoundobj;

    //triggers the pickup scene
    public GameObject pickup;

    //shooting Effect
    public ParticleSystem muzzleFlash;
    public GameObject impactEffect;

    //reloading
    bool isReloading;
    bool Isfirst;
    public int currentAmmo;
    public GameObject reloadingimage;
    public GameObject background;

    //animations
    public Animator anims;
    public GameObject pointimagesplash;
    public GameObject[] bullets;
    public Animator circleanim;
    public Animator anim;
    public GameObject circleimage;

    //which we destroy after some time
    public GameObject lookobject;
    //when we found a key
    public GameObject keyfoundmenu;
    [Header("How much damage to give when clicked")]
    public float amount = 10f;
    [Header("How much force to give")]
    public float forceAmount = 5f;

    //start value is low. It defines the frequency of shooting
    public float fireRate = 15f;
    float nextTimeToFire = 1f;
    //defining the number of ammos
    public int maxAmmo = 10;
    public float reloadTime = 1f;

    public int damagehead = 10;


    void Start()
    {
        Isfirst = true;
        keyfoundmenu.SetActive(false);
        circleimage.SetActive(false);

        reloadsoundobj.SetActive(false);
        pointimagesplash.gameObject.SetActive(false);

        //ammo limit
        currentAmmo = maxAmmo;
        reloadingimage.SetActive(false);

        //reloading image stops
        anims.SetBool("isreloadingoff", true);
       
    }

    //using isReloading function like default setting always when we again continue playing
    //from the main menu then this function invokes again and makes the animation false

    void OnEnable()
    {
        background.SetActive(true);
        isReloading = false;
        reloadingimage.SetActive(false);
    }

    void OnDisable()
    {
        //if we click on death menu then the background stops
        background.SetActive(false);

    }

    //circles splash reloading function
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

    private void Update()
    {
        //if player dies then the bullets are back in
        if (HealthBarScript.health <= 0)
        {
            currentAmmo = maxAmmo;
        }


        //animator of zombie attack when shoot
        anim.SetBool("off", true);

        //setting the current ammo animations of pistle bullets
        checkgunbulletsimages();


        //if reloading is complete and just wait until the user shoots again then retirn
        if (isReloading)
        {
            return;
        }

        if (currentAmmo <= 0 && Input.GetButtonDown("Reload"))
        {
            buttonReload();
            return;
        }

        //to shoot clicking the mouse left and update shooting after some fire rate
        if (Input.GetMouseButtonDown(0) && Time.time >= nextTimeToFire)
        {
            nextTimeToFire = Time.time + 1f / fireRate;

            //setting up the reloading image to active when our bullets end
            if (currentAmmo <= 0)
            {

                //the circleimage of middle panel activates
                circleimage.SetActive(true);
                reloadsoundobj.SetActive(true);
                FindObjectOfType<AudioManager>().Play("Reloads");
                if (Isfirst)
                {
                    Anim_fun();
                    Isfirst = false;
                }
                //stops reload animation
                anims.SetBool("isreloadingoff", false);

                //starts reload Animation
                anims.SetBool("isreloadingon", true);
            }
            //if ammo is remaining then shoot
            if (currentAmmo > 0)
            {
                reloadsoundobj.SetActive(false);
                shooting();

            }
        }
   

    }

    private bool IsPointerOverUIObject()
    {
        Debug.Log("UI Clicked");
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    void shooting()
    {
        if (!IsPointerOverUIObject())
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            //sound effects of gun shooting

            muzzleFlash.Play();
            FindObjectOfType<AudioManager>().Play("gun");
            currentAmmo--;
            Debug.Log("what?");

            //zombie hitting
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100f))
            {
                GenericDismembering dismember = hit.collider.gameObject.GetComponent<GenericDismembering>();
                if (dismember)
                {
                    pointimagesplash.gameObject.SetActive(true);
                    StartCoroutine(splashimagedisappear());
                    StartCoroutine(lerptext());

                    //for hitting trigger animation
                    anim.SetBool("on", true);
                    dismember.Damage(amount, transform.forward * forceAmount, true);
                }





                //score updates
                if (hit.collider.CompareTag("HEAD"))
                {
                    totalhitsscript.headshots++;
                    Debug.Log("head shot");
                    GameControlScript.moneyAmount += damagehead;
                }
                //Cars health damage
                if (hit.collider.CompareTag("car"))
                {
                    carhealthscript.carhealth -= amount;
                }

                //the gasoline sphere hit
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
                //for villeger
                if (hit.collider.CompareTag("villeger"))
                {
                    Debug.Log("villeger hit");

                    GameControlScript.moneyAmount -= 30;
                    hit.collider.tag = "Untagged";
                    healthvilleger.health = 0;

                    FindObjectOfType<AudioManager>().Play("villegerdeath");


                }
                if (hit.collider.CompareTag("live"))
                {
                    FindObjectOfType<AudioManager>().Play("objectcollected");

                    //only till the 3 live otherwise it goes in negative and comes until to -2
                    Debug.Log("live plus");
                    if (damagescript.lives < 3)
                    {
                        damagescript.lives++;
                    }
                    Destroy(hit.collider.gameObject);
                }



                //looting boxes when shot the crate and give pickup things in the scene
                if (hit.collider.CompareTag("crate"))
                {
                    Destroy(hit.collider.gameObject);
                    GameObject pickupEffect = Instantiate(pickup, hit.point, Quaternion.LookRotation(hit.normal));
                    Destroy(pickupEffect, 2f);
                    FindObjectOfType<AudioManager>().Play("crate");
                }

                //when shooting the shield object it gives full shield back
                if (hit.collider.CompareTag("shield"))
                {
                    FindObjectOfType<AudioManager>().Play("objectcollected");

                    Debug.Log("shield given");
                    shieldbarscript.shield = shieldbarscript.maxShield;
                    Destroy(hit.collider.gameObject);
                }

                //when shooting the coins object it gives money
                if (hit.collider.CompareTag("coins"))
                {
                    FindObjectOfType<AudioManager>().Play("objectcollected");

                    Debug.Log("coins given");
                    GameControlScript.moneyAmount += 50;
                    Destroy(hit.collider.gameObject);
                    GameObject pickupEffect = Instantiate(pickup, hit.point, Quaternion.LookRotation(hit.normal));
                    Destroy(pickupEffect, 2f);
                }

                //when shooting the key object it gives you the key
                if (hit.collider.CompareTag("key"))
                {
                    
                    FindObjectOfType<AudioManager>().Play("keyfound");

                    keyfoundmenu.SetActive(true);

                    //after 2 seconds it will get destroyed
                    Destroy(lookobject, 2f);

                    Destroy(hit.collider.gameObject);
                    StartCoroutine(disappearkeyfoundmenu());
                }


                //monster orrr ogre
                if (hit.collider.CompareTag("monster"))
                {
                    hit.collider.gameObject.GetComponent<healthandanimcontroller>().health -= amount;
                }

                if (hit.collider.CompareTag("destroys"))
                {
                    Destroy(hit.collider.gameObject);
                }


                //whereever we shoot there should be an particle effect impacts
                GameObject impacts = Instantiate(impactEffect, hit.point, Quaternion.LookRotation(hit.normal));

                //when impact happens impacts gets destroyed so it wont rebuild so we destroy it and improves performances
                Destroy(impacts, 2f);
            }

        }


    }

    //delaying the time of keyfoundmenu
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
    //score text update with lerp
    IEnumerator lerptext()
    {
        for (int i = 0; i <= amount; i++)
        {
            yield return new WaitForSeconds(0.000000000000000000000009990111f);
            scoretext.text = i.ToString();
        }
    }


    IEnumerator Reload()
    {
        //reloading image animation stop
        anims.SetBool("isreloadingon", false);
        anims.SetBool("isreloadingoff", true);

        //when we give reloading as shooting meanwhile 
        //the reloading image will come down after sometime when reloaded
        currentAmmo = maxAmmo;

        //circle image goes when we reload after clicking the reload button
        circleimage.SetActive(false);

        //if it is true then shooting stops
        isReloading = true;

        //Important message we can see in our log which reloding we have done
        Debug.Log("reloading....");

        //reloading image triggering
        reloadingimage.SetActive(true);

        yield return new WaitForSeconds(reloadTime - 0.5f);

        //when waiting for some time then reloading image stops
        reloadingimage.SetActive(false);

        //for a seconds waiting and then the reloading image comes down
        //to give wait for some time when player is trying to spray our enemies
        yield return new WaitForSeconds(0.25f);

        //reloading stops
        isReloading = false;

    }
    //when we want to reload explicitly, we can call this function
    public void buttonReload()
    {
        //plays the reloading audio and reloads to max ammo

        if (currentAmmo < maxAmmo)
        {
            
            FindObjectOfType<AudioManager>().Play("shotgunreloading");
            StartCoroutine(Reload());
        }
    }
    void checkgunbulletsimages()
    {
        if (currentAmmo == 12)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(true);
            bullets[6].gameObject.SetActive(true);
            bullets[7].gameObject.SetActive(true);
            bullets[8].gameObject.SetActive(true);
            bullets[9].gameObject.SetActive(true);
            bullets[10].gameObject.SetActive(true);
            bullets[11].gameObject.SetActive(true);
        }
        else if (currentAmmo == 11)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(true);
            bullets[6].gameObject.SetActive(true);
            bullets[7].gameObject.SetActive(true);
            bullets[8].gameObject.SetActive(true);
            bullets[9].gameObject.SetActive(true);
            bullets[10].gameObject.SetActive(true);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 10)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(true);
            bullets[6].gameObject.SetActive(true);
            bullets[7].gameObject.SetActive(true);
            bullets[8].gameObject.SetActive(true);
            bullets[9].gameObject.SetActive(true);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 9)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(true);
            bullets[6].gameObject.SetActive(true);
            bullets[7].gameObject.SetActive(true);
            bullets[8].gameObject.SetActive(true);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 8)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(true);
            bullets[6].gameObject.SetActive(true);
            bullets[7].gameObject.SetActive(true);
            bullets[8].gameObject.SetActive(false);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 7)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(true);
            bullets[6].gameObject.SetActive(true);
            bullets[7].gameObject.SetActive(false);
            bullets[8].gameObject.SetActive(false);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 6)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(true);
            bullets[6].gameObject.SetActive(false);
            bullets[7].gameObject.SetActive(false);
            bullets[8].gameObject.SetActive(false);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 5)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(false);
            bullets[6].gameObject.SetActive(false);
            bullets[7].gameObject.SetActive(false);
            bullets[8].gameObject.SetActive(false);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 4)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
            bullets[6].gameObject.SetActive(false);
            bullets[7].gameObject.SetActive(false);
            bullets[8].gameObject.SetActive(false);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 3)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(false);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
            bullets[6].gameObject.SetActive(false);
            bullets[7].gameObject.SetActive(false);
            bullets[8].gameObject.SetActive(false);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 2)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(false);
            bullets[3].gameObject.SetActive(false);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
            bullets[6].gameObject.SetActive(false);
            bullets[7].gameObject.SetActive(false);
            bullets[8].gameObject.SetActive(false);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 1)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(false);
            bullets[2].gameObject.SetActive(false);
            bullets[3].gameObject.SetActive(false);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
            bullets[6].gameObject.SetActive(false);
            bullets[7].gameObject.SetActive(false);
            bullets[8].gameObject.SetActive(false);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
        else if (currentAmmo == 0)
        {
            bullets[0].gameObject.SetActive(false);
            bullets[1].gameObject.SetActive(false);
            bullets[2].gameObject.SetActive(false);
            bullets[3].gameObject.SetActive(false);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
            bullets[6].gameObject.SetActive(false);
            bullets[7].gameObject.SetActive(false);
            bullets[8].gameObject.SetActive(false);
            bullets[9].gameObject.SetActive(false);
            bullets[10].gameObject.SetActive(false);
            bullets[11].gameObject.SetActive(false);
        }
    }



}
