/*
 * Drives each gun script, and the scripts its shots reach, through a scene. Gun builds a weapon
 * with its bullet icons and waits out its first second. Hit puts a tagged body at Ahead and taps
 * the screen centre. Each test then checks ammo, icons, sounds, money and the static counters the
 * game scripts share. Probe goes on effect templates so every copy made from them is counted in
 * one static tally, which the constructor zeroes before each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ungamed.Dismember;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Counts the live copies of an effect it is put on, and remembers the newest.</summary>
public class Probe : MonoBehaviour
{
    /// <summary>
    /// Rises in Awake and falls in OnDestroy, so the template a Probe is added to counts as one
    /// itself: a live of 2 means exactly one copy exists beside the template.
    /// </summary>
    public static int live;
    /// <summary>
    /// Set in Awake, so it is the most recently woken copy; tests read a spawned copy's position
    /// and name through it.
    /// </summary>
    public static Probe last;

    void Awake()
    {
        live++;
        last = this;
    }

    void OnDestroy() => live--;
}

public class WeaponTests : SceneTest
{
    /// <summary>
    /// Targets are placed here, 5 units along +z, and the tests rely on a tap at the screen centre
    /// reaching them.
    /// </summary>
    static readonly Vector3 Ahead = new Vector3(0f, 0f, 5f);

    // How many bullet icons each gun's panel holds.
    static readonly Dictionary<Type, int> Magazines = new Dictionary<Type, int>
    {
        [typeof(pistlescript)] = 12, [typeof(MagnumGunScript)] = 6, [typeof(riflescript)] = 15,
        [typeof(shotgunscript)] = 2, [typeof(shotgunnew)] = 6, [typeof(rocketlauncherscript)] = 1,
    };

    public WeaponTests()
    {
        // xUnit makes a new instance for every test, but a static count would carry over from
        // earlier tests and their leftover templates.
        Probe.live = 0;
    }

    /// <summary>A gun as a level holds it, with a full magazine (its inspector's size, or the
    /// script's default), the camera and the event system; once ready to fire (its first second has passed).</summary>
    static dynamic Gun(Type type, bool defaultMaxAmmo = false)
    {
        Audio();
        View();
        dynamic gun = Make(type, c =>
        {
            dynamic g = c;
            if (!defaultMaxAmmo)
            {
                // Skipped when defaultMaxAmmo is set, so the script keeps its own default size;
                // the icon count still comes from Magazines either way.
                g.maxAmmo = Magazines[type];
            }
            if (type == typeof(rocketlauncherscript))
            {
                // The launcher's single icon lives in BulletHolder, not in bullets.
                g.BulletHolder = Many(1);
            }
            else
            {
                g.bullets = Many(Magazines[type]);
            }
        });
        Run(1f);
        return gun;
    }

    static void Shoot()
    {
        Input.Tap(ScreenCentre);
        Frame();
    }

    /// <summary>Puts a target with that tag ahead of the camera and shoots it.</summary>
    static GameObject Hit(string tag, Action<GameObject> setup = null)
    {
        GameObject target = Body(tag, Ahead);
        setup?.Invoke(target);
        // Gives the target, and whatever setup added to it, a tenth of a second in the scene
        // before the shot.
        Run(0.1f);
        Shoot();
        return target;
    }

    /// <summary>
    /// For each hand gun: a reload on a full gun does nothing, one shot spends a round and hides
    /// the last icon, an empty gun shows the circle and plays its empty sound, and a reload refills
    /// it. With the pistol's 12 rounds, one shot leaves currentAmmo at 11 and icons[11] is the one
    /// turned off.
    /// </summary>
    [Theory]
    [InlineData(typeof(pistlescript), "gun", "Reloads", "shotgunreloading")]
    [InlineData(typeof(MagnumGunScript), "gun", "Reloads", "shotgunreloading")]
    [InlineData(typeof(riflescript), "riflefire", "rifleempty", "riflereload")]
    [InlineData(typeof(shotgunscript), "shotgun", "Reloads", "shotgunreloading")]
    [InlineData(typeof(shotgunnew), "shotgun", "Reloads", "shotgunreloading")]
    public void TapFiresAndAnEmptyGunReloads(Type type, string fire, string empty, string reload)
    {
        int magazine = Magazines[type];
        dynamic gun = Gun(type);
        GameObject[] icons = gun.bullets;
        gun.buttonReload();
        // A full magazine must not start a reload.
        Assert.False(Played(reload));
        Shoot();
        Assert.Equal(magazine - 1, (int)gun.currentAmmo);
        Assert.True(gun.muzzleFlash.isPlaying);
        Assert.True(Played(fire));
        // The icon panel catches up a frame after the shot.
        Frame();
        Assert.Equal(magazine - 1, icons.Count(b => b.activeSelf));
        Assert.False(icons[magazine - 1].activeSelf);
        // Empties the gun directly instead of firing off the whole magazine.
        gun.currentAmmo = 0;
        Run(0.1f);
        Shoot();
        Frame();
        Assert.DoesNotContain(icons, b => b.activeSelf);
        Assert.True(gun.circleimage.activeSelf);
        Assert.True(Played(empty));
        gun.buttonReload();
        Assert.True(Played(reload));
        Assert.False(gun.circleimage.activeSelf);
        Assert.True(gun.reloadingimage.activeSelf);
        // A shot 0.1 s into the reload spends nothing: the count is already back to full while the
        // reloading image shows.
        Run(0.1f);
        Shoot();
        Assert.Equal(magazine, (int)gun.currentAmmo);
        // By 0.8 s after the reload the reloading image is gone and shots spend rounds again.
        Run(0.7f);
        Assert.False(gun.reloadingimage.activeSelf);
        Shoot();
        Assert.Equal(magazine - 1, (int)gun.currentAmmo);
        gun.currentAmmo = 0;
        // The "Reload" input button must refill the gun the same way buttonReload does.
        Input.PressButton("Reload");
        Frame();
        Assert.Equal(magazine, (int)gun.currentAmmo);
    }

    /// <summary>
    /// These four scripts default to 10 rounds, more than any of their panels holds (6, 6, 2 and 1
    /// icons), so a reload to that default must switch every icon on.
    /// </summary>
    [Theory]
    [InlineData(typeof(MagnumGunScript))]
    [InlineData(typeof(shotgunnew))]
    [InlineData(typeof(shotgunscript))]
    [InlineData(typeof(rocketlauncherscript))]
    public void ReloadingToTheDefaultMaximumShowsEveryBulletIcon(Type type)
    {
        dynamic gun = Gun(type, defaultMaxAmmo: true);
        GameObject[] icons = type == typeof(rocketlauncherscript) ? gun.BulletHolder : gun.bullets;
        gun.currentAmmo = 0;
        // Lets the gun see the empty magazine before the reload starts.
        Frame();
        gun.buttonReload();
        Run(1f);
        Assert.Equal(10, (int)gun.currentAmmo);
        Assert.All(icons, icon => Assert.True(icon.activeSelf));
    }

    /// <summary>
    /// With "CurrentGunSold" set, the single rocket empties the launcher; a frame later it
    /// activates default3, hides default1 and deactivates its own object.
    /// </summary>
    [Fact]
    public void RocketLauncherHandsBackToThePurchasedGunWhenEmpty()
    {
        PlayerPrefs.SetString("CurrentGunSold", "Oldshotgun");
        dynamic rocket = Gun(typeof(rocketlauncherscript));
        Assert.False(rocket.default3.activeSelf);
        Shoot();
        Assert.True(Played("riflefire"));
        Assert.Equal(0, (int)rocket.currentAmmo);
        Frame();
        Assert.True(rocket.default3.activeSelf);
        Assert.False(rocket.default1.activeSelf);
        Assert.False(rocket.gameObject.activeSelf);
    }

    /// <summary>
    /// With no purchased gun recorded, the second shot finds the launcher empty; the reload then
    /// takes between 0.5 and 0.8 s to restore the one rocket and its icon.
    /// </summary>
    [Fact]
    public void EmptyRocketLauncherWithNoGunBoughtReloads()
    {
        dynamic rocket = Gun(typeof(rocketlauncherscript));
        Shoot();
        Run(0.1f);
        Shoot();
        Assert.True(Played("rifleempty"));
        rocket.buttonReload();
        Run(0.5f);
        Assert.Equal(0, (int)rocket.currentAmmo);
        Run(0.3f);
        Assert.Equal(1, (int)rocket.currentAmmo);
        Assert.True(rocket.BulletHolder[0].activeSelf);
    }

    /// <summary>
    /// A pistol head shot on a part with GenericDismembering under a body counts a headshot, pays
    /// 10, detaches the part from the body and shows the point splash.
    /// </summary>
    [Fact]
    public void HeadShotOnABodyPartCutsItOffAndLeavesAnImpact()
    {
        dynamic pistol = Gun(typeof(pistlescript));
        // With Probe on the impact template, a live of 2 after the shot means one impact copy;
        // back to 1 at 2.1 s means that copy is gone.
        pistol.impactEffect.AddComponent<Probe>();
        var body = new GameObject("zombie");
        GameObject head = Hit("HEAD", h =>
        {
            h.transform.parent = body.transform;
            h.AddComponent<GenericDismembering>();
        });
        Assert.Equal(1, totalhitsscript.headshots);
        Assert.Equal(10, GameControlScript.moneyAmount);
        Assert.Null(head.transform.parent);
        Assert.True(pistol.pointimagesplash.activeSelf);
        Assert.Equal(2, Probe.live);
        Run(0.3f);
        // The score text reads 10 by 0.3 s and the splash is hidden by 0.6 s.
        Assert.Equal("10", pistol.scoretext.text);
        Run(0.3f);
        Assert.False(pistol.pointimagesplash.activeSelf);
        Run(1.5f);
        Assert.Equal(1, Probe.live);
    }

    /// <summary>
    /// Coins pay 50 and are destroyed, leaving one copy of the pickup effect. A gas body then loses
    /// its visible mesh, switches on its first child and is removed within 5 s.
    /// </summary>
    [Fact]
    public void ShotCoinsPayAndGasExplodes()
    {
        dynamic magnum = Gun(typeof(MagnumGunScript));
        magnum.pickup.AddComponent<Probe>();
        GameObject coins = Hit("coins");
        Frame();
        Assert.Equal(50, GameControlScript.moneyAmount);
        Assert.True(coins == null);
        Assert.Equal(2, Probe.live);
        GameObject gas = Hit("gas", g =>
        {
            g.AddComponent<MeshRenderer>();
            // The inactive child the gas script is expected to switch on as its explosion.
            var explosion = new GameObject("explosion");
            explosion.transform.parent = g.transform;
            explosion.SetActive(false);
        });
        Assert.False(gas.GetComponent<MeshRenderer>().enabled);
        Assert.True(gas.transform.GetChild(0).gameObject.activeSelf);
        AssertRemovedAfter(gas, 5f);
    }

    /// <summary>
    /// Two shots on a villager leave money at -30 and the static villager health at 0; the villager
    /// is then destroyed by hand so the next bodies at Ahead are the ones hit.
    /// </summary>
    [Fact]
    public void ShotVillagersCostMoneyCratesBreakAndMonstersAreHurt()
    {
        dynamic rifle = Gun(typeof(riflescript));
        GameObject villager = Hit("villeger");
        Run(0.1f);
        Shoot();
        UnityEngine.Object.Destroy(villager);
        Assert.Equal(-30, GameControlScript.moneyAmount);
        Assert.Equal(0f, healthvilleger.health);
        Assert.True(Played("villegerdeath"));
        rifle.pickup.AddComponent<Probe>();
        GameObject crate = Hit("crate", c => c.tag = "crate");
        Frame();
        Assert.True(crate == null);
        Assert.True(Played("crate"));
        Assert.Equal(2, Probe.live);
        // The monster starts at 30, as the bar test reads, so 20 after one rifle shot means 10
        // damage.
        GameObject monster = Hit("monster", Monster);
        Assert.Equal(20f, monster.GetComponent<healthandanimcontroller>().health);
    }

    /// <summary>
    /// From 2, a shot life raises lives to 3 and is destroyed; a second one at 3 leaves the count
    /// at 3.
    /// </summary>
    [Fact]
    public void ShotLivesAreCapped()
    {
        Gun(typeof(shotgunscript));
        damagescript.lives = 2;
        GameObject live = Hit("live");
        Frame();
        Assert.Equal(3, damagescript.lives);
        Assert.True(live == null);
        Hit("live");
        Assert.Equal(3, damagescript.lives);
    }

    /// <summary>
    /// A shot shield fills the static shield to maxShield; a zombie at 30 and the car at 50 each
    /// drop by 10 from one shot.
    /// </summary>
    [Fact]
    public void ShotShieldsRefillAndZombiesAndCarsAreHurt()
    {
        Gun(typeof(shotgunnew));
        shieldbarscript.shield = 5f;
        Hit("shield");
        Assert.Equal(shieldbarscript.maxShield, shieldbarscript.shield);
        GameObject zombie = Hit("Enemy", z => z.AddComponent<zombiehealthwithoutdismembering>().health = 30f);
        Assert.Equal(20f, zombie.GetComponent<zombiehealthwithoutdismembering>().health);
        // Removed so the car body placed at Ahead next is the one hit.
        UnityEngine.Object.Destroy(zombie);
        carhealthscript.carhealth = 50f;
        Hit("car");
        Assert.Equal(40f, carhealthscript.carhealth);
    }

    /// <summary>
    /// The key is destroyed and its menu and sound come on; the looked-at object is gone by 2.1 s
    /// and the menu closes by 3.1 s.
    /// </summary>
    [Fact]
    public void ShotKeyShowsTheKeyMenu()
    {
        dynamic pistol = Gun(typeof(pistlescript));
        GameObject key = Hit("key");
        Frame();
        Assert.True(key == null);
        Assert.True(pistol.keyfoundmenu.activeSelf);
        Assert.True(Played("keyfound"));
        Run(2.1f);
        Assert.True(pistol.lookobject == null);
        Run(1f);
        Assert.False(pistol.keyfoundmenu.activeSelf);
    }

    [Fact]
    public void RocketDestroysWhatIsMeantToGo()
    {
        Gun(typeof(rocketlauncherscript));
        GameObject wall = Hit("destroys");
        Frame();
        Assert.True(wall == null);
    }

    /// <summary>
    /// Zero health sets isDead on the zombie's Animator, and the object is removed 2 s later.
    /// </summary>
    [Fact]
    public void ZombieDiesAndGoesTwoSecondsLater()
    {
        var zombie = Make<zombiehealthwithoutdismembering>(z => z.gameObject.AddComponent<Animator>());
        Frame();
        zombie.health = 0f;
        Frame();
        Assert.True(zombie.GetComponent<Animator>().GetBool("isDead"));
        AssertRemovedAfter(zombie, 2f);
    }

    /// <summary>A monster: the health the weapons lower and its bar, the bar's animator wired.</summary>
    static void Monster(GameObject monster)
    {
        monster.AddComponent<healthandanimcontroller>();
        Host.Wire(monster.AddComponent<monsterhealthbar>());
    }

    /// <summary>
    /// Two monsters show each bar follows only its own health: initialhealth reads 30, zero health
    /// on one sets isDead on only that bar's animator within two frames, and only that monster is
    /// removed by 2.1 s.
    /// </summary>
    [Fact]
    public void MonsterHealthReachesItsBarWhichPlaysTheDeath()
    {
        GameObject monster = new GameObject("monster"), other = new GameObject("other");
        Monster(monster);
        Monster(other);
        Frame();
        Assert.Equal(30f, monster.GetComponent<monsterhealthbar>().initialhealth);
        monster.GetComponent<healthandanimcontroller>().health = 0f;
        Frame();
        Frame();
        Assert.True(monster.GetComponent<monsterhealthbar>().anim.GetBool("isDead"));
        Assert.False(other.GetComponent<monsterhealthbar>().anim.GetBool("isDead"));
        Run(2.1f);
        Assert.True(monster == null);
        Assert.True(other != null);
        Assert.Equal(30f, other.GetComponent<monsterhealthbar>().initialhealth);
    }

    /// <summary>
    /// The static carhealth starts at 50; at zero the car's animator stops, the particle shows, the
    /// sound goes off and lookatcollider is removed by 2.1 s.
    /// </summary>
    [Fact]
    public void CarStopsAndBurnsAtNoHealth()
    {
        var car = Make<carhealthscript>(c => c.gameObject.AddComponent<Animator>());
        Frame();
        Assert.Equal(50f, carhealthscript.carhealth);
        Assert.False(car.particle.activeSelf);
        carhealthscript.carhealth = 0f;
        Frame();
        Assert.False(car.GetComponent<Animator>().enabled);
        Assert.True(car.particle.activeSelf);
        Assert.False(car.sound.activeSelf);
        Run(2.1f);
        Assert.True(car.lookatcollider == null);
    }

    /// <summary>
    /// On death the floating text shows and is hidden by 1.2 s, the agent and patrol are disabled,
    /// and the villager is removed by 2.2 s while enemychasingvilleger lasts until 3.2 s.
    /// </summary>
    [Fact]
    public void VillagerDiesAndIsRemoved()
    {
        var villager = Make<healthvilleger>(v =>
        {
            v.gameObject.AddComponent<NavMeshAgent>();
            v.gameObject.AddComponent<NPCsimplePetrolpoints>();
            v.objectPool = Many(3);
        });
        Frame();
        healthvilleger.health = 0f;
        Frame();
        Assert.True(villager.floattex.activeSelf);
        Assert.True(villager.anim.GetBool("isDead"));
        Assert.False(villager.GetComponent<NavMeshAgent>().enabled || villager.GetComponent<NPCsimplePetrolpoints>().enabled);
        Run(1.2f);
        Assert.False(villager.floattex.activeSelf);
        Run(1f);
        Assert.True(villager == null && villager.lookatobject == null);
        Assert.True(villager.enemychasingvilleger != null);
        Run(1f);
        Assert.True(villager.enemychasingvilleger == null);
    }

    /// <summary>
    /// keyscript handles taps with no gun present: the key opens its menu for about 3 s, coins pay
    /// 50, a shield refills from 0 and a life raises lives from 1 to 2.
    /// </summary>
    [Fact]
    public void TappedKeysAndPickupsAreCollected()
    {
        Audio();
        View();
        var keys = Make<keyscript>();
        GameObject key = Body("key", Ahead);
        Shoot();
        Frame();
        Assert.True(key == null);
        Assert.True(keys.keyfoundmenu.activeSelf);
        Run(3.1f);
        Assert.False(keys.keyfoundmenu.activeSelf);
        Assert.True(keys.lookobject == null);
        Body("coins", Ahead);
        Shoot();
        Frame();
        Body("shield", Ahead);
        shieldbarscript.shield = 0f;
        Shoot();
        Frame();
        damagescript.lives = 1;
        Body("live", Ahead);
        Shoot();
        Assert.Equal(50, GameControlScript.moneyAmount);
        Assert.Equal(shieldbarscript.maxShield, shieldbarscript.shield);
        Assert.Equal(2, damagescript.lives);
    }

    /// <summary>
    /// A tapped DestroyOnTouch or destructableobjects is destroyed and a copy of its effect or
    /// broken version appears at its position.
    /// </summary>
    [Fact]
    public void TappedObjectsLeaveTheirEffectOrDestroyedVersion()
    {
        View();
        var touch = Make<DestroyOnTouch>(d => d.gameObject.AddComponent<SphereCollider>());
        touch.transform.position = Ahead;
        touch.pickupeffect.AddComponent<Probe>();
        Shoot();
        Frame();
        Assert.True(touch == null);
        Assert.Equal(2, Probe.live);
        Assert.Equal(Ahead, Probe.last.transform.position);
        var crate = Make<destructableobjects>(d => d.gameObject.AddComponent<SphereCollider>());
        crate.transform.position = Ahead;
        crate.destroyversion.AddComponent<Probe>();
        Shoot();
        Frame();
        Assert.True(crate == null);
        // Unity names an instantiated copy after its source with "(Clone)" appended, which tells
        // the copy apart from the template.
        Assert.Equal("destroyversion(Clone)", Probe.last.name);
        Assert.Equal(Ahead, Probe.last.transform.position);
    }
}
