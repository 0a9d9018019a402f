/*
 * Stand-in for the rest of the Unity engine that the game's scripts call: saved prefs, time,
 * input, the camera, raycasts and colliders, rigidbodies, animators, audio, particles, renderers,
 * the application, logging and the inspector attributes. Plain: no renderer, no audio output,
 * no real physics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The device's saved values, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
        /// <summary>
        /// Save does nothing here and the values last only as long as the process, unlike Unity,
        /// which writes them to the device's storage.
        /// </summary>
        public static void Save() { }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720 here, unlike Unity, which reports the real window or
        /// display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Input for one frame: a tap (mouse button 0 and one touch) and pressed buttons,
    /// given beforehand by Tap and PressButton.</summary>
    public static class Input
    {
        static Vector2? nextTap;
        static bool tapped;
        static HashSet<string> nextButtons = new HashSet<string>();
        static HashSet<string> buttons = new HashSet<string>();
        static Vector3 lastMousePosition;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>Next frame: mouse button 0 down at that point, and one touch in phase Began.</summary>
        public static void Tap(Vector2 screenPoint) => nextTap = screenPoint;

        /// <summary>Next frame: GetButtonDown(name) is true.</summary>
        public static void PressButton(string name) => nextButtons.Add(name);

        public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
        public static int touchCount => tapped ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return new Touch { position = mousePosition, phase = TouchPhase.Began };
        }

        /// <summary>"Mouse X" and "Mouse Y" are the mouse's move this frame; other axes rest at 0.</summary>
        public static float GetAxis(string axisName) =>
            axisName == "Mouse X" ? (mousePosition.x - lastMousePosition.x) * 0.1f :
            axisName == "Mouse Y" ? (mousePosition.y - lastMousePosition.y) * 0.1f : 0f;

        internal static void BeginFrame()
        {
            lastMousePosition = mousePosition;
            if (nextTap.HasValue)
            {
                mousePosition = nextTap.Value;
                tapped = true;
                nextTap = null;
            }
            (buttons, nextButtons) = (nextButtons, buttons);
        }

        internal static void EndFrame()
        {
            tapped = false;
            buttons.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            nextButtons.Clear();
            nextTap = null;
            mousePosition = lastMousePosition = Vector3.zero;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Host.Live<Camera>())
                {
                    if (camera.enabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>A pinhole camera at its position looking along its forward, 60° vertical field of view.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            // The field of view is fixed at 60° here, unlike Unity, which uses the camera's
            // fieldOfView.
            float tan = (float)Math.Tan(30f * Mathf.Deg2Rad);
            var direction = new Vector3((pos.x / Screen.width * 2f - 1f) * tan * Screen.width / Screen.height, (pos.y / Screen.height * 2f - 1f) * tan, 1f);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity => new Vector3(0f, -9.81f, 0f);

        /// <summary>The nearest active, enabled SphereCollider that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            // Only SphereColliders can be hit here, unlike Unity's Raycast, which tests every
            // collider shape.
            foreach (SphereCollider sphere in Host.Live<SphereCollider>())
            {
                Vector3 toOrigin = ray.origin - sphere.transform.position;
                float b = Vector3.Dot(toOrigin, ray.direction);
                float c = Vector3.Dot(toOrigin, toOrigin) - sphere.radius * sphere.radius;
                float disc = b * b - c;
                if (!sphere.enabled || c <= 0f || disc < 0f)
                {
                    continue;
                }
                float distance = -b - Mathf.Sqrt(disc);
                if (distance >= 0f && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    Vector3 point = ray.origin + ray.direction * distance;
                    hitInfo = new RaycastHit { collider = sphere, point = point, normal = (point - sphere.transform.position).normalized, distance = distance };
                }
            }
            return found;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
        public float mass = 1f;

        /// <summary>A continuous force, as over one 0.02 s physics step.</summary>
        public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any parameter name is stored here, unlike Unity, where a name the controller does not
        /// define is not set and a warning is logged.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        internal override void Cloned() => bools = new Dictionary<string, bool>(bools);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop here, unlike Unity, where it turns false when a clip
        /// without loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying never turns false here, unlike Unity, where it does once the system finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public static class Application
    {
        public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;

        /// <summary>
        /// Quit only sets a flag that ends Host.Run, unlike a Unity player, which closes.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
        /// <summary>
        /// OpenURL only records the address here, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Host.OpenedURL = url;
        public static AsyncOperation LoadLevelAsync(int index) => SceneManager.LoadSceneAsync(index);
    }

    public static class SystemInfo
    {
        /// <summary>This machine's memory in megabytes.</summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    public static class ScreenCapture
    {
        /// <summary>No renderer here: writes an empty placeholder file under that name.</summary>
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, Array.Empty<byte>());
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
