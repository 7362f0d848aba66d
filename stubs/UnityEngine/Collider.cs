// Stand-in for UnityEngine's collider components (world-space axis-aligned boxes only): not the engine.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // World-space box around the collider.
        public Bounds bounds
        {
            get
            {
                GetWorldBox(out Vector3 min, out Vector3 max);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        // The point of the box nearest to position (position itself when inside).
        public Vector3 ClosestPoint(Vector3 position)
        {
            GetWorldBox(out Vector3 min, out Vector3 max);
            return Physics.Clamp(position, min, max);
        }

        // The collider's world axis-aligned box; subclasses give their shape.
        internal virtual void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            min = transform.position;
            max = min;
        }

        // Rigidbody on this GameObject or the nearest parent, as the engine attaches it.
        internal Rigidbody Body()
        {
            return GetComponentInParent<Rigidbody>();
        }

        internal bool IsLive()
        {
            return this != null && enabled && gameObject.activeInHierarchy;
        }

        // Box of a local box (center, half size) through the transform: its eight corners.
        internal void LocalBoxToWorld(Vector3 center, Vector3 half, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(
                    center.x + ((i & 1) == 0 ? -half.x : half.x),
                    center.y + ((i & 2) == 0 ? -half.y : half.y),
                    center.z + ((i & 4) == 0 ? -half.z : half.z));
                Vector3 w = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }

        internal float MaxScale()
        {
            Vector3 s = transform.lossyScale;
            return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            LocalBoxToWorld(center, size * 0.5f, out min, out max);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = radius * MaxScale();
            min = new Vector3(c.x - r, c.y - r, c.z - r);
            max = new Vector3(c.x + r, c.y + r, c.z + r);
        }
    }

    // Upright (Y axis) capsule.
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            LocalBoxToWorld(center, new Vector3(radius, Math.Max(height * 0.5f, radius), radius), out min, out max);
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        // Stand-in only: no mesh data is read, so the size of the mesh's local box, centred on
        // the object, is set here by whoever builds the scene (a unit cube by default).
        public Vector3 boundsSize = new Vector3(1f, 1f, 1f);

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            LocalBoxToWorld(Vector3.zero, boundsSize * 0.5f, out min, out max);
        }
    }
}
