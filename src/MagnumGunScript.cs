/*
 * Drives a hitscan handgun. Each frame, Update reads the mouse and the Reload button, limits shots
 * by fireRate, and either fires through shooting or, when the gun is empty, plays reload cues and
 * animations. shooting casts a ray from the main camera through the cursor, spends one round, and
 * applies an effect chosen by the hit collider's tag, writing into static fields of other scripts
 * for money, headshots, lives, shield and car health. The Reload coroutine refills ammo at once
 * and keeps isReloading true so that Update ignores input until it finishes. checkgunbulletsimages
 * mirrors currentAmmo onto six bullet icons every frame, and short coroutines hide the splash,
 * circle and key menus after fixed delays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Ungamed.Dismember;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MagnumGunScript : MonoBehaviour {
    public Text scoretext;
    public GameObject reloadsoundobj;
    [Header ("How much damage to give when clicked")]
    public float amount = 10f;
    [Header ("How much force to give")]
    public float forceAmount = 5f;
    public GameObject pickup;

    public ParticleSystem muzzleFlash;
    public GameObject impactEffect;
    /// <summary>
    /// Shots per second: Update sets the next allowed click to now plus 1/fireRate, so 15 gives
    /// about 0.067 s between clicks.
    /// </summary>
    public float fireRate = 15f;
    /// <summary>
    /// Starts at 1, so no click is handled before Time.time reaches one second.
    /// </summary>
    private float nextTimeToFire = 1f;
    /// <summary>
    /// True only while Reload runs; Update returns early on it, so no firing or reload input is
    /// read.
    /// </summary>
    private bool isReloading;
    /// <summary>
    /// Keeps the circle animation from being restarted while it plays; circlefalsefunction sets it
    /// back to true after 0.7 s.
    /// </summary>
    private bool Isfirst;

    /// <summary>
    /// Overwritten with maxAmmo in Start, so any value set in the inspector is ignored; it drops by
    /// one per fired shot.
    /// </summary>
    public int currentAmmo;
    /// <summary>
    /// Only six bullet icons exist, so any count of 6 or more shows all of them.
    /// </summary>
    public int maxAmmo = 10;
    /// <summary>
    /// Reload waits reloadTime minus 0.5 s with the reloading image shown, then 0.25 s more; at 1
    /// s, input is blocked for 0.75 s in total.
    /// </summary>
    public float reloadTime = 1f;

    public GameObject reloadingimage;
    public GameObject background;
    /// <summary>
    /// Money added per shot that lands on a collider tagged HEAD.
    /// </summary>
    public int damagehead = 10;

    public Animator circleanim;
    public Animator anims;
    public GameObject pointimagesplash;
    /// <summary>
    /// Needs at least six entries, because checkgunbulletsimages indexes 0 through 5.
    /// </summary>
    public GameObject[] bullets;
    public Animator anim;
    public GameObject circleimage;
    public GameObject lookobject;
    public GameObject keyfoundmenu;
    // Use this for initialization
    void Start () {
        keyfoundmenu.SetActive (false);
        circleimage.SetActive (false);
        reloadsoundobj.SetActive (false);
        pointimagesplash.gameObject.SetActive (false);
        // Fills the magazine before the first frame.
        currentAmmo = maxAmmo;
        reloadingimage.SetActive (false);
        // Puts the reload animator into its off state, which the empty-click branch later flips.
        anims.SetBool ("isreloadingoff", true);
        Isfirst = true;
    }

    /// <summary>
    /// Deactivating the object stops running coroutines, so a reload cut off that way would never
    /// clear isReloading or hide its image; both are reset here.
    /// </summary>
    void OnEnable () {
        background.SetActive (true);
        isReloading = false;
        reloadingimage.SetActive (false);

    }

    void OnDisable () {
        background.SetActive (false);
    }
    /// <summary>
    /// The circle animator is switched off after the delay, but circleimage stays active until
    /// Reload hides it.
    /// </summary>
    IEnumerator circlefalsefunction () {
        yield return new WaitForSeconds (0.7f);
        circleanim.SetBool ("on", false);

        Isfirst = true;

    }
    void Anim_fun () {
        circleanim.SetBool ("on", true);
        circleimage.SetActive (true);
        StartCoroutine (circlefalsefunction ());

    }
    void Update () {
        // While player health is zero or below, the magazine is refilled every frame.
        if (HealthBarScript.health <= 0f)

        {
            currentAmmo = maxAmmo;
        }
        anim.SetBool ("off", true);
        // Runs before the isReloading early return so the icons stay in step with the refill
        // during a reload.
        checkgunbulletsimages ();

        if (isReloading) {
            return;
        }
        // The Reload button works only on an empty magazine, while buttonReload, which UI can also
        // call, accepts any count below the maximum.
        if (currentAmmo <= 0 && Input.GetButtonDown ("Reload")) {
            buttonReload ();
            return;
        }

        if (Input.GetMouseButtonDown (0) && Time.time >= nextTimeToFire) {
            // The cooldown is used up even by a click on an empty gun.
            nextTimeToFire = Time.time + 1f / fireRate;
            if (currentAmmo <= 0) {
                circleimage.SetActive (true);
                reloadsoundobj.SetActive (true);
                FindObjectOfType<AudioManager> ().Play ("Reloads");
                if (Isfirst) {
                    Anim_fun ();
                    Isfirst = false;
                }
                anims.SetBool ("isreloadingoff", false);
                anims.SetBool ("isreloadingon", true);
            }
            // Separate from the branch above rather than an else, but the two exclude each other
            // because the empty branch leaves currentAmmo unchanged.
            if (currentAmmo > 0) {

                reloadsoundobj.SetActive (false);
                shooting ();
            }
        }
    }

    /// <summary>
    /// Raycasts every raycaster known to the current EventSystem at the cursor and returns true if
    /// anything was hit.
    /// </summary>
    bool IsPointerOverUIObject () {
        Debug.Log ("UI Clicked");
        PointerEventData pe = new PointerEventData (EventSystem.current);
        pe.position = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> hits = new List<RaycastResult> ();
        EventSystem.current.RaycastAll (pe, hits);
        return hits.Count > 0;
    }
    void shooting () {
        // A click over any UI element neither fires nor spends a round.
        if (!IsPointerOverUIObject ()) {

            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            muzzleFlash.Play ();
            FindObjectOfType<AudioManager> ().Play ("gun");
            // The round is spent before the physics raycast, so a miss still costs ammo.
            currentAmmo--;
            Debug.Log ("what?");
            // Hits farther than 100 units are treated as a miss, with no impact effect.
            if (Physics.Raycast (ray, out hit, 100f)) {

                GenericDismembering dismember = hit.collider.gameObject.GetComponent<GenericDismembering> ();

                if (dismember) {
                    pointimagesplash.gameObject.SetActive (true);

                    StartCoroutine (splashimagedisappear ());
                    StartCoroutine (lerptext ());

                    anim.SetBool ("on", true);

                    // Also marks the hit for the score counter and splash image, which the two
                    // coroutines reset.
                    dismember.Damage (amount, transform.forward * forceAmount, true);
                }

                // Each tag test is separate, so the impact effect below is spawned on every hit,
                // whatever the tag.
                if (hit.collider.CompareTag ("HEAD")) {
                    totalhitsscript.headshots = totalhitsscript.headshots + 1;
                    Debug.Log ("head shot");
                    GameControlScript.moneyAmount = GameControlScript.moneyAmount + damagehead;
                }

                if (hit.collider.CompareTag ("car")) {
                    carhealthscript.carhealth = carhealthscript.carhealth - amount;

                }

                if (hit.collider.CompareTag ("gas")) {
                    Debug.Log ("gassss");
                    // Hides the mesh, turns on the first child, which must exist, and removes the
                    // object after 5 s.
                    hit.collider.GetComponent<MeshRenderer> ().enabled = false;
                    hit.collider.gameObject.transform.GetChild (0).gameObject.SetActive (true);
                    Destroy (hit.collider.gameObject, 5f);

                }
                if (hit.collider.CompareTag ("Enemy")) {
                    // A collider tagged Enemy must carry zombiehealthwithoutdismembering, or this
                    // line throws.
                    hit.collider.GetComponent<zombiehealthwithoutdismembering> ().health -= amount;
                    Debug.Log ("hitting");
                }

                if (hit.collider.CompareTag ("villeger")) {
                    Debug.Log ("villeger hit");
                    GameControlScript.moneyAmount = GameControlScript.moneyAmount - 30;
                    // Retagging stops later shots on the same collider from charging the 30 money
                    // again.
                    hit.collider.tag = "Untagged";
                    healthvilleger.health = 0f;
                    FindObjectOfType<AudioManager> ().Play ("villegerdeath");

                }
                if (hit.collider.CompareTag ("live")) {
                    FindObjectOfType<AudioManager> ().Play ("objectcollected");
                    Debug.Log ("live plus");
                    // Lives are capped at 3: at 2 a pickup gives 3, and at 3 the pickup is
                    // consumed without a gain.
                    if (damagescript.lives < 3) {
                        damagescript.lives++;
                    }
                    Destroy (hit.collider.gameObject);
                }

                if (hit.collider.CompareTag ("crate")) {
                    Destroy (hit.collider.gameObject);
                    // The pickup effect is spawned at the hit point, facing along the surface
                    // normal, and removed after 2 s.
                    var pickups = Instantiate (pickup, hit.point, Quaternion.LookRotation (hit.normal));
                    Destroy (pickups, 2);

                    FindObjectOfType<AudioManager> ().Play ("crate");

                }
                if (hit.collider.CompareTag ("shield")) {

                    FindObjectOfType<AudioManager> ().Play ("objectcollected");
                    Debug.Log ("shield given");
                    shieldbarscript.shield = shieldbarscript.maxShield;
                    Destroy (hit.collider.gameObject);

                }

                if (hit.collider.CompareTag ("coins")) {

                    FindObjectOfType<AudioManager> ().Play ("objectcollected");
                    Debug.Log ("coins given");
                    GameControlScript.moneyAmount = GameControlScript.moneyAmount + 50;
                    Destroy (hit.collider.gameObject);
                    var pickups = Instantiate (pickup, hit.point, Quaternion.LookRotation (hit.normal));
                    Destroy (pickups, 2);

                }

                if (hit.collider.CompareTag ("key")) {
                    FindObjectOfType<AudioManager> ().Play ("keyfound");

                    keyfoundmenu.SetActive (true);
                    // lookobject is destroyed 2 s later, and disappearkeyfoundmenu hides the menu
                    // after 3 s.
                    Destroy (lookobject, 2f);
                    Destroy (hit.collider.gameObject);
                    StartCoroutine (disappearkeyfoundmenu ());
                }
                if (hit.collider.CompareTag ("monster")) {
                    hit.collider.gameObject.GetComponent<healthandanimcontroller> ().health -= amount;

                }
                if (hit.collider.CompareTag ("destroys")) {

                    Destroy (hit.collider.gameObject);

                }

                // Destroy takes effect at the end of the frame, so hit.point and hit.normal are
                // still usable here even after the objects above were destroyed.
                GameObject impactGO = Instantiate (impactEffect, hit.point, Quaternion.LookRotation (hit.normal));
                Destroy (impactGO, 2f);

            }

        }
    }
    IEnumerator disappearkeyfoundmenu () {
        yield return new WaitForSeconds (3f);
        keyfoundmenu.SetActive (false);
    }
    IEnumerator splashimagedisappear () {
        yield return new WaitForSeconds (0.5f);

        pointimagesplash.gameObject.SetActive (false);
        anim.SetBool ("on", false);
    }

    /// <summary>
    /// Counts from 0 to amount inclusive; the tiny wait still yields at least a frame per step, so
    /// amount 10 gives 11 updates over roughly 11 frames.
    /// </summary>
    IEnumerator lerptext () {
        for (int i = 0; i <= amount; i++) {

            yield return new WaitForSeconds (9.990111e-24f);

            scoretext.text = i.ToString ();

        }
    }
    /// <summary>
    /// Ammo is refilled at the very start, and only the input block and the reloading image last
    /// for the delay.
    /// </summary>
    IEnumerator Reload () {
        anims.SetBool ("isreloadingon", false);
        anims.SetBool ("isreloadingoff", true);
        currentAmmo = maxAmmo;
        circleimage.SetActive (false);
        isReloading = true;
        Debug.Log ("reloading....");
        reloadingimage.SetActive (true);
        yield return new WaitForSeconds (reloadTime - .5f);
        reloadingimage.SetActive (false);
        yield return new WaitForSeconds (0.25f);
        isReloading = false;
    }

    /// <summary>
    /// Does nothing when the magazine is already full.
    /// </summary>
    public void buttonReload () {
        if (currentAmmo < maxAmmo) {
            FindObjectOfType<AudioManager> ().Play ("shotgunreloading");
            StartCoroutine (Reload ());
        }

    }
    /// <summary>
    /// A count matching no branch, such as a negative one, leaves the icons as they were.
    /// </summary>
    void checkgunbulletsimages () {
        if (currentAmmo >= 6) {
            bullets[0].gameObject.SetActive (true);
            bullets[1].gameObject.SetActive (true);
            bullets[2].gameObject.SetActive (true);
            bullets[3].gameObject.SetActive (true);
            bullets[4].gameObject.SetActive (true);
            bullets[5].gameObject.SetActive (true);
        } else if (currentAmmo == 5) {
            bullets[0].gameObject.SetActive (true);
            bullets[1].gameObject.SetActive (true);
            bullets[2].gameObject.SetActive (true);
            bullets[3].gameObject.SetActive (true);
            bullets[4].gameObject.SetActive (true);
            bullets[5].gameObject.SetActive (false);
        } else if (currentAmmo == 4) {
            bullets[0].gameObject.SetActive (true);
            bullets[1].gameObject.SetActive (true);
            bullets[2].gameObject.SetActive (true);
            bullets[3].gameObject.SetActive (true);
            bullets[4].gameObject.SetActive (false);
            bullets[5].gameObject.SetActive (false);
        } else if (currentAmmo == 3) {
            bullets[0].gameObject.SetActive (true);
            bullets[1].gameObject.SetActive (true);
            bullets[2].gameObject.SetActive (true);
            bullets[3].gameObject.SetActive (false);
            bullets[4].gameObject.SetActive (false);
            bullets[5].gameObject.SetActive (false);
        } else if (currentAmmo == 2) {
            bullets[0].gameObject.SetActive (true);
            bullets[1].gameObject.SetActive (true);
            bullets[2].gameObject.SetActive (false);
            bullets[3].gameObject.SetActive (false);
            bullets[4].gameObject.SetActive (false);
            bullets[5].gameObject.SetActive (false);
        } else if (currentAmmo == 1) {
            bullets[0].gameObject.SetActive (true);
            bullets[1].gameObject.SetActive (false);
            bullets[2].gameObject.SetActive (false);
            bullets[3].gameObject.SetActive (false);
            bullets[4].gameObject.SetActive (false);
            bullets[5].gameObject.SetActive (false);
        } else if (currentAmmo == 0) {
            bullets[0].gameObject.SetActive (false);
            bullets[1].gameObject.SetActive (false);
            bullets[2].gameObject.SetActive (false);
            bullets[3].gameObject.SetActive (false);
            bullets[4].gameObject.SetActive (false);
            bullets[5].gameObject.SetActive (false);
        }

    }

}
