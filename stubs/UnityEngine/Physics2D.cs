// Stand-in of the Unity engine: plain 2D physics. Bodies move by their velocity; colliders touch when
// their bounds overlap.
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, gravityScale = 1;
        public Vector2 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector2 half { get; }

        // Two colliders of one body, or of no body at all, never touch.
        public bool IsTouching(Collider2D other)
        {
            if (!enabled || !other.enabled || !gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy
                || GetComponentInParent<Rigidbody2D>() == other.GetComponentInParent<Rigidbody2D>()) return false;
            Vector2 d = transform.position - other.transform.position;
            return Math.Abs(d.x) < half.x + other.half.x && Math.Abs(d.y) < half.y + other.half.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 half => size * .5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = .5f;
        internal override Vector2 half => new Vector2(radius, radius);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
