/*
 * Drives the enemy, trigger, movement, cutscene and utility scripts through a scene. Enemy and
 * Trigger build a script with the animator or trigger collider it needs. Place moves a target and
 * lets one frame run. Flags reads the three animator bools the enemy scripts set. Most assertions
 * bracket a timed event between two Run calls, so both the earlier and the later bound matter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LordaDex.Examples;
using LordaDex.Screenshot;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
    /// <summary>
    /// An Animator holds the bool flags the script sets, and a solid collider gives the enemy a
    /// body.
    /// </summary>
    static T Enemy<T>(Action<T> setup = null) where T : Component => Make<T>(e =>
    {
        e.gameObject.AddComponent<Animator>();
        e.gameObject.AddComponent<SphereCollider>();
        setup?.Invoke(e);
    });

    /// <summary>
    /// The trigger collider lets entering bodies fire the script's trigger handling.
    /// </summary>
    static T Trigger<T>(Action<T> setup = null) where T : Component => Make<T>(t =>
    {
        t.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        setup?.Invoke(t);
    });

    /// <summary>
    /// Moves on the ground plane, then lets one frame pass so the script sees the new distance.
    /// </summary>
    static void Place(Component target, float x, float z = 0f)
    {
        target.transform.position = new Vector3(x, 0f, z);
        Frame();
    }

    static (bool idle, bool walking, bool attacking) Flags(Component c)
    {
        var anim = c.GetComponent<Animator>();
        return (anim.GetBool("isIdle"), anim.GetBool("isWalking"), anim.GetBool("isAttacking"));
    }

    /// <summary>
    /// At 5 units the enemy walks and turns toward +x, at 0.8 it attacks, at 20 it idles. With a
    /// "stopenemy" trigger at its spot, the 5-unit distance that made it walk leaves it idle.
    /// </summary>
    [Fact]
    public void ChasingEnemyWalksAttacksIdlesAndStopsInItsZone()
    {
        var enemy = Enemy<enemyChase>(e => e.player.tag = "Player");
        Place(enemy.player, 5f);
        Assert.Equal((false, true, false), Flags(enemy));
        Assert.True(enemy.transform.forward.x > 0.05f);
        Place(enemy.player, 0.8f);
        Assert.Equal((false, false, true), Flags(enemy));
        Place(enemy.player, 20f);
        Assert.Equal((true, false, false), Flags(enemy));
        Body("stopenemy", Vector3.zero, trigger: true);
        Place(enemy.player, 5f);
        Assert.Equal((true, false, false), Flags(enemy));
    }

    /// <summary>
    /// Throwing is on at 5 units and off, with idle on, at 20.
    /// </summary>
    [Fact]
    public void ThrowingEnemyThrowsWithinRange()
    {
        var enemy = Enemy<EnemyThrow>();
        Place(enemy.player, 5f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("isThrow"));
        Place(enemy.player, 20f);
        Assert.False(enemy.GetComponent<Animator>().GetBool("isThrow"));
        Assert.True(enemy.GetComponent<Animator>().GetBool("isIdle"));
    }

    /// <summary>
    /// The same 5-unit distance sets no flag while the target is tagged Player, and walking once it
    /// is tagged "villeger".
    /// </summary>
    [Fact]
    public void VillagerChaserFollowsOnlyVillagers()
    {
        var enemy = Enemy<enemychasevilleger>(e => e.player.tag = "Player");
        Place(enemy.player, 5f);
        Assert.Equal((false, false, false), Flags(enemy));
        enemy.player.tag = "villeger";
        Frame();
        Assert.Equal((false, true, false), Flags(enemy));
    }

    /// <summary>
    /// At 0.8 units the bomb attacks; blast swaps the sprite for the collider and particles, and
    /// dead removes the bomb within a frame.
    /// </summary>
    [Fact]
    public void BombEnemyChasesBlastsAndDies()
    {
        var bomb = Enemy<bomblastchaseenemie>(e => e.player.tag = "Player");
        Place(bomb.player, 0.8f);
        Assert.Equal((false, false, true), Flags(bomb));
        Assert.False(bomb.colliderandparticlesystem.activeSelf);
        bomb.blast();
        Assert.True(bomb.colliderandparticlesystem.activeSelf);
        Assert.False(bomb.spriteimagebomb.activeSelf);
        bomb.dead();
        Frame();
        Assert.True(bomb == null);
    }

    [Fact]
    public void SpawnTriggerSpawnsAnEnemyEveryFiveSecondsAndItsTriggerGoes()
    {
        // This class has no constructor that zeroes the count; the template's own Probe then makes
        // it 1 before any spawn.
        Probe.live = 0;
        var spawn = Trigger<enemySpawn>(s => s.enemy.AddComponent<Probe>());
        spawn.enemyPos.position = new Vector3(3f, 0f, 0f);
        Frame();
        Body("Player", Vector3.zero);
        // The first copy appears between 0.45 and 0.55 s after the player enters, at enemyPos.
        Run(0.45f);
        Assert.Equal(1, Probe.live);
        Run(0.1f);
        Assert.Equal(2, Probe.live);
        Assert.Equal(new Vector3(3f, 0f, 0f), Probe.last.transform.position);
        Run(0.5f);
        // The trigger's collider is removed by 1.05 s, yet spawning goes on: one more copy within
        // the next 5 s.
        Assert.True(spawn.GetComponent<Collider>() == null);
        Run(5f);
        Assert.Equal(3, Probe.live);
    }

    /// <summary>
    /// Ehealth 2 shows the first two hearts, 5 is brought down to 3 with every heart on, and 0
    /// destroys the object.
    /// </summary>
    [Fact]
    public void EnemyHeartsFollowItsHealth()
    {
        var enemy = Make<damageEnemyScript>();
        Frame();
        damageEnemyScript.Ehealth = 2;
        Frame();
        Assert.Equal(new[] { true, true, false }, new[] { enemy.h1, enemy.h2, enemy.h3 }.Select(h => h.activeSelf));
        damageEnemyScript.Ehealth = 5;
        Frame();
        Assert.Equal(3, damageEnemyScript.Ehealth);
        Assert.True(enemy.h3.activeSelf);
        damageEnemyScript.Ehealth = 0;
        Frame();
        Assert.True(enemy == null);
    }

    [Fact]
    public void VillagerPatrolsItsPointsWaitingAtEach()
    {
        var points = new[] { new Vector3(0f, 0f, 10f), new Vector3(10f, 0f, 10f), new Vector3(10f, 0f, 0f) }
            .Select(p => Make<waypointsforcivilians>(w => w.transform.position = p)).ToList();
        var villager = Make<NPCsimplePetrolpoints>(v =>
        {
            v.gameObject.AddComponent<NavMeshAgent>();
            // SetField writes the script's private fields by name before it starts.
            SetField(v, "_patrolPoints", points);
            SetField(v, "_petrolwaiting", true);
            SetField(v, "_switchprobability", 0f);
        });
        NavMeshAgent agent = villager.GetComponent<NavMeshAgent>();
        Run(3f);
        // After 3 s the villager is headed for the first point and within 1 unit of it.
        Assert.Equal(points[0].transform.position, agent.destination);
        Assert.True(agent.remainingDistance <= 1f);
        Run(0.7f);
        // With switching off, the next destination after the wait is the last point, points[2].
        Assert.Equal(points[2].transform.position, agent.destination);
        // A switch chance of 1 makes the direction change, and within 5 s the destination is
        // points[0] again.
        SetField(villager, "_switchprobability", 1f);
        Run(5f);
        Assert.Equal(points[0].transform.position, agent.destination);
    }

    [Fact]
    public void PatrolWithoutAnAgentLogsAnError()
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to read the error text; the finally restores it even if Make
        // or Run throws.
        Console.SetOut(log);
        try
        {
            Make<NPCsimplePetrolpoints>();
            Run(0.1f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("the nav agent is not attached to NPCsimplePetrolpoints", log.ToString());
    }

    [Fact]
    public void VillagerShowsOneRandomLookAndIsHurtByItsChaser()
    {
        // A fixed seed makes the random look choice the same on every run.
        UnityEngine.Random.InitState(7);
        var villager = Make<healthvilleger>(v =>
        {
            v.gameObject.AddComponent<NavMeshAgent>();
            v.gameObject.AddComponent<NPCsimplePetrolpoints>();
            v.objectPool = Many(4);
            // All but the first look start inactive, so the assertion shows the script leaves
            // exactly one on.
            v.objectPool.Skip(1).ToList().ForEach(o => o.SetActive(false));
        });
        Frame();
        Assert.Single(villager.objectPool, o => o.activeSelf);
        Trigger<damagesvilleger>();
        Body("villeger", Vector3.zero);
        Frame();
        // The villager body entering the damagesvilleger trigger leaves the static health at -1.
        Assert.Equal(-1f, healthvilleger.health);
    }

    static PlayerMovement Walker(params Vector3[] waypoints) => Make<PlayerMovement>(p =>
    {
        p.gameObject.tag = "Player";
        p.gameObject.AddComponent<NavMeshAgent>();
        p.gameObject.AddComponent<SphereCollider>();
        // Freezing the body keeps gravity and collisions from moving the player, so only the agent
        // path does.
        p.gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        p.waypoints = waypoints.Select(w => new GameObject("waypoint") { transform = { position = w } }.transform).ToArray();
    });

    /// <summary>
    /// The agent heads for the first waypoint within 1 s, for the second within 2 s, and stands
    /// exactly on it by 4.5 s.
    /// </summary>
    [Fact]
    public void PlayerWalksItsWaypointsAndStopsAtTheLast()
    {
        PlayerMovement player = Walker(new Vector3(0f, 0f, 5f), new Vector3(5f, 0f, 5f));
        Run(1f);
        Assert.Equal(new Vector3(0f, 0f, 5f), player.GetComponent<NavMeshAgent>().destination);
        Run(1f);
        Assert.Equal(new Vector3(5f, 0f, 5f), player.GetComponent<NavMeshAgent>().destination);
        Run(2.5f);
        Assert.Equal(new Vector3(5f, 0f, 5f), player.transform.position);
    }

    /// <summary>
    /// Walking into the cave at z 10 switches cameras, shows the breaking plane and scream, takes
    /// away movement and drops the player below 0. Ten seconds later the cave camera is off,
    /// control is back and the body is frozen again.
    /// </summary>
    [Fact]
    public void FallingInTheCaveTakesControlAwayThenGivesItBack()
    {
        PlayerMovement player = Walker(new Vector3(0f, 0f, 10f));
        var cave = Trigger<fallincavescript>(c =>
        {
            c.transform.position = new Vector3(0f, 0f, 10f);
            c.player = player.gameObject;
        });
        Run(3.5f);
        Assert.True(cave.cameraon.activeSelf && cave.breakableplane.activeSelf && cave.scremesound.activeSelf);
        Assert.False(cave.plancetodisappera.activeSelf || cave.cameraa.activeSelf);
        Assert.False(player.enabled || player.GetComponent<NavMeshAgent>().enabled);
        Assert.True(player.transform.position.y < 0f);
        Run(10f);
        Assert.False(cave.cameraon.activeSelf);
        Assert.True(cave.cameraa.activeSelf && player.enabled && player.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal(RigidbodyConstraints.FreezeAll, player.GetComponent<Rigidbody>().constraints);
    }

    /// <summary>
    /// After the cutscene body enters: camera3 comes on between 2.2 and 2.4 s, the shoot flag by
    /// 4.2 s, the particle and rock changes by 5.9 s, and control returns by 9.6 s.
    /// </summary>
    [Fact]
    public void TutorialCutsceneRunsOnItsTimeline()
    {
        var tutorial = Trigger<camerachangeforplayerintutorial>(t => t.playercutscene.AddComponent<Animator>());
        Frame();
        Assert.True(tutorial.camera1.activeSelf && !tutorial.player.activeSelf && !tutorial.canvas.activeSelf);
        Body("cutsceneplayer", Vector3.zero);
        Frame();
        Assert.True(tutorial.camera2.activeSelf && !tutorial.camera1.activeSelf);
        Run(2.2f);
        Assert.False(tutorial.camera3.activeSelf);
        Run(0.2f);
        Assert.True(tutorial.camera3.activeSelf && !tutorial.camera2.activeSelf);
        Run(1.8f);
        Assert.True(tutorial.playercutscene.GetComponent<Animator>().GetBool("shoot"));
        Run(1.7f);
        Assert.True(tutorial.particle2.activeSelf && !tutorial.rocks1.activeSelf && !tutorial.sounds.activeSelf);
        Run(3.7f);
        Assert.True(tutorial.player.activeSelf && tutorial.canvas.activeSelf);
        Assert.False(tutorial.camera3.activeSelf || tutorial.playercutscene.activeSelf || tutorial.canvasforskipbutton.activeSelf);
    }

    /// <summary>
    /// skipfunction puts the scene straight into the cutscene's end state and removes the trigger
    /// cube.
    /// </summary>
    [Fact]
    public void SkippingTheTutorialJumpsToItsEnd()
    {
        var tutorial = Trigger<camerachangeforplayerintutorial>();
        Frame();
        tutorial.skipfunction();
        Frame();
        Assert.True(tutorial.player.activeSelf && tutorial.canvas.activeSelf);
        Assert.False(tutorial.camera1.activeSelf || tutorial.rocks1.activeSelf || tutorial.zombies.activeSelf || tutorial.canvasforskipbutton.activeSelf);
        Assert.True(tutorial.cubetrigger == null);
    }

    /// <summary>
    /// Entering starts the sequence; each look object is destroyed as the next comes on, and the
    /// horror sound outlives the last blast by a few seconds.
    /// </summary>
    [Fact]
    public void BlastsGoOffOneAfterAnother()
    {
        var blasts = Trigger<forblastsindifferentareas>();
        Frame();
        GameObject player = Body("Player", Vector3.zero);
        Frame();
        Assert.True(blasts.horrorsound.activeSelf && blasts.look1.activeSelf && blasts.blast1.activeSelf);
        Run(3.05f);
        Assert.True(blasts.look2.activeSelf && blasts.look1 == null && !blasts.blast1.activeSelf && !blasts.blast2.activeSelf);
        // Stepping out and back in must not start the first blast again.
        player.transform.position = new Vector3(5f, 0f, 0f);
        Frame();
        player.transform.position = Vector3.zero;
        Frame();
        Assert.False(blasts.blast1.activeSelf);
        Run(1.5f);
        Assert.True(blasts.blast2.activeSelf);
        Run(3f);
        Assert.True(blasts.look3.activeSelf && blasts.look2 == null);
        Run(6f);
        Assert.True(blasts.blast4.activeSelf && blasts.look3 == null);
        Run(2f);
        Assert.True(blasts.look4 == null && !blasts.blast4.activeSelf && blasts.horrorsound != null);
        Run(5f);
        Assert.True(blasts.horrorsound == null);
    }

    /// <summary>
    /// One Player body entering six triggers at once checks each one's switch.
    /// </summary>
    [Fact]
    public void EnteringSmallTriggersSwitchesTheirObjects()
    {
        var music = Trigger<backgroundmusicchangescript>();
        var zoom = Trigger<cameraAnimScript>(c => c.Animname = "zoom");
        var unzoom = Trigger<cameraAnimFalse>(c => c.Animname = "zoom");
        var door = Trigger<dooropen>(d => d.animationsss = "open");
        var show = Trigger<gameObjectONOFF>(g => g.look = Many(1));
        var hide = Trigger<hideObjects>();
        // Set beforehand so the test can see cameraAnimFalse clear it.
        unzoom.anim.SetBool("zoom", true);
        Frame();
        Assert.False(music.newbackgroundmusic.activeSelf || show.look[0].activeSelf || hide.UiObject.activeSelf);
        // Shown by hand so hideObjects has something to hide.
        hide.UiObject.SetActive(true);
        Body("Player", Vector3.zero);
        Frame();
        Assert.True(music.newbackgroundmusic.activeSelf && !music.backgroundmusic.activeSelf);
        Assert.True(zoom.anim.GetBool("zoom") && !unzoom.anim.GetBool("zoom") && door.anim.GetBool("open"));
        Assert.True(show.look[0].activeSelf);
        Assert.False(hide.UiObject.activeSelf);
    }

    /// <summary>
    /// The key panel is on only while the player is inside, the circle stays on after leaving, and
    /// once "keyhit" is 1 re-entry leaves the panel off.
    /// </summary>
    [Fact]
    public void KeyPanelShowsWhileThePlayerStaysUntilTheKeyIsHit()
    {
        var circle = Trigger<forcircleandpointerscript>();
        Frame();
        GameObject player = Body("Player", Vector3.zero);
        Frame();
        Assert.True(circle.circle.activeSelf && circle.tap.activeSelf && circle.keypanel.activeSelf);
        player.transform.position = new Vector3(5f, 0f, 0f);
        Frame();
        Assert.False(circle.keypanel.activeSelf);
        Assert.True(circle.circle.activeSelf);
        PlayerPrefs.SetInt("keyhit", 1);
        player.transform.position = Vector3.zero;
        Frame();
        Assert.False(circle.keypanel.activeSelf);
    }

    /// <summary>
    /// Enabling the switch turns the camera animator off and stores 1 under "camanim"; disabling it
    /// turns the animator back on. After switching it on again, the damagescript player turns the
    /// animator back on within 0.35 s and stores 0.
    /// </summary>
    [Fact]
    public void CameraAnimatorIsOffWhileTheSwitchIsOnAndThePlayerTurnsItBack()
    {
        Audio();
        var player = Make<damagescript>(d =>
        {
            d.maincameraa.AddComponent<Animator>();
            d.watchad.gameObject.AddComponent<Image>();
            d.restart.gameObject.AddComponent<Image>();
        });
        Animator camera = player.maincameraa.GetComponent<Animator>();
        var cameraSwitch = Make<cameraanimatoronoffscript>(c => c.cameraanimator = player.maincameraa);
        Assert.False(camera.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("camanim"));
        cameraSwitch.enabled = false;
        Assert.True(camera.enabled);
        cameraSwitch.enabled = true;
        Frame();
        Run(0.35f);
        Assert.True(camera.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("camanim"));
    }

    /// <summary>
    /// ReleaseMe unparents the ball, turns gravity on and sends it along the bone's forward at 400
    /// units per second; here that is +x, and one frame carries it past x 6.
    /// </summary>
    [Fact]
    public void ReleasedBallFliesFromItsBone()
    {
        var ball = Make<BallScript>(b => b.rigid = b.gameObject.AddComponent<Rigidbody>());
        ball.transform.parent = ball.parentbone.transform;
        ball.parentbone.transform.rotation = Quaternion.LookRotation(Vector3.right);
        Frame();
        Assert.False(ball.rigid.useGravity);
        ball.ReleaseMe();
        Assert.Null(ball.transform.parent);
        Assert.True(ball.rigid.useGravity);
        Assert.Equal(400f, ball.rigid.velocity.x, 1);
        Frame();
        Assert.True(ball.transform.position.x > 6f);
    }

    /// <summary>
    /// Gravity is off so the bullet flies straight along +x: past 10 after 1 s, removed by 4 s.
    /// </summary>
    [Fact]
    public void BulletFliesForwardAndIsGoneAfterFourSeconds()
    {
        var shot = Make<bullet>(b =>
        {
            b.gameObject.AddComponent<Rigidbody>().useGravity = false;
            b.transform.rotation = Quaternion.LookRotation(Vector3.right);
        });
        Run(1f);
        Assert.True(shot.transform.position.x > 10f);
        AssertRemovedAfter(shot, 3f);
    }

    /// <summary>
    /// At 360 degrees a second the looker turns toward a box 3 units away, but leaves its rotation
    /// untouched when the box is 10 units off.
    /// </summary>
    [Fact]
    public void LookTurnsTowardItsBoxWithinRange()
    {
        var looker = Make<look>(l =>
        {
            l.gameObject.tag = "looks";
            l.degreePerSeconds = 360f;
            l.box.transform.position = new Vector3(3f, 0f, 0f);
        });
        Run(1f);
        Assert.True(looker.transform.forward.x > 0.5f);
        looker.transform.rotation = Quaternion.identity;
        looker.box.transform.position = new Vector3(10f, 0f, 0f);
        Run(1f);
        Assert.Equal(Quaternion.identity, looker.transform.rotation);
    }

    /// <summary>
    /// Over 60 frames x and z stay fixed while y stays between 2 and 3 and moves by more than 0.5.
    /// </summary>
    [Fact]
    public void BounceStaysWithinOneAboveItsStart()
    {
        var bounce = Make<Bounce>(b => b.transform.position = new Vector3(1f, 2f, 3f));
        var heights = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            Frame();
            heights.Add(bounce.transform.position.y);
            Assert.Equal(1f, bounce.transform.position.x);
            Assert.Equal(3f, bounce.transform.position.z);
        }
        Assert.All(heights, h => Assert.InRange(h, 2f, 3f));
        Assert.True(heights.Max() - heights.Min() > 0.5f);
    }

    [Fact]
    public void ScreenshotButtonCapturesWithTheMarkedObjectHidden()
    {
        Make<ScreenshotManager>();
        var hidden = Make<HideOnCapture>();
        var button = Make<TakeScreenshotButton>();
        Make<RequestAuthAtStartup>();
        Frame();
        bool hiddenDuringCapture = false;
        ScreenshotManager.onCaptureBeginDelegate += () => hiddenDuringCapture = !hidden.gameObject.activeSelf;
        // Comparing the directory before and after picks out the one file this click wrote.
        string[] before = Directory.GetFiles(".", "Screenshot_*.png");
        button.GetComponent<Button>().onClick.Invoke();
        string[] written = Directory.GetFiles(".", "Screenshot_*.png").Except(before).ToArray();
        // Deleted before the assertions so a failing check leaves no file behind.
        Array.ForEach(written, File.Delete);
        Assert.Single(written);
        Assert.True(hiddenDuringCapture);
        Assert.True(hidden.gameObject.activeSelf);
    }

    /// <summary>
    /// The camera is disabled until the menu button: a tap before it leaves the rotation alone,
    /// closing the menu alone does not turn it, and the next tap turns its forward toward -z.
    /// </summary>
    [Fact]
    public void CameraStaysStillUntilTheMenuButton()
    {
        var menu = Make<MenuController>();
        CameraController camera = menu.m_Player;
        Quaternion facingX = camera.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Assert.False(camera.enabled);
        Input.Tap(new Vector2(900f, 360f));
        Frame();
        Assert.Equal(facingX, camera.transform.rotation);
        menu.OnButtonClickCallback();
        Assert.False(menu.gameObject.activeSelf);
        Frame();
        Assert.Equal(facingX, camera.transform.rotation);
        Input.Tap(new Vector2(1000f, 360f));
        Frame();
        Assert.True(camera.transform.forward.z < -0.1f);
    }
}
