// Stand-in for the Unity engine's 2D physics, written for this project: box and circle colliders,
// raycasts, trigger and contact messages and velocity; no solver, no gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }

        internal abstract bool Contains(Vector2 p);

        // Distance along a unit direction to the collider's edge, and the edge's normal.
        internal abstract bool Ray(Vector2 o, Vector2 d, out float t, out Vector2 n);

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2[] Corners()
        {
            Vector2 h = size / 2;
            return new Vector2[]
            {
                transform.TransformPoint(offset + new Vector2(-h.x, -h.y)),
                transform.TransformPoint(offset + new Vector2(h.x, -h.y)),
                transform.TransformPoint(offset + new Vector2(h.x, h.y)),
                transform.TransformPoint(offset + new Vector2(-h.x, h.y)),
            };
        }

        internal override bool Contains(Vector2 p)
        {
            Vector2 l = (Vector2)transform.InverseTransformPoint(p) - offset;
            return Math.Abs(l.x) <= size.x / 2 && Math.Abs(l.y) <= size.y / 2;
        }

        internal override bool Ray(Vector2 o, Vector2 d, out float t, out Vector2 n)
        {
            // Slab test in the box's own space, where it is axis-aligned.
            Vector2 lo = (Vector2)transform.InverseTransformPoint(o) - offset;
            Vector2 ld = (Vector2)transform.InverseTransformPoint(o + d) - offset - lo;
            Vector2 h = size / 2;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector2 ln = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float oo = axis == 0 ? lo.x : lo.y, dd = axis == 0 ? ld.x : ld.y, hh = axis == 0 ? h.x : h.y;
                if (Math.Abs(dd) < 1e-9f)
                {
                    if (Math.Abs(oo) > hh)
                    {
                        t = 0;
                        n = Vector2.zero;
                        return false;
                    }
                    continue;
                }
                float t1 = (-hh - oo) / dd, t2 = (hh - oo) / dd;
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > tmin)
                {
                    tmin = near;
                    ln = axis == 0 ? new Vector2(-Math.Sign(dd), 0) : new Vector2(0, -Math.Sign(dd));
                }
                tmax = Math.Min(tmax, far);
            }
            t = tmin;
            Vector3 s = transform.lossyScale;
            n = ((Vector2)(transform.rotation * new Vector3(ln.x / s.x, ln.y / s.y, 0))).normalized;
            return tmin <= tmax && tmax >= 0;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override bool Contains(Vector2 p) { return (p - Center).magnitude <= Radius; }

        internal override bool Ray(Vector2 o, Vector2 d, out float t, out Vector2 n)
        {
            Vector2 m = o - Center;
            float b = Vector2.Dot(m, d), c = m.sqrMagnitude - Radius * Radius;
            float disc = b * b - c;
            t = disc < 0 ? 0 : -b - (float)Math.Sqrt(disc);
            n = (o + d * t - Center).normalized;
            return disc >= 0 && -b + Math.Sqrt(disc) >= 0;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// gravityScale is stored but Step never reads it, so bodies feel no gravity, unlike Unity,
        /// where it scales Physics2D.gravity for the body.
        /// </summary>
        public float gravityScale = 1f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
        public float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    /// <summary>
    /// Collision2D carries only the other collider here, with no contact points, relative velocity
    /// or own collider, unlike Unity's Collision2D.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            return Engine.ordered.OfType<Collider2D>().Where(c => !c.destroyed && c.enabled_ && c.go.activeInHierarchy).ToList();
        }

        /// <summary>
        /// There is no layer mask or depth range argument, so every live collider is tested, unlike
        /// Unity's Raycast overloads.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            RaycastHit2D[] all = RaycastAll(origin, direction, distance);
            return all.Length > 0 ? all[0] : new RaycastHit2D();
        }

        // The hits nearest first; a zero direction gives the colliders under the point.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Colliders())
            {
                if (c.Contains(origin))
                {
                    hits.Add(new RaycastHit2D { collider = c, point = origin, normal = -d, distance = 0 });
                }
                else if (d != Vector2.zero && c.Ray(origin, d, out float t, out Vector2 n) && t >= 0 && t <= distance)
                {
                    hits.Add(new RaycastHit2D { collider = c, point = origin + d * t, normal = n, distance = t });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static Vector2[] Shape(Collider2D c)
        {
            if (c is BoxCollider2D box)
            {
                return box.Corners();
            }
            return null;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2[] pa = Shape(a), pb = Shape(b);
            if (pa == null && pb == null)
            {
                return (a.Center - b.Center).magnitude <= ((CircleCollider2D)a).Radius + ((CircleCollider2D)b).Radius;
            }
            if (pa == null || pb == null)
            {
                CircleCollider2D circle = (CircleCollider2D)(pa == null ? a : b);
                Vector2[] poly = pa ?? pb;
                Collider2D box = pa == null ? b : a;
                if (box.Contains(circle.Center))
                {
                    return true;
                }
                for (int i = 0; i < 4; i++)
                {
                    if (SegmentDistance(circle.Center, poly[i], poly[(i + 1) % 4]) <= circle.Radius)
                    {
                        return true;
                    }
                }
                return false;
            }
            // Separating axes of two rotated boxes.
            foreach (Vector2[] poly in new[] { pa, pb })
            {
                for (int i = 0; i < 2; i++)
                {
                    Vector2 e = poly[i + 1] - poly[i];
                    Vector2 axis = new Vector2(-e.y, e.x);
                    float amin = pa.Min(p => Vector2.Dot(p, axis)), amax = pa.Max(p => Vector2.Dot(p, axis));
                    float bmin = pb.Min(p => Vector2.Dot(p, axis)), bmax = pb.Max(p => Vector2.Dot(p, axis));
                    if (amax < bmin || bmax < amin)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float t = Mathf.Clamp01(Vector2.Dot(p - a, ab) / Math.Max(ab.sqrMagnitude, 1e-9f));
            return (p - (a + ab * t)).magnitude;
        }

        // Moves bodies by their velocity, then sends trigger and contact messages to both objects.
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in Engine.ordered.OfType<Rigidbody2D>().ToList())
            {
                if (!rb.destroyed && rb.go.activeInHierarchy)
                {
                    rb.transform.position += (Vector3)(rb.velocity * dt);
                }
            }
            List<Collider2D> all = Colliders();
            bool[] body = all.Select(c => c.Body != null).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Only pairs on one GameObject are skipped, and a pair with a trigger counts
                    // even when neither collider has a Rigidbody2D, unlike Unity, which needs a
                    // body on at least one side for trigger messages.
                    if (a.go != b.go && (trigger || body[i] || body[j]) && Overlap(a, b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                Send(a, b, touching.Contains((a, b)) ? "Stay2D" : "Enter2D");
            }
            foreach ((Collider2D a, Collider2D b) in touching)
            {
                if (!now.Contains((a, b)))
                {
                    Send(a, b, "Exit2D");
                }
            }
            touching = now;
        }

        static void Send(Collider2D a, Collider2D b, string when)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                if (self.destroyed || !self.go.activeInHierarchy)
                {
                    continue;
                }
                object arg = trigger ? other : new Collision2D { collider = other };
                foreach (Component c in self.go.components.ToList())
                {
                    if (c is MonoBehaviour && c.awoken)
                    {
                        Engine.Call(c, (trigger ? "OnTrigger" : "OnCollision") + when, arg);
                    }
                }
            }
        }
    }
}
