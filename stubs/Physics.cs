// Stand-in for Unity's physics, plainly: Rigidbody.velocity moves its object each step, colliders are
// spheres or unturned boxes, overlaps send the collision and trigger messages, and rays are cast
// against the same colliders. No gravity, no forces.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    /// <summary>Axis-aligned whatever its object's turn.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>How far a body may move between two overlap tests, so a fast bullet cannot pass through a target.</summary>
        const float stride = 0.5f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Live().SelectMany(o => o.components.OfType<Collider>()).ToList();

        /// <summary>
        /// Unlike Unity, whose RaycastAll order is undefined and whose casts hit trigger colliders
        /// by default, this stub sorts hits nearest first, skips triggers, and gives a normal
        /// pointing out from the collider's centre rather than the surface normal Unity reports.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity) =>
            (from c in Colliders()
             where !c.isTrigger
             let t = Distance(c, ray)
             where t >= 0 && t <= maxDistance
             orderby t
             let point = ray.origin + ray.direction * t
             select new RaycastHit { collider = c, point = point, normal = (point - c.transform.position).normalized, distance = t }).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(new Ray(origin, direction), maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>Where the ray enters the collider, or -1; a ray that starts inside does not hit it.</summary>
        static float Distance(Collider c, Ray ray)
        {
            Vector3 o = ray.origin - c.transform.position, d = ray.direction;
            if (c is SphereCollider s)
            {
                float b = o.x * d.x + o.y * d.y + o.z * d.z, q = o.magnitude * o.magnitude - s.radius * s.radius;
                return q < 0 || b * b < q ? -1 : -b - MathF.Sqrt(b * b - q);
            }
            Vector3 h = ((BoxCollider)c).size * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            foreach (var (oi, di, hi) in new[] { (o.x, d.x, h.x), (o.y, d.y, h.y), (o.z, d.z, h.z) })
            {
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0 && near <= far ? near : -1;
        }

        static Vector3 Closest(Collider c, Vector3 p)
        {
            Vector3 o = c.transform.position, d = p - o;
            if (c is SphereCollider s) return d.magnitude <= s.radius ? p : o + d.normalized * s.radius;
            Vector3 h = ((BoxCollider)c).size * 0.5f;
            return new Vector3(Math.Clamp(p.x, o.x - h.x, o.x + h.x), Math.Clamp(p.y, o.y - h.y, o.y + h.y), Math.Clamp(p.z, o.z - h.z, o.z + h.z));
        }

        /// <summary>Two boxes never meet: no scene needs it.</summary>
        static bool Touch(Collider a, Collider b)
        {
            if (a is BoxCollider) (a, b) = (b, a);
            return a is SphereCollider s && Vector3.Distance(Closest(b, a.transform.position), a.transform.position) <= s.radius;
        }

        /// <summary>Moves the bodies, then sends Enter to both objects of a pair that starts to overlap, Stay to a trigger pair still
        /// overlapping and Exit to a pair that is apart.</summary>
        internal static void Step()
        {
            List<GameObject> live = Engine.Live();
            List<Collider> colliders = Colliders();
            var bodies = live.SelectMany(o => o.components.OfType<Rigidbody>()).ToList();
            float farthest = bodies.Select(b => b.velocity.magnitude * Time.deltaTime).DefaultIfEmpty().Max();
            int steps = Math.Max(1, (int)MathF.Ceiling(farthest / stride));
            var now = new HashSet<(Collider, Collider)>();
            for (int k = 0; k < steps; k++)
            {
                foreach (Rigidbody b in bodies) b.transform.position += b.velocity * (Time.deltaTime / steps);
                foreach (Collider a in colliders)
                {
                    foreach (Collider b in colliders.Where(b => a.id < b.id && a.gameObject != b.gameObject && Touch(a, b))) now.Add((a, b));
                }
            }
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                string message = trigger ? (touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter") : "OnCollisionEnter";
                // Solid pairs get only OnCollisionEnter and, later, OnCollisionExit here, never
                // OnCollisionStay as in Unity, and overlapping solids are not pushed apart. This
                // stub also sends these messages when neither object has a Rigidbody, while Unity
                // sends none then.
                if (trigger || !touching.Contains((a, b))) Tell(a, b, message);
            }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                Tell(a, b, a.isTrigger || b.isTrigger ? "OnTriggerExit" : "OnCollisionExit");
            }
            touching = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            Vector3 point = Closest(b, a.transform.position);
            foreach (var (me, other) in new[] { (a, b), (b, a) })
            {
                object arg = message.StartsWith("OnTrigger") ? other : new Collision { collider = other, contacts = new[] { new ContactPoint { point = point } } };
                foreach (MonoBehaviour script in me.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(script, message, arg);
            }
        }
    }
}
