// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject and the script attributes. The life cycle itself runs in World.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            World.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            World.DontDestroyOnLoad(target);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)World.Instantiate(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)World.Instantiate(original, null, null);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only behaviours are searched, so a component type that is not a Behaviour, such as
            // Transform, is never found here. Unity finds any active object of the requested type.
            foreach (Behaviour b in World.Behaviours())
            {
                if (b is T found && b.gameObject.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal Transform tr;
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal SceneData scene;   // set on roots; children belong to their root's scene
        internal readonly long order;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            order = World.NextOrder();
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            World.Created(this);
        }

        public Transform transform { get { return tr; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && selfActive && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
        }

        internal GameObject Root { get { return tr.root.gameObject; } }

        internal SceneData Scene { get { return Root.scene; } }

        /// <summary>In a loaded scene (not a prefab template) and active in the hierarchy.</summary>
        internal bool Live { get { return activeInHierarchy && Scene != null && Scene.loaded; } }

        public void SetActive(bool value)
        {
            if (value == selfActive)
            {
                return;
            }
            World.ChangeHierarchy(this, () => selfActive = value);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (!(tr is RectTransform) && type == typeof(RectTransform))
                {
                    RectTransform rect = new RectTransform();
                    rect.go = this;
                    tr.MoveStateTo(rect);
                    components[components.IndexOf(tr)] = rect;
                    tr = rect;
                }
                return tr;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Serialization.FillNulls(c, 0);
            c.go = this;
            components.Add(c);
            World.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return tr.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return tr.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return tr.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return tr.GetComponentsInChildren<T>(includeInactive);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in World.Objects())
            {
                // The whole name is compared, so a hierarchy path with a slash between parent and
                // child matches nothing here. Unity's GameObject.Find also accepts such paths.
                if (go.name == name && go.Live)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in World.Objects())
            {
                // A tag no object uses simply gives null here. Unity throws when the tag is not
                // defined in its tag list.
                if (go.tag == tag && go.Live)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.tr; } }

        public override string name { get { return go.name; } set { go.name = value; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public bool CompareTag(string value)
        {
            return go.tag == value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in go.components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(go, list, false, true);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(go, list, includeInactive, false);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy && t.gameObject.Scene != null)
                {
                    continue;
                }
                T found = t.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        static void Collect<T>(GameObject obj, List<T> list, bool includeInactive, bool selfOnly)
        {
            if (!selfOnly && !includeInactive && !obj.activeInHierarchy && obj.Scene != null)
            {
                return;
            }
            foreach (Component c in obj.components)
            {
                if (c is T found && !c.destroyed)
                {
                    list.Add(found);
                }
            }
            if (selfOnly)
            {
                return;
            }
            foreach (Transform child in obj.tr.children)
            {
                Collect(child.gameObject, list, includeInactive, false);
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool awoken;
        internal bool started;
        internal bool onState;

        public bool enabled
        {
            get { return enabledFlag; }
            set { World.SetEnabled(this, value); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return World.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return World.StartCoroutine(this, (IEnumerator)World.CallByName(this, methodName));
        }

        public void StopCoroutine(Coroutine routine)
        {
            World.StopCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            World.StopCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            World.Invoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (!(repeatRate > 0.00001f))
            {
                Debug.LogError("InvokeRepeating of " + name + "." + methodName + " refused: a repeat rate of " + repeatRate + " would never let the frame end");
                return;
            }
            World.Invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            World.CancelInvoke(this, methodName);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // No Awake or OnEnable runs on the new instance here, unlike Unity's CreateInstance,
            // which calls both.
            T made = (T)Activator.CreateInstance(typeof(T), true);
            Serialization.FillNulls(made, 0);
            return made;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
