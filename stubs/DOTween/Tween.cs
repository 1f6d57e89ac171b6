// Stand-in for DOTween (DG.Tweening): the tween types, their settings and the static DOTween
// entry. Tweens start at the next frame and advance by the engine's scaled frame delta
// (UnityEngine.Engine.TweenStep) times their own timeScale (with none to advance, at timeScale 0, they
// stay as they are); a finished tween calls onComplete and is dropped. Engine.Reset drops every tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Linear, InOutQuart, OutCubic }

    public abstract class Tween
    {
        public float timeScale = 1;
        public TweenCallback onComplete;
        /// <summary>
        /// This callback is stored but never invoked in this stub, unlike DOTween, which calls it
        /// as a path tween reaches each waypoint.
        /// </summary>
        public TweenCallback<int> onWaypointChange;

        internal bool playing = true, killed, started;
        internal UnityEngine.Object target;  // a tween whose target is destroyed is killed
        internal float elapsed;

        public void Pause() { playing = false; }
        public void Play() { playing = true; }
        public void Kill() { killed = true; }

        /// <summary>Moves on by dt seconds; true once the tween has reached its end.</summary>
        internal abstract bool Advance(float dt);
    }

    public class Tweener : Tween
    {
        readonly float duration;
        readonly Action startup;
        readonly Action<float> apply;
        /// <summary>
        /// Tweeners start with Linear easing in this stub, whereas DOTween's default ease is
        /// OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;

        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            DOTween.Add(this);
        }

        internal override bool Advance(float dt)
        {
            if (!started)
            {
                started = true;
                startup();
            }
            elapsed = Math.Min(elapsed + dt, duration);
            float t = duration > 0 ? elapsed / duration : 1;
            apply(Eased(t));
            return t >= 1;
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - MathF.Pow(2 - 2 * t, 4) / 2;
                case Ease.OutCubic: return 1 - MathF.Pow(1 - t, 3);
                default: return t;
            }
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, TweenCallback callback)> callbacks = new List<(float, TweenCallback)>();
        float duration;
        int fired;

        internal Sequence() { DOTween.Add(this); }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            callbacks.Add((duration, callback));
            return this;
        }

        internal override bool Advance(float dt)
        {
            elapsed = Math.Min(elapsed + dt, duration);
            while (fired < callbacks.Count && callbacks[fired].at <= elapsed && !killed)
                callbacks[fired++].callback?.Invoke();
            return elapsed >= duration && fired == callbacks.Count;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.TweenStep += Step;
            Engine.Resetting += tweens.Clear;
        }

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween tween) { tweens.Add(tween); }

        static void Step(float dt)
        {
            foreach (var tween in tweens.ToArray())
            {
                if ((object)tween.target != null && tween.target == null)
                    tween.killed = true;
                if (tween.killed || !tween.playing || dt * tween.timeScale == 0)
                    continue;
                if (tween.Advance(dt * tween.timeScale) && !tween.killed)
                {
                    tween.killed = true;
                    tween.onComplete?.Invoke();
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            // A Sequence keeps no ease here, so SetEase on it does nothing, whereas DOTween eases
            // a whole Sequence's timeline.
            if (tween is Tweener tweener)
                tweener.ease = ease;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T OnWaypointChange<T>(this T tween, TweenCallback<int> action) where T : Tween
        {
            tween.onWaypointChange = action;
            return tween;
        }
    }
}
