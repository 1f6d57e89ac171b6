// Stand-in for DOTween's Transform shortcuts (DG.Tweening): DOMoveZ, DOPath and DOLookAt.
// DOPath runs straight from the target's position through the given waypoints at constant speed
// over the duration (before the ease) and reports each waypoint's index as it is reached.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { Linear }

    public enum PathMode { Full3D }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            float startZ = 0;
            return new Tweener(target, duration, () => startZ = target.position.z, f =>
            {
                var p = target.position;
                p.z = startZ + (endValue - startZ) * f;
                target.position = p;
            });
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType,
            PathMode pathMode, int resolution, Color gizmoColor)
        {
            // The path runs from where the target stands when the tween starts through the given
            // waypoints; waypoint k of `path` is point k + 1 here.
            var wps = new Vector3[path.Length + 1];
            var at = new float[wps.Length];  // distance along the path of each point
            int reached = -1;
            Tweener tweener = null;
            tweener = new Tweener(target, duration, () =>
            {
                wps[0] = target.position;
                path.CopyTo(wps, 1);
                for (int i = 1; i < wps.Length; i++)
                    at[i] = at[i - 1] + Vector3.Distance(wps[i - 1], wps[i]);
            }, f =>
            {
                float d = f * at[wps.Length - 1];
                int seg = 0;
                while (seg < wps.Length - 2 && at[seg + 1] < d)
                    seg++;
                float len = wps.Length > 1 ? at[seg + 1] - at[seg] : 0;
                target.position = len > 0 ? Vector3.Lerp(wps[seg], wps[seg + 1], (d - at[seg]) / len) : wps[Math.Min(seg + 1, wps.Length - 1)];
                while (reached + 2 < wps.Length && at[reached + 2] <= d && !tweener.killed)
                    tweener.onWaypointChange?.Invoke(++reached);
            });
            return tweener;
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion from = default, to = default;
            return new Tweener(target, duration, () =>
            {
                from = target.rotation;
                to = Quaternion.LookRotation(towards - target.position);
            }, f => target.rotation = Blend(from, to, f));
        }

        /// <summary>Normalised blend along the shorter way from a to b.</summary>
        static Quaternion Blend(Quaternion a, Quaternion b, float f)
        {
            float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
            var q = new Quaternion(a.x + (s * b.x - a.x) * f, a.y + (s * b.y - a.y) * f,
                a.z + (s * b.z - a.z) * f, a.w + (s * b.w - a.w) * f);
            float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }
}
