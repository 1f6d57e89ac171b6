using System.Collections.Generic;
using UnityEngine;

namespace Gravity.DataBinding
{
    /// <summary>
    /// 动画事件绑定器拓展
    /// </summary>
    [Binder]
    [RequireComponent(typeof(Animator))]
    [AddComponentMenu("Gravity/DataBinding/Binder/Component/AnimatorEvent BinderEx")]
    public class AnimatorEventBinderEx : MonoBehaviour
    {
        /// <summary>
        /// 动画名称
        /// </summary>
        public string name;

        /// <summary>
        /// 时间点
        /// </summary>
        public float time;

        /// <summary>
        /// 路径
        /// </summary>
        public string commandPath;

        Animator animator;

        Binding binding;
        IDataContext dataContext;
        Dictionary<string, AnimationClip> clipsDic;
        ICommand command;

        public ICommand Command
        {
            set
            {
                command = value;
            }
        }

        void Start()
        {
            animator = this.GetComponent<Animator>();
            if (animator == null)
            {
                Debug.LogError("Require Animator Component", gameObject);
                return;
            }
            initData();
            foreach (var clip in animator.runtimeAnimatorController.animationClips)
            {
                clipsDic[clip.name] = clip;
            }
            CreateBinding();
        }

        void initData()
        {
            clipsDic = new Dictionary<string, AnimationClip>();
        }

        void CreateBinding()
        {
            CreateBindingData();
            BindingUtility.AddBinding(binding, this.transform, out dataContext);
        }

        void CreateBindingData()
        {
            AnimationClip clip = clipsDic[name];
            AnimationEvent evt = new AnimationEvent();
            // The event is kept 1s inside both ends of the clip. For a 5s clip, time 0 becomes 1
            // and time 10 becomes 4.
            evt.time = Mathf.Clamp(time, 1f, clip.length - 1f);
            // This uses a name different from AnimatorEventBinder's. Unity sends an event to every
            // component with a matching method, so the distinct name keeps both binders on one
            // Animator from firing each other's events. The clip asset is shared, so it gets the
            // event once for every binder that puts it at this time.
            evt.functionName = "OnClipEventHandleEx";
            if (!System.Array.Exists(clip.events, e => e.functionName == evt.functionName && e.time == evt.time))
            {
                clip.AddEvent(evt);
            }
            binding = new Binding(commandPath, this, "Command");
            binding.Flags = Binding.ControlFlags.ResetTargetValue;
        }

        public void OnClipEventHandleEx(string name)
        {
            // The command runs only while bound and while it reports it can execute.
            if (binding.IsBound && command != null && command.CanExecute())
            {
                command.Execute();
            }
        }

        void OnDestroy()
        {
            BindingUtility.RemoveBinding(binding, dataContext);
        }
    }
}
