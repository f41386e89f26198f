// A plain stand-in for the Unity engine, written for this project: colliders, the character
// controller and rigidbodies keep their settings. There is no physics engine: nothing collides,
// CharacterController.Move just moves the transform (stopping only on ground, below), and triggers are
// fired by the host.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }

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
        Below = 4
    }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2f;
        public bool detectCollisions { get; set; } = true;

        /// <summary>True when the last Move ended standing on a solid box collider.</summary>
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get { return isGrounded ? CollisionFlags.Below : CollisionFlags.None; } }

        /// <summary>Moves the transform by the whole motion; the one thing in the way is ground: a move down stops on the
        /// top of an enabled, non-trigger BoxCollider under the controller's foot (the only contact kept without a physics engine).</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 to = transform.position + motion;
            float foot = center.y - height * 0.5f, from = transform.position.y + foot, top = float.NegativeInfinity;
            isGrounded = false;
            if (motion.y <= 0f)
                foreach (GameObject go in Engine.Live())
                    foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                    {
                        Bounds b = box.bounds;
                        if (!box.enabled || box.isTrigger || !go.activeInHierarchy || go.transform.root == transform.root) continue;
                        if (to.x < b.min.x || to.x > b.max.x || b.max.y > from + 0.01f || b.max.y < to.y + foot || b.max.y <= top) continue;
                        top = b.max.y;
                        isGrounded = true;
                    }
            if (isGrounded) to.y = top - foot;
            transform.position = to;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? motion / dt : Vector3.zero;
            return collisionFlags;
        }
    }

    public class Rigidbody : Component
    {
    }
}
