using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and builds the objects its scene would hold.</summary>
public abstract class SceneTest : IDisposable
{
    protected static readonly Vector2 ScreenCentre = new Vector2(640f, 360f);

    protected SceneTest()
    {
        Host.Reset();
        GameControlScript.pause = GameControlScript.isPaused = false;
        GameControlScript.moneyAmount = 0;
        damagescript.lives = 3;
        HealthBarScript.health = HealthBarScript.maxHealth;
        shieldbarscript.shield = shieldbarscript.maxShield;
        totalhitsscript.headshots = 0;
    }

    public void Dispose() => Host.Reset();

    /// <summary>An object holding T, its inspector fields wired; setup runs before Awake.</summary>
    protected static T Make<T>(Action<T> setup = null) where T : Component => (T)Make(typeof(T), c => setup?.Invoke((T)c));

    protected static Component Make(Type type, Action<Component> setup = null)
    {
        var go = new GameObject(type.Name);
        go.SetActive(false);
        Component component = go.AddComponent(type);
        Host.Wire(component);
        setup?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    /// <summary>The AudioManager with every sound the scripts play; sounds[1] is the music.</summary>
    protected static AudioManager Audio() => Make<AudioManager>(a => a.sounds = new[]
    {
        "click", "background", "coin", "gun", "Reloads", "shotgunreloading", "riflefire", "rifleempty", "riflereload",
        "shotgun", "objectcollected", "villegerdeath", "crate", "keyfound", "hit", "playerDeath"
    }.Select(name => new Sound { name = name }).ToArray());

    protected static bool Played(string name) => Array.Find(AudioManager.instance.sounds, s => s.name == name).source.isPlaying;

    protected static GameObject[] Many(int count) => Enumerable.Range(0, count).Select(i => new GameObject("item" + i)).ToArray();

    /// <summary>An object with a collider at a place, tagged.</summary>
    protected static GameObject Body(string tag, Vector3 position, bool trigger = false)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = position;
        go.AddComponent<SphereCollider>().isTrigger = trigger;
        return go;
    }

    /// <summary>The main camera at the origin looking along z, and the UI's event system.</summary>
    protected static Camera View()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        return go.AddComponent<Camera>();
    }

    /// <summary>A private inspector field, read or set as the scene's inspector would.</summary>
    protected static T Field<T>(object target, string name) => (T)PrivateField(target, name).GetValue(target);

    protected static void SetField(object target, string name, object value) => PrivateField(target, name).SetValue(target, value);

    static System.Reflection.FieldInfo PrivateField(object target, string name) =>
        target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

    protected static void Frame() => Host.Frame();

    protected static void Run(float seconds) => Host.Run(seconds);

    /// <summary>Runs until just before the object is due to go, checks it is still there, then
    /// until just after, and checks it is gone.</summary>
    protected static void AssertRemovedAfter(UnityEngine.Object obj, float seconds)
    {
        Run(seconds - 0.1f);
        Assert.True(obj != null);
        Run(0.2f);
        Assert.True(obj == null);
    }
}
