// Stand-in for the rest of the Unity engine that the game's scripts call: PlayerPrefs kept in
// memory, Time, Debug, Application, WWW, scenes, Animator and Rigidbody that record what is set,
// colliders, audio that records what was played, and the UI and navigation components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static IReadOnlyDictionary<string, object> All { get { return values; } }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Unity writes the preferences to disk on Save; here they live only in the static
        /// dictionary, so Save does nothing and the values last only as long as the process.
        /// </summary>
        public static void Save() { }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public static class Debug
    {
        /// <summary>
        /// Messages are appended to Engine.Log instead of going to a console, where tests can look
        /// them up.
        /// </summary>
        public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public static string identifier = "com.example.rescue";
        /// <summary>
        /// This is a writable field that starts at local network, unlike Unity's read-only
        /// property, which reports the device's real connection.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int loadedLevel { get { return Engine.Active.buildIndex; } }
        /// <summary>
        /// This only logs the address, where Unity opens it in a browser or store app.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }

        /// <summary>
        /// This logs the call and raises a flag, where Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    /// <summary>A real download of an http address or a local file, done when it is made.</summary>
    public class WWW
    {
        public string text { get; }
        public string error { get; }

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url, UriKind.RelativeOrAbsolute);
                if (uri.IsAbsoluteUri && uri.Scheme.StartsWith("http"))
                {
                    using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    {
                        text = client.GetStringAsync(uri).GetAwaiter().GetResult();
                    }
                }
                else
                {
                    text = File.ReadAllText(uri.IsAbsoluteUri ? uri.LocalPath : url);
                }
            }
            catch (Exception e)
            {
                text = string.Empty;
                error = e.Message;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        /// <summary>
        /// Unity hashes with its own function; this stub uses string.GetHashCode and records the
        /// name so that the int overload of SetBool can map the id back to it.
        /// </summary>
        public static int StringToHash(string name)
        {
            names[name.GetHashCode()] = name;
            return name.GetHashCode();
        }

        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetBool(int id, bool value) { values[names[id]] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        /// <summary>A trigger is kept as true once set.</summary>
        public void SetTrigger(string name) { values[name] = true; }
        public bool GetBool(string name) { return values.TryGetValue(name, out var v) && v is bool b && b; }
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange,
    }

    /// <summary>No gravity or contact: a force changes the velocity, which moves the body each frame.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public Quaternion rotation { get { return transform.rotation; } }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Force ? force * Engine.FrameTime / mass
                : mode == ForceMode.Acceleration ? force * Engine.FrameTime
                : mode == ForceMode.Impulse ? force / mass : force;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public int direction = 1;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public ContactPoint[] contacts { get; }

        /// <summary>The contact is midway between the two, its normal pointing from the other to self.</summary>
        internal Collision(GameObject other, GameObject self)
        {
            gameObject = other;
            var a = other.transform.position;
            var b = self.transform.position;
            contacts = new[] { new ContactPoint { point = (a + b) / 2f, normal = (b - a).normalized } };
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { played.Add(clip); }
        public void PlayOneShot(AudioClip c) { played.Add(c); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
    }

    public struct Ray
    {
    }

    public struct LayerMask
    {
    }

    public enum KeyCode
    {
        None,
        Escape,
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>A load happens at the end of the frame and replaces the last scene's objects.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Engine.Active; }
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName, -1); }
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(null, sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Engine.RequestLoad(null, sceneBuildIndex); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float stoppingDistance;
        public Vector3 destination;
    }
}

// Named by the game's scripts, with nothing in it that they call.
namespace UnityEngine.Events
{
}
