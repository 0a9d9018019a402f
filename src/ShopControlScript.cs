/*
 * Drives the menu scene: the weapon shop, stage selection, sound and mute toggles, the privacy
 * panel and loading of other scenes. Nearly all state lives in PlayerPrefs. Buy, select, mute and
 * reset handlers write keys there, and Update reads them back every frame to set the money text,
 * the buy and select buttons shown, the clickable buy buttons and the sound icons. Start runs once
 * to unlock stage buttons up to the saved LevelPassed value and to hide the purchase overlays of
 * owned weapons. Menu transitions set bool parameters on one Animator, and right/left step a
 * counter that Update maps to the single weapon panel shown.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

using System.Collections;



public class ShopControlScript : MonoBehaviour

{

    /// <summary>
    /// Purchase overlays, one per weapon. Start hides those whose ownership key is 1, and each buy
    /// method hides its own one second after the purchase.
    /// </summary>
    public GameObject purchasemagnum;

    public GameObject purchasedesarteagle;

    public GameObject purchaseoldshotgun;

    public GameObject purchasenewshotgun;

    public GameObject purchaseoldrifle;

    public GameObject purchasenewrifle;
  
    /// <summary>
    /// Mute and unmute buttons. Exactly one is active, matching the "mute" key (1 = muted); Update
    /// re-syncs them every frame.
    /// </summary>
    public GameObject Mutebtn;

    public GameObject UnMutebtn;



    /// <summary>
    /// Background-music icons driven by the "backgroundsound" key. When it is 1, music is stopped
    /// and SoundON is shown.
    /// </summary>
    public GameObject SoundON;

    public GameObject SoundOff;



    /// <summary>
    /// Shown by Loadlevel and kept on while the next scene loads; LoadingScreen and slider show the
    /// load progress.
    /// </summary>
    public GameObject reloadingcanvas;

    public GameObject LoadingScreen;



    public Slider slider;



    /// <summary>
    /// lockN covers the button of stage N+1: lock1 is hidden together with level2btn becoming
    /// interactable, up to lock8 with level9btn.
    /// </summary>
    public GameObject lock1;

    public GameObject lock2;

    public GameObject lock3;

    public GameObject lock4;

    public GameObject lock5;

    public GameObject lock6;

    public GameObject lock7;

    public GameObject lock8;



    /// <summary>
    /// Particle object whose UIParticleSystem is switched on for three seconds after each purchase
    /// by the wait coroutine.
    /// </summary>
    public GameObject particle;

    /// <summary>
    /// Animator whose bool parameters (menutoshop, shoptomenu, menutosetting, settingtomenu,
    /// stageon, stageoff, idle) select the menu transition.
    /// </summary>
    public Animator anim;

    public GameObject treasuremenu;

    public GameObject shopPanel;

    public GameObject mainMenu;

    public GameObject settingmenu;

    public GameObject stagemenu;



    /// <summary>
    /// Weapon panels in carousel order 0..5; checkvalues keeps exactly the one at index counter
    /// active.
    /// </summary>
    public GameObject magnumpanel;

    public GameObject desarteaglepanel;

    public GameObject oldshotgunpanel;

    public GameObject newshotgunpanel;

    public GameObject oldriflepanel;

    public GameObject newriflepanel;
   
    /// <summary>
    /// Price labels. The buy methods set them to "Sold", the select methods to "equiped", and
    /// resetPlayerPrefs restores "Price N".
    /// </summary>
    public Text moneyAmountText;

    public Text newriflePrice;

    public Text oldriflePrice;

    public Text gunPrice;

    public Text gun1price;

    public Text newshotgunprice;

    public Text oldshotgunprice;



    /// <summary>
    /// Buy buttons in the same order as the panels. Update makes each interactable only when money
    /// covers its price and the weapon is unsold.
    /// </summary>
    public Button buyButton1;

    public Button buyButton2;

    public Button buyButton3;

    public Button buyButton4;

    public Button buyButton5;

    public Button buyButton6;



    /// <summary>
    /// Select buttons that checkingbtn swaps in place of a buy button once that weapon is sold.
    /// </summary>
    public Button selectbtns1;

    public Button selectbtns2;

    public Button selectbtns3;

    public Button selectbtns4;

    public Button selectbtns5;

    public Button selectbtns6;



    /// <summary>
    /// Stage buttons. Each Animator on level2btn..level9btn is enabled only on the next stage to
    /// play, and the tutorial button's animator is turned off once any stage is passed.
    /// </summary>
    public Button tutorialbtn;

    public Button level2btn;

    public Button level3btn;

    public Button level4btn;

    public Button level5btn;

    public Button level6btn;

    public Button level7btn;

    public Button level8btn;

    public Button level9btn;



    /// <summary>
    /// Active while background music is on (backgroundsound 0), hidden once it is turned off.
    /// </summary>
    public GameObject backgroundmusicoff;



    /// <summary>
    /// Index of the visible weapon panel. right and left wrap it between mincounter and maxcount.
    /// </summary>
    int counter;

    /// <summary>
    /// Never assigned, so it stays 0 and the carousel runs 0..5 with maxcount.
    /// </summary>
    int mincounter;

    /// <summary>
    /// In-memory copy of MoneyAmount. Update reloads it every frame, so only writes saved to
    /// PlayerPrefs survive to the next frame.
    /// </summary>
    int moneyAmount;

    /// <summary>
    /// Cached sold flags (1 = sold) reread from PlayerPrefs every Update; checkingbtn and the
    /// buy-button checks use these copies.
    /// </summary>
    int isNewRifleSold;

    int isOldRifleSold;

    int isGunSold;

    int isGunSold1;

    int levelpassed;

    int isNewShotGunSold;

    int isOldShotGunSold;

    string currentGunSold;

    public GameObject privacypanel;

    int maxcount=5;
    /// <summary>
    /// Restores saved settings, resets every stage button to locked, then unlocks according to
    /// LevelPassed and sets the shop's initial view.
    /// </summary>
    void Start()

    {

        // Resets the time scale so animations and the WaitForSeconds delays in the coroutines run
        // at normal speed in this scene.
        Time.timeScale = 1;   

        // A stored mute of 1 gives volume 0. A missing key reads as 0, so the default is full
        // volume.
        AudioListener.volume = PlayerPrefs.GetInt("mute") == 1 ? 0f : 1f;
    
        // Every stage highlight animation starts off; only the one for the next playable stage is
        // switched back on below.
        level2btn.GetComponent<Animator>().enabled = false;

        level3btn.GetComponent<Animator>().enabled = false;

        level4btn.GetComponent<Animator>().enabled = false;

        level5btn.GetComponent<Animator>().enabled = false;

        level6btn.GetComponent<Animator>().enabled = false;

        level7btn.GetComponent<Animator>().enabled = false;

        level8btn.GetComponent<Animator>().enabled = false;

        level9btn.GetComponent<Animator>().enabled = false;



        treasuremenu.SetActive(false);

        // A missing key returns 0, so on a first run none of the unlock blocks below match and
        // every stage past the tutorial stays locked.
        levelpassed = PlayerPrefs.GetInt("LevelPassed");
   
        print("level clear"+ levelpassed);

        // All stage buttons are locked first so the single matching levelpassed block below only
        // has to unlock.
        level2btn.interactable = false;

        level3btn.interactable = false;

        level4btn.interactable = false;

        level5btn.interactable = false;

        level6btn.interactable = false;

        level7btn.interactable = false;

        level8btn.interactable = false;

        level9btn.interactable = false;



        lock1.SetActive(true);

        lock2.SetActive(true);

        lock3.SetActive(true);

        lock4.SetActive(true);

        lock5.SetActive(true);

        lock6.SetActive(true);

        lock7.SetActive(true);

        lock8.SetActive(true);

        // The ownership keys are set by the buy methods, so owned weapons open the scene with
        // their purchase overlay already hidden.
        if (PlayerPrefs.GetInt("Magnums") ==1)
        {
            purchasemagnum.SetActive(false);
        }

        if (PlayerPrefs.GetInt("DesartEagles") == 1)
        {
            purchasedesarteagle.SetActive(false);
        }

        if(PlayerPrefs.GetInt("OldShotGuns")==1)
        {
            purchaseoldshotgun.SetActive(false);

        }

        if (PlayerPrefs.GetInt("NewShotGuns") == 1)
        {
            purchasenewshotgun.SetActive(false);
        }

        if (PlayerPrefs.GetInt("OldRifles") == 1)
        {
            purchaseoldrifle.SetActive(false);
        }

        if (PlayerPrefs.GetInt("NewRifles") == 1)
        {
            purchasenewrifle.SetActive(false);
        }



        //level 1 conditions

        if (levelpassed == 1)
        {
            // Each block unlocks buttons 2..levelpassed+1 and locks 1..levelpassed. For example
            // levelpassed 3 opens level2btn to level4btn, hides lock1 to lock3 and animates
            // level4btn. Only the exact values 1 to 8 match; any other value leaves everything
            // locked.
            level2btn.interactable = true;

            lock1.SetActive(false);

            level2btn.GetComponent<Animator>().enabled =true;

           tutorialbtn.GetComponent<Animator>().enabled = false;
        }

        //level 2 conditions

        if (levelpassed == 2)
        {
            lock1.SetActive(false);

            lock2.SetActive(false);

            level2btn.interactable = true;

            level3btn.interactable = true;

           tutorialbtn.GetComponent<Animator>().enabled = false;

            level3btn.GetComponent<Animator>().enabled = true;
        }

        //level 3 conditions
        if (levelpassed == 3)
        {
            lock1.SetActive(false);

            lock2.SetActive(false);

            lock3.SetActive(false);

            level2btn.interactable = true;

            level3btn.interactable = true;

            level4btn.interactable = true;

           tutorialbtn.GetComponent<Animator>().enabled = false;

            level4btn.GetComponent<Animator>().enabled = true;
        }

        //level 4 conditions
        if (levelpassed == 4)
        {
            level2btn.interactable = true;

            level3btn.interactable = true;

            level4btn.interactable = true;

            level5btn.interactable = true;
           
            lock1.SetActive(false);

            lock2.SetActive(false);

            lock3.SetActive(false);

            lock4.SetActive(false);

            level5btn.GetComponent<Animator>().enabled = true;

            tutorialbtn.GetComponent<Animator>().enabled = false;
        }

        //level 5 conditions

        if (levelpassed == 5)
        {
            level2btn.interactable = true;

            level3btn.interactable = true;

            level4btn.interactable = true;

            level5btn.interactable = true;

            level6btn.interactable = true;

            lock1.SetActive(false);

            lock2.SetActive(false);

            lock3.SetActive(false);

            lock4.SetActive(false);

            lock5.SetActive(false);
            
           level6btn.GetComponent<Animator>().enabled = true;

            tutorialbtn.GetComponent<Animator>().enabled = false;
        }

        //level 6 conditions
        if (levelpassed == 6)
        {
            level2btn.interactable = true;

            level3btn.interactable = true;

            level4btn.interactable = true;

            level5btn.interactable = true;
           
            level6btn.interactable = true;
            
            level7btn.interactable = true;

            lock1.SetActive(false);
            
            lock2.SetActive(false);

            lock3.SetActive(false);

            lock4.SetActive(false);

            lock5.SetActive(false);

            lock6.SetActive(false);


            level7btn.GetComponent<Animator>().enabled = true;

            tutorialbtn.GetComponent<Animator>().enabled = false;
        }

        //level 7 conditions

        if (levelpassed == 7)
        {
            level2btn.interactable = true;

            level3btn.interactable = true;

            level4btn.interactable = true;

            level5btn.interactable = true;

            level6btn.interactable = true;

            level7btn.interactable = true;

            level8btn.interactable = true;

            lock1.SetActive(false);

            lock2.SetActive(false);

            lock3.SetActive(false);

            lock4.SetActive(false);

            lock5.SetActive(false);

            lock6.SetActive(false);

            lock7.SetActive(false);

            level8btn.GetComponent<Animator>().enabled = true;

            tutorialbtn.GetComponent<Animator>().enabled = false;
        }

        //level 8 conditions

        if (levelpassed == 8)
        {
            level2btn.interactable = true;

            level3btn.interactable = true;

            level4btn.interactable = true;

            level5btn.interactable = true;

            level6btn.interactable = true;


            level7btn.interactable = true;

            level8btn.interactable = true;

            level9btn.interactable = true;

            lock1.SetActive(false);

            lock2.SetActive(false);

            lock3.SetActive(false);

            lock4.SetActive(false);

            lock5.SetActive(false);

            lock6.SetActive(false);
            

            lock7.SetActive(false);
            
            lock8.SetActive(false);

            level9btn.GetComponent<Animator>().enabled = true;

            tutorialbtn.GetComponent<Animator>().enabled = false;
        }



        anim.GetComponent<Animator>();



        // The coin particles stay off until a purchase starts the wait coroutine.
        particle.GetComponent<UIParticleSystem>().enabled = false;

        // moneyAmount is still 0 here; the first Update replaces the text with the saved amount.
        moneyAmountText.text = "Money : " + moneyAmount.ToString();

        // Matches counter = 0 set below, so the first weapon panel is shown from the start.
        magnumpanel.gameObject.SetActive(true);

        desarteaglepanel.gameObject.SetActive(false);

        oldshotgunpanel.gameObject.SetActive(false);

        newshotgunpanel.gameObject.SetActive(false);

        oldriflepanel.gameObject.SetActive(false);

        newriflepanel.gameObject.SetActive(false);



        counter = 0;

        // Default icon states; Update overrides them on the first frame from the saved mute and
        // backgroundsound keys.
        Mutebtn.SetActive(true);

        UnMutebtn.SetActive(false);

        SoundON.SetActive(false);

        SoundOff.SetActive(true);



        selectbtns1.gameObject.SetActive(false);

        selectbtns2.gameObject.SetActive(false);

        selectbtns3.gameObject.SetActive(false);

        selectbtns4.gameObject.SetActive(false);

        selectbtns5.gameObject.SetActive(false);

        selectbtns6.gameObject.SetActive(false);
    }



    /// <summary>
    /// Starts the menu-to-shop transition and clears the opposite flags so the controller sees one
    /// transition request. It also saves the current money.
    /// </summary>
    public void Shop()

    {

        anim.SetBool("menutoshop", true);

        anim.SetBool("shoptomenu", false);

        anim.SetBool("menutosetting", false);

        anim.SetBool("settingtomenu", false);

        anim.SetBool("idle", false);

        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);

    }



    /// <summary>
    /// Returns from the shop. Only the shop flags and idle are touched; the settings flags keep
    /// their values.
    /// </summary>
    public void MainMenu()

    {

        anim.SetBool("menutoshop", false);

        anim.SetBool("shoptomenu", true);

        anim.SetBool("idle", true);



    }



    /// <summary>
    /// Returns from settings to the main menu and clears the shop flags as well.
    /// </summary>
    public void MainMenu1()

    {

        anim.SetBool("menutosetting", false);

        anim.SetBool("settingtomenu", true);

        anim.SetBool("menutoshop", false);

        anim.SetBool("shoptomenu", false);

        anim.SetBool("idle", true);



    }



    /// <summary>
    /// Closes the stage menu by clearing stageon and raising stageoff, and clears every
    /// menu/shop/setting flag so the animator settles in idle.
    /// </summary>
    public void FromShopToMainMenu()

    {

        anim.SetBool("stageon", false);

        anim.SetBool("menutosetting", false);

        anim.SetBool("settingtomenu", false);

        anim.SetBool("menutoshop", false);

        anim.SetBool("shoptomenu", false);

        anim.SetBool("stageoff", true);

        anim.SetBool("idle", true);

    }



    /// <summary>
    /// Opens the settings menu and clears the return and idle flags that would compete with it.
    /// </summary>
    public void settings()

    {



        anim.SetBool("menutosetting", true);

        anim.SetBool("settingtomenu", false);

        anim.SetBool("menutoshop", false);

        anim.SetBool("shoptomenu", false);

        anim.SetBool("idle", false);
    }

    /// <summary>
    /// Called every frame from Update, so right and left only change counter and the panel swap
    /// follows on the next frame. A counter outside 0..5 would leave the panels unchanged.
    /// </summary>
    public void checkvalues()
    {
        if (counter == 0)
        {

            magnumpanel.SetActive(true);

            desarteaglepanel.SetActive(false);

            oldshotgunpanel.SetActive(false);

            newshotgunpanel.SetActive(false);

            oldriflepanel.SetActive(false);

            newriflepanel.SetActive(false);
        }

        else if (counter == 1)
        {

            magnumpanel.SetActive(false);

            desarteaglepanel.SetActive(true);

            oldshotgunpanel.SetActive(false);

            newshotgunpanel.SetActive(false);

            oldriflepanel.SetActive(false);

            newriflepanel.SetActive(false);
        }

        else if (counter == 2)
        {

            magnumpanel.SetActive(false);

            desarteaglepanel.SetActive(false);

            oldshotgunpanel.SetActive(true);

            newshotgunpanel.SetActive(false);

            oldriflepanel.SetActive(false);

            newriflepanel.SetActive(false);
        }

        else if (counter == 3)
        {

            magnumpanel.SetActive(false);

            desarteaglepanel.SetActive(false);

            oldshotgunpanel.SetActive(false);

            newshotgunpanel.SetActive(true);

            oldriflepanel.SetActive(false);

            newriflepanel.SetActive(false);
        }

        else if (counter == 4)
        {

            magnumpanel.SetActive(false);

            desarteaglepanel.SetActive(false);

            oldshotgunpanel.SetActive(false);

            newshotgunpanel.SetActive(false);

            oldriflepanel.SetActive(true);

            newriflepanel.SetActive(false);
        }

        else if (counter == 5)
        {

            magnumpanel.SetActive(false);

            desarteaglepanel.SetActive(false);

            oldshotgunpanel.SetActive(false);

            newshotgunpanel.SetActive(false);

            oldriflepanel.SetActive(false);

            newriflepanel.SetActive(true);
        }
    }
    /// <summary>
    /// Purchase feedback: plays the "coin" sound through the scene's AudioManager and shows the
    /// particles for three seconds before turning them off again.
    /// </summary>
    IEnumerator wait()

    {

        FindObjectOfType<AudioManager>().Play("coin");

        particle.GetComponent<UIParticleSystem>().enabled = true;       

        yield return new WaitForSeconds(3);

        particle.GetComponent<UIParticleSystem>().enabled = false;

    }



    /// <summary>
    /// Polls PlayerPrefs every frame and rebuilds the sound icons, money text, panel visibility,
    /// buy/select button swap and buy-button affordability from it.
    /// </summary>
    void Update()
    {
        // Only the values 1 and 0 are handled. Any other stored value leaves the icons as they
        // were.
        if (PlayerPrefs.GetInt("backgroundsound") == 1)
        {
            backgroundmusicoff.SetActive(false);

            SoundON.SetActive(true);

            SoundOff.SetActive(false);
        }

        if (PlayerPrefs.GetInt("backgroundsound") == 0)
        {
            backgroundmusicoff.SetActive(true);

            SoundON.SetActive(false);

            SoundOff.SetActive(true);
        }

        if (PlayerPrefs.GetInt("mute") == 0)
        {
            UnMutebtn.SetActive(false);

            Mutebtn.SetActive(true);
        }

        if (PlayerPrefs.GetInt("mute") == 1)
        {
            UnMutebtn.SetActive(true);

            Mutebtn.SetActive(false);
        }

        // The money is read before checkingbtn but the sold flags only afterwards, so checkingbtn
        // works with the flags cached on the previous frame.
        moneyAmount = PlayerPrefs.GetInt("MoneyAmount");

        checkvalues();

        checkingbtn();

        moneyAmountText.text = "Money : " + moneyAmount.ToString();

        isNewRifleSold = PlayerPrefs.GetInt("IsNewRifleSold");

        isOldRifleSold = PlayerPrefs.GetInt("IsOldRifleSold");

        isGunSold = PlayerPrefs.GetInt("IsGunSold");

        isGunSold1 = PlayerPrefs.GetInt("IsGunSold1");

        isNewShotGunSold = PlayerPrefs.GetInt("IsNewShotGunSold");

        isOldShotGunSold = PlayerPrefs.GetInt("IsOldShotGunSold");

        currentGunSold = PlayerPrefs.GetString("CurrentGunSold");



        // Affordability check per weapon, prices 1000, 2000, 2500, 3500, 4000 and 4500. With 3000
        // money and nothing sold, buttons 1 to 3 are clickable and 4 to 6 are not.
        if (moneyAmount >= 1000 && isGunSold == 0)

        {

            buyButton1.interactable = true;

        }

        else

        {

            buyButton1.interactable = false;

        }



        if (moneyAmount >= 2000 && isGunSold1 == 0)

        {

            buyButton2.interactable = true;

        }

        else

        {

            buyButton2.interactable = false;

        }



        if (moneyAmount >= 2500 && isOldShotGunSold == 0)

        {

            buyButton3.interactable = true;

        }

        else

        {

            buyButton3.interactable = false;

        }





        if (moneyAmount >= 3500 && isNewShotGunSold == 0)

        {

            buyButton4.interactable = true;

        }

        else

        {

            buyButton4.interactable = false;

        }





        if (moneyAmount >= 4000 && isOldRifleSold == 0)

        {

            buyButton5.interactable = true;

        }

        else

        {

            buyButton5.interactable = false;

        }



        if (moneyAmount >= 4500 && isNewRifleSold == 0)

        {

            buyButton6.interactable = true;

        }

        else

        {

            buyButton6.interactable = false;

        }



    }



    /// <summary>
    /// Next weapon. From 5 the counter becomes 6, exceeds maxcount and wraps to mincounter 0.
    /// </summary>
    public void right()

    {

        counter++;

        Debug.Log(counter);

        if (counter > maxcount)

        {

            counter = mincounter;

        }

    }



    /// <summary>
    /// Previous weapon. From 0 the counter becomes -1, drops below mincounter and wraps to maxcount
    /// 5. The log shows the value before the step.
    /// </summary>
    public void left()

    {

        Debug.Log(counter);

        counter--;

        if (counter < mincounter)

        {

            counter = maxcount;

        }



    }



    /// <summary>
    /// delay to delay5 are called by name through Invoke one second after a purchase, so renaming
    /// them breaks those string calls.
    /// </summary>
    void delay()

    {

        purchasemagnum.SetActive(false);

    }
    void delay1()

    {

        purchasedesarteagle.SetActive(false);

    }

    void delay2() {

        purchaseoldshotgun.SetActive(false);

    }

    void delay3()
    {
        purchasenewshotgun.SetActive(false);
    }

    void delay4()
    {
        purchaseoldrifle.SetActive(false);
    }

    void delay5()
    {
        purchasenewrifle.SetActive(false);
    }

    /// <summary>
    /// Buys the first weapon for 1000. The method itself does not check the balance; it relies on
    /// Update leaving buyButton1 clickable only when money is at least 1000 and the weapon is
    /// unsold.
    /// </summary>
    public void buyGun()

    {

        StartCoroutine(wait());

        moneyAmount = moneyAmount - 1000;

        // Saved at once because Update overwrites moneyAmount from PlayerPrefs on the next frame.
        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);

        PlayerPrefs.SetInt("IsGunSold", 1);

        gunPrice.text = "Sold";        

        buyButton1.gameObject.SetActive(false);

        selectbtns1.gameObject.SetActive(true);

        // The purchased weapon also becomes the equipped one; the select methods write the same
        // name strings to this key.
        PlayerPrefs.SetString("CurrentGunSold", "Magnum");

        PlayerPrefs.SetInt("Magnums", 1);

        // Hides the purchase overlay after one second, while the coin particles from wait are
        // still running.
        Invoke("delay", 1f);
    }



    /// <summary>
    /// Same flow as buyGun for the second weapon at 2000, with its own sold key, label and overlay.
    /// </summary>
    public void buyGun1()

    {

        StartCoroutine(wait());

        moneyAmount = moneyAmount - 2000;

        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);

        PlayerPrefs.SetInt("IsGunSold1", 1);

        gun1price.text = "Sold";

        buyButton2.gameObject.SetActive(false);

        selectbtns2.gameObject.SetActive(true);

        PlayerPrefs.SetString("CurrentGunSold", "Desarteagle");

        PlayerPrefs.SetInt("DesartEagles", 1);

        Invoke("delay1", 1f);
    }



    /// <summary>
    /// Same flow for the third weapon at 2500.
    /// </summary>
    public void oldshotGun() {


        StartCoroutine(wait());



        moneyAmount = moneyAmount - 2500;

        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);

        PlayerPrefs.SetInt("IsOldShotGunSold", 1);

        oldshotgunprice.text = "Sold";

        buyButton3.gameObject.SetActive(false);

        selectbtns3.gameObject.SetActive(true);

        PlayerPrefs.SetString("CurrentGunSold", "Oldshotgun");

        PlayerPrefs.SetInt("OldShotGuns",1);
        Invoke("delay2", 1f);

    }



    /// <summary>
    /// Same flow for the fourth weapon at 3500.
    /// </summary>
    public void newshotGun() {

        StartCoroutine(wait());



        moneyAmount = moneyAmount - 3500;

        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);



        PlayerPrefs.SetInt("IsNewShotGunSold", 1);

        newshotgunprice.text = "Sold";

        buyButton4.gameObject.SetActive(false);

        selectbtns4.gameObject.SetActive(true);

        PlayerPrefs.SetString("CurrentGunSold", "Newshotgun");

        PlayerPrefs.SetInt("NewShotGuns",1);
        Invoke("delay3", 1f);
    }



    /// <summary>
    /// Same flow for the fifth weapon at 4000.
    /// </summary>
    public void buyoldRifle()

    {

        StartCoroutine(wait());

        moneyAmount = moneyAmount - 4000;

        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);



        PlayerPrefs.SetInt("IsOldRifleSold", 1);

        oldriflePrice.text = "Sold";

        buyButton5.gameObject.SetActive(false);

        selectbtns5.gameObject.SetActive(true);

        PlayerPrefs.SetString("CurrentGunSold", "Oldrifle");

        PlayerPrefs.SetInt("OldRifles",1);
        Invoke("delay4", 1f);
    }



    /// <summary>
    /// Same flow for the sixth weapon at 4500.
    /// </summary>
    public void buynewRifle()

    {

        StartCoroutine(wait());

        moneyAmount = moneyAmount - 4500;

        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);



        PlayerPrefs.SetInt("IsNewRifleSold", 1);

        newriflePrice.text = "Sold";

        buyButton6.gameObject.SetActive(false);

        selectbtns6.gameObject.SetActive(true);

        PlayerPrefs.SetString("CurrentGunSold", "Newrifle");

        PlayerPrefs.SetInt("NewRifles",1);
        Invoke("delay5", 1f);
    }



    /// <summary>
    /// Equips the first weapon by writing its name to CurrentGunSold and relabels its price text.
    /// Other labels keep whatever they showed.
    /// </summary>
    public void selectbtn1()

    {

        gunPrice.text = "equiped";

        PlayerPrefs.SetString("CurrentGunSold", "Magnum");

        Debug.Log("selecting wepon1");

        
    
            // The default argument is used only when the key is missing; here it was just written,
            // so the stored value is logged.
            Debug.Log(PlayerPrefs.GetString("CurrentGunSold", "Magnum"));
    }



    public void selectbtn2()

    {

        gun1price.text = "equiped";

        PlayerPrefs.SetString("CurrentGunSold", "Desarteagle");

        Debug.Log(PlayerPrefs.GetString("CurrentGunSold", "Desarteagle"));

    }



    public void selectbtn3()

    {

        oldshotgunprice.text = "equiped";

        Debug.Log("selecting wepon3");

        PlayerPrefs.SetString("CurrentGunSold", "Oldshotgun");

    }



    public void selectbtn4()

    {

        newshotgunprice.text = "equiped";

        Debug.Log("selecting wepon4");

        PlayerPrefs.SetString("CurrentGunSold", "Newshotgun");

    }



    public void selectbtn5()

    {

        oldriflePrice.text = "equiped";

        Debug.Log("selecting wepon5");

        PlayerPrefs.SetString("CurrentGunSold", "Oldrifle");

    }



    public void selectbtn6()

    {

        newriflePrice.text = "equiped";

        Debug.Log("selecting wepon6");

        PlayerPrefs.SetString("CurrentGunSold", "Newrifle");

    }



    /// <summary>
    /// Restores the shop UI to its unpurchased look and then wipes every PlayerPrefs key, including
    /// mute, music, level progress, privacy choice and ownership.
    /// </summary>
    public void resetPlayerPrefs()

    {

        FindObjectOfType<AudioManager>().Play("click");



        moneyAmount = 0;



        buyButton1.gameObject.SetActive(true);

        buyButton2.gameObject.SetActive(true);

        buyButton3.gameObject.SetActive(true);

        buyButton4.gameObject.SetActive(true);

        buyButton5.gameObject.SetActive(true);

        buyButton6.gameObject.SetActive(true);



        selectbtns1.gameObject.SetActive(false);

        selectbtns2.gameObject.SetActive(false);

        selectbtns3.gameObject.SetActive(false);

        selectbtns4.gameObject.SetActive(false);

        selectbtns5.gameObject.SetActive(false);

        selectbtns6.gameObject.SetActive(false);



        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);



        // Labels are reset by hand because the price texts are only changed by code, never rebuilt
        // from PlayerPrefs.
        gunPrice.text = "Price 1000";

        gun1price.text = "Price 2000";

        oldshotgunprice.text = "Price 2500";

        newshotgunprice.text = "Price 3500";

        newriflePrice.text = "Price 4500";

        oldriflePrice.text = "Price 4000";

        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Relocks every stage button and lock icon as at the start of Start, then wipes all
    /// PlayerPrefs keys, money and purchases included.
    /// </summary>
    public void resetPlayerPrefsStagebtn()
    {
        level2btn.interactable = false;

        level3btn.interactable = false;

        level4btn.interactable = false;

        level5btn.interactable = false;

        level6btn.interactable = false;

        level7btn.interactable = false;

        level8btn.interactable = false;

        level9btn.interactable = false;

        lock1.SetActive(true);

        lock2.SetActive(true);

        lock3.SetActive(true);

        lock4.SetActive(true);

        lock5.SetActive(true);

        lock6.SetActive(true);

        lock7.SetActive(true);

        lock8.SetActive(true);

        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Shows either the buy or the select button for each weapon from the cached sold flags.
    /// Because Update calls it every frame, a button hidden by a buy method stays hidden only while
    /// the saved flag is 1.
    /// </summary>
    public void checkingbtn()

    {

        if (isGunSold == 1)
        {

            buyButton1.gameObject.SetActive(false);

            selectbtns1.gameObject.SetActive(true);

        }
        else
        {
            buyButton1.gameObject.SetActive(true);

            selectbtns1.gameObject.SetActive(false);
        }

        if (isGunSold1 == 1)

        {

            buyButton2.gameObject.SetActive(false);

            selectbtns2.gameObject.SetActive(true);

        }
        else
        {
            buyButton2.gameObject.SetActive(true);

            selectbtns2.gameObject.SetActive(false);
        }

        if (isOldShotGunSold == 1)

        {

            buyButton3.gameObject.SetActive(false);

            selectbtns3.gameObject.SetActive(true);

        }
        else
        {
            buyButton3.gameObject.SetActive(true);

            selectbtns3.gameObject.SetActive(false);
        }

        if (isNewShotGunSold == 1)

        {

            buyButton4.gameObject.SetActive(false);

            selectbtns4.gameObject.SetActive(true);

        }
        else
        {
            buyButton4.gameObject.SetActive(true);

            selectbtns4.gameObject.SetActive(false);
        }

        if (isOldRifleSold == 1)

        {

            buyButton5.gameObject.SetActive(false);

            selectbtns5.gameObject.SetActive(true);

        }
        else
        {
            buyButton5.gameObject.SetActive(true);

            selectbtns5.gameObject.SetActive(false);
        }



        if (isNewRifleSold == 1)

        {

            buyButton6.gameObject.SetActive(false);

            selectbtns6.gameObject.SetActive(true);

        }
        else
        {
            buyButton6.gameObject.SetActive(true);

            selectbtns6.gameObject.SetActive(false);
        }        
         
    }

    /// <summary>
    /// Application.Quit closes the built player. In the editor it does nothing, so only the click
    /// sound is heard there.
    /// </summary>
    public void Quit()
   {
       FindObjectOfType<AudioManager>().Play("click");
       Application.Quit();
      
   }

    /// <summary>
    /// sceneIndex is a build-settings index. The stage menu is hidden and the loading canvas shown
    /// before the one-second wait, and money is saved so the next scene can read it.
    /// </summary>
    public void Loadlevel(int sceneIndex)

    {

        stagemenu.SetActive(false);

        reloadingcanvas.SetActive(true);

        FindObjectOfType<AudioManager>().Play("click");

        PlayerPrefs.SetInt("MoneyAmount", moneyAmount);

        StartCoroutine(waitforloading(sceneIndex));

    }

    /// <summary>
    /// Waits one second of scaled time before loading. Start set timeScale to 1, so the delay is
    /// real.
    /// </summary>
    IEnumerator waitforloading(int index) {

        yield return new WaitForSeconds(1);

        StartCoroutine(LoadAsynchronously(index));

    }



    IEnumerator LoadAsynchronously(int sceneIndex)

    {

        // The load starts before the loading UI is shown; both happen in the same frame, so
        // nothing renders in between.
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);



        reloadingcanvas.SetActive(true);



        LoadingScreen.SetActive(true);



        while (!operation.isDone)

        {

            // Unity reports progress up to 0.9 until the scene activates, so dividing by 0.9 maps
            // the loading phase onto 0..1. For example 0.45 shows as 0.5 and 0.9 fills the slider.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);



            slider.value = progress;



            yield return null;

        }

        

    }



    /// <summary>
    /// Opens the stage menu; FromShopToMainMenu reverses these flags.
    /// </summary>
    public void stages()

    {

        anim.SetBool("stageon", true);

        anim.SetBool("stageoff", false);

        anim.SetBool("idle", false);



    }



    /// <summary>
    /// Silences all audio through the global listener volume and saves mute 1, which Start
    /// reapplies on the next scene load.
    /// </summary>
    public void Mute()

    {

        AudioListener.volume = 0;



        UnMutebtn.SetActive(true);

        Mutebtn.SetActive(false);

        PlayerPrefs.SetInt("mute", 1);

        print("mute");

    }



    /// <summary>
    /// Restores full volume and saves mute 0.
    /// </summary>
    public void UnMute()

    {

        AudioListener.volume = 1;



        UnMutebtn.SetActive(false);

        Mutebtn.SetActive(true);



        PlayerPrefs.SetInt("mute", 0);

        print("unmute");

    }



    /// <summary>
    /// Stops the AudioSource of sounds[1] on the AudioManager singleton and saves backgroundsound
    /// 1, which Update then keeps reflected in the icons.
    /// </summary>
    public void BackgroundOff()

    {

        AudioManager.instance.sounds[1].source.Stop();



        SoundON.SetActive(true);

        SoundOff.SetActive(false);



        backgroundmusicoff.SetActive(false);

        PlayerPrefs.SetInt("backgroundsound", 1);

    }



    /// <summary>
    /// Restarts sounds[1] and saves backgroundsound 0.
    /// </summary>
    public void BackgroundOn()

    {

        AudioManager.instance.sounds[1].source.Play();



        SoundON.SetActive(false);

        SoundOff.SetActive(true);



        backgroundmusicoff.SetActive(true);

        PlayerPrefs.SetInt("backgroundsound", 0);

    }



    public void treasuremenuon()

    {

        treasuremenu.SetActive(true);
     

    }



    public void treasuremenuoff()
    { 

       treasuremenu.SetActive(false);

    }



    /// <summary>
    /// Saves the privacy choice as 1 under the GDPRConstent key (spelled as stored) and closes the
    /// panel.
    /// </summary>
    public void privacyaccept()

    {

        FindObjectOfType<AudioManager>().Play("click");

        privacypanel.SetActive(false);

        PlayerPrefs.SetInt("GDPRConstent", 1);

    }



    /// <summary>
    /// Saves the privacy choice as 0 under the same key. This is the same value a missing key
    /// returns.
    /// </summary>
    public void privacydeclined()

    {
        FindObjectOfType<AudioManager>().Play("click");

        privacypanel.SetActive(false);

        PlayerPrefs.SetInt("GDPRConstent", 0);

    }



    public void privacypanelon()

    {

        FindObjectOfType<AudioManager>().Play("click");

        Debug.Log("privacy panel on");

        privacypanel.SetActive(true);
    }
    /// <summary>
    /// Opens an external store page in the system browser or store app.
    /// </summary>
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=BelrivoGames");
    }

    public void RateUs()
    {
       Application.OpenURL("https://play.google.com/store/apps/details?id=com.gg.zombieshooter");
    }
}
