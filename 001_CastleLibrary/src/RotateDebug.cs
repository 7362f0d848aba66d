/*
 * Tilts an object about its local Z axis to LEFT, MIDDLE or RIGHT with a delayed, eased swing.
 * SetRotation sets the target and starts a wait. When the wait timer ends, Update plays the creak,
 * restarts the swing timer and records the current rotation as the start, then blends toward the
 * target every frame. With the DEBUG setting on, three input actions can also change the target.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class RotateDebug : MonoBehaviour
{
    private InputAction left;
    private InputAction middle;
    private InputAction right;
    public PlayerInput playerInput;

    public AudioSource creak;

    public float rot = 30f;
    public Rotation rotation = Rotation.MIDDLE;

    private bool wait = false;

    Timer waitTimer = new Timer(25);
    Timer rotateTimer = new Timer(120);

    private Quaternion originalRot;

    public enum Rotation
    {
        LEFT, RIGHT, MIDDLE
    }

    void Start()
    {
        // Passing false makes a missing action come back as null instead of throwing.
        left = playerInput.actions.FindAction("LeftDebug", false);
        middle = playerInput.actions.FindAction("MiddleDebug", false);
        right = playerInput.actions.FindAction("RightDebug", false);
    }

    void Update()
    {
        waitTimer.Update();
        rotateTimer.Update();

        if (GlobalHub.CheckSetting(GlobalHub.Setting.DEBUG))
        {
            // Writing the field directly skips the wait and the creak; the running blend just
            // retargets from the same originalRot.
            if (left.WasPressedThisFrame())
            {
                rotation = Rotation.LEFT;
            }

            if (middle.WasPressedThisFrame())
            {
                rotation = Rotation.MIDDLE;
            }

            if (right.WasPressedThisFrame())
            {
                rotation = Rotation.RIGHT;
            }
        }

        if (waitTimer.JustDeactivated())
        {
            //creak
            if (creak != null)
            {
                creak.Play();
            }

            wait = false;
            rotateTimer.Reset();

            originalRot = transform.localRotation;
        }

        // While waiting, the object keeps its current rotation, so the swing starts only after the
        // creak.
        if (!wait)
        {
            Quaternion finalRot = GetQuaternion();
            

            float easeMod = CastleLibrary.EaseInAndOut(rotateTimer.GetPercent());
            transform.localRotation = Quaternion.Lerp(originalRot, finalRot, easeMod);
        }
    }

    public void SetRotation(Rotation r)
    {
        rotation = r;

        //set quaternion immediately if inactive
        if (!gameObject.activeInHierarchy)
        {
            // An inactive object gets no Update calls, so the target is applied at once and also
            // stored as the blend start.
            print("" + name + "is not active, hard-setting rotation");

            Quaternion finalRot = GetQuaternion();

            transform.localRotation = finalRot;
            originalRot = finalRot;
        }

        wait = true;
        waitTimer.Reset();
        rotateTimer.Reset();
    }

    private Quaternion GetQuaternion()
    {
        Quaternion ret;
        if (rotation == Rotation.LEFT)
        {
            // With the default rot of 30, LEFT is -30 degrees about Z and RIGHT is +30; MIDDLE
            // gives 0.
            ret = Quaternion.Euler(0, 0, -rot);
        }
        else if (rotation == Rotation.RIGHT)
        {
            ret = Quaternion.Euler(0, 0, rot);
        }
        else
        {
            ret = Quaternion.Euler(0, 0, 0);
        }

        return ret;
    }

    public void Reset()
    {
        // SetRotation leaves wait on, so the creak still plays later, but the swing then runs from
        // identity to identity.
        SetRotation(Rotation.MIDDLE);
        transform.localRotation = Quaternion.Euler(0, 0, 0);
        originalRot = transform.localRotation;
    }
}
