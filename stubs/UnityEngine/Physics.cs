// Stand-in for UnityEngine's physics queries and step (colliders are world axis-aligned boxes): not the engine.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Unity's UseGlobal value, which defers to the Physics.queriesHitTriggers setting, is absent
    /// from this stub, so every query here either always includes or always excludes triggers.
    /// </summary>
    public enum QueryTriggerInteraction
    {
        Ignore = 1,
        Collide = 2
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        // No mesh data is read: always -1.
        public int triangleIndex { get; internal set; }
    }

    public struct ContactPoint
    {
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        internal Collider other;
        internal ContactPoint contact;

        public GameObject gameObject { get { return other.gameObject; } }

        /// <summary>
        /// The index is ignored, and the single stored contact comes back for any index, unlike
        /// Unity, where each index gives its own contact point.
        /// </summary>
        public ContactPoint GetContact(int index)
        {
            return contact;
        }
    }

    public struct LayerMask
    {
        private int mask;

        // The engine's built-in layer names.
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 },
            { "TransparentFX", 1 },
            { "Ignore Raycast", 2 },
            { "Water", 4 },
            { "UI", 5 }
        };

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

        // -1 for a name that is not a layer, as the engine does.
        public static int NameToLayer(string layerName)
        {
            // Only the built-in names in the table are known, so a layer named in the project's
            // tag and layer settings gives -1 here, unlike Unity, which returns that layer's
            // index.
            if (layerName != null && layers.TryGetValue(layerName, out int layer))
            {
                return layer;
            }
            return -1;
        }
    }

    public static class Physics
    {
        private const float Gravity = -9.81f;
        // Touching within this distance is not overlapping, so boxes can rest and slide on each other.
        private const float Skin = 0.001f;

        private sealed class Id
        {
            public int value;
        }

        private static readonly ConditionalWeakTable<Collider, Id> ids = new ConditionalWeakTable<Collider, Id>();
        private static int nextId;
        private static List<Pair> triggerPairs = new List<Pair>();
        private static HashSet<long> contactKeys = new HashSet<long>();

        private struct Pair
        {
            public long key;
            public Collider a;
            public Collider b;
        }

        // ---- Queries ----

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.Collide);
        }

        // Nearest collider box the ray enters within maxDistance; a box the ray starts inside is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = ray.direction;
            float length = dir.magnitude;
            if (length <= 0f)
            {
                return false;
            }
            dir = dir / length;
            Vector3 origin = ray.origin;
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
            {
                c.GetWorldBox(out Vector3 min, out Vector3 max);
                if (RayBox(origin, dir, min, max, out float t, out Vector3 normal) && t <= best)
                {
                    best = t;
                    found = true;
                    hitInfo = new RaycastHit
                    {
                        point = origin + dir * t,
                        normal = normal,
                        distance = t,
                        collider = c,
                        triangleIndex = -1
                    };
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, -1);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Candidates(layerMask, QueryTriggerInteraction.Collide))
            {
                c.GetWorldBox(out Vector3 min, out Vector3 max);
                Vector3 d = Clamp(position, min, max) - position;
                if (d.sqrMagnitude <= radius * radius)
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        // The box's orientation is not used: the box is taken as axis-aligned.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
            {
                if (BoxTouches(c, center, halfExtents))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        // The box's orientation is not used: the box is taken as axis-aligned.
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
        {
            foreach (Collider c in Candidates(layerMask, QueryTriggerInteraction.Collide))
            {
                if (BoxTouches(c, center, halfExtents))
                {
                    return true;
                }
            }
            return false;
        }

        // ---- Step (called by the frame once per fixed step, after FixedUpdate) ----

        internal static void Step()
        {
            StepBodies(Time.deltaTime);
            StepTriggers();
        }

        // Each non-kinematic body: forces, gravity and constraints change its velocity; the velocity moves it
        // (Y, X, Z) until its solid colliders meet another solid collider, which stops that axis and
        // sends OnCollisionEnter (new contact) or OnCollisionStay to both objects.
        private static void StepBodies(float dt)
        {
            List<Collider> all = LiveColliders();
            HashSet<long> keysNow = new HashSet<long>();
            List<Collider> blockers = new List<Collider>();
            foreach (Rigidbody rb in UnityEngine.Object.FindObjectsOfType<Rigidbody>())
            {
                if (rb == null)
                {
                    continue;
                }
                if (rb.isKinematic)
                {
                    rb.force = Vector3.zero;
                    continue;
                }
                Vector3 v = rb.velocity + rb.force * dt;
                rb.force = Vector3.zero;
                if (rb.useGravity)
                {
                    v.y += Gravity * dt;
                }
                for (int axis = 0; axis < 3; axis++)
                {
                    if (rb.Frozen(axis))
                    {
                        v = With(v, axis, 0f);
                    }
                }
                List<Collider> own = new List<Collider>();
                foreach (Collider c in all)
                {
                    if (!c.isTrigger && c.Body() == rb)
                    {
                        own.Add(c);
                    }
                }
                List<Collider> solids = own.Count > 0 ? SolidsAround(rb.gameObject, rb) : null;
                int[] axes = { 1, 0, 2 };
                foreach (int axis in axes)
                {
                    float d = Get(v, axis) * dt;
                    if (d == 0f)
                    {
                        continue;
                    }
                    float moved = d;
                    if (own.Count > 0)
                    {
                        UnionBox(own, out Vector3 min, out Vector3 max);
                        moved = Sweep(min, max, axis, d, solids, blockers);
                        if (blockers.Count > 0)
                        {
                            v = With(v, axis, 0f);
                            Vector3 normal = With(Vector3.zero, axis, d > 0f ? -1f : 1f);
                            foreach (Collider b in blockers)
                            {
                                long key = Key(own[0], b);
                                if (keysNow.Add(key))
                                {
                                    string message = contactKeys.Contains(key) ? "OnCollisionStay" : "OnCollisionEnter";
                                    Messages.Send(rb.gameObject, message, MakeCollision(b, normal));
                                    Messages.Send(b.gameObject, message, MakeCollision(own[0], -normal));
                                }
                            }
                        }
                    }
                    if (moved != 0f)
                    {
                        rb.transform.position = rb.transform.position + With(Vector3.zero, axis, moved);
                    }
                }
                rb.velocity = v;
            }
            // Contacts that have ended are only dropped from the set, so no OnCollisionExit is
            // ever sent, unlike Unity, which sends it when two colliders stop touching.
            contactKeys = keysNow;
        }

        // A trigger and another collider, one of them a CharacterController or on a Rigidbody,
        // that start, keep or stop touching send OnTriggerEnter, OnTriggerStay or OnTriggerExit
        // to both objects, each given the other collider.
        private static void StepTriggers()
        {
            List<Collider> all = LiveColliders();
            Rigidbody[] bodies = new Rigidbody[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                bodies[i] = all[i].Body();
            }
            List<Pair> now = new List<Pair>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i];
                    Collider b = all[j];
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    bool moving = a is CharacterController || b is CharacterController || bodies[i] != null || bodies[j] != null;
                    if (!moving || a.gameObject == b.gameObject || (bodies[i] != null && bodies[i] == bodies[j]))
                    {
                        continue;
                    }
                    b.GetWorldBox(out Vector3 bmin, out Vector3 bmax);
                    if (BoxTouches(a, (bmin + bmax) * 0.5f, (bmax - bmin) * 0.5f))
                    {
                        now.Add(new Pair { key = Key(a, b), a = a, b = b });
                    }
                }
            }
            HashSet<long> before = new HashSet<long>();
            foreach (Pair p in triggerPairs)
            {
                before.Add(p.key);
            }
            HashSet<long> after = new HashSet<long>();
            foreach (Pair p in now)
            {
                after.Add(p.key);
            }
            List<Pair> previous = triggerPairs;
            triggerPairs = now;
            foreach (Pair p in now)
            {
                SendBoth(p, before.Contains(p.key) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach (Pair p in previous)
            {
                // A destroyed, disabled or deactivated collider sends no exit, as in the engine:
                // the pair is only dropped.
                if (!after.Contains(p.key) && p.a.IsLive() && p.b.IsLive())
                {
                    SendBoth(p, "OnTriggerExit");
                }
            }
        }

        private static void SendBoth(Pair p, string message)
        {
            Messages.Send(p.a.gameObject, message, p.b);
            Messages.Send(p.b.gameObject, message, p.a);
        }

        private static Collision MakeCollision(Collider other, Vector3 normal)
        {
            return new Collision { other = other, contact = new ContactPoint { normal = normal } };
        }

        // ---- Shared helpers ----

        private static List<Collider> LiveColliders()
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
            {
                if (c.IsLive())
                {
                    result.Add(c);
                }
            }
            return result;
        }

        private static List<Collider> Candidates(int layerMask, QueryTriggerInteraction query)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in LiveColliders())
            {
                int layer = c.gameObject.layer;
                if (layer < 0 || layer > 31 || (layerMask & (1 << layer)) == 0)
                {
                    continue;
                }
                if (c.isTrigger && query == QueryTriggerInteraction.Ignore)
                {
                    continue;
                }
                result.Add(c);
            }
            return result;
        }

        // Live solid colliders that are not in self's hierarchy and not on body.
        internal static List<Collider> SolidsAround(GameObject self, Rigidbody body)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in LiveColliders())
            {
                if (c.isTrigger || InHierarchy(c.transform, self.transform))
                {
                    continue;
                }
                if (body != null && c.Body() == body)
                {
                    continue;
                }
                result.Add(c);
            }
            return result;
        }

        private static bool InHierarchy(Transform t, Transform root)
        {
            for (Transform p = t; p != null; p = p.parent)
            {
                if (p == root)
                {
                    return true;
                }
            }
            return false;
        }

        // Moves the box [min, max] by d along axis and returns how far it may go before a solid
        // box in its path stops it; blockers gets the colliders that stop it. Boxes already
        // overlapping the moving one are not in its path.
        internal static float Sweep(Vector3 min, Vector3 max, int axis, float d, List<Collider> solids, List<Collider> blockers)
        {
            blockers.Clear();
            float dist = Math.Abs(d);
            float allowed = dist;
            foreach (Collider c in solids)
            {
                c.GetWorldBox(out Vector3 cmin, out Vector3 cmax);
                bool across = true;
                for (int other = 0; other < 3; other++)
                {
                    if (other != axis && (Get(max, other) <= Get(cmin, other) + Skin || Get(min, other) >= Get(cmax, other) - Skin))
                    {
                        across = false;
                    }
                }
                if (!across)
                {
                    continue;
                }
                float gap = d > 0f ? Get(cmin, axis) - Get(max, axis) : Get(min, axis) - Get(cmax, axis);
                if (gap < -Skin || gap > dist)
                {
                    continue;
                }
                gap = Math.Max(gap, 0f);
                if (gap < allowed - 1e-5f || blockers.Count == 0)
                {
                    blockers.Clear();
                    blockers.Add(c);
                    allowed = Math.Min(allowed, gap);
                }
                else if (gap <= allowed + 1e-5f)
                {
                    blockers.Add(c);
                }
            }
            return d > 0f ? allowed : -allowed;
        }

        private static void UnionBox(List<Collider> colliders, out Vector3 min, out Vector3 max)
        {
            colliders[0].GetWorldBox(out min, out max);
            for (int i = 1; i < colliders.Count; i++)
            {
                colliders[i].GetWorldBox(out Vector3 cmin, out Vector3 cmax);
                min = new Vector3(Math.Min(min.x, cmin.x), Math.Min(min.y, cmin.y), Math.Min(min.z, cmin.z));
                max = new Vector3(Math.Max(max.x, cmax.x), Math.Max(max.y, cmax.y), Math.Max(max.z, cmax.z));
            }
        }

        // Slab test. Misses a box the ray starts inside.
        private static bool RayBox(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float t, out Vector3 normal)
        {
            t = 0f;
            normal = Vector3.zero;
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            int nearAxis = -1;
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Get(origin, axis);
                float d = Get(dir, axis);
                float lo = Get(min, axis);
                float hi = Get(max, axis);
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d;
                float t2 = (hi - o) / d;
                if (t1 > t2)
                {
                    float swap = t1;
                    t1 = t2;
                    t2 = swap;
                }
                if (t1 > near)
                {
                    near = t1;
                    nearAxis = axis;
                }
                far = Math.Min(far, t2);
                if (near > far)
                {
                    return false;
                }
            }
            if (nearAxis < 0 || far < 0f || near < 0f)
            {
                return false;
            }
            t = near;
            normal = With(Vector3.zero, nearAxis, Get(dir, nearAxis) > 0f ? -1f : 1f);
            return true;
        }

        // Whether the collider's box touches the axis-aligned box (center, halfExtents).
        private static bool BoxTouches(Collider c, Vector3 center, Vector3 halfExtents)
        {
            c.GetWorldBox(out Vector3 min, out Vector3 max);
            for (int axis = 0; axis < 3; axis++)
            {
                float lo = Get(center, axis) - Math.Abs(Get(halfExtents, axis));
                float hi = Get(center, axis) + Math.Abs(Get(halfExtents, axis));
                if (Get(max, axis) < lo || Get(min, axis) > hi)
                {
                    return false;
                }
            }
            return true;
        }

        private static long Key(Collider a, Collider b)
        {
            long ia = ids.GetValue(a, _ => new Id { value = ++nextId }).value;
            long ib = ids.GetValue(b, _ => new Id { value = ++nextId }).value;
            return ia < ib ? (ia << 32) | ib : (ib << 32) | ia;
        }

        internal static float Get(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        internal static Vector3 With(Vector3 v, int axis, float value)
        {
            if (axis == 0)
            {
                v.x = value;
            }
            else if (axis == 1)
            {
                v.y = value;
            }
            else
            {
                v.z = value;
            }
            return v;
        }

        internal static Vector3 Clamp(Vector3 p, Vector3 min, Vector3 max)
        {
            return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
        }
    }
}
