// Stand-in for Unity's physics: Rigidbody (integrates forces and velocity into its transform at each fixed step,
// no collision solving), ConstantForce, colliders with world bounds from their transform, Physics.Raycast and
// SphereCast against those bounds, and the data types Ray, RaycastHit, Bounds, Collision.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1 }
    public enum RigidbodyInterpolation { None, Interpolate }
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
        FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag = 0f, angularDrag = 0.05f, maxAngularVelocity = 7f;
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic, detectCollisions = true;
        /// <summary>
        /// Interpolation is stored but ignored: the transform moves only at each step, whereas
        /// Unity smooths it between steps.
        /// </summary>
        public RigidbodyInterpolation interpolation;
        public RigidbodyConstraints constraints;
        Vector3 centerOfMassLocal;
        // Velocity changes per second gathered since the last step (Force and Acceleration modes).
        Vector3 accel, angularAccel;

        public Vector3 centerOfMass { get { return centerOfMassLocal; } set { centerOfMassLocal = value; } }
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMassLocal); } }
        public Vector3 position { get { return transform.position; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Apply(force, mode, ref accel, ref velocity); }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }

        /// <summary>Torque over a plain inertia equal to the mass (no inertia tensor).</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Apply(torque, mode, ref angularAccel, ref angularVelocity); }
        /// <summary>A force (or torque) by its mode: into this step's acceleration, or straight into the velocity.</summary>
        void Apply(Vector3 f, ForceMode mode, ref Vector3 acceleration, ref Vector3 speed)
        {
            switch (mode)
            {
                case ForceMode.Force: acceleration += f / Mathf.Max(mass, 1e-6f); break;
                case ForceMode.Acceleration: acceleration += f; break;
                case ForceMode.Impulse: speed += f / Mathf.Max(mass, 1e-6f); break;
                default: speed += f; break;
            }
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }
        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeTorque(new Vector3(x, y, z), mode); }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        /// <summary>
        /// Moves the transform at once, whereas Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        internal void Step(float dt)
        {
            Vector3 a = accel, aa = angularAccel;
            accel = angularAccel = Vector3.zero;
            if (isKinematic) return;
            if (useGravity) a += Physics.gravity;
            Vector3 v = (velocity + a * dt) * Mathf.Clamp01(1f - drag * dt);
            Vector3 w = (angularVelocity + aa * dt) * Mathf.Clamp01(1f - angularDrag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
            if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
            velocity = v;
            angularVelocity = w;
            if (v != Vector3.zero) transform.position += v * dt;
            float angle = w.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle, w.normalized) * transform.rotation;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force, relativeForce, torque, relativeTorque;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        /// <summary>Centre and size in the collider's local space; a plain collider is a unit cube.</summary>
        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

        public Bounds bounds
        {
            get
            {
                Vector3 c, s;
                LocalBox(out c, out s);
                Vector3 h = s * 0.5f;
                Bounds b = new Bounds(transform.TransformPoint(c - h), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
                return b;
            }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        /// <summary>
        /// A sphere is treated as its bounding cube, and the capsule below as its bounding box, so
        /// raycasts here can hit corners that Unity's round shapes would miss.
        /// </summary>
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (2 * radius); }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = Vector3.one * (2 * radius);
            s[direction] = Mathf.Max(height, 2 * radius);
        }
    }

    /// <summary>The terrain's box: from its transform's position over terrainData.size.</summary>
    public class TerrainCollider : Collider
    {
        public TerrainData terrainData;
        /// <summary>
        /// A flat box of the whole terrainData.size, whereas Unity collides with the heightmap
        /// surface.
        /// </summary>
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            TerrainData d = terrainData;
            if (d == null) { Terrain t = GetComponent<Terrain>(); if (t != null) d = t.terrainData; }
            s = d != null ? d.size : Vector3.one;
            c = s * 0.5f;
        }
    }

    public struct Ray
    {
        Vector3 o, d;
        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
        public Vector3 origin { get { return o; } }
        public Vector3 direction { get { return d; } }
        public Vector3 GetPoint(float distance) { return o + d * distance; }
        public override string ToString() { return "Origin: " + o + ", Dir: " + d; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
        public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }
        public void Expand(float amount) { extents += Vector3.one * (amount * 0.5f); }
        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
        public bool Intersects(Bounds o)
        {
            return min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;
        }
        public Vector3 ClosestPoint(Vector3 p) { return Vector3.Min(Vector3.Max(p, min), max); }
        public float SqrDistance(Vector3 p) { return (ClosestPoint(p) - p).sqrMagnitude; }

        /// <summary>Slab test; a ray that starts inside the box doesn't hit it (as Unity's raycasts against
        /// convex colliders).</summary>
        internal bool IntersectRay(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0; normal = Vector3.zero;
            Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0) return false;
            distance = tmin;
            normal[axis] = d[axis] > 0 ? -1f : 1f;
            return true;
        }
        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }

    /// <summary>What OnCollision* messages receive (raised by whoever detects the contact: the player, tests).</summary>
    public class Collision
    {
        public Vector3 relativeVelocity;
        public Collider collider;
        public Collision(Collider other, Vector3 relativeVelocity) { collider = other; this.relativeVelocity = relativeVelocity; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~IgnoreRaycastLayer;

        /// <summary>One fixed step: rigidbodies of active objects integrate forces (and their ConstantForce) into
        /// velocity and transform. Called by the frame loop after FixedUpdate.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody r in (Rigidbody[])Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                if (r == null || !r.gameObject.activeInHierarchy) continue;
                ConstantForce cf = r.GetComponent<ConstantForce>();
                if (cf != null && cf.enabled)
                {
                    r.AddForce(cf.force); r.AddRelativeForce(cf.relativeForce);
                    r.AddTorque(cf.torque); r.AddRelativeTorque(cf.relativeTorque);
                }
                r.Step(dt);
            }
        }

        static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            if (direction == Vector3.zero) return false;
            Ray ray = new Ray(origin, direction);
            bool found = false;
            foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (radius > 0) b.Expand(2 * radius);
                float t;
                Vector3 n;
                if (!b.IntersectRay(ray, out t, out n) || t > distance || (found && t >= hit.distance)) continue;
                found = true;
                hit = new RaycastHit { distance = t, collider = c, point = ray.GetPoint(t) - n * radius };
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, 0, direction, out hitInfo, distance, layerMask);
        }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, radius, direction, out hitInfo, distance, layerMask);
        }
    }
}
