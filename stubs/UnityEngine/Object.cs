// A stand-in for Unity: objects, the hierarchy and components, just as far as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// There is no == overload here, so a destroyed object never compares equal to null as it does
    /// in Unity.
    /// </summary>
    public class Object
    {
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>Copies a hierarchy with fresh components; listeners added in code are not copied.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = GameObject.Copy(original, parent);
            copy.name = original.name + "(Clone)";
            PlayerLoop.Awaken(copy);
            return copy;
        }

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) => PlayerLoop.Destroy(obj);

        /// <summary>
        /// This gives just the name; Unity appends the type in parentheses, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity, new GameObject gets a plain
            // Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        /// <summary>
        /// Only objects under PlayerLoop.Scene count as active here. Unity has no single root and
        /// treats any active root object of a loaded scene as active.
        /// </summary>
        public bool activeInHierarchy =>
            active && (transform.parent == null ? this == PlayerLoop.Scene : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) PlayerLoop.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            PlayerLoop.Awaken(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the named method on every MonoBehaviour of this object, as an animation event does.</summary>
        public void SendMessage(string methodName)
        {
            // A message that no behaviour handles is ignored here; Unity's SendMessage logs an
            // error by default when it finds no receiver.
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) PlayerLoop.Send(behaviour, methodName);
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { active = original.active };
            copy.transform.CopyFrom(original.transform);
            foreach (Component component in original.components.Where(c => !(c is Transform)))
                copy.components.Add(component.CloneTo(copy));
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            copy.transform.SetParent(parent);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CloneTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 eulerAngles { get; set; }
        public Quaternion rotation { get; set; }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>Finds a descendant by a path of names, inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null) return null;
            }
            return found;
        }

        internal virtual void CopyFrom(Transform original)
        {
            localScale = original.localScale;
            eulerAngles = original.eulerAngles;
            rotation = original.rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);

        internal override void CopyFrom(Transform original)
        {
            base.CopyFrom(original);
            RectTransform rectTransform = (RectTransform)original;
            sizeDelta = rectTransform.sizeDelta;
            anchoredPosition = rectTransform.anchoredPosition;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>Coroutines run through at once; a yielded routine runs inside, and waits do not wait.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator inner) StartCoroutine(inner);
            }
        }

        public static void print(object message) => Debug.Log(message);

        internal override Component CloneTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneTo(owner);
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public sealed class SerializeField : System.Attribute { }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }
}
