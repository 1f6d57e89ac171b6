/*
 * Drives the valid flag of a sibling SkeletonAnimation from a data path. Start looks up the
 * component and registers a binding that targets the Valid setter only if the component exists.
 * OnDestroy removes that binding using the data context captured at registration.
 */
using Spine.Unity;
using UnityEngine;

namespace Gravity.DataBinding {
    [Binder]
    [AddComponentMenu("Gravity/DataBinding/Binder/Selector/Skeleton Animation Binder")]
    public class SkeletonBinder : MonoBehaviour {
        public string path;
        private IBinding binding;
        private IDataContext dataContext;

        private SkeletonAnimation curSkeletonAnimation;

        public bool Valid {
            set { curSkeletonAnimation.valid = value; }
        }

        private void Start() {
            curSkeletonAnimation = GetComponent<SkeletonAnimation>();
            if (curSkeletonAnimation == null) {
                Debug.LogErrorFormat("{0},not exist SkeletonAnimation", gameObject);
                return;
            }

            CreateBinding();
        }

        private void OnDestroy() {
            BindingUtility.RemoveBinding(binding, dataContext);
        }

        private void CreateBinding() {
            // The third argument names this component's Valid property as the target, so it must
            // match that property name exactly.
            binding = new Binding(path, this, "Valid");
            BindingUtility.AddBinding(binding, transform, out dataContext);
        }
    }
}
