using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gravity.DataBinding
{
    /// <summary>
    /// Scene-wide registry of the binding sources, by name. A DataContext whose sourceName is set
    /// takes its source from here, and follows it when a source of that name is added or removed
    /// later.
    /// </summary>
    public class BindingManager : MonoBehaviour
    {
        Dictionary<string, object> sources = new Dictionary<string, object>();

        /// <summary>
        /// Raised with the name whose source was added, replaced or removed.
        /// </summary>
        internal event Action<string> SourceChanged;

        private static BindingManager instance;

        public static BindingManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Searches the scene when Awake has not run yet or OnDestroy cleared the
                    // reference. Returns null if no manager exists.
                    instance = FindObjectOfType(typeof(BindingManager)) as BindingManager;

                    if (instance == null)
                    {
                        Debug.Log("Can not find BindingManager instance");
                    }
                }

                return instance;
            }
        }

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Registers source under name. A later source with the same name replaces the earlier one.
        /// </summary>
        public void AddSource(object source, string name)
        {
            if (source == null || name == null)
            {
                Debug.LogErrorFormat("Invalid binding source {0} named {1}", source, name);
                return;
            }
            sources[name] = source;
            RaiseSourceChanged(name);
        }

        /// <summary>
        /// Removes every name under which source is registered.
        /// </summary>
        public void RemoveSource(object source)
        {
            var names = new List<string>();
            foreach (var pair in sources)
            {
                if (ReferenceEquals(pair.Value, source))
                {
                    names.Add(pair.Key);
                }
            }
            foreach (var name in names)
            {
                sources.Remove(name);
                RaiseSourceChanged(name);
            }
        }

        /// <summary>
        /// Returns the source registered under name, or null.
        /// </summary>
        public object GetSource(string name)
        {
            object source;
            if (name != null && sources.TryGetValue(name, out source))
            {
                return source;
            }
            return null;
        }

        void RaiseSourceChanged(string name)
        {
            var handler = SourceChanged;
            if (handler != null)
            {
                handler(name);
            }
        }
    }
}
