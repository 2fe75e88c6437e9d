// Stand-in for Unity's colliders, CharacterController and Rigidbody (plain AABB shapes; used by the player, mobs, triggers and raycasts).
using System;

namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Below = 4 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1 }

    public class Collider : Component
    {
        [SerializeField] bool _enabled = true;
        public bool isTrigger;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal bool Live { get { return this != null && _enabled && gameObject != null && gameObject.activeInHierarchy; } }

        // World AABB from the transform's position and lossy scale (rotation ignored); shapes override LocalBox.
        internal virtual void LocalBox(out Vector3 c, out Vector3 half) { c = Vector3.zero; half = new Vector3(0.5f, 0.5f, 0.5f); }
        internal virtual void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c, h; LocalBox(out c, out h);
            Vector3 s = transform.lossyScale, p = transform.position;
            float ax = Math.Abs(s.x), ay = Math.Abs(s.y), az = Math.Abs(s.z);
            Vector3 wc = new Vector3(p.x + c.x * s.x, p.y + c.y * s.y, p.z + c.z * s.z);
            Vector3 wh = new Vector3(h.x * ax, h.y * ay, h.z * az);
            min = wc - wh; max = wc + wh;
        }

        public Bounds bounds
        {
            get
            {
                if (!Live) return new Bounds(Vector3.zero, Vector3.zero);
                Vector3 a, b; WorldBox(out a, out b);
                return new Bounds((a + b) * 0.5f, b - a);
            }
        }

        public Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 a, b; WorldBox(out a, out b);
            return new Vector3(Mathf.Clamp(p.x, a.x, b.x), Mathf.Clamp(p.y, a.y, b.y), Mathf.Clamp(p.z, a.z, b.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1f, 1f, 1f);
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = size * 0.5f; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        /// <summary>
        /// The sphere becomes a cube of half size radius, scaled per axis; Unity keeps a sphere,
        /// scaled by the largest absolute axis scale.
        /// </summary>
        internal override void LocalBox(out Vector3 c, out Vector3 half) { c = center; half = new Vector3(radius, radius, radius); }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        internal override void LocalBox(out Vector3 c, out Vector3 half)
        {
            c = center;
            float l = Math.Max(height * 0.5f, radius);
            half = new Vector3(direction == 0 ? l : radius, direction == 1 ? l : radius, direction == 2 ? l : radius);
        }
    }

    // The terrain's collider: an endless flat plane at the terrain's world height (added with Terrain).
    public class TerrainCollider : Collider
    {
        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Terrain t = GetComponent<Terrain>();
            float y = transform.position.y + (t != null ? t.height : 0f);
            min = new Vector3(-1e6f, y, -1e6f); max = new Vector3(1e6f, y, 1e6f);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override void LocalBox(out Vector3 c, out Vector3 half)
        {
            c = center;
            half = new Vector3(radius, Math.Max(height * 0.5f, radius), radius);
        }

        // Moves the transform; the only obstacle is the flat terrain floor (the capsule's bottom rests on it).
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            CollisionFlags f = CollisionFlags.None;
            isGrounded = false;
            Terrain t = Terrain.activeTerrain;
            if (t != null && enabled)
            {
                float ground = t.transform.position.y + t.height;
                float foot = FootOffset();
                if (p.y + foot <= ground + 0.01f) { p.y = Math.Max(p.y, ground - foot); f = CollisionFlags.Below; isGrounded = true; }
            }
            transform.position = p;
            float dt = Time.deltaTime;
            velocity = dt > 0 ? motion * (1f / dt) : Vector3.zero;
            collisionFlags = f;
            return f;
        }

        // Moves by speed * deltaTime horizontally and keeps the capsule on the terrain (no terrain: plain move).
        public bool SimpleMove(Vector3 speed)
        {
            // No gravity is applied: with a terrain the capsule snaps onto it at once, and without
            // one it keeps its height and isGrounded keeps its last value, while Unity's
            // SimpleMove adds gravity.
            float dt = Time.deltaTime;
            Vector3 p = transform.position + new Vector3(speed.x, 0, speed.z) * dt;
            Terrain t = Terrain.activeTerrain;
            if (t != null) { p.y = t.transform.position.y + t.height - FootOffset(); isGrounded = true; collisionFlags = CollisionFlags.Below; }
            velocity = new Vector3(speed.x, 0, speed.z);
            transform.position = p;
            return isGrounded;
        }

        float FootOffset() { return (center.y - Math.Max(height * 0.5f, radius)) * transform.lossyScale.y; }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Bodies are never simulated here: a non-kinematic Rigidbody only lets collision messages
        /// fire, and never falls or moves as Unity's does.
        /// </summary>
        public bool isKinematic;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider;
        public Collider otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
