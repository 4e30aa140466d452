// Stand-in for the Unity engine: an in-memory scene with only what the game and the example call.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Removes the component at once, where Unity defers destruction until the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Component component) => component.gameObject.components.Remove(component);
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Newest first: a later scene hides an earlier one.
        public static GameObject Find(string name) => all.LastOrDefault(g => g.activeSelf && g.name == name);

        // As the engine calls Start and Update.
        public void SendMessage(string methodName) => components.ForEach(c => c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform facing;

        public Transform parent
        {
            get;
            set
            {
                field?.children.Remove(this);
                field = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.GetEnumerator();

        /// <summary>
        /// Only records the target in facing, where Unity rotates the transform toward it.
        /// </summary>
        public void LookAt(Transform target) => facing = target;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Rigidbody : Component { }

    public class Sprite : Object { }

    public class HideInInspector : Attribute { }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values last only as long as the process, where Unity saves PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => values[key] = value;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
