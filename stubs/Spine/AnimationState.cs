// Stand-in for the Spine runtime (namespace Spine): AnimationState with its Complete event,
// TrackEntry and Animation. An animation runs for a set duration; Update moves it on and raises
// Complete once when it ends (SkeletonAnimation calls Update every frame).
namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration) { this.name = name; Duration = duration; }

        public string name { get; }
        public float Duration { get; }
    }

    public class TrackEntry
    {
        internal TrackEntry(Animation animation) { Animation = animation; }

        public Animation Animation { get; }
        public float TrackTime { get; internal set; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public event TrackEntryDelegate Complete;

        /// <summary>The playing animation's entry, or null.</summary>
        public TrackEntry Current { get; private set; }

        public TrackEntry SetAnimation(string name, float duration)
        {
            Current = string.IsNullOrEmpty(name) ? null : new TrackEntry(new Animation(name, duration));
            return Current;
        }

        /// <summary>Moves the animation on by delta seconds; raises Complete when it reaches its end.</summary>
        public void Update(float delta)
        {
            var entry = Current;
            if (entry == null || entry.TrackTime >= entry.Animation.Duration)
                return;
            entry.TrackTime += delta;
            if (entry.TrackTime >= entry.Animation.Duration)
                Complete?.Invoke(entry);
        }
    }
}
