// Stand-in for the Unity engine's 2D physics, plain: gravity on bodies, solid boxes that push a
// moving body out, trigger boxes that report when an overlap begins, and line casts by layer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Rigidbody2D : Component {
        public Vector2 velocity;

        /// <summary>Adds force times the step to the velocity (a mass of 1).</summary>
        public void AddForce(Vector2 force) { velocity += force * Time.deltaTime; }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = Vector2.one;
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D {
        const float Gravity = -9.81f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static (Vector2 min, Vector2 max) Bounds(BoxCollider2D c) {
            Vector2 center = c.transform.position;
            center += c.offset;
            return (center + c.size * -0.5f, center + c.size * 0.5f);
        }

        /// <summary>How far two boxes overlap on each axis; both positive where they do.</summary>
        static (float x, float y) Overlap(BoxCollider2D a, BoxCollider2D b) {
            var (a0, a1) = Bounds(a);
            var (b0, b1) = Bounds(b);
            return (Math.Min(a1.x, b1.x) - Math.Max(a0.x, b0.x), Math.Min(a1.y, b1.y) - Math.Max(a0.y, b0.y));
        }

        internal static void Step() {
            float dt = Time.deltaTime;
            var colliders = Engine.Live<BoxCollider2D>();
            foreach (var body in Engine.Live<Rigidbody2D>()) {
                body.velocity.y += Gravity * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                var own = body.GetComponent<BoxCollider2D>();
                if (own == null || own.isTrigger) continue;
                foreach (var solid in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject)) {
                    var (x, y) = Overlap(own, solid);
                    if (x <= 0 || y <= 0) continue;
                    var p = body.transform.position;
                    Vector2 ownMin = Bounds(own).min, solidMin = Bounds(solid).min;
                    if (x < y) {
                        float push = ownMin.x < solidMin.x ? -x : x;
                        p.x += push;
                        if (body.velocity.x * push < 0) body.velocity.x = 0;
                    }
                    else {
                        float push = ownMin.y < solidMin.y ? -y : y;
                        p.y += push;
                        if (body.velocity.y * push < 0) body.velocity.y = 0;
                    }
                    body.transform.position = p;
                }
            }
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Length; i++) {
                for (int j = i + 1; j < colliders.Length; j++) {
                    var (a, b) = (colliders[i], colliders[j]);
                    var (x, y) = Overlap(a, b);
                    // Any overlapping pair where one box is a trigger reports here, with or
                    // without a Rigidbody2D, and only OnTriggerEnter2D is sent; Unity needs a
                    // Rigidbody2D on one side and also sends OnTriggerStay2D and OnTriggerExit2D.
                    if (!(a.isTrigger || b.isTrigger) || x <= 0 || y <= 0 || a.gameObject == b.gameObject) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            touching = now;
        }

        /// <summary>True where the segment crosses a collider on a layer in the mask.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask) {
            // Returns the first matching collider in creation order, unlike Unity, which returns
            // the hit nearest the start.
            foreach (var c in Engine.Live<BoxCollider2D>().Where(c => (layerMask >> c.gameObject.layer & 1) != 0)) {
                var (min, max) = Bounds(c);
                float t0 = 0, t1 = 1;
                if (Slab(start.x, end.x - start.x, min.x, max.x, ref t0, ref t1) && Slab(start.y, end.y - start.y, min.y, max.y, ref t0, ref t1)) {
                    return new RaycastHit2D { collider = c };
                }
            }
            return default;
        }

        static bool Slab(float s, float d, float lo, float hi, ref float t0, ref float t1) {
            if (Math.Abs(d) < 1e-9f) return lo <= s && s <= hi;
            float ta = (lo - s) / d, tb = (hi - s) / d;
            t0 = Math.Max(t0, Math.Min(ta, tb));
            t1 = Math.Min(t1, Math.Max(ta, tb));
            return t0 <= t1;
        }
    }
}
