/*
 * Feeds the value at valuePath into the FillPercent member of a sibling UICircle. Start fetches
 * the UICircle and registers the binding only if it is found. OnDestroy removes the binding with
 * the data context recorded at registration.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace Gravity.DataBinding {
    [Binder]
    [RequireComponent(typeof(UICircle))]
    [AddComponentMenu("Gravity/DataBinding/Binder/UI/UICircle Binder")]
    public class UICircleBinder : MonoBehaviour {
        public string valuePath;

        private UICircle target;
        private Binding valueBinding;
        private IDataContext dataContext;

        private void Start() {
            target = GetComponent<UICircle>();
            if (target == null) {
                Debug.LogError("Require UICircle Component", gameObject);
                return;
            }

            CreateBinding();
        }

        private void OnDestroy() {
            BindingUtility.RemoveBinding(valueBinding, dataContext);
        }

        private void CreateBinding() {
            // The target object is the UICircle rather than this binder, so "FillPercent" is
            // resolved on UICircle.
            valueBinding = new Binding(valuePath, target, "FillPercent");
            BindingUtility.AddBinding(valueBinding, transform, out dataContext);
        }
    }
}
