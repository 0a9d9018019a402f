/*
 * Drives a mouse-fired hitscan weapon. Each frame, Update refreshes the weapon-swap check and the
 * ammo icon, then either starts a reload or fires a ray from the camera through the cursor.
 * shooting spends one round and applies effects by component and tag to whatever the ray hits,
 * changing shared static values such as money, lives and shield. Reload is a coroutine guarded by
 * isReloading, which Update checks before reading any input. When ammo reaches zero, gunchanging
 * activates the one replacement object whose name matches the saved CurrentGunSold string and
 * disables this object, and OnDisable then hides the background.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ungamed.Dismember;



public class rocketlauncherscript : MonoBehaviour {

    public GameObject pickup;
	public ParticleSystem muzzleFlash;
    public GameObject impactEffect;

	/// <summary>
	/// True while the Reload coroutine runs, so Update returns early and starts no shot and no
	/// second reload. OnEnable clears it because Unity stops coroutines when their object is
	/// deactivated, and a cut-short reload would otherwise leave it stuck at true.
	/// </summary>
	private bool isReloading ;

    public int currentAmmo ;
    public GameObject reloadingimage;
    public GameObject default1;
    public GameObject default2;
    public GameObject default3;
    public GameObject default4;
    public GameObject default5;
    public GameObject default6;


	private int isNewRifleSold;
	private int isOldRifleSold;

	private int isGunSold;
	private int isGunSold1;
	private int isNewShotGunSold;
	private int isOldShotGunSold;
    /// <summary>
    /// Read once in Start; gunchanging compares it against six fixed names to choose the fallback
    /// weapon.
    /// </summary>
    private string currentGunSold;

    public GameObject pointimagesplash;

    public GameObject[] BulletHolder;

    public GameObject background;

    [Header("How much damage to give when clicked")]
    public float amount = 10f;
    [Header("How much force to give")]
    public float forceAmount = 5f;

    /// <summary>
    /// Shots per second; Update spaces attempts 1/fireRate seconds apart, so 15 gives a gap of
    /// about 0.067 s.
    /// </summary>
    public float fireRate = 15f;
    /// <summary>
    /// Earliest Time.time at which the next shot may fire; starting at 1 blocks shots during the
    /// first second of play.
    /// </summary>
    private float nextTimeToFire = 1f;
    public int maxAmmo = 10;
    public float reloadTime = 1f;

    public Animator anim;

    /// <summary>
    /// Money added for each shot whose collider is tagged HEAD.
    /// </summary>
    public int damagehead = 15;
    // Use this for initialization
    void Start () {

        pointimagesplash.gameObject.SetActive(false);


        isGunSold = PlayerPrefs.GetInt("IsGunSold");
        isGunSold1 = PlayerPrefs.GetInt("IsGunSold1");
		isNewRifleSold = PlayerPrefs.GetInt ("IsNewRifleSold");
		isOldRifleSold = PlayerPrefs.GetInt ("IsOldRifleSold");
		isNewShotGunSold = PlayerPrefs.GetInt ("IsNewShotGunSold");
		isOldShotGunSold = PlayerPrefs.GetInt ("IsOldShotGunSold");
        BulletHolder[0].SetActive(false);

        background.SetActive(false);
        currentAmmo = maxAmmo;
        reloadingimage.SetActive(false);

        currentGunSold = PlayerPrefs.GetString ("CurrentGunSold");
    }
    /// <summary>
    /// Runs on every enable, not only the first, so the reload state and its indicator are reset
    /// each time the weapon becomes active.
    /// </summary>
    void OnEnable(){
        background.SetActive(true);
        isReloading = false;
        reloadingimage.SetActive(false);
    }
    void OnDisable(){
        background.SetActive(false);
    }


    // Update is called once per frame
    void Update () {
		
		// Set every frame; the separate on flag is toggled by shooting and splashimagedisappear.
		anim.SetBool ("off", true);
		// Runs before the isReloading check, so with zero ammo and a matching CurrentGunSold name
		// this object is disabled even while a reload is pending.
		gunchanging();
        checkgunbulletimages ();

        if (isReloading){
            return;
        }
        // The Reload key only acts on an empty magazine, while buttonReload itself makes no such
        // check.
        if(currentAmmo <=0 && Input.GetButtonDown("Reload")){
            buttonReload();
            return;
        }

        if(Input.GetMouseButtonDown(0)  && Time.time >= nextTimeToFire)
        {
            // The cooldown is set for empty clicks too, so a click on an empty weapon also makes
            // the next attempt wait 1/fireRate.
            nextTimeToFire = Time.time + 1f/fireRate;
            
            if(currentAmmo <=0){
                 FindObjectOfType<AudioManager>().Play("rifleempty");
            }
            if(currentAmmo > 0){
            	shooting();
			}
        }

    }
    /// <summary>
    /// The ray runs from the main camera through the cursor for up to 100 units. Ammo is spent and
    /// the flash and sound play before the raycast, so a miss still costs a round. Every tag check
    /// below is an independent if, so one collider can trigger several effects.
    /// </summary>
    void shooting(){
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition) ;
		
		muzzleFlash.Play();

        FindObjectOfType<AudioManager>().Play("riflefire");
		
		currentAmmo--;
     	RaycastHit hitInfo;

        if(Physics.Raycast( ray, out hitInfo, 100f )){

        GenericDismembering dismember = hitInfo.collider.gameObject.GetComponent<GenericDismembering>();

        if(dismember)
        {	
            pointimagesplash.gameObject.SetActive(true);

				StartCoroutine (splashimagedisappear ());
	

				anim.SetBool ("on", true);
			
				// The force points along this object's forward axis scaled by forceAmount, not
				// along the ray.
				dismember.Damage (amount, transform.forward * forceAmount, true);	



        }
         // Runs whether or not a GenericDismembering was found, so a HEAD collider that also has
         // that component both takes damage and adds damagehead (15) money.
         if ( hitInfo.collider.CompareTag("HEAD"))
       {
             GameControlScript.moneyAmount += damagehead;

       }
	
		if(hitInfo.collider.CompareTag("villeger"))
					{
					Debug.Log("villeger hit");

                    GameControlScript.moneyAmount -= 50;
						// Untagging makes later shots at the same collider skip this penalty; the
						// shared villager health is then zeroed and any patrol component disabled.
						hitInfo.collider.tag = "Untagged";
						healthvilleger.health=0;
                    NPCsimplePetrolpoints patrol = hitInfo.collider.gameObject.GetComponent<NPCsimplePetrolpoints>();
                    if (patrol)
                    {
                        patrol.enabled = false;
                    }
                        FindObjectOfType<AudioManager>().Play("villegerdeath");
                    
					}

		if(hitInfo.collider.CompareTag("live"))
					{
                        Debug.Log("live plus");
						// Lives cap at 3, and the pickup is destroyed even when lives are already
						// at the cap.
						if (damagescript.lives < 3) {
		
							damagescript.lives++;
						}	
						Destroy (hitInfo.collider.gameObject);
					GameObject liveEffect = Instantiate (pickup, hitInfo.point, Quaternion.LookRotation (hitInfo.normal));
					Destroy (liveEffect, 2f);
					}

					if (hitInfo.collider.CompareTag ("shield"))
					{
						Debug.Log ("shield given");
						// The shield refills to its maximum rather than gaining a fixed amount.
						shieldbarscript.shield = shieldbarscript.maxShield;
						Destroy (hitInfo.collider.gameObject);
					GameObject shieldEffect = Instantiate (pickup, hitInfo.point, Quaternion.LookRotation (hitInfo.normal));
					Destroy (shieldEffect, 2f);


					}
					if (hitInfo.collider.CompareTag ("coins"))
					{
						Debug.Log ("coins given");
						GameControlScript.moneyAmount += 50;
						Destroy (hitInfo.collider.gameObject);
					GameObject coinsEffect = Instantiate (pickup, hitInfo.point, Quaternion.LookRotation (hitInfo.normal));
					Destroy (coinsEffect, 2f);

					}
                    if (hitInfo.collider.CompareTag("destroys"))
                    {
                        Destroy (hitInfo.collider.gameObject);
                    }

		    // An impact effect spawns at every hit point, whatever the tag, and is destroyed after
		    // 2 seconds.
		    GameObject impactGo = Instantiate(impactEffect,hitInfo.point,Quaternion.LookRotation(hitInfo.normal));
    
              Destroy(impactGo, 2f);
        }
    }
	
	/// <summary>
	/// Hides the hit marker and clears the animator's on flag 0.5 s after a dismember hit;
	/// overlapping hits each start their own coroutine, so the first one to finish hides the
	/// marker.
	/// </summary>
	IEnumerator splashimagedisappear(){
		yield return new WaitForSeconds (0.5f);
		pointimagesplash.gameObject.SetActive(false);

		anim.SetBool ("on", false);

	}

    /// <summary>
    /// With reloadTime 1, the indicator shows for 0.5 s and the magazine is refilled 0.25 s later,
    /// 0.75 s in total; until then, currentAmmo keeps its old value.
    /// </summary>
    IEnumerator Reload(){
        isReloading = true;
        Debug.Log("reloading....");
        reloadingimage.SetActive(true);
      
        yield return new WaitForSeconds(reloadTime - 0.5f);
        reloadingimage.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        currentAmmo = maxAmmo;
        isReloading = false;
    }
    /// <summary>
    /// Public, and on each call it plays the sound and starts Reload with no ammo or isReloading
    /// check, so repeated calls run overlapping coroutines.
    /// </summary>
    public void buttonReload(){
       FindObjectOfType<AudioManager>().Play("shotgunreloading");
        StartCoroutine(Reload());
        
	}
        	/// <summary>
        	/// Only the first icon is driven: it is shown for 1 or more rounds and hidden at
        	/// exactly 0.
        	/// </summary>
        	void checkgunbulletimages(){
		if (currentAmmo >= 1) {
			BulletHolder [0].gameObject.SetActive (true);
		} else if (currentAmmo == 0) {
			BulletHolder [0].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// A full magazine hides all six replacement objects. At zero ammo, the branch whose name
	/// equals currentGunSold shows its own replacement, hides the other five and disables this
	/// object; for example, "Oldshotgun" leaves only default3 active. If no name matches, nothing
	/// changes and this weapon stays active with zero ammo.
	/// </summary>
	void gunchanging(){
		
		if (currentAmmo == maxAmmo){
			default1.SetActive (false);
			default2.SetActive (false);
			default3.SetActive (false);
			default4.SetActive (false);
			default5.SetActive (false);
			default6.SetActive (false);
		}
		if(currentAmmo == 0 && currentGunSold == "Magnum"){
            Debug.Log("weponechange");
			default1.SetActive (true);
			this.gameObject.SetActive (false);
			default2.SetActive (false);
			default3.SetActive (false);
			default4.SetActive (false);
			default5.SetActive (false);
			default6.SetActive (false);
		}
         if(currentAmmo == 0 && currentGunSold == "Desarteagle"){
			default2.SetActive (true);
			this.gameObject.SetActive (false);
			default1.SetActive (false);
			default3.SetActive (false);
			default4.SetActive (false);
			default5.SetActive (false);
			default6.SetActive (false);
            Debug.Log("weponchanging");
		}

		 if(currentAmmo == 0 && currentGunSold == "Oldshotgun"){
			 default3.SetActive (true);
			this.gameObject.SetActive (false);
			default1.SetActive (false);
			default2.SetActive (false);
			default4.SetActive (false);
			default5.SetActive (false);
			default6.SetActive (false);
		}

		if(currentAmmo == 0 && currentGunSold == "Newshotgun"){
			 default4.SetActive (true);
			this.gameObject.SetActive (false);
			default1.SetActive (false);
			default2.SetActive (false);
			default3.SetActive (false);
			default5.SetActive (false);
			default6.SetActive (false);
		}

		if(currentAmmo == 0 && currentGunSold == "Oldrifle"){
			 default5.SetActive (true);
			this.gameObject.SetActive (false);
			default1.SetActive (false);
			default2.SetActive (false);
			default3.SetActive (false);
			default4.SetActive (false);
			default6.SetActive (false);
		}
		if(currentAmmo == 0 && currentGunSold == "Newrifle"){
			 default6.SetActive (true);
			this.gameObject.SetActive (false);
			default1.SetActive (false);
			default2.SetActive (false);
			default3.SetActive (false);
			default4.SetActive (false);
			default5.SetActive (false);
		}

	}

}
