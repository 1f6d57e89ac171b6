// Stands in for the Unity engine: physics. Every collider is an axis-aligned box: a BoxCollider's
// size and centre, a SphereCollider's radius and centre, scaled by the transform (rotation is
// ignored). Queries test enabled colliders on active objects whose layer is in the mask; casts
// skip colliders that already overlap the shape at its start. Each frame a non-kinematic
// Rigidbody integrates velocity (gravity, forces, impulses) with its position freezes and is
// pushed out of solid colliders; then pairs that start or stop overlapping, one side with a
// Rigidbody, get OnTriggerEnter/Exit (either side isTrigger) or OnCollisionEnter(Collision).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only two modes; Unity's ForceMode also has Acceleration and VelocityChange.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true, m_IsTrigger;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        internal virtual void LocalBox(out Vector3 center, out Vector3 half) { center = Vector3.zero; half = Vector3.zero; }

        internal bool Live { get { return m_Enabled && !destroyed && go.activeInHierarchy; } }

        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            LocalBox(out var c, out var h);
            var s = transform.lossyScale;
            var wc = transform.TransformPoint(c);
            var wh = new Vector3(Mathf.Abs(h.x * s.x), Mathf.Abs(h.y * s.y), Mathf.Abs(h.z * s.z));
            min = wc - wh;
            max = wc + wh;
        }

        /// <summary>
        /// Internal here, while Unity's Collider.attachedRigidbody is public, so scripts cannot
        /// read it.
        /// </summary>
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center, m_Size = Vector3.one;
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = m_Center; half = m_Size / 2; }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = m_Center; half = Vector3.one * m_Radius; }
    }

    public class Rigidbody : Component
    {
        [SerializeField] bool m_IsKinematic, m_UseGravity = true;
        [SerializeField] RigidbodyConstraints m_Constraints;
        [SerializeField] float m_Mass = 1;
        /// <summary>
        /// Velocity is an internal field here; Unity's Rigidbody has a public velocity property
        /// that scripts can read and set.
        /// </summary>
        internal Vector3 velocity, force;

        // A kinematic body is not simulated: it keeps no velocity into its next flight.
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; if (value) velocity = force = Vector3.zero; } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }

        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (mode == ForceMode.Impulse) velocity += f / m_Mass;
            else force += f;
        }

        internal Vector3 Freeze(Vector3 v)
        {
            if ((m_Constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((m_Constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((m_Constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            return v;
        }
    }

    public class Collision
    {
        internal Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    /// <summary>
    /// Carries only the collider; Unity's RaycastHit also gives the point, normal and distance,
    /// which scripts cannot read here.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
        const float Skin = 1e-3f;

        internal static void Reset() { contacts.Clear(); }

        static List<Collider> Colliders(int mask)
        {
            var list = new List<Collider>();
            foreach (var go in Engine.sceneObjects)
                if (((1 << go.layer) & mask) != 0 && go.activeInHierarchy)
                    foreach (var c in go.components) if (c is Collider col && col.Live) list.Add(col);
            return list;
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, float skin)
        {
            return amin.x <= bmax.x + skin && bmin.x <= amax.x + skin && amin.y <= bmax.y + skin
                && bmin.y <= amax.y + skin && amin.z <= bmax.z + skin && bmin.z <= amax.z + skin;
        }

        // Where along the ray (0..maxDistance) it enters the box grown by grow; -1 when it misses or starts inside.
        static float Enter(Vector3 o, Vector3 d, Collider c, Vector3 grow, float maxDistance)
        {
            c.WorldBox(out var min, out var max);
            min -= grow; max += grow;
            float tmin = 0, tmax = maxDistance;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                if (os[i] < mins[i] || os[i] > maxs[i]) inside = false;
                if (Mathf.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return -1;
            }
            return inside ? -1 : tmin;
        }

        static bool Cast(Vector3 origin, Vector3 dir, Vector3 grow, out RaycastHit hit, float maxDistance, int mask)
        {
            hit = default(RaycastHit);
            dir = dir.normalized;
            float best = float.MaxValue;
            foreach (var c in Colliders(mask))
            {
                float t = Enter(origin, dir, c, grow, maxDistance);
                if (t >= 0 && t < best) { best = t; hit.collider = c; }
            }
            return hit.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, Vector3.zero, out _, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, Vector3.zero, out hitInfo, maxDistance, layerMask);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            // The sphere becomes a box grown by the radius on each axis, so near box corners this
            // hits where Unity's sphere would pass by.
            return Cast(ray.origin, ray.direction, Vector3.one * radius, out hitInfo, maxDistance, layerMask);
        }

        /// <summary>
        /// The orientation is ignored, unlike Unity, which turns the box by it.
        /// </summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance, int layerMask)
        {
            return Cast(center, direction, halfExtents, out _, maxDistance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c =>
            {
                c.WorldBox(out var min, out var max);
                var nearest = Vector3.Max(min, Vector3.Min(max, position));
                return (nearest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }

        /// <summary>
        /// The orientation is ignored, unlike Unity, which turns the query box by it.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
        {
            return Colliders(layerMask).Where(c =>
            {
                c.WorldBox(out var min, out var max);
                return Overlap(center - halfExtents, center + halfExtents, min, max, 0);
            }).ToArray();
        }

        // One physics step: bodies move, then contact messages.
        internal static void Simulate(float dt)
        {
            var all = Colliders(~0);
            foreach (var rb in all.Select(c => c.attachedRigidbody).Where(r => r != null && !r.isKinematic).Distinct().ToList())
            {
                if (rb.useGravity) rb.velocity += gravity * dt;
                // The accumulated force is added without dividing by mass, unlike Unity's
                // ForceMode.Force, which accelerates by force over mass; only impulses use mass
                // here.
                rb.velocity = rb.Freeze(rb.velocity + rb.force * dt);
                rb.force = Vector3.zero;
                rb.transform.position += rb.velocity * dt;
                PushOut(rb, all);
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    // A kinematic body with a collider that has no Rigidbody, or two kinematic
                    // bodies, pass this check, so a solid pair of them gets OnCollisionEnter.
                    // Unity sends collision messages only when a non-kinematic body takes part.
                    if (ra == null && rb == null || a.gameObject == b.gameObject || ra != null && ra == rb) continue;
                    a.WorldBox(out var amin, out var amax);
                    b.WorldBox(out var bmin, out var bmax);
                    if (Overlap(amin, amax, bmin, bmax, Skin)) now.Add((a, b));
                }
            foreach (var pair in now)
                if (!contacts.ContainsKey(pair))
                {
                    bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                    contacts[pair] = trigger;
                    if (trigger) { Tell(pair.Item1, "OnTriggerEnter", pair.Item2); Tell(pair.Item2, "OnTriggerEnter", pair.Item1); }
                    else
                    {
                        Tell(pair.Item1, "OnCollisionEnter", new Collision(Owner(pair.Item2)));
                        Tell(pair.Item2, "OnCollisionEnter", new Collision(Owner(pair.Item1)));
                    }
                }
            // Only trigger pairs get an exit message. Unity also sends OnCollisionExit when solid
            // contacts end, and OnTriggerStay and OnCollisionStay while contacts last; this step
            // sends none of these.
            foreach (var pair in contacts.Keys.Where(p => !now.Contains(p)).ToList())
            {
                // A pair that ends because a collider went away (disabled, inactive, destroyed) says nothing.
                if (contacts[pair] && pair.Item1.Live && pair.Item2.Live)
                {
                    Tell(pair.Item1, "OnTriggerExit", pair.Item2);
                    Tell(pair.Item2, "OnTriggerExit", pair.Item1);
                }
                contacts.Remove(pair);
            }
        }

        static GameObject Owner(Collider c) { var rb = c.attachedRigidbody; return rb != null ? rb.gameObject : c.gameObject; }

        // The message goes to the collider's object and to its Rigidbody's object, disabled scripts included.
        static void Tell(Collider c, string message, object arg)
        {
            if (!c.Live) return;
            var targets = new List<GameObject> { c.gameObject };
            var owner = Owner(c);
            if (owner != c.gameObject) targets.Add(owner);
            foreach (var go in targets)
                foreach (var comp in go.components.ToArray())
                    if (comp is MonoBehaviour mb && mb.awoken && !mb.destroyed) Engine.Send(mb, message, arg);
        }

        // Moves the body out of solid colliders along the shortest free axis and stops it there.
        static void PushOut(Rigidbody rb, List<Collider> all)
        {
            foreach (var own in all.Where(c => !c.isTrigger && c.attachedRigidbody == rb))
                foreach (var other in all)
                {
                    if (other.isTrigger || other.attachedRigidbody == rb) continue;
                    own.WorldBox(out var amin, out var amax);
                    other.WorldBox(out var bmin, out var bmax);
                    if (!Overlap(amin, amax, bmin, bmax, -Skin)) continue;
                    var up = bmax - amin; var best = Vector3.zero; float depth = float.MaxValue;
                    var options = new[] { new Vector3(up.x, 0, 0), new Vector3(-(amax.x - bmin.x), 0, 0), new Vector3(0, up.y, 0),
                        new Vector3(0, -(amax.y - bmin.y), 0), new Vector3(0, 0, up.z), new Vector3(0, 0, -(amax.z - bmin.z)) };
                    foreach (var o in options)
                        if (rb.Freeze(o) == o && o.magnitude < depth) { depth = o.magnitude; best = o; }
                    if (depth == float.MaxValue) continue;
                    rb.transform.position += best;
                    if (best.x != 0) rb.velocity.x = 0;
                    if (best.y != 0) rb.velocity.y = 0;
                    if (best.z != 0) rb.velocity.z = 0;
                }
        }
    }
}
