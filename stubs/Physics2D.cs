// Stand-in for Unity's 2D physics: circle and box colliders (boxes axis-aligned), bodies that move
// under gravity, trigger messages when two colliders start to overlap, and ray casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Half => Vector2.zero;
        internal virtual float Radius => 0;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius * MathF.Abs(transform.lossyScale.x);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half => (Vector2)Vector3.Scale(size, transform.lossyScale) / 2;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        const int ignoreRaycastLayer = 2;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The nearest collider that the ray enters from outside; no hit leaves the default.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D hit = default;
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders().Where(c => c.gameObject.layer != ignoreRaycastLayer))
            {
                float t = Entry(c, origin, d);
                if (t < nearest)
                {
                    nearest = t;
                    hit = new RaycastHit2D { collider = c, point = origin + d * t };
                }
            }
            return hit;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => !b.isKinematic))
            {
                body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            Collider2D[] all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    // Every overlapping pair on different objects counts, with no trigger flag and
                    // no solid collision response; Unity sends OnTriggerEnter2D only when one
                    // collider is a trigger and one of the objects has a Rigidbody2D, and pushes
                    // solid colliders apart.
                    if (all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j])) now.Add((all[i], all[j]));
                }
            }
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        static Collider2D[] Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();

        // The shapes are boxes rounded by a radius: a circle has no box, a box no radius.
        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 gap = a.transform.position - b.transform.position;
            float dx = MathF.Max(MathF.Abs(gap.x) - a.Half.x - b.Half.x, 0);
            float dy = MathF.Max(MathF.Abs(gap.y) - a.Half.y - b.Half.y, 0);
            float r = a.Radius + b.Radius;
            return dx == 0 && dy == 0 || dx * dx + dy * dy < r * r;
        }

        static float Entry(Collider2D c, Vector2 origin, Vector2 d)
        {
            Vector2 o = origin - (Vector2)c.transform.position;
            // A collider that contains the origin is skipped, whereas Unity by default reports it
            // as hit at the origin.
            if (c is CircleCollider2D)
            {
                float b = o.x * d.x + o.y * d.y, rest = o.x * o.x + o.y * o.y - c.Radius * c.Radius;
                float disc = b * b - rest;
                return rest <= 0 || disc < 0 || -b - MathF.Sqrt(disc) < 0 ? float.MaxValue : -b - MathF.Sqrt(disc);
            }
            Vector2 h = c.Half;
            if (MathF.Abs(o.x) < h.x && MathF.Abs(o.y) < h.y) return float.MaxValue;
            float near = 0, far = float.MaxValue;
            foreach ((float p, float v, float e) in new[] { (o.x, d.x, h.x), (o.y, d.y, h.y) })
            {
                if (MathF.Abs(v) < 1e-6f)
                {
                    if (MathF.Abs(p) > e) return float.MaxValue;
                    continue;
                }
                float t1 = (-e - p) / v, t2 = (e - p) / v;
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= far ? near : float.MaxValue;
        }
    }
}
