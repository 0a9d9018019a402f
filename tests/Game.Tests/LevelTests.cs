/*
 * Exercises the level scripts: the game controller's guns, money, pause and scene moves, the ads
 * manager, the player's damage and lives, the health and shield bars, damage triggers, pickups and
 * checkpoints. Each test builds its objects through the SceneTest helpers, whose constructor
 * resets the static health, shield, lives, money and pause fields, then drives time with Frame and
 * Run. Assertions read those statics, PlayerPrefs, which objects are active, and the ad requests
 * and shows that AdService records. Collisions happen by moving a tagged Body or the player onto a
 * trigger sphere and running a frame.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Loads the build index first, so a controller that reads the active scene at start sees it;
    /// the default 2 serves tests that do not care which level it is. The loading panel gets an
    /// Image and the ad caller a unit id before Awake runs.
    /// </summary>
    static GameControlScript Level(int scene = 2)
    {
        SceneManager.LoadScene(scene);
        // Made before the controller so AudioManager.instance holds every sound the controller
        // plays or stops.
        Audio();
        return Make<GameControlScript>(g =>
        {
            g.loading_panel.AddComponent<Image>();
            g.adcaller.interstitialAdUnitId = "interstitial";
        });
    }

    /// <summary>
    /// The seven guns in one fixed order, so a test can compare the exact sequence of active ones.
    /// </summary>
    static GameObject[] Guns(GameControlScript g) => new[] { g.defaultgun, g.magnum, g.desertEagle, g.oldshotgun, g.newshotgun, g.oldrifle, g.newrifle };

    /// <summary>
    /// Builds a health bar and a player tagged "Player" with a collider, giving the watch-ad and
    /// restart buttons Images and the camera an Animator before Awake.
    /// </summary>
    static damagescript Player()
    {
        Audio();
        Make<HealthBarScript>(h => h.gameObject.AddComponent<Image>());
        return Make<damagescript>(d =>
        {
            d.gameObject.tag = "Player";
            d.gameObject.AddComponent<SphereCollider>();
            d.watchad.gameObject.AddComponent<Image>();
            d.restart.gameObject.AddComponent<Image>();
            d.maincameraa.AddComponent<Animator>();
        });
    }

    /// <summary>
    /// Places a T at a point inside a trigger sphere, which a Body or the player fires by moving
    /// onto that point and running a frame.
    /// </summary>
    static T Trigger<T>(Vector3 at) where T : Component => Make<T>(t =>
    {
        t.transform.position = at;
        t.gameObject.AddComponent<SphereCollider>().isTrigger = true;
    });

    /// <summary>
    /// Saved prefs for gun, money 700, mute and background music are read at start; the money text
    /// then follows the static moneyAmount, reaching "800" within 0.15 s.
    /// </summary>
    [Fact]
    public void LevelStartsWithTheSavedGunMoneyAndSoundPrefs()
    {
        PlayerPrefs.SetString("CurrentGunSold", "Oldrifle");
        PlayerPrefs.SetInt("MoneyAmount", 700);
        PlayerPrefs.SetInt("mute", 1);
        PlayerPrefs.SetInt("backgroundsound", 1);
        GameControlScript level = Level();
        Frame();
        Assert.Equal(new[] { level.oldrifle }, Guns(level).Where(g => g.activeSelf));
        Assert.Equal("700", level.moneyAmountText.text);
        GameControlScript.moneyAmount = 800;
        Run(0.15f);
        Assert.Equal("800", level.moneyAmountText.text);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(level.backgroundsound.activeSelf);
        // The loading panel is still shown at about 0.15 s and hidden by about 0.45 s.
        Assert.True(level.loading_panel.activeSelf);
        Run(0.3f);
        Assert.False(level.loading_panel.activeSelf);
    }

    /// <summary>
    /// With no gun name saved, the default gun is the only one left active.
    /// </summary>
    [Fact]
    public void WithNoGunBoughtOnlyTheDefaultGunIsActive()
    {
        GameControlScript level = Level();
        Frame();
        Assert.Equal(new[] { level.defaultgun }, Guns(level).Where(g => g.activeSelf));
    }

    /// <summary>
    /// Pausing shows the menu, mutes, shows one ad and silences footsteps and breathing, but time
    /// freezes only after a delay that ends between 0.75 s and 0.85 s.
    /// </summary>
    [Fact]
    public void PauseStopsTheLevelAndResumeRestoresIt()
    {
        GameControlScript level = Level();
        Frame();
        level.foot.Play();
        level.breath.Play();
        level.pauseMenuOn();
        Assert.True(level.pausemenu.activeSelf);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Single(AdService.Shown);
        Assert.False(level.foot.isPlaying || level.breath.isPlaying || level.idleBreath.activeSelf);
        Run(0.75f);
        Assert.Equal(1f, Time.timeScale);
        Run(0.1f);
        Assert.Equal(0f, Time.timeScale);
        level.pauseMenuoff();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(level.pausemenu.activeSelf);
        Assert.True(level.foot.isPlaying);
        // A second pause undone after 0.5 s, before that delay ends, must not freeze time later: a
        // second afterwards timeScale is still 1 and the pause panel is hidden.
        level.pauseMenuOn();
        Run(0.5f);
        level.pauseMenuoff();
        Run(1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(level.panel_for_pausemenu.activeSelf);
    }

    /// <summary>
    /// The static isPaused blocks OnApplicationPause; once it is false, going to the background
    /// opens the pause menu and time freezes by 0.85 s, as with the button.
    /// </summary>
    [Fact]
    public void GoingToTheBackgroundPausesUnlessAlreadyPaused()
    {
        GameControlScript level = Level();
        Frame();
        GameControlScript.isPaused = true;
        level.gameObject.SendMessage("OnApplicationPause", true);
        Assert.False(level.pausemenu.activeSelf);
        GameControlScript.isPaused = false;
        level.gameObject.SendMessage("OnApplicationPause", true);
        Assert.True(level.pausemenu.activeSelf);
        Run(0.85f);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// With 2 passed, the player reaching the end trigger in scene 4 saves 4, shows one ad and the
    /// next stage menu, and freezes time by 0.85 s.
    /// </summary>
    [Fact]
    public void ReachingTheEndSavesTheStageAndShowsTheNextStageMenu()
    {
        PlayerPrefs.SetInt("LevelPassed", 2);
        Level(4);
        NextLevelMenu end = Trigger<NextLevelMenu>(Vector3.zero);
        // This first frame, with no player inside the trigger, shows the menu waits for the
        // player.
        Frame();
        Assert.False(end.NextStageMenu.activeSelf);
        Body("Player", Vector3.zero);
        Frame();
        Assert.Equal(4, PlayerPrefs.GetInt("LevelPassed"));
        Assert.Single(AdService.Shown);
        Assert.True(end.NextStageMenu.activeSelf);
        Run(0.85f);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Scene 4 with 6 already passed keeps 6; scene 10 with 9 passed also keeps 9, so youWin saves
    /// nothing there even though 10 is higher.
    /// </summary>
    [Theory]
    [InlineData(4, 6)]
    [InlineData(10, 9)]
    public void WinningNeverLowersTheStagePassedAndTheLastStageSavesNothing(int scene, int passed)
    {
        PlayerPrefs.SetInt("LevelPassed", passed);
        GameControlScript level = Level(scene);
        Frame();
        level.youWin();
        Assert.Equal(passed, PlayerPrefs.GetInt("LevelPassed"));
    }

    /// <summary>
    /// mainmenu loads "MainMenu" without saving money, while mainMenuAfterStageCompletion and
    /// nextlevel save the static moneyAmount as it stands at the call, 900 and then 950.
    /// </summary>
    [Fact]
    public void LeavingTheLevel()
    {
        GameControlScript level = Level(3);
        Frame();
        GameControlScript.moneyAmount = 900;
        level.mainmenu();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(level.loading_panel.activeSelf);
        // The -1 default tells an absent key from a saved 0.
        Assert.Equal(-1, PlayerPrefs.GetInt("MoneyAmount", -1));
        level.mainMenuAfterStageCompletion();
        Assert.Equal(900, PlayerPrefs.GetInt("MoneyAmount"));
        GameControlScript.moneyAmount = 950;
        level.nextlevel(5);
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(950, PlayerPrefs.GetInt("MoneyAmount"));
        Assert.True(level.reloadingpanelafterrestarting.activeSelf);
        level.restartlevel();
        // The restart completes after this direct load, so 0.1 s later the active index is 5
        // again, the one active when restartlevel was called.
        SceneManager.LoadScene(0);
        Run(0.1f);
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        level.Quit();
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// The console is captured to check the load-failure message; consent is saved only between
    /// making the first manager and the second.
    /// </summary>
    [Fact]
    public void AdRequestsAreNonPersonalisedWithoutConsentAndAFailedLoadShowsNothing()
    {
        System.IO.TextWriter output = System.Console.Out;
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        AdsManager withoutIds = Make<AdsManager>();
        Frame();
        PlayerPrefs.SetInt("GDPRConstent", 1);
        Make<AdsManager>();
        Frame();
        // Restored before asserting, so a failing assertion does not leave later output captured.
        System.Console.SetOut(output);
        // Of the four requests, the two made before GDPRConstent was set carry npa "1" and the two
        // made after carry no such extra.
        Assert.Equal(new[] { true, true, false, false }, AdService.Requests.Select(r => r.Extras.TryGetValue("npa", out string v) && v == "1"));
        Assert.Contains("Ad failed to load: ", log.ToString());
        // The manager with no unit ids has no loaded ad, so neither call shows anything or sets
        // "finished".
        withoutIds.showRewardedVideo();
        withoutIds.callPauseAd();
        Assert.Empty(AdService.Shown);
        Assert.Equal(0, PlayerPrefs.GetInt("finished"));
    }

    /// <summary>
    /// Health 40 turns on the heartbeat and the "healthdecrese" bool; health 0 opens the died menu,
    /// takes lives from 3 to 2, hides the third life icon, refills health to maxHealth and plays
    /// "playerDeath", and time freezes by 0.25 s.
    /// </summary>
    [Fact]
    public void LowHealthWarnsAndDeathCostsALife()
    {
        damagescript player = Player();
        Frame();
        HealthBarScript.health = 40;
        Frame();
        Assert.True(player.heartbeat.activeSelf);
        Assert.True(player.anim.GetBool("healthdecrese"));
        HealthBarScript.health = 0;
        Frame();
        Assert.True(player.diedmenu.activeSelf);
        Assert.Equal(2, damagescript.lives);
        Assert.False(player.live3.activeSelf);
        Assert.Equal(HealthBarScript.maxHealth, HealthBarScript.health);
        Assert.True(Played("playerDeath"));
        Run(0.25f);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// With one life left, death opens the game over menu instead of the died menu and saves
    /// GameIsOver as 1.
    /// </summary>
    [Fact]
    public void LosingTheLastLifeIsGameOverOnce()
    {
        damagescript player = Player();
        Frame();
        damagescript.lives = 1;
        HealthBarScript.health = 0;
        Frame();
        Assert.True(player.gameOverMenu.activeSelf);
        Assert.False(player.diedmenu.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("GameIsOver"));
        // Clearing the key and running another frame shows the game over is written once, not on
        // each frame while health stays 0.
        PlayerPrefs.SetInt("GameIsOver", 0);
        Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("GameIsOver"));
    }

    /// <summary>
    /// The player at (10, 0, 0.5) overlaps the checkpoint sphere, which sets the respawn point to
    /// the checkpoint's own position (10, 0, 0), not the player's.
    /// </summary>
    [Fact]
    public void RespawnAtTheLastCheckpoint()
    {
        damagescript player = Player();
        Body("Checkpoint", new Vector3(10f, 0f, 0f), trigger: true);
        Frame();
        player.transform.position = new Vector3(10f, 0f, 0.5f);
        Frame();
        player.transform.position = new Vector3(30f, 0f, 0f);
        HealthBarScript.health = 0;
        Run(0.3f);
        // After dying far away, respawning moves the player to that point, closes the died menu
        // and restores timeScale and volume.
        player.respawncharacter();
        Assert.Equal(new Vector3(10f, 0f, 0f), player.transform.position);
        Assert.False(player.diedmenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
    }

    /// <summary>
    /// Death makes the watch-ad button interactable; the revive shows the "revive" video once,
    /// moves the player to respawnPoint and brings lives from 2 back to 3.
    /// </summary>
    [Fact]
    public void WatchingTheRewardedAdRevivesOnce()
    {
        // The last scene's manager is gone; only this scene's loads the next video.
        AdsManager last = Make<AdsManager>(a => a.rewardedAdUnitId = "revive");
        Frame();
        UnityEngine.Object.Destroy(last.gameObject);
        Make<AdsManager>(a => a.rewardedAdUnitId = "revive");
        damagescript player = Player();
        player.respawnPoint = new Vector3(5f, 0f, 0f);
        Frame();
        HealthBarScript.health = 0;
        Frame();
        Assert.True(player.watchad.interactable);
        // Counted here so the single request after the show, for the next video, is checked on its
        // own.
        int requests = AdService.Requests.Count;
        player.respawncharacterwithwatchadd();
        Assert.Equal(new[] { "revive" }, AdService.Shown);
        Assert.Equal(requests + 1, AdService.Requests.Count);
        Frame();
        Assert.Equal(player.respawnPoint, player.transform.position);
        Assert.Equal(3, damagescript.lives);
        // "finished" stays 0, and the used button turns non-interactable and red, so the revive
        // can be used once.
        Assert.Equal(0, PlayerPrefs.GetInt("finished"));
        Assert.False(player.watchad.interactable);
        Assert.Equal(Color.red, player.watchad.GetComponent<Image>().color);
    }

    /// <summary>
    /// Fill is value over max: 25 gives 0.25 and 40 gives 0.4, so both maxima are 100; -5 gives 0
    /// because fillAmount clamps to 0..1.
    /// </summary>
    [Fact]
    public void HealthAndShieldBarsFillByValue()
    {
        Image health = Make<HealthBarScript>(h => h.gameObject.AddComponent<Image>()).GetComponent<Image>();
        Image shield = Make<shieldbarscript>(h => h.gameObject.AddComponent<Image>()).GetComponent<Image>();
        Frame();
        HealthBarScript.health = 25f;
        shieldbarscript.shield = 40f;
        Frame();
        Assert.Equal(0.25f, health.fillAmount);
        Assert.Equal(0.4f, shield.fillAmount);
        shieldbarscript.shield = -5f;
        Frame();
        Assert.Equal(0f, shield.fillAmount);
    }

    /// <summary>
    /// The crate Body starts outside the trigger at x 5 and then moves in, so the next frame counts
    /// as an enter.
    /// </summary>
    [Fact]
    public void CrateHitsTakeTheShieldBeforeHealth()
    {
        Audio();
        var hurt = Trigger<forcratehitdamagescript>(Vector3.zero);
        // splashimage is a private field, read by reflection.
        var splash = Field<GameObject>(hurt, "splashimage");
        GameObject crate = Body("crate", new Vector3(5f, 0f, 0f));
        Frame();
        crate.transform.position = Vector3.zero;
        Frame();
        Assert.True(splash.activeSelf);
        Assert.True(Played("hit"));
        // A hit with shield 100 takes 10 from the shield only; the splash hides again by 0.35 s.
        Assert.Equal(90f, shieldbarscript.shield);
        Assert.Equal(100f, HealthBarScript.health);
        Run(0.35f);
        Assert.False(splash.activeSelf);
        shieldbarscript.shield = 10f;
        // Moved out and back to enter again; with shield at 10 the hit empties it and also takes
        // 10 from health, leaving 0 and 90.
        crate.transform.position = new Vector3(5f, 0f, 0f);
        Frame();
        crate.transform.position = Vector3.zero;
        Frame();
        Assert.Equal(0f, shieldbarscript.shield);
        Assert.Equal(90f, HealthBarScript.health);
    }

    /// <summary>
    /// An enabled blast takes health from 100 to 50 in one frame; once disabled it drains nothing
    /// more.
    /// </summary>
    [Fact]
    public void BlastDrainsHealthEachFrameWhileOn()
    {
        var blast = Make<blasthitdamagescript>();
        Frame();
        Assert.Equal(50f, HealthBarScript.health);
        blast.enabled = false;
        Frame();
        Assert.Equal(50f, HealthBarScript.health);
    }

    /// <summary>
    /// The pickups wait at z 10 while the player starts away, so moving in enters all four at once.
    /// </summary>
    [Fact]
    public void TouchPickupsGiveTheirReward()
    {
        damagescript player = Player();
        var at = new Vector3(0f, 0f, 10f);
        Trigger<coinstriggerscript>(at);
        Trigger<healthtriggerscript>(at);
        Trigger<livetriggerscript>(at);
        Trigger<shieldtriggerscript>(at);
        Frame();
        (damagescript.lives, HealthBarScript.health, shieldbarscript.shield) = (2, 30f, 20f);
        player.transform.position = at;
        Frame();
        // Money goes from 0 to 100, health and shield back to their maxima, lives from 2 to 3.
        Assert.Equal(100, GameControlScript.moneyAmount);
        Assert.Equal(HealthBarScript.maxHealth, HealthBarScript.health);
        Assert.Equal(3, damagescript.lives);
        Assert.Equal(shieldbarscript.maxShield, shieldbarscript.shield);
        Assert.True(Played("objectcollected"));
        // Leaving and entering again still leaves lives at 3.
        player.transform.position = Vector3.zero;
        Frame();
        player.transform.position = at;
        Frame();
        Assert.Equal(3, damagescript.lives);
    }

    /// <summary>
    /// Only the body tagged "Player" marks a checkpoint; an untagged body inside the second trigger
    /// does not.
    /// </summary>
    [Fact]
    public void CheckpointIsReachedOnlyByThePlayer()
    {
        var first = Trigger<CheckPointController>(Vector3.zero);
        var second = Trigger<CheckPointController>(new Vector3(10f, 0f, 0f));
        Body("Player", Vector3.zero);
        Body("Untagged", new Vector3(10f, 0f, 0f));
        Frame();
        Assert.True(first.checkpointReached);
        Assert.False(second.checkpointReached);
    }
}
