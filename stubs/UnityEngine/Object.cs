// A plain stand-in for the game engine's objects, components and transforms, so that the scripts
// in src/ run here. It is not the engine: only the members that src/ and the host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy();
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.activeSelf = false;
            copy.SetActive(true);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool Gone
        {
            get { return destroyed || transform.parent != null && transform.parent.gameObject.Gone; }
        }

        public static GameObject Find(string name)
        {
            // A name with '/' is matched literally in this stub, while Unity reads it as a path
            // through the hierarchy.
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// No OnDisable is called when an object is deactivated, though Unity calls it.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
            {
                Host.Enable(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // No Awake is called when a component is added, unlike Unity, which runs Awake before
            // OnEnable.
            if (component is Behaviour && activeInHierarchy)
            {
                Host.Call(component, "OnEnable", null);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Inactive children are searched too, unlike Unity, which by default returns only
            // components on active objects.
            return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components.Skip(1))
            {
                copy.components.Add(component.Clone(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy().transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            if (!Host.Message(gameObject, methodName, value, false))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            if (!Host.Message(gameObject, methodName, null, true) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.Log("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        internal Component Clone(GameObject owner)
        {
            // MemberwiseClone is shallow, so a copied component's fields still point at the
            // original's objects and components. Unity's Instantiate instead redirects references
            // inside the copied hierarchy to the copy.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Time.time + time));
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // The local position is kept, so the world position moves with the new parent,
                // unlike Unity's parent setter, which keeps the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation.Rotate(localPosition); }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation).Rotate(value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : Quaternion.Multiply(parent.rotation, localRotation); }
            set { localRotation = parent == null ? value : Quaternion.Multiply(Quaternion.Inverse(parent.rotation), value); }
        }

        public Vector3 forward
        {
            get { return rotation.Rotate(new Vector3(0, 0, 1)); }
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn.Rotate(position - point);
            rotation = Quaternion.Multiply(turn, rotation);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation.Rotate(direction);
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class RangeAttribute : System.Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
