// Stand-in for the Unity engine (not the engine): objects, components and the hierarchy, with
// only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>False for null and for destroyed objects, as the scripts' `if (instance)` expects.</summary>
        public static implicit operator bool(Object o)
        {
            return o is not null && !o.destroyed;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.doomed.Add((obj, Time.time + t));
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Live<T>().ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }

        /// <summary>
        /// Copies a GameObject with its children, components and their public and [SerializeField]
        /// fields; references into the copied hierarchy point at the copies. The copy comes alive.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                for (Type t = pair.Key.GetType(); pair.Key is Component && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        {
                            object value = f.GetValue(pair.Key);
                            // Values that are not copied objects are shared as they are, so an
                            // array or plain class instance is the same one in the copy, unlike
                            // Unity, which serializes and so duplicates serializable ones.
                            f.SetValue(pair.Value, value is Object o && map.ContainsKey(o) ? map[o] : value);
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (GameObject g in copy.Tree(true).Where(g => g.activeInHierarchy))
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                {
                    Engine.Activate(b);
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, m_Active = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                map[c] = copy.Add(c.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true, asset, kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>In the scene: not destroyed, and not part of a prefab.</summary>
        internal bool live { get { return !destroyed && !asset && (!transform.parent || transform.parent.gameObject.live); } }

        /// <summary>This object and all below it; with activeOnly, inactive children are left out with theirs.</summary>
        internal IEnumerable<GameObject> Tree(bool activeOnly = false)
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                if (!activeOnly || child.gameObject.activeSelf)
                {
                    foreach (GameObject g in child.gameObject.Tree(activeOnly))
                    {
                        yield return g;
                    }
                }
            }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            m_Active = value;
            if (live && wasActive != activeInHierarchy)
            {
                foreach (GameObject g in Tree(true))
                {
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                    {
                        if (value)
                        {
                            Engine.Activate(b);
                        }
                        else if (b.enabled)
                        {
                            Engine.Call(b, "OnDisable");
                        }
                    }
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.m_Type0.IsInstanceOfType))
                {
                    AddComponent(required.m_Type0);
                }
            }
            Component component = Add(type);
            if (component is Behaviour b && live && activeInHierarchy)
            {
                Engine.Activate(b);
            }
            return component;
        }

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Calls the method of that name, private too, on each script of this object. A method
        /// whose parameter does not take the value's type is no receiver: nothing is converted.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                received |= Engine.Call(script, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                // Throws here, unlike Unity, which logs an error when RequireReceiver finds no
                // receiver.
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver for a " + value?.GetType().Name);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any tag string is accepted and an unmatched one gives null, unlike Unity, which
            // throws for a tag that is not defined.
            return Engine.objects.FirstOrDefault(g => g.live && g.activeInHierarchy && g.tag == tag);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        /// <summary>The components of active objects from this one down, this one's included.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.Tree(true).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    if (gameObject.live && gameObject.activeInHierarchy)
                    {
                        Engine.Call(this, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>`yield return null` resumes next frame, a WaitForSeconds after that much game time.
        /// It stops when this object is deactivated or destroyed.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine handle.
            Engine.StartRoutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Invoked(methodName, time));
        }

        IEnumerator Invoked(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Keeps the local values: a child moves with its parent and faces where it faces.</summary>
        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                // Unity's parent setter instead keeps the world position, recomputing
                // localPosition and localRotation.
                m_Parent?.children.Remove(this);
                m_Parent = value;
                value?.children.Add(this);
            }
        }

        public Quaternion rotation { get { return parent ? parent.rotation * localRotation : localRotation; } }

        public Vector3 position
        {
            // A parent's localScale does not enter the world position here, unlike Unity, where it
            // scales the child's offset.
            get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
            set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            Quaternion look = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
            localRotation = parent ? Quaternion.Inverse(parent.rotation) * look : look;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
