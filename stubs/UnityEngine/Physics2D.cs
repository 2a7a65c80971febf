// Stand-in for the Unity engine: 2D bodies, circle colliders and raycasts, with no simulation.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    /// <summary>
    /// A body that keeps its velocity; nothing moves it but scripts and the host.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force / mass * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A circle at its object's position; the engine finds contacts between these once a frame.
    /// </summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray2D
    {
        public Vector2 origin;
        public Vector2 direction;

        public Ray2D(Vector2 origin, Vector2 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest circle on a layer in layerMask that the ray meets within distance; a ray that
        /// starts inside a circle meets it at its origin.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D nearest = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (CircleCollider2D c in Engine.scene.Where(o => o.activeSelf && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled))
            {
                Vector2 toCentre = (Vector2)c.transform.position - origin;
                float along = toCentre.x * d.x + toCentre.y * d.y;
                float missSquared = toCentre.x * toCentre.x + toCentre.y * toCentre.y - along * along;
                bool inside = toCentre.magnitude < c.radius;
                if (!inside && (along < 0 || missSquared > c.radius * c.radius))
                    continue;
                float t = inside ? 0 : along - MathF.Sqrt(c.radius * c.radius - missSquared);
                if (t > distance || t >= nearest.distance)
                    continue;
                nearest = new RaycastHit2D { collider = c, point = origin + d * t, distance = t };
            }
            return nearest;
        }
    }
}
