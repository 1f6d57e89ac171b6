// Stand-in for Spine.Unity's SkeletonAnimation component: draws nothing; setting AnimationName
// starts that animation on `state`, and each frame (while valid) moves it on by Time.deltaTime.
// Every animation lasts `animationDuration` seconds (a stand-in setting; the real length comes
// from the skeleton data, which is not here).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public bool valid = true;
        public float animationDuration = 1f;

        public AnimationState state { get; private set; }

        public string AnimationName
        {
            get { return state.Current?.Animation.name; }
            set { state.SetAnimation(value, animationDuration); }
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
