/*
 * Stand-in for the Unity player's loop: the host API that tests and the example use in place of
 * the engine. Frame runs one frame over every object: triggers, the tap's OnMouseDown, Start and
 * Update, coroutines, Invokes, destroys, then agent and rigidbody motion. Wire plays the scene's
 * inspector, Reset empties the world.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        internal static int frame;

        /// <summary>Set by Application.Quit; ends Run.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The last address Application.OpenURL was given.</summary>
        public static string OpenedURL { get; internal set; }

        internal class Invocation
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public double due;
            public readonly float repeatRate;

            public Invocation(MonoBehaviour owner, string method, double due, float repeatRate)
            {
                this.owner = owner;
                this.method = method;
                this.due = due;
                this.repeatRate = repeatRate;
            }
        }

        /// <summary>Runs one frame of the given unscaled length.</summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            Input.BeginFrame();
            // Trigger messages come once a frame here, before Update, unlike Unity, where they
            // follow each fixed physics step, and that step may run zero or more times in a frame.
            Triggers();
            // Only sphere colliders receive OnMouseDown here, unlike Unity, which raycasts against
            // every collider shape.
            if (Input.GetMouseButtonDown(0) && Camera.main is Camera cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit tapped, float.PositiveInfinity))
            {
                tapped.collider.gameObject.SendMessage("OnMouseDown");
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    Send(mb, "Update");
                }
            }
            foreach (AsyncOperation load in loads.ToArray())
            {
                load.Advance();
            }
            loads.RemoveAll(load => load.isDone);
            RunCoroutines();
            RunInvokes();
            foreach (var (obj, due) in destroys.ToArray())
            {
                if (due <= now)
                {
                    destroys.Remove((obj, due));
                    DestroyNow(obj);
                }
            }
            Motion();
            Input.EndFrame();
        }

        /// <summary>Runs frames of 1/60 s until that much unscaled time has passed, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60f) && !QuitRequested; i++)
            {
                Frame();
            }
        }

        /// <summary>The scene's inspector: every unassigned public or [SerializeField] field of type
        /// GameObject, Transform or a component type gets a new GameObject named after the field,
        /// holding that component. Arrays and lists are left to the caller.</summary>
        public static void Wire(Component component)
        {
            for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField))) || (field.GetValue(component) is Object assigned && assigned))
                    {
                        continue;
                    }
                    if (field.FieldType == typeof(GameObject))
                    {
                        field.SetValue(component, new GameObject(field.Name));
                    }
                    else if (field.FieldType == typeof(Transform))
                    {
                        field.SetValue(component, new GameObject(field.Name).transform);
                    }
                    else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
                    {
                        field.SetValue(component, new GameObject(field.Name).AddComponent(field.FieldType));
                    }
                }
            }
        }

        /// <summary>Destroys every object, and clears PlayerPrefs, time, input, the scene and the
        /// stand-ins' statics.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            loads.Clear();
            touching.Clear();
            now = 0;
            frame = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
            Input.Clear();
            SceneManager.active = new Scene();
            AudioListener.volume = 1f;
            EventSystem.current = null;
            QuitRequested = false;
            OpenedURL = null;
            LordaDex.Screenshot.ScreenshotManager.onCaptureBeginDelegate = null;
            LordaDex.Screenshot.ScreenshotManager.onCaptureEndDelegate = null;
            NiobiumStudios.DailyRewards.instances.Clear();
            GoogleMobileAds.Api.AdService.Clear();
        }

        static MonoBehaviour[] Behaviours() => objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();

        internal static IEnumerable<T> Live<T>() where T : Component =>
            objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().Where(c => !c.destroyed).ToArray();

        /// <summary>Calls a message method by reflection, as Unity does; a missing method is no error.</summary>
        internal static void Send(MonoBehaviour mb, string message, object argument = null)
        {
            if (mb.destroyed)
            {
                return;
            }
            if (!messages.TryGetValue((mb.GetType(), message), out MethodInfo method))
            {
                for (Type type = mb.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == message && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length)
                        .FirstOrDefault();
                }
                messages[(mb.GetType(), message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                // An exception from a message goes on up and ends the frame here, unlike Unity,
                // which logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy)
            {
                Send(mb, "OnEnable");
            }
        }

        internal static void Activated(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                Awaken(mb);
            }
        }

        static void Deactivated(GameObject go)
        {
            routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, go));
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.awoken && mb.enabled)
                {
                    Send(mb, "OnDisable");
                }
            }
        }

        // Runs a change to activity or parenting and sends OnEnable/OnDisable where it changed.
        internal static void ChangeActivity(GameObject root, Action change)
        {
            GameObject[] tree = root.transform.Tree().ToArray();
            bool[] before = tree.Select(go => go.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < tree.Length; i++)
            {
                if (tree[i].activeInHierarchy != before[i])
                {
                    if (before[i])
                    {
                        Deactivated(tree[i]);
                    }
                    else
                    {
                        Activated(tree[i]);
                    }
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                if (go.activeInHierarchy)
                {
                    Deactivated(go);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else
            {
                var component = (Component)obj;
                if (component is MonoBehaviour mb && mb.isActiveAndEnabled && mb.awoken)
                {
                    Send(mb, "OnDisable");
                }
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken)
            {
                Send(mb, "OnDestroy");
            }
            c.destroyed = true;
            routines.RemoveAll(r => ReferenceEquals(r.owner, c));
            invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.parent = parent;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)c.CloneShallow();
                component.gameObject = copy;
                if (component is MonoBehaviour mb)
                {
                    mb.awoken = mb.started = false;
                }
                component.Cloned();
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Points the copies' references to the original's own parts at the copied parts.
        internal static void Remap(Dictionary<Object, Object> map)
        {
            foreach (Object copy in map.Values.Where(o => o is Component && !(o is Transform)))
            {
                for (Type type = copy.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(copy) is Object target && map.TryGetValue(target, out Object mapped))
                        {
                            field.SetValue(copy, mapped);
                        }
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        // Runs a coroutine to its next yield; null waits a frame, WaitForSeconds scaled seconds.
        static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                routines.Remove(coroutine);
                return;
            }
            coroutine.yieldFrame = frame;
            // Anything yielded other than WaitForSeconds resumes on the next frame here, unlike
            // Unity, which waits for a yielded Coroutine or nested enumerator to finish and times
            // WaitForEndOfFrame and WaitForFixedUpdate by their own points in the frame.
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? now + wait.seconds : now;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine coroutine in routines.ToArray())
            {
                if (routines.Contains(coroutine) && coroutine.yieldFrame < frame && coroutine.resumeAt <= now)
                {
                    Step(coroutine);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (invocation.due > now || !invokes.Contains(invocation))
                {
                    continue;
                }
                if (invocation.repeatRate > 0f)
                {
                    invocation.due += invocation.repeatRate;
                }
                else
                {
                    invokes.Remove(invocation);
                }
                Send(invocation.owner, invocation.method);
            }
        }

        static void Triggers()
        {
            SphereCollider[] colliders = Live<SphereCollider>().Where(c => c.enabled).ToArray();
            var overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    // A trigger pair needs no Rigidbody here, unlike Unity, which sends trigger
                    // messages only when one of the two has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        overlapping.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in overlapping)
            {
                if (!touching.Contains((a, b)))
                {
                    Touch(a, b, "OnTriggerEnter");
                }
                Touch(a, b, "OnTriggerStay");
            }
            foreach (var (a, b) in touching)
            {
                if (!overlapping.Contains((a, b)) && colliders.Contains(a) && colliders.Contains(b))
                {
                    Touch(a, b, "OnTriggerExit");
                }
            }
            touching = overlapping;
        }

        static void Touch(Collider a, Collider b, string message)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }

        static void Motion()
        {
            // Agents reach full speed at once and never turn to face their way here, unlike
            // Unity's agent with its acceleration and angularSpeed.
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
            {
                if (!agent.enabled)
                {
                    agent.hasPath = false;
                }
                else if (agent.hasPath)
                {
                    Vector3 way = agent.destination - agent.transform.position;
                    float step = agent.speed * Time.deltaTime;
                    agent.transform.position = way.magnitude <= step ? agent.destination : agent.transform.position + way.normalized * step;
                }
            }
            // Bodies move by velocity and gravity only, once per frame, and pass through
            // colliders; rotation constraints and drag have no effect here, unlike Unity, which
            // resolves collisions at fixed steps.
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                if (body.useGravity)
                {
                    body.velocity += Physics.gravity * Time.deltaTime;
                }
                RigidbodyConstraints frozen = body.constraints;
                Vector3 v = body.velocity;
                body.velocity = new Vector3(
                    (frozen & RigidbodyConstraints.FreezePositionX) != 0 ? 0f : v.x,
                    (frozen & RigidbodyConstraints.FreezePositionY) != 0 ? 0f : v.y,
                    (frozen & RigidbodyConstraints.FreezePositionZ) != 0 ? 0f : v.z);
                body.transform.position += body.velocity * Time.deltaTime;
            }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int yieldFrame;
        internal double resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
