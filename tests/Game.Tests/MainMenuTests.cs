/*
 * Exercises the main menu scripts: the shop controller's stage select, gun browsing, buying and
 * equipping, sound settings, progress reset, menu animator moves and asynchronous stage load, plus
 * the canvas switcher, the older main menu script, the loading menu, scene buttons and daily
 * rewards. Each test builds its object through Make, so inspector fields are wired and the setup
 * lambda runs before Awake, then drives time with Frame and Run. Checks read PlayerPrefs, active
 * objects, button interactability, played sounds and the active scene. The helper arrays keep
 * buttons, locks and panels in one fixed order so results compare as whole sequences.
 */
using System;
using System.Linq;
using NiobiumStudios;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : SceneTest
{
    /// <summary>
    /// Adds Animators to the eight stage buttons and the tutorial button and a UIParticleSystem to
    /// the particle object before Awake, since the tests read their enabled flags.
    /// </summary>
    static ShopControlScript Shop()
    {
        Audio();
        return Make<ShopControlScript>(s =>
        {
            foreach (Button b in Levels(s).Append(s.tutorialbtn))
            {
                b.gameObject.AddComponent<Animator>();
            }
            s.particle.AddComponent<UIParticleSystem>();
        });
    }

    /// <summary>
    /// Stage buttons for levels 2 to 9; Locks lists their lock icons in the same order, index for
    /// index.
    /// </summary>
    static Button[] Levels(ShopControlScript s) => new[] { s.level2btn, s.level3btn, s.level4btn, s.level5btn, s.level6btn, s.level7btn, s.level8btn, s.level9btn };

    static GameObject[] Locks(ShopControlScript s) => new[] { s.lock1, s.lock2, s.lock3, s.lock4, s.lock5, s.lock6, s.lock7, s.lock8 };

    /// <summary>
    /// Gun panels in browse order, magnum at 0 through newrifle at 5.
    /// </summary>
    static GameObject[] Panels(ShopControlScript s) => new[] { s.magnumpanel, s.desarteaglepanel, s.oldshotgunpanel, s.newshotgunpanel, s.oldriflepanel, s.newriflepanel };

    // The index of the one object showing, or -1 where not exactly one shows.
    static int Showing(GameObject[] objects) => objects.Count(o => o.activeSelf) == 1 ? Array.FindIndex(objects, o => o.activeSelf) : -1;

    /// <summary>
    /// LevelPassed 3 opens the first three stage buttons and hides their locks; only the newest
    /// opened button, level4btn, keeps its Animator running, and the tutorial's stops.
    /// </summary>
    [Fact]
    public void StageSelectOpensTheLevelsPassed()
    {
        PlayerPrefs.SetInt("LevelPassed", 3);
        ShopControlScript shop = Shop();
        Frame();
        Assert.Equal(new[] { true, true, true, false, false, false, false, false }, Levels(shop).Select(b => b.interactable));
        Assert.Equal(new[] { false, false, false, true, true, true, true, true }, Locks(shop).Select(l => l.activeSelf));
        Assert.True(shop.level4btn.GetComponent<Animator>().enabled);
        Assert.False(shop.level3btn.GetComponent<Animator>().enabled);
        Assert.False(shop.tutorialbtn.GetComponent<Animator>().enabled);
    }

    /// <summary>
    /// With nothing passed every stage stays locked, and the tutorial button is the one animated.
    /// </summary>
    [Fact]
    public void StageSelectWithNothingPassedLeavesAllLocked()
    {
        ShopControlScript shop = Shop();
        Frame();
        Assert.All(Levels(shop), b => Assert.False(b.interactable));
        Assert.All(Locks(shop), l => Assert.True(l.activeSelf));
        Assert.True(shop.tutorialbtn.GetComponent<Animator>().enabled);
    }

    /// <summary>
    /// Browsing starts on panel 0; left wraps to 5, and two rights go 5 to 0 to 1, showing exactly
    /// one panel each time.
    /// </summary>
    [Fact]
    public void ShopBrowsingWrapsBothWaysAndShowsOnlyThatGun()
    {
        ShopControlScript shop = Shop();
        Frame();
        Assert.Equal(0, Showing(Panels(shop)));
        shop.left();
        Frame();
        Assert.Equal(5, Showing(Panels(shop)));
        shop.right();
        shop.right();
        Frame();
        Assert.Equal(1, Showing(Panels(shop)));
    }

    /// <summary>
    /// With 2600 and the magnum sold, buy buttons open only for the 2000 and 2500 guns; the sold
    /// magnum's is closed, as are those from 3500 up.
    /// </summary>
    [Fact]
    public void BuyButtonsOpenOnlyWhereTheMoneyCoversTheGun()
    {
        PlayerPrefs.SetInt("MoneyAmount", 2600);
        PlayerPrefs.SetInt("IsGunSold", 1);
        ShopControlScript shop = Shop();
        Frame();
        Button[] buy = { shop.buyButton1, shop.buyButton2, shop.buyButton3, shop.buyButton4, shop.buyButton5, shop.buyButton6 };
        Assert.Equal(new[] { false, true, true, false, false, false }, buy.Select(b => b.interactable));
        Assert.Equal("Money : 2600", shop.moneyAmountText.text);
    }

    [Fact]
    public void BuyingEachGunTakesItsPriceAndMarksItSold()
    {
        // 17500 is exactly 1000 + 2000 + 2500 + 3500 + 4000 + 4500, so each buy in turn is
        // affordable and the last leaves 0.
        PlayerPrefs.SetInt("MoneyAmount", 17500);
        ShopControlScript shop = Shop();
        Frame();
        var guns = new (Action buy, int price, string soldKey, string gun, Text priceText, GameObject purchase, Button select, Button button)[]
        {
            (shop.buyGun, 1000, "IsGunSold", "Magnum", shop.gunPrice, shop.purchasemagnum, shop.selectbtns1, shop.buyButton1),
            (shop.buyGun1, 2000, "IsGunSold1", "Desarteagle", shop.gun1price, shop.purchasedesarteagle, shop.selectbtns2, shop.buyButton2),
            (shop.oldshotGun, 2500, "IsOldShotGunSold", "Oldshotgun", shop.oldshotgunprice, shop.purchaseoldshotgun, shop.selectbtns3, shop.buyButton3),
            (shop.newshotGun, 3500, "IsNewShotGunSold", "Newshotgun", shop.newshotgunprice, shop.purchasenewshotgun, shop.selectbtns4, shop.buyButton4),
            (shop.buyoldRifle, 4000, "IsOldRifleSold", "Oldrifle", shop.oldriflePrice, shop.purchaseoldrifle, shop.selectbtns5, shop.buyButton5),
            (shop.buynewRifle, 4500, "IsNewRifleSold", "Newrifle", shop.newriflePrice, shop.purchasenewrifle, shop.selectbtns6, shop.buyButton6),
        };
        foreach (var g in guns)
        {
            // Read before each buy so the drop is checked against that gun's price alone.
            int money = PlayerPrefs.GetInt("MoneyAmount");
            Assert.True(g.button.interactable);
            // Buying plays "coin", starts the particles, saves the sold key and the gun as
            // current, marks its price "Sold" and shows its select button and purchase panel.
            g.buy();
            Assert.True(Played("coin"));
            Assert.True(shop.particle.GetComponent<UIParticleSystem>().enabled);
            Assert.Equal(money - g.price, PlayerPrefs.GetInt("MoneyAmount"));
            Assert.Equal(1, PlayerPrefs.GetInt(g.soldKey));
            Assert.Equal(g.gun, PlayerPrefs.GetString("CurrentGunSold"));
            Assert.Equal("Sold", g.priceText.text);
            Assert.True(g.select.gameObject.activeSelf);
            Assert.True(g.purchase.activeSelf);
            // Within 1.1 s the purchase panel and the buy button are hidden; the particles stop
            // within the 3 s after the last buy.
            Run(1.1f);
            Assert.False(g.purchase.activeSelf);
            Assert.False(g.button.gameObject.activeSelf);
        }
        Run(3f);
        Assert.False(shop.particle.GetComponent<UIParticleSystem>().enabled);
    }

    /// <summary>
    /// Select actions need no frame: each saves its gun as current and marks its price text
    /// "equiped".
    /// </summary>
    [Fact]
    public void SelectingAnOwnedGunEquipsIt()
    {
        ShopControlScript shop = Shop();
        var picks = new (Action select, string gun, Text text)[]
        {
            (shop.selectbtn1, "Magnum", shop.gunPrice), (shop.selectbtn2, "Desarteagle", shop.gun1price),
            (shop.selectbtn3, "Oldshotgun", shop.oldshotgunprice), (shop.selectbtn4, "Newshotgun", shop.newshotgunprice),
            (shop.selectbtn5, "Oldrifle", shop.oldriflePrice), (shop.selectbtn6, "Newrifle", shop.newriflePrice),
        };
        foreach (var p in picks)
        {
            p.select();
            Assert.Equal(p.gun, PlayerPrefs.GetString("CurrentGunSold"));
            Assert.Equal("equiped", p.text.text);
        }
    }

    /// <summary>
    /// Mute and BackgroundOff act at once on volume and on the music in sounds[1]; the sound
    /// buttons swap only after a frame.
    /// </summary>
    [Fact]
    public void SoundSettingsSaveAndShowTheirButtons()
    {
        ShopControlScript shop = Shop();
        Frame();
        shop.Mute();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("mute"));
        shop.BackgroundOff();
        Assert.False(AudioManager.instance.sounds[1].source.isPlaying);
        Frame();
        Assert.True(shop.UnMutebtn.activeSelf && !shop.Mutebtn.activeSelf);
        Assert.True(shop.SoundON.activeSelf && !shop.SoundOff.activeSelf && !shop.backgroundmusicoff.activeSelf);
        shop.UnMute();
        shop.BackgroundOn();
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(AudioManager.instance.sounds[1].source.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("backgroundsound"));
        Frame();
        Assert.True(shop.Mutebtn.activeSelf && !shop.UnMutebtn.activeSelf);
        Assert.True(shop.SoundOff.activeSelf && shop.backgroundmusicoff.activeSelf);
    }

    /// <summary>
    /// resetPlayerPrefs deletes the money, sold and stage keys and resets the magnum's price text
    /// at once; the money text and buy button follow after a frame.
    /// </summary>
    [Fact]
    public void ResetProgressForgetsEverything()
    {
        PlayerPrefs.SetInt("MoneyAmount", 5000);
        PlayerPrefs.SetInt("LevelPassed", 4);
        ShopControlScript shop = Shop();
        Frame();
        shop.buyGun();
        shop.resetPlayerPrefs();
        Assert.All(new[] { "MoneyAmount", "IsGunSold", "LevelPassed" }, key => Assert.Equal(-1, PlayerPrefs.GetInt(key, -1)));
        Assert.Equal("Price 1000", shop.gunPrice.text);
        Frame();
        Assert.Equal("Money : 0", shop.moneyAmountText.text);
        Assert.True(shop.buyButton1.gameObject.activeSelf);
        // The stage reset relocks every stage button and deletes LevelPassed again, even after it
        // was saved anew.
        PlayerPrefs.SetInt("LevelPassed", 4);
        shop.resetPlayerPrefsStagebtn();
        Assert.All(Levels(shop), b => Assert.False(b.interactable));
        Assert.Equal(-1, PlayerPrefs.GetInt("LevelPassed", -1));
    }

    /// <summary>
    /// Each move sets its own animator bool and clears the opposite one.
    /// </summary>
    [Fact]
    public void MenuMovesSetTheMenuAnimator()
    {
        PlayerPrefs.SetInt("MoneyAmount", 300);
        ShopControlScript shop = Shop();
        Frame();
        PlayerPrefs.DeleteAll();
        var moves = new (Action move, string on, string off)[]
        {
            (shop.Shop, "menutoshop", "shoptomenu"), (shop.MainMenu, "shoptomenu", "menutoshop"),
            (shop.settings, "menutosetting", "settingtomenu"), (shop.MainMenu1, "settingtomenu", "menutosetting"),
            (shop.stages, "stageon", "stageoff"), (shop.FromShopToMainMenu, "stageoff", "stageon"),
        };
        foreach (var m in moves)
        {
            m.move();
            Assert.True(shop.anim.GetBool(m.on));
            Assert.False(shop.anim.GetBool(m.off));
        }
        // PlayerPrefs were wiped after the first frame, so at least one move saved back the 300
        // read at start.
        Assert.Equal(300, PlayerPrefs.GetInt("MoneyAmount"));
    }

    /// <summary>
    /// Loadlevel hides the stage menu, shows the reloading canvas and plays "click" at once, but
    /// shows the loading screen only between 0.95 s and 1 s later.
    /// </summary>
    [Fact]
    public void LoadingAStageFollowsTheAsynchronousLoad()
    {
        ShopControlScript shop = Shop();
        shop.LoadingScreen.SetActive(false);
        shop.Loadlevel(3);
        Assert.False(shop.stagemenu.activeSelf);
        Assert.True(shop.reloadingcanvas.activeSelf);
        Assert.True(Played("click"));
        Run(0.95f);
        Assert.False(shop.LoadingScreen.activeSelf);
        Run(0.05f);
        Assert.True(shop.LoadingScreen.activeSelf);
        Frame();
        // The slider reads 0.5 and then 1 while the operation's progress is 0.45 and then 0.9,
        // each value divided by 0.9; the scene becomes active only on the frame after progress
        // reaches 0.9.
        Assert.Equal(0.5f, shop.slider.value);
        Frame();
        Assert.Equal(1f, shop.slider.value);
        Assert.NotEqual(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Frame();
        Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Accepting saves consent as 1 and closes the panel; declining saves 0.
    /// </summary>
    [Fact]
    public void PrivacyChoiceIsSaved()
    {
        ShopControlScript shop = Shop();
        shop.privacypanelon();
        Assert.True(shop.privacypanel.activeSelf);
        shop.privacyaccept();
        Assert.Equal(1, PlayerPrefs.GetInt("GDPRConstent"));
        Assert.False(shop.privacypanel.activeSelf);
        shop.privacydeclined();
        Assert.Equal(0, PlayerPrefs.GetInt("GDPRConstent"));
    }

    /// <summary>
    /// The store buttons open URLs with the developer and app details paths, and Quit sets the
    /// host's quit flag.
    /// </summary>
    [Fact]
    public void TreasureMenuStorePagesAndQuit()
    {
        ShopControlScript shop = Shop();
        shop.treasuremenuon();
        Assert.True(shop.treasuremenu.activeSelf);
        shop.treasuremenuoff();
        Assert.False(shop.treasuremenu.activeSelf);
        shop.MoreGames();
        Assert.Contains("/store/apps/developer", Host.OpenedURL);
        shop.RateUs();
        Assert.Contains("/store/apps/details", Host.OpenedURL);
        shop.Quit();
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// Each switch leaves exactly its target shown among the seven canvases, whichever was shown
    /// before.
    /// </summary>
    [Fact]
    public void EachCanvasSwitchLeavesOnlyItsCanvas()
    {
        Audio();
        var c = Make<canvascontrolscript>();
        Frame();
        GameObject[] all = { c.shopcanvas, c.settingcanvas, c.mainmenucanvas, c.stagecanvas, c.privacycanvas, c.reloadingcanvas, c.canvas };
        var switches = new (Action go, GameObject shown)[]
        {
            (c.playbuttontostages, c.stagecanvas), (c.fromStagetoMainmenu, c.mainmenucanvas),
            (c.fromStagetoreloadingscreen, c.reloadingcanvas), (c.fromMainMenutoShop, c.shopcanvas),
            (c.fromShoptoMainMenu, c.mainmenucanvas), (c.fromManiMenutoSettings, c.settingcanvas),
            (c.fromSettingtoMainMenu, c.mainmenucanvas),
        };
        foreach (var s in switches)
        {
            s.go();
            Assert.Equal(new[] { s.shown }, all.Where(g => g.activeSelf));
        }
    }

    /// <summary>
    /// The older menu gets six panels, select and buy buttons, toggles and price texts and four
    /// stat bars before Awake, with only gun 1 saved as sold.
    /// </summary>
    [Fact]
    public void OldMainMenuShowsTheCurrentGunWithItsPriceAndStats()
    {
        PlayerPrefs.SetInt("IsGunSold1", 1);
        var menu = Make<mainmenuscript>(m =>
        {
            (m.image, m.selectbtns, m.button, m.TextONOFF) = (Many(6), Many(6), Many(6), Many(6));
            m.texts = Many(6).Select(g => g.AddComponent<Text>()).ToArray();
            m.fillImage = Many(4).Select(g => g.AddComponent<Image>()).ToArray();
        });
        Frame();
        Assert.True(menu.mainMenu.activeSelf && !menu.shopPanel.activeSelf && !menu.settingmenu.activeSelf);
        menu.Shop();
        Assert.True(menu.shopPanel.activeSelf && !menu.mainMenu.activeSelf);
        menu.settings();
        Assert.True(menu.settingmenu.activeSelf && !menu.shopPanel.activeSelf);
        menu.MainMenu();
        Assert.True(menu.mainMenu.activeSelf && !menu.settingmenu.activeSelf);
        // Unsold gun 0 shows its buy button, not its select button.
        Assert.True(menu.button[0].activeSelf && !menu.selectbtns[0].activeSelf);
        menu.left();
        Frame();
        // Left wraps from 0 to 5, whose price text reads "Price 3500$".
        Assert.Equal("Price 3500$", menu.texts[5].text);
        Assert.Equal(5, Showing(menu.image));
        menu.right();
        menu.right();
        Frame();
        // Two rights reach gun 1, which shows select instead of buy and fills the four stat bars
        // to 0.1, 0.2, 0.6 and 0.5.
        Assert.True(menu.image[1].activeSelf && menu.selectbtns[1].activeSelf && !menu.button[1].activeSelf);
        Assert.Equal(new[] { 0.1f, 0.2f, 0.6f, 0.5f }, menu.fillImage.Select(f => f.fillAmount));
        // stage1 loads the scene named "Level#03".
        menu.stage1();
        Assert.Equal("Level#03", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The load button appears between 2.3 s and 2.5 s with the bar hidden; after Loadlevel(4), by
    /// 1.2 s the screen is shown, the slider is full and scene 4 is active.
    /// </summary>
    [Fact]
    public void LoadingMenuShowsItsButtonThenLoadsTheSceneAsked()
    {
        var loading = Make<loadingmenuscript>();
        Run(2.3f);
        Assert.False(loading.loadbtn.activeSelf);
        Run(0.2f);
        Assert.True(loading.loadbtn.activeSelf);
        Assert.False(loading.loadingbar.activeSelf);
        loading.Loadlevel(4);
        Run(1.2f);
        Assert.True(loading.loadingscreen.activeSelf);
        Assert.Equal(1f, loading.slider.value);
        Assert.Equal(4, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// scenechanger loads by index, back loads "MainMenu", and OK hides its menu and sets timeScale
    /// back to 1 from 0.
    /// </summary>
    [Fact]
    public void SceneButtonsAndTheOkPanel()
    {
        Make<LevelChangerUIcode>().scenechanger(4);
        Assert.Equal(4, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Make<backtomainmenu>().back();
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        var panel = Make<OFFPanel>();
        Time.timeScale = 0f;
        panel.OK();
        Assert.False(panel.menu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Starting from 50, the first claim adds the first reward of 100 to make 150; a second claim
    /// straight after adds nothing.
    /// </summary>
    [Fact]
    public void DailyRewardAddsTheDaysRewardOnceADay()
    {
        PlayerPrefs.SetInt("MoneyAmount", 50);
        var daily = Make<DailyRewards>(d => d.rewards.AddRange(new[] { new Reward { unit = "coins", reward = 100 }, new Reward { unit = "coins", reward = 200 } }));
        var claim = Make<scripttt>();
        claim.gameObject.SetActive(false);
        claim.gameObject.SetActive(true);
        daily.ClaimPrize();
        Assert.Equal(150, PlayerPrefs.GetInt("MoneyAmount"));
        daily.ClaimPrize();
        Assert.Equal(150, PlayerPrefs.GetInt("MoneyAmount"));
    }
}
