// Stands in for the Unity engine: Component and Behaviour.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        internal override string GetName() { return go != null ? go.name : base.GetName(); }
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        // Per-frame engine work of built-in components: Tick after the coroutines, Render after the destroys.
        internal virtual void Tick(float dt) { }
        internal virtual void Render() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool awoken;

        // Runs OnEnable/OnDisable when the change takes effect on an active, awoken object.
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!awoken || destroyed || !go.activeInHierarchy) return;
                if (value) { OnBecameEnabled(); Engine.Send(this, "OnEnable"); }
                else { Engine.Send(this, "OnDisable"); OnBecameDisabled(false); }
            }
        }

        internal virtual void OnBecameEnabled() { }
        internal virtual void OnBecameDisabled(bool objectInactive) { }
    }
}
