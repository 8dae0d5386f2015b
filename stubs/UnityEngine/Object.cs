// Stand-in for Unity, written for this project: Object, GameObject, Component and the behaviours,
// with prefab cloning, fake null after Destroy, tags, activity, messages and Invoke.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Gone => destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Gone;

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Host.Clone(source, out Dictionary<object, object> map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Wake(copy);
            return (T)map[original];
        }

        public static void Destroy(GameObject obj, float t = 0f)
        {
            Host.DestroyLater(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Host.objects.Where(g => g.active).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool active = true, asset;

        public Transform transform { get; internal set; }
        public bool activeSelf => active;
        public GameObject gameObject => this;
        public SceneManagement.Scene scene => Host.activeScene;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            Host.Wake(this);
            return c;
        }

        /// <summary>As in Unity, only a component type or an interface can be asked for.</summary>
        public T GetComponent<T>()
        {
            if (!typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsInterface)
            {
                throw new System.ArgumentException("GetComponent requires that the requested component '" + typeof(T).Name + "' derives from Component or is an interface.");
            }
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Host.Wake(this);
            }
            else
            {
                GetComponent<Animator>()?.Stop();
            }
        }

        public bool CompareTag(string t) => tag == t;

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                Host.Call(b, methodName);
            }
        }

        /// <summary>
        /// Any tag with no active match gives null here. Unity throws when the tag is not defined
        /// in the project's tag list.
        /// </summary>
        public static GameObject FindWithTag(string t) => FindGameObjectsWithTag(t).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string t)
        {
            return Host.objects.Where(g => g.active && g.tag == t).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool Gone => destroyed || gameObject is not null && gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Host.InvokeLater(this, methodName, time);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public void Rotate(Vector3 eulers)
        {
            // Each Euler component is added, with no wrapping and no quaternion maths. Unity
            // rotates about the local axes, which matches this for a turn about z alone, apart
            // from the wrapping.
            rotation = Quaternion.Euler(rotation.eulerAngles.x + eulers.x, rotation.eulerAngles.y + eulers.y, rotation.eulerAngles.z + eulers.z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
