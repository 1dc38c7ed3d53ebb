// Stand-in for the Unity engine's 2D physics. Bodies keep their settings; a Dynamic body falls under
// gravity and moves by its velocity each frame, and FreezeAll holds it. Collisions are not solved:
// the host sends the trigger and collision messages. Raycast tests the boxes of enabled colliders.
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic }

    public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
        public float bounciness;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;
        public PhysicsMaterial2D sharedMaterial;
        public RigidbodyConstraints2D constraints;

        internal void Step(float dt)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (constraints == RigidbodyConstraints2D.FreezeAll)
            {
                velocity = Vector2.zero;
                return;
            }
            velocity += Physics2D.gravity * (gravityScale * dt);
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public PhysicsMaterial2D sharedMaterial;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    public class PolygonCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    /// <summary>What the host hands a collision message: the other collider and the contacts.</summary>
    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>The nearest box along the ray within distance; a miss has no collider and distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            direction = direction.normalized;
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float near = 0, far = distance;
                for (int axis = 0; axis < 2; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? direction.x : direction.y;
                    float lo = (axis == 0 ? b.center.x - b.size.x / 2 : b.center.y - b.size.y / 2) - o;
                    float hi = (axis == 0 ? b.center.x + b.size.x / 2 : b.center.y + b.size.y / 2) - o;
                    if (d == 0)
                    {
                        if (lo > 0 || hi < 0) near = float.PositiveInfinity;
                        continue;
                    }
                    near = Math.Max(near, Math.Min(lo / d, hi / d));
                    far = Math.Min(far, Math.Max(lo / d, hi / d));
                }
                if (near <= far && (hit.collider is null || near < hit.distance))
                    hit = new RaycastHit2D { collider = c, distance = near };
            }
            return hit;
        }
    }
}
