// A plain stand-in for the Unity engine, written for this project: colliders, the character
// controller and rigidbodies keep their settings. There is no physics engine: nothing collides,
// CharacterController.Move just moves the transform, and triggers are fired by the host.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

        /// <summary>The world-space box of a collider that has no size of its own: a point at the transform.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds { get { return new Bounds(transform.position + center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        public override Bounds bounds { get { return new Bounds(transform.position + center, Vector3.one * (radius * 2f)); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get; set; } = 1;
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4,
        CollidedSides = 1,
        CollidedAbove = 2,
        CollidedBelow = 4
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public bool detectCollisions { get; set; } = true;

        /// <summary>Always false: there is no ground to stand on without a physics engine.</summary>
        public bool isGrounded { get { return false; } }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get { return CollisionFlags.None; } }

        /// <summary>Moves the transform by the whole motion; nothing is in the way.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? motion / dt : Vector3.zero;
            return CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }
}
