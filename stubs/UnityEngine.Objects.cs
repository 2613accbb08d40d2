// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): names, tags, active state, the transform hierarchy, components, finding objects,
// Destroy, Instantiate, Invoke and coroutines, as the scripts rely on them. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates UnityEngine.Object and its subclasses in memory, with Host driving frames,
    /// destruction and invokes. The notes below cover where this stub departs from Unity.
    /// </summary>
    public class Object
    {
        public string name { get; set; } = "";
        internal bool destroyed;
        internal virtual bool alive => !destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.alive, bNull = b is null || !b.alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj, Time.timeAsDouble + t));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be instantiated here, and a component fails the cast. Unity
            // instead clones the component's GameObject and returns the matching component.
            GameObject copy = ((GameObject)(Object)original).Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        /// <summary>
        /// Any string is accepted as a tag, while Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        internal List<MonoBehaviour> Scripts() => Tree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // Scripts that go from running to not, or back, get OnDisable or OnEnable; those not yet awake wake in the next frame.
        public void SetActive(bool value)
        {
            // Unity runs Awake and OnEnable of not-yet-awoken scripts inside SetActive(true)
            // itself. Here only already awoken scripts get OnEnable or OnDisable at once.
            var running = Scripts().Where(b => b.isActiveAndEnabled).ToList();
            active = value;
            foreach (MonoBehaviour b in Scripts().Where(b => running.Contains(b) != b.isActiveAndEnabled)) b.Changed();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour) Host.Serialize(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Inactive objects are searched here too. Unity's GetComponentInChildren and
        /// GetComponentInParent without includeInactive skip components on inactive GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>() => Tree().SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
                foreach (T c in t.gameObject.components.OfType<T>()) return c;
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        // Calls the message on every script of this object that declares it, private or not, as the engine does.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script handles is dropped silently, while Unity's default
            // RequireReceiver option logs an error.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Message(methodName, value);
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent is null ? name + "(Clone)" : name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                // Components are copied shallowly, so a field pointing into the original hierarchy
                // still points there. Unity remaps such references to the new copies.
                var k = (Component)c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool alive => base.alive && gameObject.alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual object Copy() => MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isActiveAndEnabled;
                isEnabled = value;
                if (was != isActiveAndEnabled) Changed();
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
        internal virtual void Changed() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time)
        {
            if (Find(methodName) == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else
                Host.invokes.Add((this, methodName, Time.timeAsDouble + time));
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        internal override void Changed()
        {
            if (awoken) Message(isActiveAndEnabled ? "OnEnable" : "OnDisable");
        }

        internal override object Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        MethodInfo Find(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        // Calls a message if the script declares it; one that returns IEnumerator runs as a coroutine. As the
        // engine does, an exception in a script is logged and the frame goes on.
        internal void Message(string method, object arg = null)
        {
            MethodInfo m = Find(method);
            if (m == null) return;
            try
            {
                object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum Space { World, Self }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// There is no scale here, so position maths use only the parent's position and rotation.
        /// Unity also applies lossy scale.
        /// </summary>
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Setting the parent keeps the world position and rotation; null detaches.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) =>
            rotation = relativeTo == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            if ((worldPosition - position).sqrMagnitude > 0) rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }
}
