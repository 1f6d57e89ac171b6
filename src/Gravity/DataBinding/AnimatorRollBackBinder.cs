/*
 * Plays an Animator forwards or backwards according to a bool delivered through a data binding on
 * path. Start records the Animator's speed and registers the binding, and OnDestroy removes it.
 */
using UnityEngine;

namespace Gravity.DataBinding
{
    /// <summary>
    /// 动画回滚绑定器
    /// </summary>
    [Binder]
    [RequireComponent(typeof(Animator))]
    [AddComponentMenu("Gravity/DataBinding/Binder/Component/Animator RollBack Binder")]
    public class AnimatorRollBackBinder : MonoBehaviour
    {
        /// <summary>
        /// 路径
        /// </summary>
        public string path;

        /// <summary>
        /// 名称
        /// </summary>
        public string name;

        Animator animator;
        Binding binding;
        IDataContext dataContext;

        /// <summary>
        /// Speed captured in Start; both directions reuse its magnitude.
        /// </summary>
        float defaultSpeed;

        public bool RollBack
        {
            set
            {
                if (value)
                {
                    // A negated speed runs the animation backwards: a speed of 1.5 becomes -1.5,
                    // and false restores 1.5.
                    animator.speed = -1f * defaultSpeed;
                }
                else
                {
                    animator.speed = defaultSpeed;
                }
            }
        }

        void Start()
        {
            animator = this.GetComponent<Animator>();
            defaultSpeed = animator.speed;
            if (animator == null)
            {
                Debug.LogError("Require Animator Component", gameObject);
                return;
            }
            CreateBinding();
        }

        void OnDestroy()
        {
            BindingUtility.RemoveBinding(binding, dataContext);
        }

        void CreateBinding()
        {
            // The member is found by the string "RollBack", so renaming the property means
            // changing this string too.
            binding = new Binding(path, this, "RollBack");
            BindingUtility.AddBinding(binding, this.transform, out dataContext);
        }
    }
}
