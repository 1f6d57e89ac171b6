// Stands in for the Unity engine: GameObject.
// AddComponent adds the [RequireComponent] types first, then runs Awake and (when active and
// enabled) OnEnable at once; on an inactive object they wait until it becomes active.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad, isAsset;
        internal bool activeSelfRaw = true;
        Transform m_Transform;

        public GameObject(string name) : this(name, false, false) { }

        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name;
            isAsset = asset;
            if (!asset) Engine.sceneObjects.Add(this);
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.go = this;
            components.Add(m_Transform);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string tag) { return this.tag == tag; }

        public bool activeSelf { get { return activeSelfRaw; } }
        public bool activeInHierarchy
        {
            get { return activeSelfRaw && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfRaw == value) return;
            Engine.ChangeActivation(this, () => activeSelfRaw = value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform)) return ToRect();
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }

        // A RectTransform replaces the Transform in place, keeping hierarchy and pose.
        RectTransform ToRect()
        {
            if (m_Transform is RectTransform r) return r;
            r = new RectTransform();
            r.go = this;
            r.TakeOver(m_Transform);
            components[components.IndexOf(m_Transform)] = r;
            m_Transform = r;
            return r;
        }

        internal Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Components of this object and its descendants, active objects only, depth first.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T t) found.Add(t);
            foreach (var child in go.transform.children) Collect(child.gameObject, found);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        // Calls the named method on every MonoBehaviour of this object; an error when none has it.
        public void SendMessage(string methodName)
        {
            if (!Receive(methodName)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Calls the named method with args on every MonoBehaviour of this object; false when none has it.
        internal bool Receive(string methodName, params object[] args)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && Engine.Send(mb, methodName, args)) received = true;
            return received;
        }
    }
}
