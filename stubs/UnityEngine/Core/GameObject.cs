// Stands in for Unity's engine (UnityEngine): GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool asset;
        internal bool dontDestroy;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        /// <summary>A scene object (a root of the active scene), or an asset while Resources builds a prefab, or a bare copy for Instantiate.</summary>
        internal GameObject(string name, bool register)
        {
            this.name = name;
            m_Components.Add(new Transform { m_GameObject = this });
            asset = Runtime.buildingAsset;
            if (register && !asset) Runtime.roots.Add(transform);
        }

        public Transform transform => (Transform)m_Components[0];
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy);

        /// <summary>Turns the object on or off; its components get OnEnable / OnDisable (and Awake on first activation).</summary>
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy && !asset) Runtime.Propagate(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform)) return transform as RectTransform ?? ((Transform)m_Components[0]).ToRect();
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!asset && activeInHierarchy) Runtime.Activate(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && Alive(c));
        public T[] GetComponents<T>() => m_Components.Where(c => c is T && Alive(c)).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var list = new List<Component>();
            if (includeInactive || activeInHierarchy) Collect(this, includeInactive, list);
            return list.OfType<T>().FirstOrDefault();
        }

        static void Collect(GameObject go, bool includeInactive, List<Component> list)
        {
            list.AddRange(go.m_Components.Where(Alive));
            foreach (Transform child in go.transform.m_Children)
                if (includeInactive || child.gameObject.m_Active) Collect(child.gameObject, includeInactive, list);
        }

        /// <summary>Calls the method (private or not) on every component of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in m_Components.ToArray())
                    received |= Alive(c) && Runtime.Send(c, methodName, value, true);
            if (!received) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        /// <summary>Finds an active object by name, or by path from a root when the name holds '/'.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (Transform root in Runtime.roots.ToArray())
                {
                    if (root.name != first || !root.gameObject.m_Active) continue;
                    Transform t = slash < 0 ? root : root.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Runtime.Scene(true).OfType<GameObject>().FirstOrDefault(g => g.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken, started;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string t) => m_GameObject.tag == t;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        /// <summary>Turning it on or off sends OnEnable / OnDisable while its object is active.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && !m_GameObject.asset && m_GameObject.activeInHierarchy) Runtime.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield now, then once a frame after Update while its yield allows.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (m_GameObject != null && !m_GameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Runtime.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines() => Runtime.StopCoroutines(this);

        public static void print(object message) => Debug.Log(message);
    }
}
