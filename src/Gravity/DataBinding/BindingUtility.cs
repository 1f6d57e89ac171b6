using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gravity.DataBinding
{
    /// <summary>
    /// Helpers shared by the binders. The add and remove helpers accept nulls, so a binder whose
    /// Start returned early can still call them from OnDestroy.
    /// </summary>
    public static class BindingUtility
    {
        /// <summary>
        /// Adds binding to the nearest data context up the hierarchy from transform. dataContext
        /// is null, and an error is logged, when there is none.
        /// </summary>
        public static void AddBinding(IBinding binding, Transform transform, out IDataContext dataContext)
        {
            dataContext = FindDataContext(transform);
            if (dataContext == null)
            {
                Debug.LogError("Failed to find DataContext", transform.gameObject);
                return;
            }
            dataContext.AddBinding(binding);
        }

        public static void AddBinding(IEnumerable<IBinding> bindings, Transform transform, out IDataContext dataContext)
        {
            dataContext = FindDataContext(transform);
            if (dataContext == null)
            {
                Debug.LogError("Failed to find DataContext", transform.gameObject);
                return;
            }
            dataContext.AddBinding(bindings);
        }

        public static void RemoveBinding(IBinding binding, IDataContext dataContext)
        {
            if (binding == null || dataContext == null)
            {
                return;
            }
            dataContext.RemoveBinding(binding);
        }

        public static void RemoveBinding(IEnumerable<IBinding> bindings, IDataContext dataContext)
        {
            if (bindings == null || dataContext == null)
            {
                return;
            }
            dataContext.RemoveBinding(bindings);
        }

        /// <summary>
        /// The first IDataContext on transform or on one of its parents, or null.
        /// </summary>
        public static IDataContext FindDataContext(Transform transform)
        {
            for (var current = transform; current != null; current = current.parent)
            {
                var dataContext = current.GetComponent<IDataContext>();
                if (dataContext != null)
                {
                    return dataContext;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the graphic at full alpha or hides it at zero alpha, keeping its colour.
        /// </summary>
        public static void SetGraphicAlpha(Graphic graphic, bool visible)
        {
            var color = graphic.color;
            color.a = visible ? 1f : 0f;
            graphic.color = color;
        }

        public static void SetGameObjectActive(GameObject gameObject, bool active)
        {
            if (gameObject.activeSelf != active)
            {
                gameObject.SetActive(active);
            }
        }
    }
}
