// Stand-in for UnityEngine's Rigidbody (velocity, forces and gravity move it; no rotation): not the engine.
namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        // A kinematic body is moved only by its transform (scene builders set it, as the editor does).
        public bool isKinematic;
        public bool useGravity = true;

        // Forces added since the last physics step (mass 1), applied over that step.
        internal Vector3 force;

        public void AddForce(Vector3 f)
        {
            force = force + f;
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z));
        }

        // No rotation is simulated, so the force acts as at the centre.
        public void AddForceAtPosition(Vector3 f, Vector3 position)
        {
            AddForce(f);
        }

        internal bool Frozen(int axis)
        {
            RigidbodyConstraints flag = axis == 0 ? RigidbodyConstraints.FreezePositionX
                : axis == 1 ? RigidbodyConstraints.FreezePositionY : RigidbodyConstraints.FreezePositionZ;
            return (constraints & flag) != 0;
        }
    }
}
