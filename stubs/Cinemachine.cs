// Stand-in for the Cinemachine package: the virtual cameras and the brain hold their settings
// (axes, lens, orbits, follow offset); no camera is driven, blended or shaken. Not the package.
using UnityEngine;

namespace Cinemachine
{
    public struct AxisState
    {
        public float m_MaxSpeed;
        public bool m_InvertInput;
    }

    public struct LensSettings
    {
        public float FieldOfView;
    }

    public class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public Transform LookAt { get; set; }

        /// <summary>
        /// Places the camera at once at the given pose.
        /// </summary>
        public virtual void ForceCameraPosition(Vector3 pos, Quaternion rot)
        {
            transform.position = pos;
            transform.rotation = rot;
        }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        /// <summary>
        /// The pipeline stage of type T: a component on this camera's object or below it.
        /// </summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            return GetComponentInChildren<T>();
        }
    }

    public class CinemachineFreeLook : CinemachineVirtualCameraBase
    {
        public struct Orbit
        {
            public float m_Radius;
        }

        public AxisState m_XAxis;
        public AxisState m_YAxis;
        public LensSettings m_Lens = new LensSettings { FieldOfView = 40f };

        // Top, middle and bottom rigs.
        public Orbit[] m_Orbits = new Orbit[]
        {
            new Orbit { m_Radius = 1.75f },
            new Orbit { m_Radius = 3f },
            new Orbit { m_Radius = 1.3f }
        };
    }

    public class CinemachineComponentBase : MonoBehaviour
    {
    }

    public class CinemachineTransposer : CinemachineComponentBase
    {
        public Vector3 m_FollowOffset;
    }

    public class CinemachineBrain : MonoBehaviour
    {
    }

    public class CinemachineImpulseSource : MonoBehaviour
    {
        /// <summary>
        /// Sends a shake of the given strength. No camera listens here, so nothing shakes.
        /// </summary>
        public void GenerateImpulse(float force)
        {
        }
    }
}
