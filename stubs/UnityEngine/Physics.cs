// A plain stand-in for the Unity engine, not the engine: boxes that don't turn, bodies with
// velocity and gravity, overlap messages and a ray test.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotation = 112, FreezePosition = 14, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1;
        public RigidbodyConstraints constraints;

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
        }

        /// <summary>
        /// Unity applies Force and Acceleration at its next physics step over the fixed timestep
        /// and also offers VelocityChange; this stub changes velocity at once, scaled by the
        /// frame's deltaTime, or by Host.FrameStep when deltaTime is zero.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.deltaTime > 0 ? Time.deltaTime : Host.FrameStep;
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.Acceleration) velocity += force * dt;
            else velocity += force / mass * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Bounds? box { get { return null; } }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                    if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds? box
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Bounds(transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z),
                    new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    // Only switched on and off; it has no shape here and takes part in no overlap.
    public class MeshCollider : Collider { }

    // A box of size around its object's position; two that start to overlap both get
    // OnTriggerEnter2D.
    public class Collider2D : Component
    {
        /// <summary>
        /// Unity's Collider2D has no size (BoxCollider2D does) and sends OnTriggerEnter2D only when
        /// one collider is a trigger and a Rigidbody2D takes part; here every overlapping pair gets
        /// it.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Unity takes gravity from Physics.gravity, which scripts can change; here it is a fixed
        /// 9.81 downward, and friction is a flat loss of 6 units per second of horizontal speed on
        /// grounded bodies, not Unity's material friction.
        /// </summary>
        const float Gravity = 9.81f, Friction = 6f, Touch = 0.01f;
        static HashSet<(Object, Object)> contacts = new HashSet<(Object, Object)>();
        static HashSet<(Object, Object)> contacts2D = new HashSet<(Object, Object)>();

        internal static void Reset() { contacts.Clear(); contacts2D.Clear(); }

        static List<T> Live<T>() where T : Component
        {
            List<T> all = new List<T>();
            foreach (GameObject g in Host.Objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is T t && !t.destroyed) all.Add(t);
            return all;
        }

        // Nearest enabled collider that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // Unity's Raycast does not report a collider that the ray starts inside; here such a
            // box is hit at distance 0, because near starts at 0.
            hit = default(RaycastHit);
            float best = float.MaxValue;
            foreach (Collider c in Live<Collider>())
            {
                if (!c.enabled || c.box == null) continue;
                Bounds b = c.box.Value;
                float near = 0, far = float.MaxValue;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(b.min, axis), hi = Get(b.max, axis);
                    if (Math.Abs(d) < 1e-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < best) { best = near; hit = new RaycastHit { collider = c }; }
            }
            return hit.collider != null;
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        static Vector3 Set(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }

        internal static void Step(float dt)
        {
            List<Collider> colliders = Live<Collider>().Where(c => c.enabled && c.box != null).ToList();
            // A collision reports the velocities the bodies had before this step stopped them.
            Dictionary<Rigidbody, Vector3> before = new Dictionary<Rigidbody, Vector3>();
            foreach (Rigidbody rb in Live<Rigidbody>()) { before[rb] = rb.velocity; Move(rb, dt, colliders); }

            HashSet<(Object, Object)> now = new HashSet<(Object, Object)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb || !a.box.Value.Overlaps(b.box.Value, Touch)) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    // Only the Enter messages are sent; Unity also sends the Stay and Exit
                    // messages for triggers and collisions.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Host.Send(a.gameObject, "OnTriggerEnter", b);
                        Host.Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Vector3 va = ra != null && before.ContainsKey(ra) ? before[ra] : Vector3.zero, vb = rb != null && before.ContainsKey(rb) ? before[rb] : Vector3.zero;
                        Host.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb });
                        Host.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va });
                    }
                }
            contacts = now;

            List<Collider2D> flat = Live<Collider2D>().OrderBy(c => c.transform.position.x - c.size.x / 2).ToList();
            HashSet<(Object, Object)> now2D = new HashSet<(Object, Object)>();
            for (int i = 0; i < flat.Count; i++)
            {
                Collider2D a = flat[i];
                Vector3 pa = a.transform.position;
                for (int j = i + 1; j < flat.Count; j++)
                {
                    Collider2D b = flat[j];
                    Vector3 pb = b.transform.position;
                    if (pb.x - b.size.x / 2 >= pa.x + a.size.x / 2) break;
                    if (Math.Abs(pa.y - pb.y) >= (a.size.y + b.size.y) / 2) continue;
                    now2D.Add((a, b));
                    if (contacts2D.Contains((a, b)) || contacts2D.Contains((b, a))) continue;
                    Host.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Host.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            contacts2D = now2D;
        }

        // Moves a body axis by axis; a solid collider that it would newly go into stops it there.
        static void Move(Rigidbody rb, float dt, List<Collider> colliders)
        {
            if (rb.useGravity) rb.velocity.y -= Gravity * dt;
            RigidbodyConstraints[] freeze = { RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ };
            List<Collider> own = colliders.Where(c => c.attachedRigidbody == rb && !c.isTrigger).ToList();
            List<Collider> solid = colliders.Where(c => !c.isTrigger && c.attachedRigidbody != rb).ToList();
            bool grounded = false;
            for (int axis = 0; axis < 3; axis++)
            {
                if ((rb.constraints & freeze[axis]) != 0) { rb.velocity = Set(rb.velocity, axis, 0); continue; }
                float v = Get(rb.velocity, axis);
                if (v == 0) continue;
                Vector3 before = rb.transform.position;
                rb.transform.position = Set(before, axis, Get(before, axis) + v * dt);
                foreach (Collider o in own)
                    foreach (Collider s in solid)
                    {
                        Bounds mine = o.box.Value, other = s.box.Value;
                        if (!mine.Overlaps(other, 0)) continue;
                        Vector3 back = rb.transform.position - (Vector3)Set(Vector3.zero, axis, v * dt);
                        Bounds was = new Bounds(mine.center - (rb.transform.position - back), mine.size);
                        // Already overlapping along this axis (a body resting on the floor and
                        // sliding): not a collider it newly goes into.
                        if (Get(was.max, axis) > Get(other.min, axis) + 1e-3f && Get(was.min, axis) < Get(other.max, axis) - 1e-3f) continue;
                        float pos = Get(rb.transform.position, axis);
                        float shift = v > 0 ? Get(other.min, axis) - Get(mine.max, axis) : Get(other.max, axis) - Get(mine.min, axis);
                        rb.transform.position = Set(rb.transform.position, axis, pos + shift);
                        rb.velocity = Set(rb.velocity, axis, 0);
                        grounded |= axis == 1 && v < 0;
                        v = 0;
                    }
            }
            if (grounded)
            {
                Vector3 flat = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                float m = Math.Max(0, flat.magnitude - Friction * dt);
                flat = flat.normalized * m;
                rb.velocity = new Vector3(flat.x, rb.velocity.y, flat.z);
            }
        }
    }
}
