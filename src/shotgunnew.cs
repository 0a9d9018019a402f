/*
 * Drives a touch-fired hitscan shotgun. Each frame, Update refreshes six ammo icons and honours
 * the reload flag, then, for each qualifying touch, fires a ray from the camera through the touch
 * point unless that point is over UI. A hit spends a round and applies effects by component and
 * tag, changing shared static values such as money, lives, shield, headshot count and car health,
 * and spawning effects that are destroyed after a delay. With an empty magazine, a tap instead
 * shows the reload prompt and starts a circle animation gated by Isfirst. buttonReload refills
 * ammo through the Reload coroutine, which then blocks firing for a short time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ungamed.Dismember ;
using UnityEngine.EventSystems;


public class shotgunnew : MonoBehaviour {
    public Text scoretext;
    public GameObject reloadsoundobj;
    public GameObject pickup;

    public ParticleSystem muzzleFlash;
    public GameObject impactEffect;

    private bool isReloading ;
    /// <summary>
    /// Gates Anim_fun so that repeated empty taps don't restart the circle animation;
    /// circlefalsefunction sets it back to true 0.7 s later.
    /// </summary>
    private  bool Isfirst;
    public int currentAmmo ;
    public GameObject reloadingimage;
    public GameObject background;
    public GameObject circleimage;
    /// <summary>
    /// anims holds the reload prompt's isreloadingon and isreloadingoff flags, anim holds the hit
    /// marker's on and off flags, and circleanim animates the circle image.
    /// </summary>
    public Animator anims ;
    public Animator circleanim;
    public GameObject pointimagesplash;

    public GameObject[] bullets;

    [Header("How much damage to give when clicked")]
    public float amount = 10f;
    [Header("How much force to give")]
    public float forceAmount = 5f;

    public float fireRate = 15f;
    private float nextTimeToFire = 1f;
    public int maxAmmo = 10;
    public float reloadTime = 1f;

	public Animator anim;
	public GameObject lookobject;

    /// <summary>
    /// Money added for each shot on a collider tagged HEAD.
    /// </summary>
    public int damagehead = 10;
    public GameObject keyfoundmenu;
    // Use this for initialization
    void Start () {
	    circleimage.SetActive(false);

	    keyfoundmenu.SetActive(false);

		 Isfirst = true;
        reloadsoundobj.SetActive(false);

        pointimagesplash.gameObject.SetActive(false);
        currentAmmo = maxAmmo;
        reloadingimage.SetActive(false);
        // Starts the reload prompt in its off state; Reload returns it there after an empty tap
        // switched it on.
        anims.SetBool("isreloadingoff",true);
    }
    /// <summary>
    /// Runs on every enable, so the reload state and indicator are reset each time the weapon
    /// becomes active; a Reload coroutine cut short by deactivation would otherwise leave
    /// isReloading true.
    /// </summary>
    void OnEnable(){
        background.SetActive(true);
        isReloading = false;
        reloadingimage.SetActive(false);
    }
    void OnDisable(){
        background.SetActive(false);
    }
        	/// <summary>
        	/// Clears the circle animation flag 0.7 s after Anim_fun and re-arms Isfirst;
        	/// circleimage itself stays visible until Reload hides it.
        	/// </summary>
        	IEnumerator circlefalsefunction(){
		yield return new WaitForSeconds(0.7f);
		circleanim.SetBool("on",false); 
				            Isfirst = true;

	}
		void Anim_fun(){
			circleanim.SetBool("on",true);
		circleimage.SetActive(true);
		StartCoroutine (circlefalsefunction ());

	}
    // Update is called once per frame
    void Update () {
		
		 // While the shared health is zero or below, the magazine is refilled on every frame.
		 if(HealthBarScript.health<=0)
        {
            currentAmmo = maxAmmo;
        }
		anim.SetBool ("off", true);

        checkgunbulletimages();
        if(isReloading){
            return;
        }
        // The Reload key only acts on an empty magazine, and buttonReload additionally requires
        // ammo below maxAmmo.
        if(currentAmmo <=0 && Input.GetButtonDown("Reload")){
            buttonReload();
            return;
        }


         //for touch screen 
		for (int i = 0; i < Input.touchCount; i++)
		{
            // Firing is reached only inside the touch loop, so nothing fires while touchCount is
            // 0. A touch passes this check if it just began, or if the mouse button went down this
            // frame, in which case every active touch passes.
            if (Input.GetTouch (i).phase == TouchPhase.Began||Input.GetMouseButtonDown(0))
			{

					
				// The cooldown is shared by all touches: after a shot at fireRate 15, the next one
				// is allowed about 0.067 s later, so a second touch that begins in the same frame
				// is ignored.
				if(Time.time >= nextTimeToFire){
                    nextTimeToFire = Time.time + 1f/fireRate;
                    // On an empty tap, the circle prompt is shown, the reload sound object is
                    // enabled, a sound plays and the reload animator switches to its on state; the
                    // cooldown was already set above.
                    if(currentAmmo <=0){
				        circleimage.SetActive(true);
                      	reloadsoundobj.SetActive(true);
                        FindObjectOfType<AudioManager>().Play("Reloads");
						if(Isfirst){
							Anim_fun();
								Isfirst = false;
						}
                        anims.SetBool("isreloadingoff",false);
                         anims.SetBool("isreloadingon",true);
                    }
					if(currentAmmo > 0){
                   	 reloadsoundobj.SetActive(false);
                     // Skips the shot when the touch lies over any UI element, so tapping
                     // on-screen buttons doesn't fire; the reload sound object is still disabled
                     // first.
                     if (IsPointerOverUIObject(Input.GetTouch(i).position) == false)
                        {
                     Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position) ;
                    
                    muzzleFlash.Play();
                    FindObjectOfType<AudioManager>().Play("shotgun");
                    currentAmmo--;
                    RaycastHit hitInfo;

                    if(Physics.Raycast( ray, out hitInfo, 100f )){

                    // Every tag check below is an independent if, so one collider can trigger
                    // several effects. A dismember hit also starts the marker fade and score
                    // count-up coroutines, and its force follows this object's forward axis.
                    GenericDismembering dismember = hitInfo.collider.gameObject.GetComponent<GenericDismembering>();
                    if(dismember)
                    {
                         pointimagesplash.gameObject.SetActive(true);
						StartCoroutine (splashimagedisappear ());
						StartCoroutine (lerptext());
						anim.SetBool ("on", true);
						dismember.Damage (amount, transform.forward * forceAmount, true);
                   }
                     if ( hitInfo.collider.CompareTag("HEAD"))
                   {
                       // Counts the shot in a shared static headshot total and pays damagehead
                       // (10) money.
                       totalhitsscript.headshots++;
                            Debug.Log("head shot");
                            GameControlScript.moneyAmount += damagehead;
                   }
                    if (hitInfo.collider.CompareTag("car"))
                    {
                        // Subtracts the weapon's amount from a shared static car health.
                        carhealthscript.carhealth-=amount;
                    }
                    
                    if (hitInfo.collider.CompareTag("gas"))
                    {
                            Debug.Log("gassss");
                            // The gas object's mesh is hidden, its first child is enabled and the
                            // object is destroyed 5 s later; it needs at least one child, or
                            // GetChild(0) throws.
                            hitInfo.collider.GetComponent<MeshRenderer>().enabled = false;
                            hitInfo.collider.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                               Destroy(hitInfo.collider.gameObject,5f);
                    }
                    if (hitInfo.collider.CompareTag("Enemy"))
                    {
                        // Requires zombiehealthwithoutdismembering on the collider's object; each
                        // shot lowers its health by amount.
                        hitInfo.collider.GetComponent<zombiehealthwithoutdismembering>().health -=amount;
                        Debug.Log("hitting");
                    }
                    if(hitInfo.collider.CompareTag("villeger"))
					{
					Debug.Log("villeger hit");
                        GameControlScript.moneyAmount -= 30;
						// Untagging stops repeat penalties from the same collider; this weapon
						// deducts 30 and sets the shared villager health to 0.
						hitInfo.collider.tag = "Untagged";
						healthvilleger.health = 0;
                            FindObjectOfType<AudioManager>().Play("villegerdeath");
					}
					if(hitInfo.collider.CompareTag("live"))
					{
                            FindObjectOfType<AudioManager>().Play("objectcollected");

                        Debug.Log("live plus");
						// Lives cap at 3, and the pickup is destroyed even when lives are already
						// at the cap.
						if (damagescript.lives < 3) {
		
							damagescript.lives++;
						}		
		
						Destroy (hitInfo.collider.gameObject);
					}
					if (hitInfo.collider.CompareTag ("crate"))
					{
						Destroy (hitInfo.collider.gameObject);
					GameObject pickupEffect = Instantiate (pickup, hitInfo.point, Quaternion.LookRotation (hitInfo.normal));
					Destroy (pickupEffect, 2f);
                            FindObjectOfType<AudioManager>().Play("crate");


                    }
					if (hitInfo.collider.CompareTag ("shield"))
					{
						Debug.Log ("shield given");
						shieldbarscript.shield = shieldbarscript.maxShield;
						Destroy (hitInfo.collider.gameObject);
                            FindObjectOfType<AudioManager>().Play("objectcollected");
                    }
					if (hitInfo.collider.CompareTag ("coins"))
					{
						Debug.Log ("coins given");
						GameControlScript.moneyAmount += 50;
						Destroy (hitInfo.collider.gameObject);
					GameObject pickupEffect = Instantiate (pickup, hitInfo.point, Quaternion.LookRotation (hitInfo.normal));
					Destroy (pickupEffect, 2f);
                            FindObjectOfType<AudioManager>().Play("objectcollected");

                    }
						// Shows the found menu, which disappearkeyfoundmenu hides 3 s later,
						// destroys lookobject after 2 s and removes the key at once.
						if(hitInfo.collider.CompareTag (("key")))
						{
                            FindObjectOfType<AudioManager>().Play("keyfound");
							keyfoundmenu.SetActive(true);
							Destroy (lookobject,2f);
							Destroy (hitInfo.collider.gameObject);
							StartCoroutine (disappearkeyfoundmenu ());
							
						}
                     if (hitInfo.collider.CompareTag("monster"))
                    {
                       // Requires healthandanimcontroller on the hit object itself; each shot
                       // lowers its health by amount.
                       hitInfo.collider.gameObject.GetComponent<healthandanimcontroller>().health -= amount;
                    }
                    if (hitInfo.collider.CompareTag("destroys"))
                    {
                        Destroy (hitInfo.collider.gameObject);
                    }

				    // An impact effect spawns at every hit, whatever the tag, and is removed after
				    // 2 s.
				    GameObject impactGo = Instantiate(impactEffect,hitInfo.point,Quaternion.LookRotation(hitInfo.normal));
		            Destroy(impactGo, 2f);
                   }



                        }
                    }
                }



				}

			}

    }
    IEnumerator disappearkeyfoundmenu(){
		yield return new WaitForSeconds (3f);
		keyfoundmenu.SetActive (false);
	}
    IEnumerator splashimagedisappear(){
		yield return new WaitForSeconds (0.5f);
		pointimagesplash.gameObject.SetActive(false);
		anim.SetBool ("on", false);
	}
	    /// <summary>
	    /// Counts the score text up from 0 to amount, writing one step after each wait; for
	    /// example, amount 10 writes 0 through 10, eleven values. i is an int compared with the
	    /// float amount, so a fractional amount stops at its floor, e.g. 10.5 ends at 10.
	    /// </summary>
	    IEnumerator lerptext(){
		for (int i = 0; i <= amount; i++) {
            yield return new WaitForSeconds (9.990111e-24f);
			scoretext.text = i.ToString ();

		}

	}
    /// <summary>
    /// Ammo is refilled and the prompt reset at the start, but isReloading then blocks firing for a
    /// further reloadTime - 0.25 s, which is 0.75 s with the default of 1; the indicator is visible
    /// for the first reloadTime - 0.5 s.
    /// </summary>
    IEnumerator Reload(){
        anims.SetBool("isreloadingon",false);
           anims.SetBool("isreloadingoff",true);
             currentAmmo = maxAmmo;

	
				circleimage.SetActive(false);

        isReloading = true;
        Debug.Log("reloading....");
        reloadingimage.SetActive(true);
        yield return new WaitForSeconds(reloadTime - 0.5f);
        reloadingimage.SetActive(false);
        yield return new WaitForSeconds(0.25f);
           isReloading = false;
    }
     /// <summary>
     /// Builds a pointer event at the given screen position and raycasts it against the scene's UI
     /// through the current EventSystem; any result at all counts as being over UI. It needs an
     /// EventSystem in the scene, and it logs on every call, not only when UI is hit.
     /// </summary>
     bool IsPointerOverUIObject(Vector2 position) {
 Debug.Log("UI Clicked");
            //referencing the Eventsystem class. This class is responsible for processing and handling events in a Unity scene.
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            //Setting the Pointer Event Position to that of the touch
            eventDataCurrentPosition.position = position;

            //create a list of Raycast Results
            List<RaycastResult> results = new List<RaycastResult>();

            //Raycast using the Event System and touch position
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

            return results.Count>0;

           
        }
    
    /// <summary>
    /// Starts a reload only when the magazine isn't full, so a full weapon plays no sound. There is
    /// no isReloading check, so calls during a reload start another coroutine.
    /// </summary>
    public void buttonReload(){
        
        	if(currentAmmo < maxAmmo)
						{

							FindObjectOfType<AudioManager>().Play("shotgunreloading");
                        StartCoroutine(Reload());
						}
       

    }
    /// <summary>
    /// Shows one icon per round, up to six: 6 or more lights all of them, and 3 lights bullets[0]
    /// to bullets[2] and hides the rest. The bullets array needs at least six entries.
    /// </summary>
    void checkgunbulletimages(){

        if (currentAmmo >= 6)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(true);
        }else if(currentAmmo == 5)
        {
             bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(true);
            bullets[5].gameObject.SetActive(false);
        }else if (currentAmmo == 4)
        {
            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(true);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
        }else if (currentAmmo == 3)
        {

            bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(true);
            bullets[3].gameObject.SetActive(false);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
        }else if (currentAmmo == 2)
        {

             bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(true);
            bullets[2].gameObject.SetActive(false);
            bullets[3].gameObject.SetActive(false);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
        }else if ( currentAmmo ==1)
        {
             bullets[0].gameObject.SetActive(true);
            bullets[1].gameObject.SetActive(false);
            bullets[2].gameObject.SetActive(false);
            bullets[3].gameObject.SetActive(false);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
        }
         else if ( currentAmmo ==0)
        {
             bullets[0].gameObject.SetActive(false);
            bullets[1].gameObject.SetActive(false);
            bullets[2].gameObject.SetActive(false);
            bullets[3].gameObject.SetActive(false);
            bullets[4].gameObject.SetActive(false);
            bullets[5].gameObject.SetActive(false);
        }
        
    }
    
}
