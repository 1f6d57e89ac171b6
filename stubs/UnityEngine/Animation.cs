// Stands in for the Unity engine: Animator, its controller and clips, animation events and curves.
// Nothing is posed. The Animator keeps its parameters (GetBool reads a trigger until ResetTrigger)
// and its speed, and plays one clip at a time, looping: the first clip of its controller, or the
// one Play names. Each frame (after the coroutines) its time advances by deltaTime * speed, and
// each AnimationEvent of the clip whose time is passed calls functionName(stringParameter) on the
// animator's object, as SendMessage does.
// The host builds these: new AnimationClip { name = .., length = .. } (length is settable here)
// and new RuntimeAnimatorController(clips...), assigned to Animator.runtimeAnimatorController.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
        public AnimationEvent[] events { get { return eventList.ToArray(); } }
        public float length { get; set; }
        public void AddEvent(AnimationEvent evt) { eventList.Add(evt); }
    }

    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; } = "";
    }

    public class RuntimeAnimatorController : Object
    {
        readonly AnimationClip[] clips;
        public RuntimeAnimatorController(params AnimationClip[] clips) { this.clips = clips; }
        public AnimationClip[] animationClips { get { return (AnimationClip[])clips.Clone(); } }
    }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        [SerializeField] float m_Speed = 1;
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly HashSet<string> triggers = new HashSet<string>();
        AnimationClip clip;
        float clipTime;

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; clip = null; } }
        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public bool GetBool(string name) { return triggers.Contains(name); }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out var v) ? v : 0; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            var found = m_Controller?.animationClips.LastOrDefault(c => c.name == stateName);
            if (found == null) { Debug.LogWarning("Animator.Play: State could not be found"); return; }
            clip = found;
            clipTime = normalizedTime * clip.length;
        }

        public void Update(float deltaTime) { Advance(deltaTime * m_Speed); }

        internal override void Tick(float dt) { if (enabled) Advance(dt * m_Speed); }

        void Advance(float delta)
        {
            if (clip == null) clip = m_Controller?.animationClips.FirstOrDefault();
            if (clip == null || clip.length <= 0 || delta == 0) return;
            float from = clipTime, to = clipTime + delta, len = clip.length;
            foreach (var e in clip.events)
            {
                // Every loop position of the event (e.time + k * len) strictly passed in (from, to].
                float lo = Math.Min(from, to), hi = Math.Max(from, to);
                for (float t = e.time + MathF.Ceiling((lo - e.time) / len) * len; t <= hi; t += len)
                    if (delta > 0 ? t > lo : t < hi) Fire(e);
            }
            clipTime = to % len;
            if (clipTime < 0) clipTime += len;
        }

        void Fire(AnimationEvent e)
        {
            if (!go.Receive(e.functionName, e.stringParameter)) Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver!");
        }
    }

    public struct Keyframe
    {
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
        public float time, value, inTangent, outTangent;
    }

    // Cubic Hermite between keys with their tangents; clamped to the end keys outside them.
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys;
        public AnimationCurve(params Keyframe[] keys) { m_Keys = keys.OrderBy(k => k.time).ToArray(); }

        public float Evaluate(float time)
        {
            if (m_Keys == null || m_Keys.Length == 0) return 0;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                    + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}
