// Stand-in for UnityEngine's CharacterController (an upright box that slides axis by axis): not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only the hit GameObject and a normal are kept; Unity's hit also gives point, moveDirection
    /// and moveLength.
    /// </summary>
    public class ControllerColliderHit
    {
        internal Collider collider;

        public GameObject gameObject { get { return collider.gameObject; } }
        public Vector3 normal { get; internal set; }
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;
        public Vector3 center;

        // Movement of the last Move per second.
        public Vector3 velocity { get; private set; }

        internal override void GetWorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            float h = Math.Max(height * 0.5f, radius) * Math.Abs(s.y);
            min = new Vector3(c.x - r, c.y - h, c.z - r);
            max = new Vector3(c.x + r, c.y + h, c.z + r);
        }

        // Moves along Y, then X, then Z, each stopped at the solid colliders in the way (not
        // triggers, not this object's own), then sends OnControllerColliderHit for each one hit.
        public void Move(Vector3 motion)
        {
            if (!IsLive())
            {
                return;
            }
            Vector3 start = transform.position;
            List<Collider> solids = Physics.SolidsAround(gameObject, null);
            List<Collider> blockers = new List<Collider>();
            List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
            int[] axes = { 1, 0, 2 };
            foreach (int axis in axes)
            {
                float d = Physics.Get(motion, axis);
                if (d == 0f)
                {
                    continue;
                }
                GetWorldBox(out Vector3 min, out Vector3 max);
                float moved = Physics.Sweep(min, max, axis, d, solids, blockers);
                if (blockers.Count > 0)
                {
                    // The normal is the blocked axis turned against the motion, e.g. (0, 1, 0)
                    // when falling onto a floor, not the contact surface's normal as in Unity.
                    Vector3 normal = Physics.With(Vector3.zero, axis, d > 0f ? -1f : 1f);
                    foreach (Collider b in blockers)
                    {
                        hits.Add(new ControllerColliderHit { collider = b, normal = normal });
                    }
                }
                if (moved != 0f)
                {
                    transform.position = transform.position + Physics.With(Vector3.zero, axis, moved);
                }
            }
            if (Time.deltaTime > 0f)
            {
                velocity = (transform.position - start) / Time.deltaTime;
            }
            foreach (ControllerColliderHit hit in hits)
            {
                Messages.Send(gameObject, "OnControllerColliderHit", hit);
            }
        }
    }
}
