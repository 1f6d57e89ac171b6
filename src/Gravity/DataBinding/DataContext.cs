using System.Collections.Generic;
using UnityEngine;

namespace Gravity.DataBinding
{
    /// <summary>
    /// Holds the source for the binders on this object and below it. The source is either set
    /// through Source or, when sourceName is set, taken from the BindingManager source of that
    /// name, following it as it is added, replaced or removed. Every binding added is bound to the
    /// current source, and bound again when the source changes.
    /// </summary>
    [AddComponentMenu("Gravity/DataBinding/Data Context")]
    public class DataContext : MonoBehaviour, IDataContext
    {
        /// <summary>
        /// Name of the BindingManager source to use; empty when Source is set by code.
        /// </summary>
        public string sourceName;

        object source;
        List<IBinding> bindingList = new List<IBinding>();
        BindingManager manager;

        public object Source
        {
            get { return source; }
            set
            {
                if (ReferenceEquals(source, value))
                {
                    return;
                }
                UnbindAll();
                source = value;
                if (source != null)
                {
                    // A copy, because a binding's target may add or remove bindings while it is set.
                    foreach (var binding in bindingList.ToArray())
                    {
                        if (!binding.IsBound)
                        {
                            binding.Bind(source);
                        }
                    }
                }
            }
        }

        public bool IsBound
        {
            get { return source != null; }
        }

        public List<IBinding> BindingList
        {
            get { return bindingList; }
        }

        void Start()
        {
            if (string.IsNullOrEmpty(sourceName))
            {
                return;
            }
            manager = BindingManager.Instance;
            if (manager == null)
            {
                Debug.LogErrorFormat("No BindingManager for source {0}", sourceName);
                return;
            }
            manager.SourceChanged += OnSourceChanged;
            Source = manager.GetSource(sourceName);
        }

        void OnDestroy()
        {
            if (manager != null)
            {
                manager.SourceChanged -= OnSourceChanged;
            }
            // The source may outlive this object; its change events must not reach the bindings.
            Source = null;
        }

        void OnSourceChanged(string name)
        {
            if (name == sourceName)
            {
                Source = manager.GetSource(sourceName);
            }
        }

        /// <summary>
        /// A null binding or one already added is ignored.
        /// </summary>
        public void AddBinding(IBinding binding)
        {
            if (binding == null || bindingList.Contains(binding))
            {
                return;
            }
            bindingList.Add(binding);
            if (source != null && !binding.IsBound)
            {
                binding.Bind(source);
            }
        }

        public void AddBinding(IEnumerable<IBinding> bindings)
        {
            if (bindings == null)
            {
                return;
            }
            foreach (var binding in bindings)
            {
                AddBinding(binding);
            }
        }

        public void RemoveBinding(IBinding binding)
        {
            if (binding == null)
            {
                return;
            }
            bindingList.Remove(binding);
            if (binding.IsBound)
            {
                binding.Unbind();
            }
        }

        public void RemoveBinding(IEnumerable<IBinding> bindings)
        {
            if (bindings == null)
            {
                return;
            }
            foreach (var binding in bindings)
            {
                RemoveBinding(binding);
            }
        }

        void UnbindAll()
        {
            foreach (var binding in bindingList.ToArray())
            {
                if (binding.IsBound)
                {
                    binding.Unbind();
                }
            }
        }
    }
}
