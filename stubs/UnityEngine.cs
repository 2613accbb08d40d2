// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine, UnityEngine.SceneManagement,
// UnityEngine.UI): time, log, random numbers, saved prefs, input, scene loading, the sphere overlap query, and
// components that keep what is set on them and give it back as the engine does. No rendering, sound or physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the remaining engine, physics, audio, animation and UI classes as plain holders of
    /// what is set on them. The notes below cover the main differences from Unity.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static double timeAsDouble { get; internal set; }
        public static float time => (float)timeAsDouble;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Write(message?.ToString());
        public static void LogError(object message) => Host.Write("Error: " + message);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process and Save does nothing, whereas Unity writes
        /// PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public enum ScreenOrientation { LandscapeLeft = 3, Landscape = LandscapeLeft }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public enum KeyCode { Escape = 27 }

    // A key counts as released in the frame after Host.ReleaseKey.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
        public static bool GetKeyUp(string name) => released.Any(k => k.ToString().ToLowerInvariant() == name);
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Host.pendingScene = name;

        public static AsyncOperation LoadLevelAsync(string name) => Host.pendingLoad = new AsyncOperation { sceneName = name };

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            Host.openedUrls.Add(url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.quit = true;
        }
    }

    // A scene loading in the background: held at 0.9 until allowSceneActivation, then loaded at the frame's end.
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress => isDone ? 1f : 0.9f;
    }

    public static class Physics
    {
        /// <summary>
        /// Only each collider's transform position is measured against the radius. Unity tests the
        /// collider's shape and skips disabled colliders.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
                .Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public void MoveRotation(Quaternion rot) => transform.rotation = rot;

        // The push of one physics step, away from the centre and fading to nothing at the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            if (isKinematic || away.magnitude > explosionRadius) return;
            // No mass is used and velocity changes at once. Unity divides the force by mass and
            // applies it in the physics step.
            velocity += away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius) * Time.fixedDeltaTime);
        }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

        public bool Play(string animation)
        {
            // Any name plays and true is returned, and nothing ever stops. Unity returns false
            // when no such clip exists.
            playing = animation;
            return true;
        }

        public bool IsPlaying(string name) => playing == name;
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<AvatarIKGoal, float> weights = new Dictionary<AvatarIKGoal, float>();
        readonly Dictionary<AvatarIKGoal, Vector3> goals = new Dictionary<AvatarIKGoal, Vector3>();
        public float speed = 1f;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => weights[goal] = value;
        public float GetIKPositionWeight(AvatarIKGoal goal) => weights.TryGetValue(goal, out float value) ? value : 0f;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => goals[goal] = goalPosition;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => goals.TryGetValue(goal, out Vector3 value) ? value : Vector3.zero;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true for good, with no clip needed, unlike Unity, where it turns false
        /// when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class AudioListener : Behaviour { }
    public class Light : Behaviour { }
    public class Material : Object { }
    public class Sprite : Object { }

    public class MeshRenderer : Component
    {
        Material[] shared = new Material[1];
        /// <summary>
        /// Reading material gives the stored entry itself, while Unity's material getter hands back
        /// a per-renderer copy.
        /// </summary>
        public Material material { get => shared[0]; set => shared[0] = value; }
        public Material[] materials { get => (Material[])shared.Clone(); set => shared = (Material[])value.Clone(); }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Host.scene };
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
