/*
 * Binds a sibling SkeletonAnimation's animation name, and optionally a completion callback, to
 * data paths. Start fetches the component and builds a binding list: animationName maps to
 * AnimationName, and completeCB maps to Complete only when it is non-empty. Both bindings set
 * ResetTargetValue. The Complete setter keeps one delegate on the animation state's Complete event
 * by detaching the previous one first. OnDestroy detaches that delegate and removes the whole list
 * from the data context saved at registration.
 */
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Gravity.DataBinding {
    [Binder]
    [RequireComponent(typeof(SkeletonAnimation))]
    [AddComponentMenu("Gravity/DataBinding/Binder/UI/Skeleton Animation Binder")]
    public class SpineAnimationBinder : MonoBehaviour {
        public string animationName;
        public string completeCB;

        private Binding binding;
        private Binding completeBinding;
        private List<IBinding> bindings;
        private IDataContext dataContext;

        private SkeletonAnimation curSkeletonAnimation;

        /// <summary>
        /// Holds the delegate currently attached to state.Complete, so it can be detached when
        /// replaced or on destroy.
        /// </summary>
        private AnimationState.TrackEntryDelegate complete;


        public string AnimationName {
            set { curSkeletonAnimation.AnimationName = value; }
        }

        public AnimationState.TrackEntryDelegate Complete {
            set {
                // Detaching first stops handlers from piling up: after two bound updates, both
                // callbacks would otherwise run on each completion.
                if (complete != null) {
                    curSkeletonAnimation.state.Complete -= complete;
                }

                complete = value;

                curSkeletonAnimation.state.Complete += value;
            }
        }

        private void Start() {
            curSkeletonAnimation = GetComponent<SkeletonAnimation>();
            if (curSkeletonAnimation == null) {
                Debug.LogError("Require SkeletonAnimation Component", gameObject);
                return;
            }

            CreateBinding();
        }

        private void OnDestroy() {
            // The state may be missing if Start returned early, so it is checked before detaching.
            if (curSkeletonAnimation != null && curSkeletonAnimation.state != null) {
                curSkeletonAnimation.state.Complete -= complete;
            }

            BindingUtility.RemoveBinding(bindings, dataContext);
        }

        private void CreateBinding() {
            bindings = new List<IBinding>();
            binding = new Binding(animationName, this, "AnimationName");
            binding.Flags = Binding.ControlFlags.ResetTargetValue;
            bindings.Add(binding);
            if (!string.IsNullOrEmpty(completeCB)) {
                completeBinding = new Binding(completeCB, this, "Complete");
                completeBinding.Flags = Binding.ControlFlags.ResetTargetValue;
                bindings.Add(completeBinding);
            }

            BindingUtility.AddBinding(bindings, transform, out dataContext);
        }
    }
}
