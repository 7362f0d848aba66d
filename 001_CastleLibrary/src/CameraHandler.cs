/*
 * Drives several Cinemachine virtual cameras each frame, enabling or disabling them from player
 * and cutscene state. It also sets the free-look lens and orbit radii. The cutscene camera blends
 * from the previous to the current cutscene anchor supplied by GlobalHub, using a timer that
 * restarts whenever the current anchor changes. When focus ends, the standard camera is snapped to
 * the wind-up camera's pose. Start must run before Update or Reset, since it fills cams and
 * captures the base orbit radii that Update scales by the factor from SetRigRadiusChange.
 */
using System.Collections.Generic;
using UnityEngine;

using Cinemachine;
using UnityEngine.InputSystem;



public class CameraHandler : MonoBehaviour
{

    public float fovBase = 65f;
    public float fovBoost = 10f;

    public float followStill;
    public float followMoving = .25f;
    public float followFocus = 4f;

    public float windUpToStandardSpeed = 5f;

    public float heightAbovePlayerOnStart = .5f;

    public CinemachineVirtualCameraBase standardCam;
    public CinemachineVirtualCameraBase firstPersonCam;
    public CinemachineVirtualCameraBase windUpCam;
    public CinemachineVirtualCameraBase triggerCam;
    public CinemachineVirtualCameraBase cutsceneCam;

    public CinemachineBrain brain;

    public PlayerInput playerInput;

    /// <summary>
    /// Matches the three orbits of a CinemachineFreeLook rig.
    /// </summary>
    private const int lengthOrbits = 3;
    private List<CinemachineVirtualCameraBase> cams;
    /// <summary>
    /// Cutscene blend timer, restarted whenever the current anchor object changes, so each new
    /// anchor is blended in from the previous one.
    /// </summary>
    private Timer transitionTimer = new Timer(60f);

    private GameObject lastCutsceneCamObject;


    /// <summary>
    /// Focus state from the previous frame, used to detect the first frame after focus ends.
    /// </summary>
    private bool cameraBehindPlayerPrev;

    private float changeRigRadius = 1f;
    /// <summary>
    /// Unscaled orbit radii captured once in Start, so repeated scaling never compounds.
    /// </summary>
    private readonly float[] arrRigRadiuses = new float[lengthOrbits];

    /// <summary>
    /// Zero means no override; any other value replaces fovBase.
    /// </summary>
    private float fovSpecial = 0f;

    void Start()
    {
        cams = new List<CinemachineVirtualCameraBase>() {standardCam,firstPersonCam,windUpCam,triggerCam,cutsceneCam};
        SetCamBehindPlayer();
        for (int i = 0; i < lengthOrbits; i++)
        {
            // Example: a base radius of 4 with SetRigRadiusChange(1.5) becomes 6 in Update, and
            // returns to 4 when the change is set back to 1.
            arrRigRadiuses[i] = standardCam.GetComponent<CinemachineFreeLook>().m_Orbits[i].m_Radius;
        }
    }

    // Update is called once per frame
    void Update()
    {


        transitionTimer.Update();

        // Index 0 is read as the current anchor and index 1 as the previous one.
        GameObject currentCutsceneCamObject = GlobalHub.Instance.GetCutsceneCam()[0];
        GameObject prevCutsceneCamObject = GlobalHub.Instance.GetCutsceneCam()[1];

        // A reference comparison, so a switch to or from null also restarts the blend.
        if (lastCutsceneCamObject!=currentCutsceneCamObject)
        {
            transitionTimer.Reset();
        }

        lastCutsceneCamObject = currentCutsceneCamObject;


        firstPersonCam.enabled = GlobalHub.Instance.player.InFirstPersonMode();


        bool arrowsPressed = Mathf.Abs(playerInput.actions.FindAction("Move").ReadValue<Vector2>().x) > 0 || Mathf.Abs(playerInput.actions.FindAction("Move").ReadValue<Vector2>().y) > 0;
        bool focusing = GlobalHub.Instance.GetPlayer().IsCameraBehindPlayer() || playerInput.actions.FindAction("Focus").IsPressed();


        // While focusing, the wind-up camera is on; on the first frame focus ends, the standard
        // camera takes the wind-up camera's pose so the switch back starts from where the view
        // was.
        if (focusing)
        {
            windUpCam.enabled = true;
        } else if (cameraBehindPlayerPrev)
        {
            windUpCam.enabled = false;
            standardCam.ForceCameraPosition(windUpCam.transform.position, windUpCam.transform.rotation);
        } 
        else
        {
            windUpCam.enabled = false;
        }

        cutsceneCam.enabled = (currentCutsceneCamObject != null);
        if (cutsceneCam.enabled)
        {
            if (prevCutsceneCamObject)
            {
                // Blends by timer percent; with no previous anchor the camera snaps directly to
                // the current anchor.
                Vector3 position = Vector3.Lerp(prevCutsceneCamObject.transform.position, currentCutsceneCamObject.transform.position, transitionTimer.GetPercent());
                Quaternion rotation = Quaternion.Lerp(prevCutsceneCamObject.transform.rotation, currentCutsceneCamObject.transform.rotation, transitionTimer.GetPercent());
                cutsceneCam.ForceCameraPosition(position, rotation);
            } else
            {
                cutsceneCam.ForceCameraPosition(currentCutsceneCamObject.transform.position, currentCutsceneCamObject.transform.rotation);
            }
        }


        CameraTrigger ct = GlobalHub.Instance.player.GetCameraTrigger();
        triggerCam.enabled = ct != null;
        if (ct!=null)
        {
            triggerCam.LookAt = ct.referencePoint.transform;
            // The cast requires triggerCam to be a CinemachineVirtualCamera with a transposer.
            CinemachineTransposer myPos = ((CinemachineVirtualCamera)triggerCam).GetCinemachineComponent<CinemachineTransposer>();

            float d = ct.distance;

            // The offset points from the reference point toward the player, scaled to d. Example:
            // the player 10 units east of the reference with d 5 gives an offset of 5 east.
            myPos.m_FollowOffset = (GlobalHub.Instance.player.transform.position - ct.referencePoint.transform.position).normalized * d;
        }

        Camera c = GlobalHub.Instance.gCam;



        float fov;

        if (fovSpecial!=0f)
        {
            fov = fovSpecial;
        } else
        {
            fov = fovBase;
        }

        if (!GlobalHub.Instance.CutsceneActive())
        {

            // Speed is |x|+|z|, mapped by (v−10)/10 into 0..1 and then eased. Example: v 15 gives
            // 0.5, eased to 0.5, so the target is 65 + 5 = 70 with the defaults. The lens moves
            // toward it by deltaTime×2 each frame; during cutscenes fov is set directly.
            float velocity = Mathf.Abs(GlobalHub.Instance.player.GetVelocity().x) + Mathf.Abs(GlobalHub.Instance.player.GetVelocity().z);
            velocity = Mathf.Clamp((velocity - 10f) / 10f, 0, 1);
            velocity = CastleLibrary.EaseInAndOut(velocity);
            fov = Mathf.Lerp(standardCam.GetComponent<CinemachineFreeLook>().m_Lens.FieldOfView, fov + velocity * fovBoost, Time.deltaTime * 2);

        }

        standardCam.GetComponent<CinemachineFreeLook>().m_Lens.FieldOfView = fov;

        // Stored after the branches above so the next frame can see focus ending.
        cameraBehindPlayerPrev = focusing;

        for (int i = 0; i < lengthOrbits; i++)
        {
            standardCam.GetComponent<CinemachineFreeLook>().m_Orbits[i].m_Radius = arrRigRadiuses[i] * changeRigRadius;
        }
    }

    public void SetCamBehindPlayer()
    {
        // One unit behind the model's facing, raised by heightAbovePlayerOnStart;
        // SetCamInFrontOfPlayer mirrors this in front.
        Vector3 targetPos = GlobalHub.Instance.player.transform.position - GlobalHub.Instance.player.GetModel().transform.forward + (Vector3.up * heightAbovePlayerOnStart);
        SetCam(targetPos);
    }

    public void SetCamInFrontOfPlayer()
    {
        Vector3 targetPos = GlobalHub.Instance.player.transform.position + GlobalHub.Instance.player.GetModel().transform.forward + (Vector3.up * heightAbovePlayerOnStart);
        SetCam(targetPos);
    }

    private void SetCam(Vector3 position)
    {
        standardCam.ForceCameraPosition(position,
            GlobalHub.Instance.player.GetModel().transform.rotation
            );
    }

    public void Reset(Transform camTransform)
    {
        // Every virtual camera and the brain are turned off before the standard camera's pose is
        // forced, then turned back on in reverse order.
        foreach (CinemachineVirtualCameraBase cam in cams)
        {
            cam.gameObject.SetActive(false);
        }

        brain.enabled = false;

        standardCam.enabled = false;
        standardCam.ForceCameraPosition(camTransform.position,camTransform.rotation);
        standardCam.enabled = true;

        brain.enabled = true;

        foreach (CinemachineVirtualCameraBase cam in cams)
        {
            cam.gameObject.SetActive(true);
        }
    }

    internal void Teleport(Vector3 teleport)
    {
        // Shifts the camera by the same offset as the teleport, with the camera disabled during
        // the move.
        standardCam.enabled = false;
        standardCam.transform.position += teleport;
        standardCam.enabled = true;
    }

    public void SetFOV(float fov)
    {
        // Passing 0 returns to fovBase.
        fovSpecial = fov;
    }

    public void SetRigRadiusChange(float change)
    {
        changeRigRadius = change;
    }
}
