// Stand-in for the Unity engine's physics, as far as the game uses it: sphere and box colliders in world space,
// rigidbodies moved by the game, raycasts by layer mask, and OnTriggerEnter when a moving rigidbody's collider
// reaches another collider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }

        internal virtual float radius2D { get { return 0f; } }
        internal virtual bool contains(Vector3 p) { return false; }
        internal virtual float hit(Ray ray) { return -1f; }
        internal bool live { get { return !destroyed && m_Enabled && go.activeInHierarchy && go.inScene; } }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Size = Vector3.one;
        [SerializeField] Vector3 m_Center = Vector3.zero;
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }

        /// <summary>
        /// Only the scale is applied to the half size, so the box stays aligned with the world axes
        /// whatever the rotation, whereas Unity's box turns with its transform.
        /// </summary>
        void bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(m_Center);
            Vector3 half = Vector3.Scale(m_Size, transform.lossyScale) * 0.5f;
            half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
            min = c - half;
            max = c + half;
        }

        internal override bool contains(Vector3 p)
        {
            Vector3 min, max;
            bounds(out min, out max);
            // Only x and y are tested, so depth is ignored, whereas Unity tests the full 3D box.
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        internal override float hit(Ray ray)
        {
            Vector3 min, max;
            bounds(out min, out max);
            float near = 0f, far = float.MaxValue;
            if (!slab(ray.origin.x, ray.direction.x, min.x, max.x, ref near, ref far)) return -1f;
            if (!slab(ray.origin.y, ray.direction.y, min.y, max.y, ref near, ref far)) return -1f;
            // A ray that starts inside the box reports a hit at distance 0, whereas Unity's
            // raycast does not hit a collider that the ray starts inside.
            return near;
        }

        static bool slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField] float m_Radius = 0.5f;
        [SerializeField] Vector3 m_Center = Vector3.zero;
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }

        internal Vector3 worldCenter { get { return transform.TransformPoint(m_Center); } }
        internal override float radius2D
        {
            get { Vector3 s = transform.lossyScale; return m_Radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        }

        internal override bool contains(Vector3 p)
        {
            Vector3 d = p - worldCenter;
            d.z = 0;
            return d.magnitude <= radius2D;
        }

        internal override float hit(Ray ray)
        {
            // In the plane of the game: the ray's z is ignored.
            Vector3 o = ray.origin - worldCenter, dir = ray.direction;
            o.z = 0; dir.z = 0;
            float a = Vector3.Dot(dir, dir);
            if (a < 1e-8f) return -1f;
            float b = 2 * Vector3.Dot(o, dir), c = Vector3.Dot(o, o) - radius2D * radius2D;
            float disc = b * b - 4 * a * c;
            if (disc < 0) return -1f;
            float t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
            // A ray that starts inside the circle reports the exit point, whereas Unity gives no
            // hit in that case.
            if (t < 0) t = (-b + (float)Math.Sqrt(disc)) / (2 * a);
            return t < 0 ? -1f : t * (float)Math.Sqrt(a);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// The position is set at once, whereas Unity moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public static class Physics
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static IEnumerable<Collider> colliders()
        {
            return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.live);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float d = c.hit(ray);
                if (d < 0 || d > distance || d >= best) continue;
                best = d;
                hitInfo = new RaycastHit { distance = d, point = ray.GetPoint(d), collider = c };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray, out hitInfo, distance, ~0);
        }

        /// <summary>The collider under a world point, nearest the viewer first: what a touch reaches.</summary>
        public static Collider OverlapPoint(Vector3 point)
        {
            return colliders().Where(c => c.contains(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
        }

        /// <summary>
        /// One physics step: each sphere collider on a rigidbody that now overlaps another collider gets
        /// OnTriggerEnter(other), and the other gets OnTriggerEnter(it).
        /// </summary>
        public static void Simulate()
        {
            List<Collider> all = colliders().ToList();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (SphereCollider moving in all.OfType<SphereCollider>().Where(c => c.rigidbody != null))
            {
                foreach (Collider other in all)
                {
                    if (other == moving || !overlap(moving, other)) continue;
                    var pair = new KeyValuePair<Collider, Collider>(moving, other);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    moving.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
                    if (other.live && moving.live) other.gameObject.SendMessage("OnTriggerEnter", moving, SendMessageOptions.DontRequireReceiver);
                    if (!moving.live) break;
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool overlap(SphereCollider s, Collider other)
        {
            Vector3 c = s.worldCenter;
            var sphere = other as SphereCollider;
            if (sphere != null)
            {
                Vector3 d = sphere.worldCenter - c;
                d.z = 0;
                return d.magnitude < s.radius2D + sphere.radius2D;
            }
            var box = other as BoxCollider;
            if (box == null) return false;
            // The box is sampled at eight points on the circle's rim plus its centre, whereas
            // Unity tests the exact overlap.
            for (int i = 0; i < 8; i++)
            {
                float a = i * Mathf.PI / 4;
                if (box.contains(c + new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0) * s.radius2D)) return true;
            }
            return box.contains(c);
        }
    }
}
