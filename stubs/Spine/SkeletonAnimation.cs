// Stand-in for Spine.Unity's SkeletonAnimation component: draws nothing; setting AnimationName
// starts that animation on `state`, and each frame (while valid) moves it on by Time.deltaTime.
// Every animation lasts one second (the real length comes from the skeleton data, which is not
// here).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        const float AnimationDuration = 1f;

        public bool valid = true;

        public AnimationState state { get; private set; }

        public string AnimationName
        {
            get { return state.Current?.Animation.name; }
            set { state.SetAnimation(value, AnimationDuration); }
        }

        void Awake()
        {
            state = new AnimationState();
        }

        void Update()
        {
            if (valid)
                state.Update(Time.deltaTime);
        }
    }
}
