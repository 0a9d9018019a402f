/*
 * Runs the main menu and a six-slot gun shop carousel. Start loads the saved money and six
 * purchase flags from PlayerPrefs and shows only the main menu panel. The left and right buttons
 * move counter through 0 to 5 with wraparound. Update calls checkvalues every frame: it shows the
 * current slot and its price text, shows either the purchase or the select button according to the
 * saved flag, sets four stat bars, and hides the other five slots through the imageNfalse helpers.
 * Separate panel methods switch between the main menu, shop and settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainmenuscript : MonoBehaviour {
    // placeholder for moneyAmount at the start.
    int moneyAmount;

    // GameObjects with menus is assgied.
    public GameObject shopPanel;
    public GameObject mainMenu;
    public  GameObject settingmenu;
   
    // placeholder for counter of cylcinc.
    int counter;
    // placeholder for mincounter for cylcing .
    int mincounter;
    // display amoutn from file.
    public Text moneyAmountText;
    // images is assgied in array.
    public GameObject[] image;
    // buttons for seleect gun.
    public GameObject[] selectbtns;
    // buttons for purchase gun.
    public GameObject[] button;
    // texts for showing gun amount.
    public Text[] texts;
    // ON/OFF gameobjects.
    public GameObject[] TextONOFF;
    //fillimages.
    public Image[] fillImage;
    
    
    // values for the gun p;rchases.
    int isNewRifleSold;
    /// <summary>
    /// Slot mapping in checkvalues: counter 0 reads isGunSold, 1 isGunSold1, 2 isOldShotGunSold, 3
    /// isNewShotGunSold, 4 isOldRifleSold and 5 isNewRifleSold; only a value of exactly 1 counts as
    /// bought.
    /// </summary>
    int isOldRifleSold;
    int isGunSold;
    int isGunSold1;
    int isNewShotGunSold;
    int isOldShotGunSold;
    
    // maximumcounter is assgined to 5
    int maxcount =5;
    // Use this for initialization
    void Start () {
        // GetInt returns 0 for a missing key, so a first run starts with no money and no gun
        // bought.
        moneyAmount = PlayerPrefs.GetInt ("MoneyAmount");
        isNewRifleSold = PlayerPrefs.GetInt ("IsNewRifleSold");
        isOldRifleSold = PlayerPrefs.GetInt ("IsOldRifleSold");
        isGunSold = PlayerPrefs.GetInt ("IsGunSold");
        isGunSold1 = PlayerPrefs.GetInt ("IsGunSold1");
        isNewShotGunSold = PlayerPrefs.GetInt ("IsNewShotGunSold");
        isOldShotGunSold = PlayerPrefs.GetInt ("IsOldShotGunSold");
        // The carousel always opens on slot 0 when the scene starts.
        counter = 0;
        mainMenu.SetActive (true);
        shopPanel.SetActive (false);
        settingmenu.SetActive (false);

    }
   public  void stage1 () {

        // Time is restored first because a scene loaded while timeScale is 0 would stay frozen;
        // the scene name must exist in the build settings.
        Time.timeScale = 1;

        SceneManager.LoadScene ("Level#03");

    }
    public void Shop () {
        // Writes back the amount read in Start; nothing in this class changes moneyAmount, so the
        // saved value is stored again unchanged.
        PlayerPrefs.SetInt ("MoneyAmount", moneyAmount);
        shopPanel.SetActive (true);
        mainMenu.SetActive (false);
        settingmenu.SetActive (false);
    }
    public void Quit () {

        Application.Quit ();
    }
    public void MainMenu () {
        // MainMenu and settings both reset timeScale to 1 as well as switching panels.
        Time.timeScale = 1;
        shopPanel.SetActive (false);
        mainMenu.SetActive (true);
         settingmenu.SetActive (false);
    }
    public void settings(){
        Time.timeScale = 1;
        shopPanel.SetActive(false);
         mainMenu.SetActive (false);
         settingmenu.SetActive (true);
    }
   /// <summary>
   /// Wraps forward: from 5 the counter becomes 6, exceeds maxcount and returns to mincounter,
   /// which is never assigned and so stays 0.
   /// </summary>
   public  void right () {

                counter++;
                Debug.Log (counter);
                if (counter > maxcount) {
                    counter = mincounter;
                    }
            

        }

   public void left () {
        
                // Logs the value before the decrement; from 0 the counter goes to -1 and wraps to
                // maxcount, 5.
                Debug.Log (counter);
                counter--;
                if (counter < mincounter) {
                    counter = maxcount;
                    }
            

        }
    /// <summary>
    /// Expects image, selectbtns, button, texts and TextONOFF to hold six entries and fillImage
    /// four; a counter outside 0 to 5 matches no branch and changes nothing.
    /// </summary>
    public void checkvalues () {

        if (counter == 0) {

            image[0].SetActive (true);
            TextONOFF[0].SetActive (true);
           
            // The price is only display text in this class.
            texts[0].text = "Price 500$" ;
      // fill amounts are assgined for different sized guns.

            if (isGunSold == 1) {
                // Flag 1 means bought, so the purchase button is hidden and the select button
                // shown; any other value shows the reverse.
                button[0].SetActive (false);
                selectbtns[0].SetActive (true);
                
                    

            } else {
                button[0].SetActive (true);
                selectbtns[0].SetActive (false);
            }
            // The four bars use fill fractions from 0 to 1, so 0.2 shows a fifth of the bar.
            fillImage[0].fillAmount=0.2f;
            fillImage[1].fillAmount=0.1f;
            fillImage[2].fillAmount=0.6f;
            fillImage[3].fillAmount=0.4f;

           // this things would be falsed when they arent used.
            image2false ();
            // Because this runs every frame, whichever slot was shown before the last left or
            // right press is hidden within a frame.
            image3false ();
            image4false ();
            image5false ();
            image6false ();

        } else if (counter == 1) {

            image[1].SetActive (true);
            TextONOFF[1].SetActive (true);
            texts[1].text =  "Price 1000$" ;
            if (isGunSold1 == 1) {
                button[1].SetActive (false);
                selectbtns[1].SetActive (true);
                
            } else {
                button[1].SetActive (true);
                selectbtns[1].SetActive (false);
            }
            fillImage[0].fillAmount=0.1f;
            fillImage[1].fillAmount=0.2f;
            fillImage[2].fillAmount=0.6f;
            fillImage[3].fillAmount=0.5f;
            
           // this things would be falsed when they arent used.
           
            image1false ();
            image3false ();
            image4false ();
            image5false ();
            image6false ();

        } else if (counter == 2) {

            image[2].SetActive (true);
            TextONOFF[2].SetActive (true);
            texts[2].text =  "Price 1500$" ;
            if (isOldShotGunSold == 1) {
                button[2].SetActive (false);
                selectbtns[2].SetActive (true);
              
            } else {
                button[2].SetActive (true);
                selectbtns[2].SetActive (false);
            }
        fillImage[0].fillAmount=0.7f;
            fillImage[1].fillAmount=0.2f;
            fillImage[2].fillAmount=0.2f;
            fillImage[3].fillAmount=0.2f;
            image1false ();
            image2false ();
            image4false ();
            image5false ();
            image6false ();

        } else if (counter == 3) {

            image[3].SetActive (true);
            TextONOFF[3].SetActive (true);
             texts[3].text =  "Price 2000$" ;
            if (isNewShotGunSold == 1) {
                button[3].SetActive (false);
                selectbtns[3].SetActive (true);
               
            } else {
                button[3].SetActive (true);
                selectbtns[3].SetActive (false);
            }
            fillImage[0].fillAmount=0.4f;
            fillImage[1].fillAmount=0.2f;
            fillImage[2].fillAmount=0.6f;
            fillImage[3].fillAmount=0.4f;
            
            image1false ();

            image2false ();
            image3false ();
            image5false ();
            image6false ();

        } else if (counter == 4) {

            image[4].SetActive (true);
            TextONOFF[4].SetActive (true);
             texts[4].text =  "Price 2500$" ;
            if (isOldRifleSold == 1) {
                button[4].SetActive (false);
                selectbtns[4].SetActive (true);
               
            } else {
                button[4].SetActive (true);
                selectbtns[4].SetActive (false);
            }
            fillImage[0].fillAmount=0.6f;
            fillImage[1].fillAmount=0.7f;
            fillImage[2].fillAmount=0.8f;
            fillImage[3].fillAmount=0.5f;
            
            image1false ();
            image2false ();
            image3false ();
            image4false ();
            image6false ();

        } else if (counter == 5) {

            image[5].SetActive (true);
            TextONOFF[5].SetActive (true);
            texts[5].text =  "Price 3500$" ;
           if (isNewRifleSold == 1) {
                button[5].SetActive (false);
                selectbtns[5].SetActive (true);
               
            } else {
                button[5].SetActive (true);
                selectbtns[5].SetActive (false);
            }
            fillImage[0].fillAmount=0.5f;
            fillImage[1].fillAmount=0.7f;
            fillImage[2].fillAmount=0.8f;
            fillImage[3].fillAmount=0.3f;
            image1false ();
            image2false ();
            image3false ();
            image4false ();
            image5false ();

        }
    }
    // Update is called once per frame
    void Update () {

        // Text and slot state are rebuilt every frame, so flags changed elsewhere show only once
        // the scene reloads them in Start.
        moneyAmountText.text = "Money : " + moneyAmount;
        checkvalues ();

    }
    // these would be eleimnated when not used.
    void image1false () {
        // Each helper hides the image, purchase button, select button and on/off object of one
        // slot, whose index is the helper's number minus one.
        image[0].SetActive (false);
        button[0].SetActive (false);
        selectbtns[0].SetActive (false);
        TextONOFF[0].SetActive (false);
    }
    void image2false () {
        image[1].SetActive (false);
        button[1].SetActive (false);
        selectbtns[1].SetActive (false);
        TextONOFF[1].SetActive (false);

    }
    void image3false () {
        image[2].SetActive (false);
        button[2].SetActive (false);
        selectbtns[2].SetActive (false);
        TextONOFF[2].SetActive (false);

    }
    void image4false () {
        image[3].SetActive (false);
        button[3].SetActive (false);
        selectbtns[3].SetActive (false);
        TextONOFF[3].SetActive (false);

    }
    void image5false () {
        image[4].SetActive (false);
        button[4].SetActive (false);
        selectbtns[4].SetActive (false);
        TextONOFF[4].SetActive (false);

    }
    void image6false () {
        image[5].SetActive (false);
        button[5].SetActive (false);
        selectbtns[5].SetActive (false);
        TextONOFF[5].SetActive (false);

    }

}
