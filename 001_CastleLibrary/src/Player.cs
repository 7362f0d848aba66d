using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Cinemachine;

/// <summary>
/// Awake expects a CharacterController on this object, the visual model as child index 0 with an
/// Animator somewhere beneath it, and a PlayerInput whose actions include the nine names looked up
/// there.
/// </summary>
public class Player : MonoBehaviour
{
    //components
    public CollisionCheck wallCheck;
    /// <summary>
    /// interactBubble is shown or hidden every UpdatePlayer call, camCenterObj is moved to the
    /// computed camera pivot, lookAtFirstPerson is raised or lowered by firstPersonCamY,
    /// rollCarryableObjectPlacement becomes the parent of a picked-up Carryable, and one of the two
    /// attack GFX prefabs is instantiated under the model per attack.
    /// </summary>
    public GameObject attackGFX, attackAirGFX, interactBubble, skull, camCenterObj, lookAtFirstPerson, collectibleBase, rollCarryableObjectPlacement;
    /// <summary>
    /// Instantiated by Shoot in front of the player unless the current area reports itself dry.
    /// </summary>
    public Projectile projectilePrefab;
    /// <summary>
    /// Every movement step goes through this controller, and its velocity property is the starting
    /// point of each frame's velocity calculation, so collisions from the previous Move are already
    /// reflected.
    /// </summary>
    private CharacterController cc;
    /// <summary>
    /// Set by OnTriggerStay while inside a CameraTrigger, cleared on trigger exit,
    /// DisableCameraTrigger and Warp, and exposed through GetCameraTrigger.
    /// </summary>
    private CameraTrigger cameraTrigger;
    
    //components
    private GameObject model;
    /// <summary>
    /// Driven only by UpdateAnimation and HurtEffectsHelper; its speed is changed every
    /// UpdatePlayer call.
    /// </summary>
    private Animator animator;

    //properties
    private bool groundedLastFrame = true, grounded = true, attackedFromGround = true;
    /// <summary>
    /// Height of the first-person look target; UpdateInputs keeps it between firstPersonCamYMin and
    /// firstPersonCamYMax, and entering first person resets it to 0.65.
    /// </summary>
    private float firstPersonCamY = 0.6f;
    /// <summary>
    /// Units per second used by the warp walk, set together with walkDir by SetWarpWalk.
    /// </summary>
    private float walkSpeed = 1f;
    /// <summary>
    /// Name of the last state requested from the animator; UpdateAnimation compares against it to
    /// avoid restarting a running state, and UpdatePlayer reads it to pick the animator speed.
    /// </summary>
    private string prevAnim = "";
    /// <summary>
    /// Alpha above zero means a dye is active and is blended into the tint; entering water resets
    /// it to fully transparent.
    /// </summary>
    private Color32 dye = new Color32(0, 0, 0, 0);
    /// <summary>
    /// Name of the shared material on the submesh under the player, refreshed by the ground
    /// distance scan.
    /// </summary>
    public string footstepMat = "";

    //forces
    private Vector3 storedVelocity, setVelocity, prevVelocity, wallNormal;

    //timers
    private Timer jumpTimer = new(14), landTimer = new(8), coyoteTimer = new(8),
        attackTimer = new(25), shootTimer = new(25), climbJumpTimer = new(30),
        crashTimer = new Timer(10), fallTimer = new Timer(2), noAirFricTimer = new Timer(5),
        hurtTimer = new Timer(80), hurtFlashTimer = new Timer(5),  
        bounceTimer = new Timer(5), diveLowGravTimer = new Timer(10), ledgeJumpTimer = new Timer(25),
        pickupTimer = new Timer(20), throwTimer = new(22), diveBounceTimer = new Timer(10),
        rollHitTimer = new Timer(15), rollAnimTimer = new Timer(15), dropTimer = new Timer(20),
        rollJumpTimer = new Timer(15), hoverTimer = new Timer(180), longJumpTimer = new Timer(60);
    /// <summary>
    /// Built in Awake; UpdatePlayer calls Update on every Timer in this list once per call, before
    /// any ground or input logic reads them.
    /// </summary>
    private List<Timer> timers;

    //behavior parameters
    public int highJumpAfterLandingDuration = 5, highJumpAfterJumpDuration = 45;
    /// <summary>
    /// Added to the vertical part of a roll jump before the vector is rescaled back to its original
    /// length times rollJumpMultiplier, so it tilts the launch upward without changing its speed.
    /// </summary>
    public float rollJumpAngleUpChange;
    /// <summary>
    /// Speed values here are multiplied by deltaTime in GetSpeed and added each frame, so they
    /// behave as accelerations; gravity values are subtracted per second, and the pow and acc
    /// values feed the vertical wing control in UpdateInputs.
    /// </summary>
    public float
         jumpStr = 3.8f, highJumpStr = 8.2f, diveJumpWeakStr = 2.1f, diveJumpStrongStr = 10.4f, paddleJumpStr = 3.8f,
         rollJumpMultiplier = 2f, rollMomentumMod = 0.45f, rollMomentumUnderwaterMod = 0.2f, rollMomentumSlopeMod = 0.185f, maxScreenPositionYBeforeCameraMoves = 1.25f,
         rotationSpeedNormal = 20f, rotationSpeedCameraBehindPlayer = 1f,
         jumpAcc = 16.8f,
         hoverDrag = 0.25f,
         diveStartGravity = -2.1f,
         diveGravity = 32.4f,
         flySpeedStr = 16, flyVerticalAcc = 14, flyPowBonusMultiplier = 6, flyBasePow = -0.05f, flyMomentumMod = 0.055f,
            flyGainMomentumFloor = 3, flyGravity = 1, flyDownGravity = 10f, flyChangeAnimationYSpeed = 1f,
        wingNotHeldSpeedBonus = 1.25f, flightStartMomentumFromYVelocityMod = 0.25f, flightStartYVelocityBoost = 1.25f, flightStartYVelocityCeiling = 20f,
        hoverSpeedStr = 8.8f, hoverVerticalAcc = 4, hoverPowBonusMultiplier = 3,
        swimSpeedStr = 13.2f, swimVerticalAcc = 12, swimPowBonusMultiplier = 2, swimBasePow = 0.25f,
            swimMomentumMod = 0.1f, swimGravity = 7.7f, swimTorpedoVerticalAccBonus = 1.4f;
    /// <summary>
    /// Per-frame multipliers at a 60 fps reference; every use goes through FrameIndependentFriction
    /// so their per-second effect stays the same at other frame rates.
    /// </summary>
    public float momentumFlyUpFric = 0.99f, momentumSwimUpFric = 0.99f, momentumMuckyFric = 0.6f,
        gravFric = 0.994f, flyGravFric = 0.95f, waterGravFric = 0.99f, paraGravFric = 0.975f, diveGravFric = 0.99f;
    /// <summary>
    /// The slippery modifiers scale ground speed and the downhill slide;
    /// storedVelocityMovingObjectMod scales a mover's velocity when jumping off it, and
    /// distanceFromGroundBeforeAdjustY is the reach of the camera-centre ground rays.
    /// </summary>
    public float slipperySpeedModifier = 0.5f, slipperyRollSpeedModifier = 0.5f, slipperySlopePow = 1.2f, slipperyRollSlopePow = 0.6f,
        storedVelocityWingModifier = 0.25f, storedVelocityMovingObjectMod = 12f, movingVectorYMod = 0.4f,
        distanceFromGroundBeforeAdjustY = 2.8f,
        paraGravity = 1.5f;
    /// <summary>
    /// Momentum added by a high jump when there is move input and the flight skill is owned.
    /// </summary>
    public float highJumpMomentumBoost = 0.45f;
    /// <summary>
    /// Inclusive window on attackTimer's counter: holding Action while the counter is between x and
    /// y turns a started attack into a dive.
    /// </summary>
    public Vector2 durationHoldActionForDive = new Vector2(8, 10f);

    //constants
    private const float speedStr = 64f, airSpeedStr = 8.8f, rollSpeedStr = 3.8f, rollSpeedStrLateral = 9f, paddleSpeedStr = 10.2f,
        attackBoostSpeed = 72f, flightStr = 8.5f, dJumpAcc = 6f, waterHoverAcc = 7.2f, slipStart = 0.62222224f, wall = 1f,
        frictionMoving = 0.85f, frictionStanding = 0.7f, airFric = 0.95f, rollFric = 0.992f, windVolumeMod = 0.5f,
        gravity = 14.4f, slowGravity = 2.8f, slowGravityEasy = 3.2f, shootStartedGravity = 2.8f;
    /// <summary>
    /// deadZone serves both the stick dead zone and the momentum floor in AboveMomentumFloor;
    /// slipStart is the bound passed to CastleLibrary.IsBetweenGivenSlopes by IsTooSteep and the
    /// uphill check; maxInputWalkAnim is both the walk/run animation split and the base of vertical
    /// wing control.
    /// </summary>
    private const float deadZone = 0.1f, camDeadZone = 0.2f, radius = 4f, maxInputWalkAnim = 0.75f,
        firstPersonCamYMin = 0.3f, firstPersonCamYMax = 1.1f, wallForwardLength = 1.05f;
    /// <summary>
    /// minSprint is the controller speed above which a roll counts as fast, and it is also
    /// subtracted from planar speed when rolling earns momentum.
    /// </summary>
    private readonly float minSprint = 4f, sprintFric = 0.99f, sprintIceFric = 0.997f, sprintAirFric = 0.995f;

    //states
    private bool highJumping = false, bouncing = false, diving = false, hitSurfaceDuringAttack = false,
            paddling = false, underwater = false, flying = false, justWarped = false, cancelFall = false,
            rollPrevFrame = false, camTriggerAdjust = false, rolling = false, firstPersonMode = false,
            startedWindUp = false, startedShoot = false,
            interactionPresent, carryingTorpedo, carryingParaglider,
            ceilingIsAbove, wallInFront, slipperyInFront, isForceActive, wearingHoverBoots, hoverBootGrounded,
            mucky = false, damp = false, jumpingAndJumpHeld = false, moving = false, isMoveInput = false,
            attackBoost, triggerRemoveOnGrounded;
    /// <summary>
    /// negateForce is set to 5 by a ForceNegation trigger and decremented in CleanUp; while it is
    /// positive, Force triggers and wind pushes are ignored. touchedUpdraft is set to 5 by a
    /// regainFlight Force and decremented each UpdatePlayer.
    /// </summary>
    private int touchedUpdraft, negateForce;
    /// <summary>
    /// climbingObject is the trunk currently held, movingObject the Moving platform under the feet
    /// this frame, and switchObject the Switch under the feet this frame; the latter two are
    /// rebuilt by UpdateGroundProperties every call.
    /// </summary>
    private GameObject climbingObject, movingObject, switchObject;
    /// <summary>
    /// Non-null means the player is carrying; the object is parented under
    /// rollCarryableObjectPlacement with its collider disabled until ReleaseCarryable.
    /// </summary>
    private Carryable carryableObject;
    /// <summary>
    /// Written by OnControllerColliderHit and by the belly ray during a dive; IsSlippery and
    /// IsImpossible read only this value.
    /// </summary>
    private SurfaceType.Surface surface;
    /// <summary>
    /// Result of the short downward ray just ahead of the model, used for the forward slope and the
    /// uphill push.
    /// </summary>
    private RaycastHit hitSurfaceInFront;
    /// <summary>
    /// Yaw-only direction of the warp walk, as flattened by SetWarpWalk.
    /// </summary>
    private Quaternion walkDir;
    /// <summary>
    /// killY is a world height; CleanUp kills the player on the frame the position first drops
    /// below it.
    /// </summary>
    private readonly float fpsVMod = 0.005f, fpsMod = 1.5f, killY = -300;
    /// <summary>
    /// cxInput and cyInput are smoothed camera input, lastCamY is the camera pivot height held
    /// while airborne, sitCounter grows by 60 per second while sitting, and momentum is kept
    /// between 0 and 1.
    /// </summary>
    private float vInput, hInput, cxInput, cyInput, cxValue, lastCamY, baseHeight, distanceFromGround, sitCounter,
            rollSoundCounter, momentum, airVolume;
    /// <summary>
    /// rollYDisp is the vertical offset of the pivot the rolling model spins around, and rollYDisp2
    /// is the local height the model is eased to while rolling.
    /// </summary>
    public float rollYDisp = -0.12f, rollYDisp2 = 0.24f, cameraInputLerp = 5;
    /// <summary>
    /// Only the x component is read, as the per-frame decay of airVolume.
    /// </summary>
    private Vector3 friction = new Vector3(0.85f, 1, 0.85f), //friction ratio for each axis
        hitNormal, startPosition, modelRot,
        camCenter, camDiff, bounceVector, movingVector, baseCenter, inheritedScale, savedSlopeParallel,
        velocityAddition, prevPosition;
    /// <summary>
    /// Local offset of a carried object under its placement parent, reapplied every frame while
    /// carrying.
    /// </summary>
    private Vector3 carryableOffset = new Vector3(0.24f, 0, 0.16f);
    /// <summary>
    /// Current body tint, eased toward the colour sampled from the ground and written to every
    /// player material.
    /// </summary>
    private Color32 tint;
    /// <summary>
    /// Landing speed that must be exceeded for landing dust to spawn.
    /// </summary>
    private const int jumpMin = 4;
    /// <summary>
    /// Multiplies the dive bounce height while hover boots are worn: 10.4 becomes 13.
    /// </summary>
    public float diveBounceHoverBootsMultiplier = 1.25f;

    //audio
    public AudioSource knockSFX, landSFX, splashSFX, submergeSFX, hoverSFX, pickUpSFX, drownSFX,
        startShootSFX, diveStartSFX, hurtNormalSFX, hurtFireSFX, hurtBiteSFX, windSFX, swimSFX,
        boingSFX, stopSFX;
    /// <summary>
    /// AudioGroup sources are queried with IsPlaying by the face-state getters near the end of the
    /// class.
    /// </summary>
    public AudioGroup gruntSFX, hurtSFX, attackSFX, getupSFX, happySFX, fallSFX, findSFX, shootSFX, diveSFX, whimperSFX, curiousSFX;

    //visuals
    //lists of certain abilities and their GFX
    public List<GameObject> attackMesh, hoverMesh, diveMesh, projectileMesh, flightMesh, hoverBootsMesh;
    //particle systems
    public ParticleSystem whackFX, bubbleFX, bubbleDrownFX, splashFX, dustFX, sparkleFX, diveHornFX, hurtFX, cloudFX, hoverBootFX,
        hoverBootDisappearFX;
    /// <summary>
    /// diveFX is spawned on each dive bounce, and dryPrefab replaces the projectile when the area
    /// is dry.
    /// </summary>
    public GameObject diveFX, dryPrefab;

    //input system
    public PlayerInput playerInput;
    /// <summary>
    /// Looked up by name in Awake; FindAction returns null for a name missing from the asset, and
    /// the first ReadValue or press check on that field would then throw.
    /// </summary>
    InputAction moveAction, cameraAction, jumpAction, actionAction, shootAction, interactAction, rollAction,
        firstPersonAction, focusAction;

    /// <summary>
    /// Caches components and starting values and wires up the timer list and input actions;
    /// UpdatePlayer depends on every field set here.
    /// </summary>
    private void Awake()
    {
        //saves gameObject for model and animator
        model = transform.GetChild(0).gameObject;

        //saves
        cc = GetComponent<CharacterController>();
        // Original controller height and centre, kept from before any runtime change.
        baseHeight = cc.height;
        baseCenter = cc.center;
        startPosition = transform.position;
        bounceVector = new Vector3(0, 0, 0);
        movingVector = new Vector3(0, 0, 0);
        camCenter = transform.position;
        animator = model.GetComponentInChildren<Animator>();

        // fallTimer is declared with the others but is not placed in this list.
        timers = new List<Timer>()
        {
            jumpTimer, landTimer, coyoteTimer, attackTimer, climbJumpTimer, crashTimer, noAirFricTimer, hurtTimer, bounceTimer,
            diveLowGravTimer, diveBounceTimer, ledgeJumpTimer, pickupTimer, throwTimer, dropTimer,
            shootTimer, rollHitTimer, rollAnimTimer, hurtFlashTimer, longJumpTimer, rollJumpTimer, hoverTimer
        };

        // The action names must match the PlayerInput asset exactly.
        moveAction = playerInput.actions.FindAction("Move");
        cameraAction = playerInput.actions.FindAction("Camera");
        jumpAction = playerInput.actions.FindAction("Jump");
        actionAction = playerInput.actions.FindAction("Action");
        interactAction = playerInput.actions.FindAction("Interact");
        rollAction = playerInput.actions.FindAction("Roll");
        shootAction = playerInput.actions.FindAction("Shoot");
        firstPersonAction = playerInput.actions.FindAction("FirstPerson");
        focusAction = playerInput.actions.FindAction("Focus");
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Runs one full movement step: ticks timers, reads input and ground, applies pending forces,
    /// runs UpdateInputs when the player can act, applies friction and gravity, updates the
    /// animation and moves the controller. LateUpdatePlayer has to follow it each frame so that
    /// CleanUp records last-frame values.
    /// </summary>
    public void UpdatePlayer()
    {
        // On a mover the player is parented and can inherit tilt, so the upright yaw-only rotation
        // is only forced while not on one.
        if (movingObject == null)
        {
            transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        }

        //read input
        Vector2 inputVector = moveAction.ReadValue<Vector2>();
        //dead zone checks
        hInput = (Mathf.Abs(inputVector.x) < deadZone) ? 0f : inputVector.x; //read horizontal input 
        // Each stick axis below 0.1 is treated as zero: an x of 0.05 becomes 0, while 0.3 passes
        // through unchanged.
        vInput = (Mathf.Abs(inputVector.y) < deadZone) ? 0f : inputVector.y; //read vertical input 
        Vector2 cameraVector = cameraAction.ReadValue<Vector2>();
        // Camera input is scaled by the sensitivity preference before smoothing, and any nonzero
        // camera input completes the camera tutorial.
        cameraVector *= PlayerPrefHandler.cameraSensitivity;
        if (cameraVector.magnitude > 0) {
            TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.CAMERA);
        }
        // Exponential smoothing: at 60 fps the factor is 5/60, so cxInput closes about 8% of the
        // gap to the raw value each frame.
        cxInput = Mathf.Lerp(cxInput, cameraVector.x, cameraInputLerp * Time.deltaTime); //transform input by Mouse Sensitivity slider before passing it off to other systems
        cyInput = Mathf.Lerp(cyInput, cameraVector.y, cameraInputLerp * Time.deltaTime);
        //prepare
        isForceActive = false;

        //when the current cutscene allows walking, cutscene characters can traverse on a dictated path instead of being
        //held in place. This is chiefly useful for the beginning cutscene where carrots come flying in to attack.
        if (GlobalHub.Instance.WarpWalkActive())
        {
            // The warp walk moves the transform directly, and once grounded the controller is
            // disabled so the later cc.Move is skipped and cannot fight the scripted walk.
            transform.position += Time.deltaTime * (walkDir * Vector3.forward) * walkSpeed;
            if (IsGrounded())
            {
                cc.enabled = false;
            }
        } else
        {
            // Outside a warp walk the controller is re-enabled every frame.
            cc.enabled = true;
        }

        //timers
        foreach (Timer t in timers)
        {
            // Timers advance before any state check in this call reads them.
            t.Update();
        }

        //ground related states
        UpdateGroundProperties();

        //reached the ground
        if (IsGrounded() && !groundedLastFrame)
        {
            // Landing speed is the last vertical speed times 1.1, floored at 3 and truncated: a
            // landing at -6 gives 6, and a landing at -2 gives 3.
            int speed = (int)Mathf.Max(Mathf.Abs(prevVelocity.y * 1.1f), 3);
            GetComponentInChildren<PlayFootstep>().FootstepSFX();

            // The landing speed is passed to landTimer.Reset; the landing squish and the high-jump
            // window both read landTimer afterwards.
            landTimer.Reset(speed);
            EndAirStates();
            // With jumpMin at 4, the -6 landing above spawns dust, while any landing slower than
            // about 4.5 per second does not.
            if (speed > jumpMin)
            {
                MakeSeperateParticleSystem(dustFX);
            }
            if (IsHurt())
            {
                // Landing while hurt moves the hurt timer's counter to 30 below its maximum.
                hurtTimer.SetCounter(hurtTimer.GetMax() - 30);
            }
        }

        //rolling and rolling sound effects
        if (!rollPrevFrame && !landTimer.Active() && IsRolling() && !rollAnimTimer.Active())
        {
            // The roll start animation and grunt trigger once, on the first rolling frame after
            // landing has settled and outside a running roll animation.
            rollAnimTimer.Reset();
            if (!gruntSFX.IsPlaying())
            {
                gruntSFX.Play();
            }
        }
        // Recorded after the check above; IsSitting also reads it, so a roll held from the
        // previous frame keeps rolling instead of sitting.
        rollPrevFrame = IsRolling();

        //handles the automatic trigger of the sleep animation when idle
        if (IsSitting())
        {
            // sitCounter grows by about 1 per frame at 60 fps, and IsSleeping needs more than 300,
            // so sleeping starts after roughly five seconds of sitting still.
            sitCounter += Time.deltaTime * 60;
        }
        else if (!IsSleeping())
        {
            // The counter is kept while sleeping, so sleep continues after the roll button is
            // released as long as the player does not move.
            sitCounter = 0;
        }

        //particle systems
        SetParticles(bubbleFX, IsUnderwater() || IsSleeping());
        SetParticles(bubbleDrownFX, GlobalHub.Instance.GetArea().IsDrownActive());
        SetParticles(diveHornFX, IsDiving());
        SetParticles(cloudFX, IsHurt() && !IsGrounded());
        SetParticles(hoverBootFX, HoverBootsDoingTheirThing());
        // Sparkle emission is momentum times 60 per second: momentum 0.5 gives 30.
        float sparkleModifier = Mathf.Clamp(momentum, 0, 1);
        SetParticles(sparkleFX, AboveMomentumFloor() && !GlobalHub.Instance.InterruptCutsceneActive());
        var emission = sparkleFX.emission;
        emission.rateOverTime = sparkleModifier * 60;

        //stop bubble sfx if not underwater
        if (!IsUnderwater())
        {
            // The bubble sound is stopped out of water and restarted only if it is not already
            // playing, so it is not retriggered every frame.
            bubbleFX.GetComponent<AudioSource>().Stop();
        }
        else if (!bubbleFX.GetComponent<AudioSource>().isPlaying)
        {
            bubbleFX.GetComponent<AudioSource>().Play();
        }

        //interaction bubble
        interactBubble.SetActive(CanInteract() && InteractionPresent());

        //grimace
        Color32 screenColor = hurtFlashTimer.Active() ? Color.white : Color.black;
        // Sets _Screen on every material of the model each frame; UpdateGroundProperties also
        // writes _Screen earlier in the same call, and this write comes after it.
        foreach (Renderer rend in model.GetComponentsInChildren<Renderer>())
        {
            foreach (Material mat in rend.materials)
            {
                mat.SetColor("_Screen", screenColor);
            }
        }

        //plan calculated velocity
        Vector3 newVelocity = new Vector3(cc.velocity.x, cc.velocity.y, cc.velocity.z);

        //just warped to scene
        if (justWarped)
        {
            // The frame after Warp starts from rest and disables path following.
            newVelocity = new Vector3();
            justWarped = false;
            TakeOffPath();
        }

        //first check if grounded and get the ground slope
        Vector3 forwardSlope = Vector3.up;
        // The ray starts 0.35 ahead of the player and 0.5 up and reaches 0.75 down, so it only
        // hits ground up to 0.25 below foot level.
        Vector3 rayOrigin = transform.position + model.transform.forward * 0.35f;
        rayOrigin.y += 0.5f;
        Ray slopeRay = new Ray(rayOrigin, Vector3.down);
        // When nothing is hit, forwardSlope stays straight up, which counts as flat ground for the
        // uphill check.
        Physics.Raycast(slopeRay, out hitSurfaceInFront, 0.75f, 1 << LayerMask.NameToLayer("Default"));
        if (hitSurfaceInFront.collider != null)
        {
            forwardSlope = hitSurfaceInFront.normal;
            Debug.DrawRay(slopeRay.origin, slopeRay.direction);
        }
        // First-person mode ends whenever the player is airborne and not paddling.
        if (!IsGrounded() && !IsPaddling())
        {
            firstPersonMode = false;
        }

        //carrying settings
        if (IsCarrying())
        {
            carryableObject.PlayerIsHovering(IsFlying());
        }

        //carried object positioning
        if (IsCarrying())
        {
            // The carried object faces the ground-plane heading; a torpedo also pitches with
            // vertical speed, so falling at 8 per second adds -1 to the direction's y before
            // LookRotation.
            Vector3 carryableRotation = GetRotationOnGroundPlane();
            if (CarryingTorpedo())
            {
                carryableRotation.y += newVelocity.y / 8;
            }
            carryableObject.gameObject.transform.localRotation = Quaternion.LookRotation(carryableRotation, Vector3.up);
            carryableObject.gameObject.transform.localPosition = carryableOffset;
        }

        if (IsWingTypeState())
        {
            // Wind or swim volume builds only above a speed of 3: at speed 9 it rises by 2 per
            // second, and it decays every frame by the frame-independent form of friction.x.
            float mod = Mathf.Clamp(newVelocity.magnitude / 3 - 1, 0, 99);
            airVolume += Time.deltaTime * mod;
        }

        airVolume *= FrameIndependentFriction(friction.x);
        if (IsUnderwater() && !IsGrounded())
        {
            // Only one of the two loops is audible at a time, chosen by the current medium.
            swimSFX.volume = airVolume;
            windSFX.volume = 0;
        }
        else if (IsFlying())
        {
            windSFX.volume = airVolume;
            swimSFX.volume = 0;
        }
        else
        {
            windSFX.volume = 0;
            swimSFX.volume = 0;
        }

        //anim frames are sped up by floor movement
        if (GlobalHub.Instance.HitlagActive())
        {
            // During hitlag the branch below is skipped, so storedVelocity and setVelocity are
            // neither applied nor cleared until hitlag ends.
            animator.speed = 1;
        }
        else
        {
            if (cancelFall)
            {
                cancelFall = false;
                newVelocity.y = 0; //cancel "fall" effect from sudden deceleration during dive
            }
            // Running, sprinting, falling and swimming play faster with momentum: momentum 0.5 on
            // normal ground gives an animator speed of 1.5.
            if (prevAnim.Equals("Run") || prevAnim.Equals("Sprint") || prevAnim.Equals("Fall") || prevAnim.Equals("Swim"))
            {
                float mod = 0;
                //on slip, accelerate animations as a burst of speed
                if (IsSlippery())
                {
                    // On slippery ground slower movement speeds the animation up more: at speed 3
                    // the bonus is 0.5, at speed 6 or more it is 0.
                    mod += Mathf.Clamp((6 - newVelocity.magnitude) / 6, 0, 1);
                }
                animator.speed = 1 + mod + momentum;
            }
            else if (prevAnim.Equals("Sleep"))
            {
                animator.speed = 0.5f; //slow animation for sleep
            }
            else
            {
                animator.speed = 1; //neutral animation speed
            }

            //applying stored velocity that was waiting to be added
            if (storedVelocity.magnitude > .01f)
            {
                // isForceActive is reset at the top of each call and only becomes true here, so it
                // reports whether a stored push was applied this frame.
                isForceActive = true;
                // While flying, a flattened quarter-strength copy is added; when not diving, the
                // full stored velocity is also added by the else branch below.
                if (IsFlying())
                {
                    Vector3 storedVelocityFlying = storedVelocity * storedVelocityWingModifier;
                    storedVelocityFlying.y = 0;
                    newVelocity += storedVelocityFlying;
                }
                if (IsDiving())
                {
                    // During a dive, a stored push with an upward part is halved as a whole vector
                    // before being added.
                    Vector3 storedVelocityDive = storedVelocity;
                    if (storedVelocityDive.y > 0)
                    {
                        storedVelocityDive *= 0.5f;
                    }
                    newVelocity += storedVelocityDive;
                }
                else
                {
                    newVelocity += storedVelocity;
                }
            }
            // A set velocity overrides everything gathered so far, and air friction is suspended
            // while noAirFricTimer runs so the launch is not damped at once.
            if (setVelocity.magnitude > .01f)
            {
                Debug.Log("Set velocity to " + setVelocity, this);
                newVelocity = setVelocity;
                noAirFricTimer.Reset();
            }
            // Both are cleared after use, so each external push is consumed exactly once.
            storedVelocity = new Vector3();
            setVelocity = new Vector3();
        }

        //update inputs and apply changes
        if (CanAct())
        {
            // UpdateInputs runs only when not hurt and GlobalHub allows acting; otherwise the
            // model is straightened and air states and diving end.
            newVelocity = UpdateInputs(newVelocity, forwardSlope);
        }
        else
        {
            model.transform.rotation = Quaternion.Euler(0, model.transform.rotation.eulerAngles.y, 0);
            model.transform.localPosition = new(0, 0, 0);
            EndAirStates();
            diving = false;
        }

        //landing squish
        float squishY = 0;
        if (IsGrounded() && landTimer.Active())
        {
            // Landing squish comes from landTimer: if GetCounter returns 0 and GetMax 8, squishY
            // is (1.3 - 0.625) / 2, about 0.34.
            squishY = 1.3f - (5 - landTimer.GetCounter()) / landTimer.GetMax();
            squishY /= 2;
        }

        //falling squish
        if (!IsGrounded())
        {
            // Airborne stretch grows with vertical speed: falling at 16 per second subtracts 0.5.
            squishY -= Mathf.Abs(newVelocity.y) / 32;
        }

        //clamp and set squish
        squishY = Mathf.Clamp(squishY, IsGrounded() ? 0 : -.5f, .5f);
        // A squish of 0.5 targets a scale of (1.25, 0.5, 1.25); negative values stretch the model
        // tall and thin. The scale eases there at 15 times deltaTime.
        model.transform.localScale = Vector3.Lerp(model.transform.localScale,
            new Vector3(1 + (squishY / 2), 1 - squishY, 1 + (squishY / 2)), 15 * Time.deltaTime);

        //various gravity modifiers
        if (IsParagliding())
        {
            // Only the first matching medium damps vertical speed; the general case damps only
            // downward speed, so jumps rise undamped.
            newVelocity.y *= FrameIndependentFriction(paraGravFric);
        }
        else if (IsUnderwater() && !IsDiving())
        {
            newVelocity.y *= FrameIndependentFriction(waterGravFric);
        }
        else if (IsFlying() && IsJumpHeld())
        {
            newVelocity.y *= FrameIndependentFriction(flyGravFric);
        }
        else if (newVelocity.y < 0)
        {
            newVelocity.y *= FrameIndependentFriction(gravFric);
        }

        //roll sound
        if (IsRolling())
        {
            // Distance rolled on the ground accumulates, and a footstep sound plays each time it
            // passes pi units, about 3.14.
            if (IsGrounded())
            {
                rollSoundCounter += newVelocity.magnitude * Time.deltaTime;
            }
            if (rollSoundCounter > Mathf.PI)
            {
                GetComponentInChildren<PlayFootstep>().FootstepSFX();
                rollSoundCounter = 0;
            }
        } else
        {
            rollSoundCounter = 0;
        }

        //friction
        newVelocity.x *= GetFric(isMoveInput);
        newVelocity.z *= GetFric(isMoveInput);

        //gravity (not while climbing)
        if (!IsClimbing())
        {
            //hover boots
            if (HoverBootsActive())
            {
                // Grounded hover boots let upward speed decay and zero any downward speed, so the
                // player floats instead of falling.
                if (newVelocity.y > 0)
                {
                    newVelocity.y *= FrameIndependentFriction(.9f);
                }
                else
                {
                    newVelocity.y = 0;
                }
            }
            //paraglide
            else if (IsParagliding())
            {
                // Paragliding uses a small fixed gravity of 1.5 per second squared.
                newVelocity.y -= paraGravity * Time.deltaTime;
            }
            //dive
            else if (IsDiving())
            {
                // diveStartGravity is negative, so subtracting it pushes the player up briefly at
                // the start of a dive, after which the heavy diveGravity of 32.4 applies.
                newVelocity.y -= (diveLowGravTimer.Active() ? diveStartGravity : diveGravity) * Time.deltaTime;
            }
            //underwater
            else if (IsUnderwater())
            {
                newVelocity.y -= swimGravity * Time.deltaTime;
            }
            //flying
            else if (IsFlying())
            {
                if (IsFlapping())
                {
                    newVelocity.y -= flyGravity * Time.deltaTime;
                }
                else
                {
                    newVelocity.y -= flyDownGravity * Time.deltaTime;
                }
            }
            //cant move while winding up a throw
            else if (IsTorpedoWindUp())
            {
                // Winding up a throw underwater with a torpedo freezes vertical speed.
                newVelocity.y = 0;
            }
            //cancelling y forces during a throw
            else if (throwTimer.GetPercent() < 0.5f)
            {
                // Vertical speed is zeroed while throwTimer's percent is below one half.
                newVelocity.y = 0;
            }
            //projectile fire
            else if (IsShootStarted() && newVelocity.y <= 0)
            {
                // Holding a shot slows falling to 2.8 per second squared but does not affect
                // rising.
                newVelocity.y -= shootStartedGravity * Time.deltaTime;
            }
            //roll fall
            else if (!rollJumpTimer.Active() && IsRolling() && newVelocity.y <= 0)
            {
                //heavier gravity when rolling downward
                newVelocity.y -= gravity * 1.5f * Time.deltaTime;
            }
            else if (IsPaddling())
            {
                // Paddling keeps the player at the water level by zeroing vertical speed.
                newVelocity.y = 0;
            }
            else
            {
                // Default gravity is 14.4 per second squared; a rolling fall uses 1.5 times that,
                // 21.6.
                newVelocity.y -= gravity * Time.deltaTime;
            }
        }

        // The animation is chosen before the move, from the state as it is after input handling.
        UpdateAnimation();

        // When GlobalHub forbids acting, horizontal motion is removed but gravity still applies.
        if (!GlobalHub.Instance.PlayerCanAct())
        {
            newVelocity = new Vector3(0, newVelocity.y, 0);
        }

        // The controller is disabled during the grounded warp walk and during teleports, and Move
        // is skipped then.
        if (cc.enabled)
        {
            cc.Move(newVelocity * Time.deltaTime);
        }
        // Counts down the frames left from the 5 set by a regainFlight Force.
        touchedUpdraft--;
    }

    //Use when warping
    public void DisableCameraTrigger()
    {
        // Clears the current camera trigger so GetCameraTrigger returns null until a trigger is
        // entered again.
        cameraTrigger = null;
    }

    /// <summary>
    /// Paragliding is flying while carrying a HangGlider; carryingParaglider is recomputed every
    /// UpdateInputs call.
    /// </summary>
    bool IsParagliding()
    {
        return IsFlying() && carryingParaglider;
    }

    public bool IsCarryingParaglider()
    {
        return carryingParaglider;
    }

    /// <summary>
    /// Only the yaw of the given rotation is kept, and it is applied to both the model and the
    /// stored walk direction used by UpdatePlayer.
    /// </summary>
    public void SetWarpWalk(Quaternion walkDir, float walkSpeed)
    {
        Vector3 rot = walkDir.eulerAngles;
        // The parameter is overwritten with its yaw-only form before being copied to the field.
        model.transform.rotation = walkDir = Quaternion.Euler(0, rot.y, 0);
        this.walkDir = walkDir;
        this.walkSpeed = walkSpeed;
    }

    //updates the camera center after the player position is finalized for that frame
    public void LateUpdatePlayer()
    {
        // The camera pivot holds still during hitlag, but CleanUp runs regardless so last-frame
        // values stay current.
        if (!GlobalHub.Instance.HitlagActive())
        {
            UpdateCameraCenter(true);
        }
        CleanUp();
    }
    
    /// <summary>
    /// Turns input into velocity and actions for one frame and returns the adjusted velocity; it
    /// reads and writes most state flags. Several checks near the top read isMoveInput before it is
    /// recomputed further down, so those see last frame's value.
    /// </summary>
    private Vector3 UpdateInputs(Vector3 newVelocity, Vector3 forwardSlope)
    {
        Vector3 camForward;
        // The camera's forward is flattened to the ground plane and normalised, so looking up or
        // down does not slow forward movement.
        camForward = new Vector3(GlobalHub.Instance.gCam.transform.forward.x, 0, GlobalHub.Instance.gCam.transform.forward.z);
        camForward.Normalize();

        //production (rotate player towards movement)
        modelRot = new Vector3();
        // modelRot is rebuilt from scratch each call and becomes the facing the model turns toward
        // later in this method.
        if (InFirstPersonMode())
        {
            // In first person, stick and camera vertical input both move the look target: full
            // input on both adds 0.015 per frame, kept between 0.3 and 1.1.
            firstPersonCamY = Mathf.Clamp(firstPersonCamY + (vInput * fpsVMod * fpsMod) + 
                (cyInput * fpsVMod * fpsMod), firstPersonCamYMin, firstPersonCamYMax);
        }
        else
        {
            modelRot += camForward * vInput;
        }
        // The variable is reused to hold the flattened camera right vector.
        camForward = new Vector3(GlobalHub.Instance.gCam.transform.right.x, 0, GlobalHub.Instance.gCam.transform.right.z);
        camForward.Normalize();

        // In first person, horizontal camera and stick input both turn the facing.
        if (InFirstPersonMode())
        {
            Vector3 look_forward = camForward * cxInput;
            look_forward += camForward * hInput;
            modelRot += look_forward;
        }
        else
        {
            modelRot += camForward * hInput;
        }

        // Carry flags are derived fresh from the carried object every call; a kappa painting item
        // is treated like a torpedo.
        carryingTorpedo = carryingParaglider = false;
        if (IsCarrying())
        {
            if (carryableObject is HangGlider)
            {
                carryingParaglider = true;
            }
            bool kappa = carryableObject.GetComponent<Carryable>().type.Equals(Whackable.WhackType.PAINTING_ITEM_KAPPA);
            bool torpedo = carryableObject.gameObject.GetComponent<Torpedo>() != null;
            if (kappa || torpedo)
            {
                carryingTorpedo = true;
            }
        }

        // Moving while carrying a torpedo underwater builds momentum at 0.35 per second.
        if (isMoveInput && CarryingTorpedoWhileUnderwater())
        {
            momentum += Time.deltaTime * .35f;
        }

        //warped asleep onto trigger
        if (IsSleeping() && !GlobalHub.Instance.CutsceneActive())
        {
            Vector3 center = transform.position;
            Vector3 halfExtents = new Vector3(1, 1, 1);
            Quaternion rotation = new Quaternion();
            // A 2×2×2 box around a sleeping player finds PLAYER_SLEEP triggers, including trigger
            // colliders, and fires each one on every frame the conditions hold.
            var colliders = Physics.OverlapBox(center, halfExtents, rotation, 1 << LayerMask.NameToLayer("Default"), QueryTriggerInteraction.Collide);
            foreach (Collider col in colliders)
            {
                Trigger t = col.GetComponent<Trigger>();
                if (t && t.triggerType.Equals(Trigger.TriggerType.PLAYER_SLEEP))
                {
                    t.ManualTrigger();
                }
            }
        }

        //momentum calculation as a function of investing into wings (swim or fly)
        bool DampAndRollHeld() { return damp && IsRollHeld(); } 
        // Momentum is earned from vertical speed in water or air, or while damp and holding roll,
        // but only with move input and not while flapping.
        if (IsWingTypeState() || DampAndRollHeld())
        {
            // The sign is flipped so falling earns momentum: flying down at 10 per second with a
            // modifier of 0.055 adds 0.55 per second.
            float yVel = -newVelocity.y;
            if (yVel < 0 && IsUnderwater())
            {
                yVel *= .5f;
            }
            bool enoughMoveInput = true;
            // Rising underwater gives a negative yVel that is halved before use, so rising loses
            // momentum more slowly.
            if (!isMoveInput || IsFlapping())
            {
                enoughMoveInput = false;
            }
            if (enoughMoveInput)
            {
                float modifier = IsFlying() ? flyMomentumMod : swimMomentumMod;
                momentum += Time.deltaTime * (yVel * modifier); //inverted so that positive value means rising in y
            }
        }

        //for slipperiness calculations
        Vector3 temp = Vector3.Cross(Vector3.Cross(transform.up, GetHitNormal()), GetHitNormal());
        // The saved copy is raised by half a unit, giving a direction along and slightly above the
        // slope, used for slippery jumps and the dive push-back.
        savedSlopeParallel = temp;
        savedSlopeParallel += Vector3.up * 0.5f;
        // Only the working copy has its downward part quadrupled: the 30° example becomes (0.43,
        // -1, 0).
        if (temp.y < 0)
        {
            temp.y *= 4;
        }
        // The modifier is 1 when moving straight downhill and falls to its floor of 0.1 when
        // moving straight uphill.
        float angleDifference = Vector3.Angle(temp, newVelocity);
        float angleDifferenceModifier = Mathf.Clamp(1 - angleDifference/180, .1f, 1);
        //also for slipperiness calculations: slow down player when going up the slope and is slipping
        float slopeLimitModifier = Mathf.Max(.25f, 1 - newVelocity.magnitude / 4);
        // It is further scaled by max(0.25, 1 - speed / 4): 0.5 at speed 2, and 0.25 at speed 3 or
        // more.
        angleDifferenceModifier *= slopeLimitModifier;

        if (!InFirstPersonMode())
        {
            if (IsClimbing()) //when climbing
            {
                // UpdateSpeedClimb replaces horizontal velocity entirely, and the model is turned
                // to face the trunk.
                newVelocity = UpdateSpeedClimb(newVelocity);

                //model rotation
                Vector3 playerToTrunk = climbingObject.transform.position - transform.position;
                playerToTrunk = playerToTrunk.normalized;
                //handles correcting model facing direction when jumping out
                modelRot = playerToTrunk;
                modelRot.y = 0;
                modelRot = modelRot.normalized;
            }
            else if (IsRolling())
            {
                // Rolling on the ground adds a downhill pull of 30 times the modifier per second,
                // and moving with the slope also builds momentum and pulls harder downward.
                newVelocity = UpdateSpeedNormal(newVelocity);

                if (IsRollGrounded())
                {
                    newVelocity += temp * (angleDifferenceModifier * 30) * Time.deltaTime; //emulating a slope being a bit higher up (but only horizontally, not vertically)
                    float dot = Vector3.Dot(newVelocity, temp);
                    if (dot > 0)
                    {
                        // The momentum gain and the extra downward pull are both proportional to
                        // how far the velocity already points downhill.
                        momentum += rollMomentumSlopeMod * dot * Time.deltaTime;
                        if (newVelocity.y < 0)
                        {
                            newVelocity.y -= Time.deltaTime * 2.5f * dot;
                        }
                    }
                }
            }
            else if (!IsSitting() && !IsDropping())
            {
                // Winding up with a torpedo underwater stops all movement.
                if (IsTorpedoWindUp())
                {
                    newVelocity = new();
                }
                else
                {
                    // While boosting after a ground attack, movement follows the model's facing
                    // instead of the camera.
                    if (IsAttackBoosting()) //normal movement
                    {
                        newVelocity = UpdateSpeedSwing(newVelocity);
                    }
                    else
                    {
                        newVelocity = UpdateSpeedNormal(newVelocity);
                    }

                    //walking uphill
                    if (IsGrounded() && CastleLibrary.IsBetweenGivenSlopes(forwardSlope, 0, slipStart) && isMoveInput)
                    {
                        // Applies only on grounded, walkable slopes with move input, and only when
                        // the ray ahead hit something.
                        if (hitSurfaceInFront.collider)
                        {
                            // Ground ahead that is higher than the feet counts as uphill.
                            if (hitSurfaceInFront.point.y > transform.position.y)
                            {
                                // On a 30° slope degrees is 0.5, so the push is -30 per second
                                // before scaling.
                                float degrees = Vector3.Angle(forwardSlope, Vector3.up) / 60;
                                float toAdd = -60 * Time.deltaTime * degrees;

                                float yDiff = hitSurfaceInFront.point.y - transform.position.y;
                                // The push ramps in with the rise ahead: a 0.13 rise gives 10 ×
                                // 0.05 = 0.5, and anything under 0.08 gives none.
                                float mod = Mathf.Clamp(10f * (yDiff - 0.08f), 0, 1);
                                toAdd *= mod;

                                // The normal of rising ground leans back toward lower ground, so
                                // the negative amount pushes up the slope.
                                newVelocity.x += forwardSlope.x * toAdd;
                                newVelocity.z += forwardSlope.z * toAdd;
                                // Velocity is also trimmed: the 30° example with mod 0.5 keeps
                                // 97.5%.
                                newVelocity *= 1 - (mod * (degrees/10));
                            }
                            else
                            {
                                //prevents a tiny glitch climbing on a hoverboot edge
                                float degrees = Vector3.Angle(forwardSlope, Vector3.up) / 60;
                                // When the surface ahead is not above the feet, the player is
                                // pulled down in proportion to its slope: 225 per second on a 30°
                                // slope.
                                newVelocity.y -= degrees * Time.deltaTime * 450;
                            }
                        }
                    }
                }
            }
        }

        //slippery movement
        if (IsGrounded() && IsSlippery()) //slope movement
        {
            // Slippery ground slides the player horizontally along the downhill vector from above,
            // scaled by that vector's length and by pow.
            float pow = IsRolling() ? slipperyRollSlopePow : slipperySlopePow;
            Vector3 parallelSlopeLine = temp;
            float newVelocityMag = parallelSlopeLine.magnitude;
            Vector3 oldVelocityFlat = newVelocity;
            oldVelocityFlat.y = 0;
            Vector3 parallelSlopeLineFlat = parallelSlopeLine;
            parallelSlopeLineFlat.y = 0;
            var angleDiff = Vector3.Angle(oldVelocityFlat, parallelSlopeLineFlat) / 180;
            // High momentum resists the slide when moving across it: with momentum 1, moving
            // perpendicular to the slope keeps half the slide, and moving straight uphill cancels
            // it.
            float frictionAngle = Mathf.Clamp(1 - angleDiff * momentum, 0, 1);
            // With momentum 0 on the 30° example the downhill vector is about 1.09 long, so
            // walking adds roughly 1.3 per second of horizontal slide.
            parallelSlopeLine = frictionAngle * newVelocityMag * parallelSlopeLine.normalized * pow * Time.deltaTime;
            newVelocity.x += parallelSlopeLine.x;
            newVelocity.z += parallelSlopeLine.z;
        }
        // Bounce and platform momentum are re-added on every airborne frame while each decays, at
        // 0.98 and 0.9 per 60 fps frame.
        if (!IsGrounded()) //in the air bounce and movement
        {
            // They are cleared on landing, further down.
            newVelocity += bounceVector;
            bounceVector *= FrameIndependentFriction(.98f);
            newVelocity += movingVector;
            movingVector *= FrameIndependentFriction(.9f);

            //wall jump
            if (IsFalling())
            {
                //prevent newVelocity from being heavily impeded due to wallNormal.y being heavy
                Vector3 wallNormal2 = new Vector3(wallNormal.x, 0, wallNormal.z).normalized;
                // Pressed against a steep wall while airborne, the player is pushed out along the
                // wall's horizontal normal by 1.75 per frame.
                wallNormal2 *= 1.75f;
                newVelocity += wallNormal2;
                fallTimer.Reset();
            }
        }
        // wallNormal is reset so IsFalling only sees walls touched since the last controller move.
        wallNormal = Vector3.up;

        // Read later by the jump-extension block and by UpdateAnimation.
        jumpingAndJumpHeld = IsJumpHeld() && IsJumping();

        //booleans for momentum and bubbles
        isMoveInput = Mathf.Abs(hInput) > 0.1f || Mathf.Abs(vInput) > 0.1f;
        // moving needs a squared speed above 0.05, about 0.22 units per second; it drives sitting
        // and sleeping.
        moving = newVelocity.sqrMagnitude > 0.05f;

        // isMoveInput uses a 0.1 threshold on either axis.
        if (isMoveInput)
        {
            TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.MOVE);
        }

        //momentum calculation friction and rewards
        if (IsMucky()) //mucky
        {
            // Only the first matching case decays momentum; muck drains it fastest at 0.6 per
            // frame.
            momentum *= FrameIndependentFriction(momentumMuckyFric);
        }
        else if (IsParagliding()) //gliding
        {
            momentum *= FrameIndependentFriction(sprintAirFric);
        }
        else if (IsFlapping()) //flying up
        {
            momentum *= FrameIndependentFriction(momentumFlyUpFric);
        }
        else if (IsUnderwater() && IsJumpHeld()) //swimming up
        {
            momentum *= FrameIndependentFriction(momentumSwimUpFric);
        }
        else if (!IsGrounded()) //in the air
        {
            // Any airborne frame not covered above keeps 0.995 per frame, so momentum lasts
            // through jumps.
            momentum *= FrameIndependentFriction(sprintAirFric);
        }
        else if (IsSlippery()) //on ice with movement
        {
            momentum *= FrameIndependentFriction(sprintIceFric);
        }
        else if (isMoveInput) //on ground
        {
            // Moving on normal ground keeps 0.99 per 60 fps frame, about 55% after one second.
            momentum *= FrameIndependentFriction(sprintFric);
        }
        else //not moving on ground
        {
            // Standing still on normal ground drops momentum to zero at once.
            momentum = 0;
        }
        // A fast roll earns momentum from planar speed beyond minSprint: a summed |x| + |z| of 8
        // with modifier 0.45 gives 1.8 per second, and a sum below 4 reduces momentum.
        if (IsRollingFast() && IsGrounded() && !rollAnimTimer.Active())
        {
            float mod = IsUnderwater() ? rollMomentumUnderwaterMod : rollMomentumMod;
            // The sum of absolute axis speeds is used, not the vector length, so diagonal rolling
            // counts as faster.
            momentum += 
                (Mathf.Abs(newVelocity.x) + Mathf.Abs(newVelocity.z) - minSprint)
                * mod
                * Time.deltaTime;
        }
        // Momentum stays between 0 and 1 after every call.
        momentum = Mathf.Clamp(momentum, 0, 1);

        //ledge checks to pull the player up onto a ledge
        Vector3 normalStart = transform.position + model.transform.forward * 0.5f;
        // The first ray starts 0.5 ahead and 0.35 up and reaches 0.25 down, so it finds ground
        // between 0.1 and 0.35 above the feet.
        normalStart.y += 0.35f;
        float normalDist = 0.25f;
        Ray normalRay = new Ray(normalStart, Vector3.down);
        // Only the Default layer is considered, so triggers and other layers never count as a
        // ledge.
        Physics.Raycast(normalRay, out RaycastHit normalSurface, normalDist, 1 << LayerMask.NameToLayer("Default"));
        // The second ray starts 0.18 ahead at foot level and must hit nothing within 0.5, meaning
        // there is no ground directly in front of the feet.
        Vector3 ledgeStart = transform.position + model.transform.forward * 0.18f;
        Ray ledgeRay = new Ray(ledgeStart, Vector3.down);
        float ledgeDist = 0.5f;
        Physics.Raycast(ledgeRay, out RaycastHit ledgeSurface, ledgeDist, 1 << LayerMask.NameToLayer("Default"));
        // A ledge grab also needs falling speed, a walkable top surface and the CanLedgeGrab
        // conditions.
        if (normalSurface.collider != null && normalSurface.point.y > transform.position.y && newVelocity.y < 0
            && CanLedgeGrab() && !CastleLibrary.IsBetweenGivenSlopes(normalSurface.normal, slipStart, 1)
            && ledgeSurface.collider == null)
        {
            getupSFX.Play();
            // The pull-up replaces velocity with 1.6 forward and 3.6 up, ends air states, and
            // starts ledgeJumpTimer, which blocks another grab.
            newVelocity = 1.6f * model.transform.forward;
            newVelocity.y = 3.6f;
            EndAirStates();
            ledgeJumpTimer.Reset();
        }

        // Only the first applicable jump kind runs: tree, paddle, ground, or hover.
        if (IsJumpPressed())
        {
            if (InFirstPersonMode())
            {
                firstPersonMode = false;
            }
            // Pressing jump while airborne and rolling uncurls the player.
            if (!IsGrounded() && IsRolling()) //force uncurl in air
            {
                bool uncurled = Uncurl(true, newVelocity);
                Debug.Log("Tried to uncurl because in stuck roll");
                if (!uncurled) //failsafe: physically unresolve obstructed state
                {
                    Debug.Log("Escaping stuck state with random force");
                    newVelocity += new Vector3(Random.Range(-1, 1), 1, Random.Range(-1, 1));
                }
            }

            // Climbing counts only while climbJumpTimer is idle, so starting it here stops the
            // trunk from being re-grabbed at once.
            if (IsClimbing() && CanJumpGlobal()) //tree jump
            {
                // modelRot points toward the trunk, so subtracting it pushes the jump away from
                // the trunk.
                newVelocity.x -= 2 * modelRot.x;
                // Vertical speed is set to 6.3 outright, whatever it was before.
                newVelocity.y = 6.3f; //overrides yVelocity, unlike a normal jump
                newVelocity.z -= 2 * modelRot.z;

                noAirFricTimer.Reset();
                // climbJumpTimer is reset before EndClimb, which releases the trunk and the
                // parenting.
                climbJumpTimer.Reset();
                gruntSFX.Play();
                EndClimb(climbingObject);

                //prevents jump to flight if you spam key
                transform.localScale = new Vector3(1, 1, 1);
            }
            else if (IsPaddling() && CanJumpGlobal()) //water paddle jump
            {
                // Leaving the water by jump clears paddling, so the water-level hold stops zeroing
                // vertical speed.
                paddling = false;
                gruntSFX.Play();
                // A paddle jump sets vertical speed to paddleJumpStr.
                newVelocity.y = paddleJumpStr;
            }
            else if (CanJump()) //jump
            {
                TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.JUMP);

                //roll jump
                if (IsRolling() && cc.velocity.y > 1 && !rollJumpTimer.Active())
                {
                    // A roll jump needs the roll to already be rising faster than 1 per second,
                    // such as going up a ramp.
                    Vector3 rollJumpVelocity = new Vector3(cc.velocity.x, cc.velocity.y, cc.velocity.z);
                    // The launch keeps the roll speed times rollJumpMultiplier: with no angle
                    // change, (6, 2, 0) becomes (12, 4, 0).
                    float mag = rollJumpVelocity.magnitude;
                    rollJumpVelocity.y += rollJumpAngleUpChange;
                    // If rollJumpAngleUpChange were 2, (6, 2, 0) would become (6, 4, 0) and then
                    // be scaled by 2 × 6.32 / 7.21, giving about (10.5, 7.0, 0).
                    rollJumpVelocity *= rollJumpMultiplier * (mag / rollJumpVelocity.magnitude);
                    if (newVelocity.y < jumpStr) //trying to alleviate the whole "sticking in air when jumping in high speed" jank by ensuring a baseline jump
                    {
                        newVelocity.y = jumpStr;
                    }
                    // The launch goes into storedVelocity, so it is added at the start of the next
                    // UpdatePlayer; the vertical minimum above applies this frame.
                    storedVelocity = rollJumpVelocity;

                    rollJumpTimer.Reset();
                    jumpTimer.Reset();
                    if (!IsScared())
                    {
                        happySFX.Play();
                    }
                }
                //highjump
                else if (landTimer.GetCounter() <= highJumpAfterLandingDuration
                    && jumpTimer.GetCounter() <= highJumpAfterJumpDuration
                    && !IsImpossible() && !IsRolling())
                {
                    // A high jump needs landTimer's counter at most highJumpAfterLandingDuration
                    // and jumpTimer's at most highJumpAfterJumpDuration, and it is not possible on
                    // impossible ground or while rolling.
                    newVelocity.y = highJumpStr;
                    highJumping = true;
                    gruntSFX.Play();
                    boingSFX.Play();
                    // Moving into a high jump with flight adds highJumpMomentumBoost, 0.45 by
                    // default.
                    if (isMoveInput && HasFlight())
                    {
                        momentum += highJumpMomentumBoost;
                    }
                    jumpTimer.Reset();
                }
                else
                {
                    //regular jump
                    newVelocity.y = jumpStr;
                    gruntSFX.Play();
                    jumpTimer.Reset();
                }

                //jump resets
                attackTimer.End();
                // Every ground jump ends any attack in progress and spawns dust.
                MakeSeperateParticleSystem(dustFX);

                //moving object provides momentum
                if (movingObject != null)
                {
                    // Jumping off a Moving platform that allows it keeps the platform's motion in
                    // movingVector, which is added on every airborne frame while it decays.
                    Moving m = movingObject.GetComponent<Moving>();
                    if (m != null && m.inheritVelocity)
                    {
                        Vector3 moverVelocity = m.GetUpdate();
                        // The platform update is divided by storedVelocityMovingObjectMod for
                        // Rotate platforms and multiplied by it otherwise, and its vertical part
                        // is cut to movingVectorYMod.
                        if (movingObject.GetComponent<Rotate>())
                        {
                            moverVelocity /= storedVelocityMovingObjectMod;
                        } else
                        {
                            moverVelocity *= storedVelocityMovingObjectMod;
                        }
                        moverVelocity.y *= movingVectorYMod;
                        movingVector = moverVelocity;
                    }
                }
            }
            else if (CanHover())
            {
                //glide (hover at the peak of a jump only)
                if (HasFlight())
                {
                    // With flight, vertical speed feeds momentum and a boosted climb: rising at 4
                    // adds 1 to momentum and stores 5 upward; falling speed reduces momentum.
                    momentum += newVelocity.y * flightStartMomentumFromYVelocityMod;
                    // The stored boost is kept between 0 and 20, so a falling start gives no
                    // upward boost.
                    storedVelocity.y = Mathf.Clamp(newVelocity.y * flightStartYVelocityBoost, 0, flightStartYVelocityCeiling);
                } else
                {
                    // Without flight, vertical speed is cut to a quarter, so falling at 8 becomes
                    // 2.
                    newVelocity.y *= hoverDrag; //hover (falling only)
                }
                // flying counts only while airborne and out of water, as IsFlying checks.
                flying = true;
                hoverSFX.Play();
                // Hovering ends any roll.
                Uncurl(false, newVelocity);
                TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.HOVER);

                //whimper when hovering while carrying
                if (IsCarrying() && !carryingParaglider)
                {
                    whimperSFX.Play();
                }
            }
        }

        //dive when action is held shortly after starting an attack
        if (IsActionHeld() && attackTimer.GetCounter() >= durationHoldActionForDive.x && attackTimer.GetCounter() <= durationHoldActionForDive.y && CanDive())
        {
            // A dive needs Action held while attackTimer's counter is within
            // durationHoldActionForDive, 8 to 10 by default, plus CanDive.
            TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.DIVE);
            attackTimer.End();
            EndAirStates();
            diveStartSFX.Play();
            diving = true;
            // diveLowGravTimer starts the brief upward lift from diveStartGravity.
            diveLowGravTimer.Reset();
            // Underwater the dive adds 4 downward; in air any vertical speed is removed.
            if (IsUnderwater())
            {
                newVelocity.y -= 4;
            //remove upward velocity upon starting the dive
            } else
            {
                newVelocity.y = 0;
            }
            Uncurl(false, newVelocity);
        }
        else if (IsActionPressed())
        {
            if (InFirstPersonMode())
            {
                firstPersonMode = false;
            }
            // While carrying, pressing Action starts a wind-up; releasing it throws, further down.
            if (IsCarrying() && CanWindUp())
            {
                startedWindUp = true;
            }
            else if (CanAttack())
            {
                // attackBoost records whether there was move input when the attack started.
                attackTimer.Reset();
                attackBoost = isMoveInput;
                if (IsGrounded() && IsAttackBoosting())
                {
                    // A ground attack with move input lunges 8 units per second along the facing,
                    // or 4 on slippery ground.
                    float str = IsSlippery() ? 4 : attackBoostSpeed / 9;
                    newVelocity += model.transform.forward * str;
                }

                // An air attack ends hover, flight and high jump states.
                if (!IsGrounded())
                {
                    EndAirStates();
                }

                // The attack effect is parented to the model so it follows the player.
                Instantiate(IsGrounded() ? attackGFX : attackAirGFX, model.transform);
                attackSFX.Play();
                TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.ATTACK);

                hitSurfaceDuringAttack = false;
                // attackedFromGround is the state at the start of the attack and decides the
                // air-attack landing push later.
                attackedFromGround = IsGrounded();
                Uncurl(false, newVelocity);
            } else if (HasAttack() && IsRolling())
            {
                // Pressing Action while rolling with the attack skill resets attackTimer without
                // the other attack effects.
                attackTimer.Reset();
            }
        }

        //distance-based interactive bubble behavior
        Queue<float> hs = new Queue<float>(new float[] { .45f, .3f, .6f });
        // Three heights times five angles give up to 15 rays; ao × 15 gives headings of 0, ±22.5
        // and ±45 degrees, and the scan stops at the first usable hit.
        float raySpreadCounter = 1;
        Carryable interactCarryable = null;
        Interactable interactInteractable = null;
        //adaptive ray casting to determine whether or not there is something to interact with among 15 rays
        while (hs.Count > 0 && interactCarryable == null && interactInteractable == null)
        {
            float h = hs.Dequeue();
            // Rays are tried straight ahead first, then alternately to each side.
            Queue<float> aos = new Queue<float>(new float[] { 0, 1.5f, -1.5f, 3f, -3f });
            while (aos.Count > 0 && interactCarryable == null && interactInteractable == null)
            {
                raySpreadCounter -= 0.1f;
                float ao = aos.Dequeue();
                Vector3 rayOrigin = transform.position;
                rayOrigin.y += h;
                Vector3 rayDirection = model.transform.forward;
                rayDirection = (Quaternion.AngleAxis(ao * 15, Vector3.up)) * rayDirection;
                Ray ray = new Ray(rayOrigin, rayDirection);
                // Each ray is 1 unit long, checks every layer and includes triggers.
                Physics.Raycast(ray, out RaycastHit hit, 1, -1, QueryTriggerInteraction.Collide);
                if (hit.collider != null)
                {
                    // A Carryable wins over an Interactable on the same object, and each needs its
                    // own Can check to count.
                    if (hit.collider.gameObject.GetComponent<Carryable>() && CanPickUpObject())
                    {
                        interactCarryable = hit.collider.gameObject.GetComponent<Carryable>();
                    }
                    else if (hit.collider.gameObject.GetComponent<Interactable>() != null && CanInteract())
                    {
                        interactInteractable = hit.collider.gameObject.GetComponent<Interactable>();
                    }
                }
            }
        }
        // Feeds the interaction bubble shown by UpdatePlayer.
        interactionPresent = interactInteractable != null || interactCarryable;

        //distance-based wall-close detection for wall slide behavior
        wallInFront = false;
        // A single 1.05-long ray at 0.45 height decides wallInFront, which MoveBack uses.
        slipperyInFront = false;
        Vector3 wallRayOrigin = transform.position;
        wallRayOrigin.y += 0.45f;
        Vector3 wallRayDirection = model.transform.forward;
        Ray wallRay = new Ray(wallRayOrigin, wallRayDirection);
        Physics.Raycast(wallRay, out RaycastHit wallHit, wallForwardLength, -1, QueryTriggerInteraction.Collide);
        // Only a solid first hit counts as a wall.
        if (wallHit.collider != null && !wallHit.collider.isTrigger)
        {
            wallInFront = true;
            if (wallHit.collider.gameObject.GetComponent<SurfaceType>())
            {
                SurfaceType.Surface s = wallHit.collider.gameObject.GetComponent<SurfaceType>().type;
                slipperyInFront = s.Equals(SurfaceType.Surface.SLIPPERY) || s.Equals(SurfaceType.Surface.IMPOSSIBLE);
            }
        }

        //interact: place down object or talk
        if (IsInteractPressed() && CanAction())
        {
            // Interact picks up an object first, then talks to an interactable, and otherwise
            // advances dialog.
            if (interactCarryable != null)
            {
                // pickupTimer drives the pick-up animation after the object is attached.
                PickUpObject(interactCarryable);
                pickupTimer.Reset();
            }
            //Note: Update() of Player always occurs before Update() of Interactables, meaning that a player could enter dialogue
            //and have the next line skipped immediately unless IsDialogActive() prevents it. Placing interaction logic after
            //Interactable.Update()'s guard `if (UIController.Instance.IsDialogActive())` would fix this, but that's not likely
            //to outweigh the consequences of such a change.
            else if (interactInteractable != null && !UIController.Instance.IsDialogActive())
            {
                interactInteractable.Interact();
                TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.INTERACT);
            }
            else
            {
                UIController.Instance.AdvanceDialog();
            }
        }

        //shoot and cancel shoot at shoot cancel button
        if (IsShootPressed() && CanAction() && HasShoot())
        {
            // In first person a shot fires at once in the camera's direction; otherwise pressing
            // starts a charge that fires on release.
            if (InFirstPersonMode())
            {
                Shoot(true);
            }
            else
            {
                // startedShoot is what IsShootStarted reports, slowing falls and locking ground
                // speed until release.
                startedShoot = true;
                startShootSFX.Play();
            }
        }
        // Releasing the button after a charge fires along the model's facing.
        if (startedShoot && !IsShootHeld())
        {
            Shoot(false);
        }

        //cancel attack and throw
        if (startedWindUp && !IsActionHeld() && IsCarrying())
        {
            // Releasing Action after a wind-up backs off any wall, throws and then releases the
            // object; Throw has to come first because ReleaseCarryable clears carryableObject.
            MoveBack();
            gruntSFX.Play();
            carryableObject.Throw(model.transform.forward);
            ReleaseCarryable(model.transform.forward);
            startedWindUp = false;
            throwTimer.Reset();
            TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.THROW);
        }

        //first person
        if (IsFirstPersonPressed())
        {
            // Toggling on needs ground or paddling, but toggling off is always allowed while in
            // first person.
            if (CanFirstPerson() || InFirstPersonMode())
            {
                TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.FIRSTPERSON);
                firstPersonMode = !firstPersonMode;
                if (firstPersonMode)
                {
                    // Entering first person resets the look height and steps back from any wall.
                    firstPersonCamY = 0.65f;
                    MoveBack();
                }
            }
        }

        //cancel paddling when burrowing underwater
        if (IsRollPressed())
        {
            // Pressing roll while paddling dives under the water, and pressing it in flight stops
            // flying.
            if (IsPaddling())
            {
                paddling = false;
                ChangeUnderwater(true);
            }
            if (IsFlying())
            {
                flying = false;
            }
        }

        //curling up
        if (CanStartRoll() || IsRolling())
        {
            // A roll starts from the held button when CanStartRoll allows, and ends only when the
            // button is released on the ground.
            bool rollHeld = IsRollHeld();
            if (!rolling)
            {
                rolling = rollHeld;
            }
            else if (!rollHeld && CanStopRoll())
            {
                // Releasing roll mid-air keeps the player rolling until landing.
                Uncurl(true, newVelocity);
            }

            if (rolling)
            {
                TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.ROLL);
            }
        }

        //upward/glide momentum control: investment of momentum into (w)ings for upward control: otherwise gravity
        if (IsWingTypeState())
        {
            // Vertical acceleration per second is basePow plus (0.75 + momentum bonus) ×
            // verticalAcc.
            float defaultMax = maxInputWalkAnim;
            float basePow, powPossibleBonus, powBonusMultiplier, verticalAcc;
            // Flying with the flight skill at momentum 0.5: bonus 3, so -0.05 + 3.75 × 14 ≈ 52.5
            // per second.
            if (IsFlying() && !IsUnderwater()) {
                basePow = flyBasePow;
                verticalAcc = HasFlight() ? flyVerticalAcc : hoverVerticalAcc;
                powBonusMultiplier = HasFlight() ? flyPowBonusMultiplier : hoverPowBonusMultiplier;
            } else {
                basePow = swimBasePow;
                verticalAcc = CarryingTorpedoWhileUnderwater()
                    ? swimVerticalAcc * swimTorpedoVerticalAccBonus : swimVerticalAcc;
                powBonusMultiplier = swimPowBonusMultiplier;
            }
            // The bonus is capped at 12; underwater at momentum 0 the rise is 0.25 + 0.75 × 12 =
            // 9.25 per second.
            powPossibleBonus = Mathf.Clamp(momentum * powBonusMultiplier, 0, 12);
            defaultMax += powPossibleBonus;
            if (IsJumpHeld())
            {
                if (GlobalHub.Instance.godMode)
                {
                    // godMode gives a flat rise of 32 per second.
                    newVelocity.y += 32 * Time.deltaTime;
                } else if (IsWingTypeControl())
                {
                    // The rise applies only under the IsWingTypeControl conditions, which exclude
                    // diving and the ground.
                    newVelocity.y += (basePow + defaultMax * verticalAcc) * Time.deltaTime;
                }
            }
        }

        //no actions toggle non-wing-based controls
        if (IsWingTypeControl())
        {
            // Active wing control cancels rolling.
            rolling = false; //prevent visual glitch where you roll while wing-flying
        }

        // Holding jump during jumpTimer keeps the jump going.
        if (jumpingAndJumpHeld)
        {
            //override jumps to "normalize" them for better control
            if (IsGrounded() && !IsRolling())
            {
                // On the ground during the first frames of a jump, vertical speed is rewritten
                // each frame so the launch is consistent.
                if (IsSlippery())
                {
                    // On slippery ground the whole velocity becomes jumpStr along the saved slope
                    // direction.
                    newVelocity = jumpStr * savedSlopeParallel.normalized;
                }
                else
                {
                    // Elsewhere only vertical speed is set, to the high or normal jump strength.
                    newVelocity.y = highJumping ? highJumpStr : jumpStr;
                }
            }

            //extend jump time
            if (newVelocity.y <= jumpStr)
            {
                // While rising no faster than jumpStr, holding adds 16.8 per second, so the held
                // jump hovers near that speed.
                if (IsSlippery())
                {
                    newVelocity += jumpAcc * savedSlopeParallel.normalized * Time.deltaTime;
                }
                else
                {
                    // Upward speeds already above jumpStr, like a high jump, are left alone.
                    newVelocity.y += jumpAcc * Time.deltaTime;
                }
            }
        }

        //cast ray to see if there's something above player
        Vector3 rayControlOrigin = transform.position + new Vector3(0, 0.5f, 0);
        // A ray reaching 1 unit up from half height checks for a ceiling.
        Ray rayCastControllerCeiling = new Ray(rayControlOrigin, Vector3.up);
        Physics.Raycast(rayCastControllerCeiling, out RaycastHit hitControl, 1, 1 << LayerMask.NameToLayer("Default"));
        // Only a CameraBound-tagged ceiling counts; UpdateCameraCenter lowers the pivot by 1 when
        // one is found.
        ceilingIsAbove = hitControl.collider != null && hitControl.collider.gameObject.tag == "CameraBound";
        Debug.DrawLine(rayControlOrigin, rayControlOrigin + 1 * rayCastControllerCeiling.direction, Color.yellow);

        //production (rescaling and rotating model)
        float modelOffsetLerp = 30 * Time.deltaTime;
        // When aiming, throwing or shooting, the model turns at a rate set by the larger of camera
        // and stick horizontal input, with no turn inside the dead zone.
        if (InFirstPersonMode() || IsThrowing() || IsShooting())
        {
            // Uses absolute values, so left and right turn at the same rate.
            float amt = (Mathf.Abs(cxInput) > Mathf.Abs(hInput) ? Mathf.Abs(cxInput) : Mathf.Abs(hInput));
            if (amt > deadZone)
            {
                model.transform.rotation = Quaternion.Lerp(model.transform.rotation,
                Quaternion.LookRotation(modelRot, Vector3.up), amt * Time.deltaTime);
            }
            // The first-person look target sits 0.7 ahead at the current look height.
            lookAtFirstPerson.transform.localPosition = new(0, firstPersonCamY, 0.7f);
        }
        else if (IsRolling() && !rollAnimTimer.Active())
        {
            //rotate
            Vector3 rotationPosition = new Vector3(transform.position.x, transform.position.y + rollYDisp, transform.position.z);
            // The rolling model spins about a horizontal axis perpendicular to the velocity, 75
            // degrees per unit moved: 300 degrees per second at speed 4.
            model.transform.RotateAround(rotationPosition, -Vector3.Cross(newVelocity, Vector3.up).normalized,
                newVelocity.magnitude * 75 * Time.deltaTime);
            // The model is eased toward the roll height offset at 30 × deltaTime.
            model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, new Vector3(0, rollYDisp2, 0), modelOffsetLerp);
        }
        else
        {
            // During an attack the model keeps its facing so the swing is not turned by input.
            if (!IsAttacking())
            {
                //handles spinning the model when the camera or player inputs change direction. the anchor in
                //both cases is the pivot of the rotation
                Quaternion modelRotation = model.transform.rotation;
                Vector3 modelRotEulers = modelRotation.eulerAngles;
                // Pitch and roll are stripped every frame, since some animations change them.
                model.transform.rotation = Quaternion.Euler(0, modelRotEulers.y, 0); //undo 3D model rotation since some animations redefine it
                // Climbing turns toward the trunk even without input.
                if ((isMoveInput && CanChangeDirection()) || IsClimbing())
                {
                    float speed = rotationSpeedNormal;
                    if (IsCameraBehindPlayer()) //stops snapping behavior when in an aiming stance
                    {
                        // While aiming from behind, turning slows from 20 to 1 so the facing does
                        // not snap.
                        speed = rotationSpeedCameraBehindPlayer;
                    }
                    model.transform.rotation = Quaternion.Lerp(model.transform.rotation,
                        Quaternion.LookRotation(modelRot, Vector3.up), speed * Time.deltaTime);
                }
            }
            // Outside the roll the model is eased back to the local origin.
            model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, new Vector3(0, 0, 0), modelOffsetLerp);
        }

        //visual offset of hover boots and visual node rotation
        hoverBootFX.transform.position = new(hoverBootFX.transform.position.x, camCenter.y - .65f, hoverBootFX.transform.position.z);

        //after hitting ground
        if (!IsGrounded() && groundedLastFrame)
        {
            // Walking off an edge starts coyote time, letting CanJump accept a late jump press.
            coyoteTimer.Reset();
        }
        // A landing counts only outside a roll jump and while vertical speed is below 5, so
        // landing at launch speed is ignored.
        if (!rollJumpTimer.Active() && IsGrounded() && !groundedLastFrame && newVelocity.y < 5)
        {
            //dump bounce and reset movingVector
            bounceVector = new Vector3();
            // Bounce and platform momentum are dropped on landing.
            movingVector = new Vector3();
            EndAirStates();

            //launched vector to continue momentum momentarily after an attack
            if (longJumpTimer.Active())
            {
                // Landing early in a long jump gives momentum: a GetPercent of 0.1 adds 0.2 per
                // frame at 60 fps, and one of 0.5 or more adds nothing.
                float mod = Mathf.Clamp((0.5f - longJumpTimer.GetPercent()) / 2, 0, 0.5f);
                momentum += Time.deltaTime * 60 * mod;
            }
            // The long jump ends on landing regardless.
            longJumpTimer.End();

            //choreographing states
            if (!bounceTimer.Active())
            {
                // bouncing clears on landing only after bounceTimer finishes.
                bouncing = false;
            }

            if (!rollJumpTimer.Active())
            {
                //dip prevention from bouncing off edge of slopes
                if (IsRolling() || IsSlippery())
                {
                    // Landing while rolling or on slippery ground converts the previous fall into
                    // downhill speed: falling at 4 gives 20 × downhill vector × angle modifier.
                    float prevYVel = prevVelocity.y;
                    // It uses the quadrupled downhill vector and the angle modifier computed
                    // earlier in this method.
                    Vector3 slopeBonus = (prevYVel * -5) * temp * angleDifferenceModifier;
                    // On slippery ground the previous fall speed is added back to vertical speed;
                    // when rolling elsewhere the bonus is horizontal only. Momentum is then capped
                    // at twice the summed planar speed, so 0.3 allows at most 0.6.
                    slopeBonus.y = IsSlippery() ? prevYVel : 0;
                    newVelocity += slopeBonus;
                }
            }

            //clamp momentum at fastest you can go in last frame's planar speed * 2
            momentum = Mathf.Clamp(momentum, 0, (Mathf.Abs(newVelocity.x) + Mathf.Abs(newVelocity.z)) * 2);

            //landing from an air attack pushes the player forward
            if (IsAttacking() && !IsAttackingFromGround())
            {
                // Landing an air attack launches the player forward and up into a long jump.
                float basePush = 14;
                float baseJump = 5.2f;

                // Rolling uses the flattened velocity as the push direction; otherwise the model's
                // facing is used.
                Vector3 attackDir = GetRotationOnGroundPlane();
                Vector3 toAdd = basePush * attackDir;
                // The 14-unit push is stored, so it is applied at the start of the next
                // UpdatePlayer.
                storedVelocity += toAdd;
                if (!IsRolling())
                {
                    // Rolling keeps its vertical speed; otherwise the player hops at 5.2.
                    newVelocity.y = baseJump;
                }
                momentum += 0.1f; //compensates for the momentum lost from landing in this manner
                // longJumpTimer selects the LongJumpStart animation and the landing momentum
                // bonus.
                longJumpTimer.Reset();
                attackTimer.End(); //prevent forward dash on attack anim end
                whackFX.transform.position = transform.position;
                whackFX.Play();
                knockSFX.Play();
            }
        }
        //dive landing
        if (IsGrounded() && IsDiving())
        {
            // A dive landing on impossible ground is pushed back by -4 times the saved slope
            // vector instead of bouncing.
            if (IsImpossible())
            {
                newVelocity += savedSlopeParallel * -4;
                whimperSFX.Play();
            }
            else
            {
                // Any other dive landing bounces through DiveBounce.
                newVelocity = DiveBounce(newVelocity);
            }
            diving = false;
        }

        //conclude climb state when on ground
        if (IsClimbing())
        {
            // Climbing cancels hover, flight and high jump every frame.
            EndAirStates();
        }

        //attack and whack -shoot another projectile/ray and draw the ray for all intents and purposes
        if (AttackHitboxActive())
        {
            // The attack fires up to 27 rays on the ground and 9 in the air, stopping at the first
            // surface hit or when a roll hit has started rollHitTimer.
            raySpreadCounter = 1;
            // The height order 0.45, 0.3, 0.6 tries waist height first.
            Queue<float> heights = new Queue<float>(new float[] { .45f, .3f, .6f });
            while (heights.Count > 0 && (!hitSurfaceDuringAttack && !rollHitTimer.Active()))
            {
                float b = heights.Dequeue();
                // tilt × 20 gives headings of 0, ±15, ±30, ±45 and ±60 degrees on the ground.
                Queue<float> tilts = new Queue<float>(new float[] { 0, .75f, -.75f, 1.5f, -1.5f, 2.25f, -2.25f, 3, -3 });
                if (!IsAttackingFromGround())
                {
                    // Air attacks only check 0 and ±15 degrees.
                    tilts = new Queue<float>(new float[] { 0, .75f, -.75f });
                }
                while (tilts.Count > 0 && (!hitSurfaceDuringAttack && !rollHitTimer.Active()))
                {
                    // The counter only fades the debug line: each ray draws 0.1 more transparent.
                    raySpreadCounter -= 0.1f;
                    float tilt = tilts.Dequeue();
                    // Attack rays are 1.15 long, a little longer than the interaction rays.
                    float dist = 1.15f;

                    Vector3 rayOrigin = transform.position;
                    rayOrigin.y += b;
                    Vector3 rayDirection = model.transform.forward;
                    if (IsRolling())
                    {
                        // A rolling hit looks along the flattened velocity, not the model's
                        // facing.
                        rayDirection = (cc.velocity).normalized;
                        rayDirection = Vector3.ProjectOnPlane(rayDirection, Vector3.up);
                    }
                    rayDirection = (Quaternion.AngleAxis(tilt * 20, Vector3.up)) * rayDirection;
                    Ray ray = new Ray(rayOrigin, rayDirection);
                    // Only the Default layer is checked, so trigger-only objects cannot be whacked
                    // this way.
                    Physics.Raycast(ray, out RaycastHit hit, dist, 1 << LayerMask.NameToLayer("Default"));
                    Color rayColor = Color.red;

                    //raycast point is touching something
                    if (hit.collider != null)
                    {
                        rayColor = Color.yellow;
                        //whackable found
                        if (hit.collider.gameObject.GetComponent<Whackable>())
                        {
                            // Whack's return value decides whether hitlag starts, together with
                            // the Whackable's causeHitlag.
                            Whackable whack = hit.collider.gameObject.GetComponent<Whackable>();

                            Whackable.WhackType whackType;
                            // A roll hit sends ROLL and a normal swing sends NORMAL.
                            if (IsRolling())
                            {
                                whackType = Whackable.WhackType.ROLL;
                            }
                            else
                            {
                                whackType = Whackable.WhackType.NORMAL;
                            }
                            bool wasNeat = whack.Whack(whackType, gameObject);
                            if (whack.causeHitlag && wasNeat)
                            {
                                GlobalHub.Instance.ResetHitlag(whack.hitlagType);
                            }
                            // Hitting a Whackable counts as hitting a surface, which stops the ray
                            // scan.
                            hitSurfaceDuringAttack = true;
                        }

                        //surface was hit while attacking like a jump and didn't initiate behavior rebound on a wall
                        if (CastleLibrary.IsBetweenGivenSlopes(hit.normal, 0.7222222f, 1.4444444f))
                        {
                            // When the normal falls in this slope band, the flag is set true
                            // unless roll is held, which can also clear a flag set by a Whackable
                            // on the same ray.
                            hitSurfaceDuringAttack = !IsRollHeld();
                        }
                        // Hitting a surface plays impact effects at the hit point.
                        if (hitSurfaceDuringAttack)
                        {
                            rayColor = Color.green;

                            //normally, end attack instead of continuing to phase through wall
                            if (!WearingHoverBoots())
                            {
                                // Without hover boots, an airborne or boosted attack rebounds at
                                // 6.4 against the ray direction, and a plain ground attack stops
                                // dead.
                                float toApply;
                                if (!IsGrounded())
                                {
                                    toApply = -6.4f;
                                }
                                else if (IsAttackBoosting())
                                {
                                    toApply = -6.4f;
                                }
                                else
                                {
                                    toApply = 0;
                                }
                                setVelocity.x = toApply * rayDirection.x;
                                // Grounded and out of water, the rebound also hops 1.9 upward.
                                setVelocity.y = (IsGrounded() && !IsUnderwater()) ? 1.9f : 0;
                                setVelocity.z = toApply * rayDirection.z;
                                // The rebound goes through setVelocity, so it replaces the
                                // velocity at the next UpdatePlayer.
                                crashTimer.Reset();
                            }

                            whackFX.transform.position = hit.point;
                            whackFX.Play();
                            knockSFX.Play();
                        }

                        //cut roll when a target was hit
                        if (IsRolling())
                        {
                            // Any hit while rolling starts rollHitTimer, which pauses the roll
                            // hitbox and ends the scan.
                            rollHitTimer.Reset();
                        }
                    }

                    // The debug colour is built from the components in r, b, g order with the
                    // fading alpha.
                    Debug.DrawLine(rayOrigin, rayOrigin + dist * ray.direction, new Color(rayColor.r, rayColor.b, rayColor.g, raySpreadCounter));
                }
            }
        }

        //belly check beneath the player while diving
        Ray waterRay = new Ray(transform.position, Vector3.down);
        // A 0.55 ray straight down checks under the belly; it only has an effect while diving.
        Physics.Raycast(waterRay, out RaycastHit waterHit, 0.55f, 1 << LayerMask.NameToLayer("Default"));
        if (waterHit.collider != null && IsDiving())
        {
            //belly attack: if you hit whackable beneath player, smash it
            if (waterHit.collider.gameObject.GetComponent<Whackable>())
            {
                // A Whackable under a dive gets a DIVE whack and the player bounces off it.
                Whackable whack = waterHit.collider.gameObject.GetComponent<Whackable>();
                bool wasNeat = whack.Whack(Whackable.WhackType.DIVE, gameObject);
                newVelocity = DiveBounce(newVelocity);
                if (whack.causeHitlag && wasNeat)
                {
                    GlobalHub.Instance.ResetHitlag(whack.hitlagType);
                }
            }
            // The belly ray also updates surface, so slipperiness is known before the dive
            // landing.
            if (waterHit.collider.gameObject.GetComponent<SurfaceType>())
            {
                surface = waterHit.collider.gameObject.GetComponent<SurfaceType>().type;
            } else
            {
                surface = SurfaceType.Surface.NORMAL;
            }
        }
        Debug.DrawLine(transform.position, transform.position + waterRay.direction * 0.55f, Color.red);
        return newVelocity;
    }

    //ground properties: used for slopes and storing movement variables independently from controller ground state.
    //v.important
    private void UpdateGroundProperties()
    {
        //store whether we were grounded on a mover previously
        bool wasOnMover = movingObject != null;
        // Rebuilds grounded, hitNormal, the mover and switch under the feet, the distance to
        // ground, the footstep material and the body tint. The previous mover and switch are kept
        // so Leave can be called when the player steps off.
        GameObject prevMover = movingObject;
        movingObject = null;

        //handle external movers: put us on a mover
        GameObject prevExternalGrounder = switchObject;
        // switchObject is cleared here and only restored if a ray hits a Switch this call.
        switchObject = null;

        //ignore grounding if we're wearing certain objects
        if (WearingHoverBoots())
        {
            // Hover boots carry grounding over from the last frame unless a jump, dive, bounce or
            // dive bounce breaks it, so the player can stay grounded above empty space.
            grounded = groundedLastFrame && !IsJumping() && !IsDiving() && !IsBouncing() && !diveBounceTimer.Active();
            // hoverBootGrounded stays true only if no ground ray hits below.
            hoverBootGrounded = true;
        } else
        {
            // Without boots, grounding depends only on the rays below.
            grounded = false;
        }

        //under normal circumstances, check downward for nearby ground
        Vector3[] rayOrigins = new Vector3[] {
            new Vector3(-0.11f, 0.36f, 0.11f), new Vector3(0.11f, 0.36f, 0.11f),
            new Vector3(-0.11f, 0.36f, -0.11f), new Vector3(0.11f, 0.36f, -0.11f) };


        //ground check
        for (int i = 0; i < rayOrigins.Length; i++)
        {
            // Four rays start 0.36 up at corners 0.11 from the centre and reach 0.4 down, so
            // ground counts if it is up to 0.04 below the feet.
            var rayOrigin = rayOrigins[i];
            Ray ray = new(transform.position + rayOrigin, Vector3.down);
            float rayLength = 0.4f;
            // Only the Default layer counts as ground.
            Physics.Raycast(ray, out RaycastHit hit, rayLength, 1 << LayerMask.NameToLayer("Default"));

            //ground found
            if (hit.collider != null)
            {
                //recognize we are definitively grounded
                grounded = true;
                // Any real ground hit overrides the hover-boot carry-over.
                hoverBootGrounded = false;
                // When several corners hit, hitNormal is taken from the last in array order.
                hitNormal = hit.normal;

                //grounded because on moving object
                Moving m = hit.collider.gameObject.GetComponent<Moving>();
                // Standing on a Moving object records it and, when its parent flag is set, parents
                // the player to it on every frame.
                if (m != null)
                {
                    movingObject = hit.collider.gameObject;
                    //parenting behavior only once, due to frequent Leave() calls
                    if (m.parent)
                    {
                        transform.SetParent(movingObject.transform);
                    }
                    // Touch runs only on the first frame on a mover, and the player's scale is
                    // recorded then.
                    if (!wasOnMover && m != null)
                    {
                        m.Touch();
                        if (m.parent)
                        {
                            inheritedScale = transform.localScale;
                        }
                    }
                }

                //grounded because on external control object, or something else
                Switch s = hit.collider.gameObject.GetComponent<Switch>();
                if (s != null)
                {
                    // A Switch is touched on every frame the player stands on it.
                    s.Touch();
                    switchObject = s.gameObject;
                }
            }
        }

        //off of moving or switching object settings
        if (movingObject == null && prevMover)
        {
            // Stepping off a mover unparents the player, calls Leave and restores unit scale.
            transform.SetParent(null);
            if (prevMover != null)
            {
                prevMover.GetComponent<Moving>().Leave();
            }
            transform.localScale = new(1, 1, 1);
        }
        if (switchObject == null && prevExternalGrounder)
        {
            // Stepping off a switch calls its Leave.
            prevExternalGrounder.GetComponent<Switch>().Leave();
        }

        //ground distance check
        distanceFromGround = float.MaxValue;
        // distanceFromGround stays at float.MaxValue when nothing is found below.
        Vector3[] rayOriginsWide = new Vector3[] {
            new Vector3(-0.11f, 6.4f, 0.11f), new Vector3(0.11f, 6.4f, 0.11f),
            new Vector3(-0.11f, 6.4f, -0.11f), new Vector3(0.11f, 6.4f, -0.11f) };
        // The loop runs once per corner, casting 6.4 down from the ground-check corner offsets.
        for (int i = 0; i < rayOriginsWide.Length; i++)
        {
            Ray ray = new Ray(transform.position + rayOrigins[i], Vector3.down);
            float rayLength = 6.4f;
            Physics.Raycast(ray, out RaycastHit hit, rayLength, 1 << LayerMask.NameToLayer("Default"));

            //ground found
            if (hit.collider != null)
            {
                //get distance
                MeshCollider meshCollider = hit.collider as MeshCollider;
                // Distance is the player's height above the hit point.
                distanceFromGround = (transform.position.y - hit.point.y);
                // Colour sampling needs a MeshCollider with a shared mesh and a MeshRenderer;
                // other hits only give distance.
                if (meshCollider != null && meshCollider.sharedMesh != null)
                {
                    Mesh mesh = meshCollider.sharedMesh;
                    if (meshCollider.GetComponent<MeshRenderer>())
                    {
                        _ = meshCollider.GetComponent<MeshRenderer>().material;
                        // A mesh that is not readable ends the scan without changing the tint.
                        if (!mesh.isReadable)
                            break; //ensures under normal circumstances that you can't get shaded on areas off the mesh
                        // triangleIndex indexes the combined triangle list; times 3 it becomes an
                        // index into the index buffer.
                        int hitTriIndex = hit.triangleIndex * 3; //each tri has three vertices: adjust to accomodate for vertex iteration
                        Color32 colors;
                        int subMeshIndex = 0;
                        // Walks submeshes to find the hit one: if submesh 0 has 300 indices and
                        // the hit triangle is 120, index 360 becomes 60 in submesh 1.
                        while (subMeshIndex < mesh.subMeshCount)
                        {
                            int numIndices = mesh.GetTriangles(subMeshIndex).Length;
                            if (numIndices > hitTriIndex)
                                break;
                            hitTriIndex -= numIndices;
                            subMeshIndex++;
                        }
                        // The submesh's material name becomes footstepMat; an out-of-range submesh
                        // is logged and footstepMat keeps its old value.
                        try
                        {
                            //Caused issues when entering dialogue
                            footstepMat = meshCollider.GetComponent<MeshRenderer>().sharedMaterials[subMeshIndex].name;
                        }
                        catch (System.Exception e)
                        {
                            Debug.LogError(e);
                            Debug.LogError("Could not find footstep mat", this);
                        }
                        // Meshes without vertex colours use white.
                        if (mesh.colors32.Length > 0)
                        {
                            try
                            {
                                // A SetLighting component overrides the sampled colour.
                                if (meshCollider.gameObject.GetComponent<SetLighting>() != null)
                                {
                                    colors = meshCollider.gameObject.GetComponent<SetLighting>().color;
                                }
                                else
                                {
                                    var vertices = new List<Vector3>();
                                    mesh.GetVertices(vertices);
                                    int triangleIndex = hit.triangleIndex * 3; // Each triangle has 3 vertices

                                    // The three vertex colours of the hit triangle are read from
                                    // the full triangle list.
                                    var colorA = (Color)mesh.colors32[mesh.triangles[triangleIndex]]; // First Vertex of Triangle
                                    var colorB = (Color)mesh.colors32[mesh.triangles[1 + triangleIndex]]; // Second Vertex of Triangle
                                    var colorC = (Color)mesh.colors32[mesh.triangles[2 + triangleIndex]]; // Third Vertex of Triangle

                                    // Calculate barycentric weights of the hit point (currently, hardcoded)
                                    float weightA = 1; float weightB = 1; float weightC = 1;
                                    float weightSum = weightA + weightB + weightC;
                                    weightA /= weightSum; weightB /= weightSum; weightC /= weightSum;
                                    // Equal weights give a plain average of the three colours.
                                    colors = (Color32)((colorA * weightA) + (colorB * weightB) + (colorC * weightC));
                                }
                            }
                            catch (System.Exception e)
                            {
                                Debug.LogError(e, this);
                                Debug.LogError("Mesh triangles: " + mesh.triangles.Length + ", triangle index: " + hit.triangleIndex + ", colors32: " + mesh.colors32.Length, this);
                                // Any failure while sampling is logged with the mesh sizes, and
                                // red is used.
                                colors = Color.red;
                            }
                        }
                        else
                        {
                            colors = Color.white;
                        }
                        // Each channel is raised to the 1.1 power and clamped: 10 becomes 12, 100
                        // becomes 158, and 200 becomes 255.
                        colors.r = (byte)Mathf.Clamp(Mathf.Pow(colors.r, 1.1f), 0, 255);
                        colors.g = (byte)Mathf.Clamp(Mathf.Pow(colors.g, 1.1f), 0, 255);
                        colors.b = (byte)Mathf.Clamp(Mathf.Pow(colors.b, 1.1f), 0, 255);

                        //boot special lighting
                        if (HoverBootsDoingTheirThing())
                        {
                            // Hover boots on empty space give a fixed warm light.
                            colors = new Color32(255, 235, 155, 255);
                        } else
                        if (IsCarrying() && carryableObject.GetComponent<Carryable>().type.Equals(Whackable.WhackType.POTION))
                        {
                            // Carrying a potion turns the tint magenta.
                            colors = Color.magenta;
                        }
                        else
                        {
                            // Otherwise the ground colour is pulled 25% toward white.
                            colors = Color32.Lerp(colors, Color.white, 0.25f);
                        }
                        // The tint eases toward the target at 6 × deltaTime, about 10% per frame
                        // at 60 fps.
                        tint = Color32.Lerp(tint, colors, Time.deltaTime * 6);

                        //dye
                        if (dye.a > 0) //dye is not zero alpha
                        {
                            // An active dye then pulls the tint 70% toward the dye colour.
                            tint = Color32.Lerp(tint, dye, .7f);
                        }

                        // This pass uses grey while hurt flashing; UpdatePlayer writes _Screen
                        // again later in the same call.
                        Color32 screenColor = hurtFlashTimer.Active() ? Color.grey : Color.black;

                        foreach (var rend in GetComponentsInChildren<Renderer>())
                        {
                            // Renderers tagged NotPlayer keep their own colours.
                            if (rend.gameObject.tag == "NotPlayer")
                            {
                                continue; //prevent recoloring skeleton
                            }
                            foreach (Material mat in rend.materials)
                            {
                                mat.SetColor("_Tint", tint);
                                mat.SetColor("_Screen", screenColor);
                            }
                        }
                        // The tint pass runs once per scan, for the first corner ray that reaches
                        // a coloured mesh, and the loop ends there.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears damp, high jump and flight; diving and bouncing have their own resets.
    /// </summary>
    private void EndAirStates()
    {
        damp = false;
        highJumping = false;
        flying = false;
    }

    /// <summary>
    /// Picks one animation name by priority, with the first matching branch winning, then plays or
    /// cross-fades to it when it differs from prevAnim or belongs to the listed restart exceptions.
    /// </summary>
    private void UpdateAnimation()
    {
        //current animation to set
        string toSet = null;

        //how animations queue themselves and make higher priority states
        if (GlobalHub.Instance.CutsceneActive() && !IsAttacking()
            && GlobalHub.Instance.GetCutscene().interrupt)
        {
            // An interrupting cutscene takes over unless the player is attacking.
            toSet = GlobalHub.Instance.GetCutsceneAnim();
        }
        else if (GlobalHub.Instance.WarpWalkActive())
        {
            // During a warp walk only medium-based movement animations are chosen.
            if (IsGrounded())
            {
                toSet = "Walk";
            }
            else if (IsUnderwater())
            {
                toSet = "SwimDownLoop";
            }
            else if (IsFlying())
            {
                toSet = "FlyDownLoop";
            }
            else
            {
                toSet = "Fall";
            }
        }
        else if (IsClimbing())
        {
            // Climbing animates only while pushing up; otherwise the hold pose shows.
            if (vInput > 0.1f)
            {
                toSet = "Climb";
            }
            else
            {
                toSet = "ClimbHold";
            }
        }
        else if (IsHurt())
        {
            if (IsGrounded())
            {
                toSet = "HurtGround";
            }
            else if (hurtFlashTimer.Active())
            {
                toSet = "HurtPose";
            }
            else
            {
                toSet = "Hurt";
            }
        }
        else if (InFirstPersonMode()) {
            toSet = "Look";
        }
        else if (IsDropping())
        {
            toSet = "Drop";
        }
        else if (IsRolling())
        {
            // rollAnimTimer's counter below 25 plays a start animation; RollStartSpin is kept once
            // begun, or chosen when attacking.
            if (rollAnimTimer.GetCounter() < 25)
            {
                if (IsAttacking() || prevAnim == "RollStartSpin")
                {
                    toSet = "RollStartSpin";
                }
                else
                {
                    toSet = "RollStart";
                }
            }
            else
            {
                toSet = "Roll";
            }
        }
        else if (IsDiving())
        {
            toSet = "DiveStart";
        }
        else if (IsPickingUp())
        {
            toSet = "PickUp";
        }
        else if (IsWindingUp())
        {
            toSet = "WindUp";
        }
        else if (IsThrowing())
        {
            toSet = "Throw";
        }
        else if (IsShootStarted())
        {
            toSet = IsGrounded() ? "ProjectileHold" : "ProjectileHoldAir";
        }
        else if (IsShooting())
        {
            toSet = "ProjectileShoot";
        }
        else if (IsPaddling())
        {
            toSet = isMoveInput ? "Swim" : "Paddle";
        }
        else if (IsAttacking())
        {
            toSet = attackedFromGround ? "Attack" : "AttackAir";
        }
        else if (IsSleeping())
        {
            toSet = "Sleep";
        }
        else if (IsSitting())
        {
            toSet = "Sit";
        }
        else if (IsParagliding() && !IsJumping() && !IsGrounded())
        {
            toSet = "HangGlide";
        }
        else if (IsFlying() && !IsJumping())
        {
            bool jumpHeld = IsJumpHeld();
            // Without the flight skill, flapping uses the weaker loop.
            string upAnim = HasFlight() ? "FlyUpLoop" : "FlyUpWeakLoop";
            // Falling slower than flyGainMomentumFloor, 3, shows coasting; faster shows the down
            // loop.
            if (jumpHeld) //upward movement
            {
                toSet = upAnim;
            } else if (cc.velocity.y > -flyGainMomentumFloor) //coast
            {
                toSet = "FlyCoastLoop";
            } else //downward movement
            {
                toSet = "FlyDownLoop";
            }
        }
        else if (IsUnderwater() && IsJumpHeld())
        {
            toSet = "SwimUpLoop";
        }
        else if (!IsGrounded() && cc.velocity.y > -0.5f && ledgeJumpTimer.Active()) //ledge jump when peak of jump
        {
            // Near the top of a ledge pull-up, once vertical speed is above -0.5, the ledge
            // animation plays.
            toSet = "LedgeJump";
        }
        else if (!IsGrounded() && IsJumping() && highJumping)
        {
            toSet = "JumpSomersault";
        }
        else if (longJumpTimer.Active() && !IsGrounded()) //somersaults by default while attaining these controls
        {
            toSet = "LongJumpStart";
        }
        else if (jumpingAndJumpHeld)
        {
            toSet = "JumpStart";
        }
        else if (!IsGrounded() && diveBounceTimer.Active() && cc.velocity.y > -0.5f)
        {
            toSet = "DiveBounce";
        }
        else if (IsRollHeld() && !IsGrounded())
        {
            // Holding roll in midair shows the swim poses, choosing up or down by vertical speed.
            toSet = (cc.velocity.y > 0) ? "SwimUpLoop" : "SwimDownLoop";
        }
        else if (!IsGrounded() && cc.velocity.y > 0.5f)
        {
            // Rising faster than 0.5 while bouncing somersaults, except when paragliding.
            if (IsBouncing() && !IsParagliding())
            {
                toSet = "JumpSomersault"; //somersault while bouncing (ex. when meeting a repeller)
            }
            else
            {
                toSet = "JumpLoop";
            }
        }
        else if (!IsGrounded())
        {
            if (IsUnderwater() && isMoveInput)
            {
                toSet = "SwimDownLoop";
            }
            else if (IsFlying() && isMoveInput)
            {
                toSet = "FlyDownLoop";
            }
            else
            {
                toSet = "Fall";
            }
        }
        else if (isMoveInput)
        {
            // Summed stick input under 0.75 walks: 0.3 plus 0.3 gives Walk. Above that, momentum
            // over the floor sprints.
            if (Mathf.Abs(hInput) + Mathf.Abs(vInput) < maxInputWalkAnim)
            {
                toSet = "Walk";
            }
            else if (AboveMomentumFloor())
            {
                toSet = "Sprint";
            }
            else
            {
                toSet = IsUnderwater() ? "RunUnderwater" : "Run";
            }
        }
        else
        {
            toSet = "Idle";
        }

        //plan animation if one is selected
        if (toSet != null)
        {
            // A new name cross-fades, Attack after Attack restarts, and PickUp, Throw, Hug and
            // Cutscene names are replayed on every call.
            if (!toSet.Equals(prevAnim) || (toSet.Equals("Attack") && prevAnim.Equals("Attack"))
                || toSet.Equals("PickUp") || toSet.Equals("Throw") || toSet.Equals("Hug") || toSet.StartsWith("Cutscene"))
            {
                //literal exceptions where an immediate level of interruption is often required (see above)
                if (toSet.Equals("Attack") || prevAnim.Equals("Attack")
                    || toSet.Equals("PickUp") || toSet.Equals("Throw") || toSet.Equals("Hug") || toSet.StartsWith("Cutscene")) //must play attack below instead of cross fade so animation frames don't skip while down for a while
                {
                    // These states use Play so they start immediately without blending.
                    animator.Play(toSet);
                } else
                {
                    // Default blend 0.08 s; Skill animations blend in 0.01 s, and one flight loop
                    // into another blends in 0.32 s.
                    float transitionTime = 0.08f;
                    if (toSet.StartsWith("Skill")) {
                        transitionTime = 0.01f;
                    } else if (prevAnim.StartsWith("Fly") && toSet.StartsWith("Fly")) {
                        transitionTime = 0.32f;
                    }
                    animator.CrossFadeInFixedTime(toSet, transitionTime);
                }
            }
            // prevAnim is updated only when an animation was selected.
            prevAnim = toSet;
        }
    }

    /// <summary>
    /// Saves the values the next UpdatePlayer compares against, toggles ability meshes, and applies
    /// the kill height.
    /// </summary>
    private void CleanUp()
    {
        //roration of walls should be only for when you're in the air
        wallCheck.transform.localPosition = new();

        // triggerRemoveOnGrounded is cleared on landing.
        if (IsGrounded() && triggerRemoveOnGrounded)
        {
            triggerRemoveOnGrounded = false;
        }

        // groundedLastFrame uses the raw flag, without the steepness filter of IsGrounded.
        groundedLastFrame = IsGroundedVanilla();
        // prevVelocity is the controller's velocity after this frame's move, read for landing
        // speed and slope bonuses.
        prevVelocity = cc.velocity;
        // Counts down the force-negation window set by ForceNegation triggers.
        negateForce--;

        // Each ability mesh list is shown only while its skill is owned, and hover boot meshes
        // only while boots are worn.
        UpdateMeshes(HasAttack(), attackMesh);
        UpdateMeshes(HasHover(), hoverMesh);
        UpdateMeshes(HasShoot(), projectileMesh);
        UpdateMeshes(HasDive(), diveMesh);
        UpdateMeshes(HasFlight(), flightMesh);
        UpdateMeshes(WearingHoverBoots(), hoverBootsMesh);

        //volcano kill Y instead of KillPole
        if (prevPosition.y >= killY && transform.position.y < killY)
        {
            // Death triggers only on the frame the player crosses below killY from above, not on
            // every frame spent below it.
            Die(Kill.KillType.FALL);
        }
        // prevPosition is updated after the check so the next frame compares against this one.
        prevPosition = transform.position;
    }

    /// <summary>
    /// Sets every object in the list active or inactive together.
    /// </summary>
    private void UpdateMeshes(bool b, List<GameObject> meshes)
    {
        foreach (GameObject o in meshes)
        {
            o.SetActive(b);
        }
    }

    /// <summary>
    /// Adds camera-relative movement for this frame: forward input along the flattened camera
    /// forward and sideways input along its right, each scaled by GetSpeed.
    /// </summary>
    private Vector3 UpdateSpeedNormal(Vector3 newVelocity)
    {
        Vector3 newSpeed = new Vector3(0, 0, 0);

        //camera-oriented speed vectors
        Vector3 camForward, camRight;
        // Flattening and normalising keeps speed the same however far the camera tilts.
        camForward = new Vector3(GlobalHub.Instance.gCam.transform.forward.x, 0, GlobalHub.Instance.gCam.transform.forward.z);
        camForward.Normalize();
        camRight = new Vector3(GlobalHub.Instance.gCam.transform.right.x, 0, GlobalHub.Instance.gCam.transform.right.z);
        camRight.Normalize();
        // The raw input direction is saved for the slippery deceleration in GetSpeed, which is
        // called right after.
        velocityAddition = vInput * camForward  + hInput * camRight;


        //addition based on input of respective vectors
        newSpeed += camForward * GetSpeed(false, newVelocity) * vInput;
        // GetSpeed is called separately per axis because rolling uses a different lateral speed.
        newSpeed += camRight * GetSpeed(true, newVelocity) * hInput;

        //control bonus: quick starts on the ground, stronger steering in the air
        if (IsGrounded() && !IsFalling())
        {
            // Starting from rest on the ground doubles acceleration, tapering to normal at speed
            // 1.
            float speedMod = Mathf.Max(2 - cc.velocity.magnitude, 1);
            newSpeed *= speedMod;
        }
        else if (!IsGrounded())
        {
            // In the air, steering against the current velocity is stronger: opposite input
            // triples the push, and perpendicular input doubles it.
            float angle = Vector3.Angle(newSpeed, newVelocity);
            float airControlMod = 1 + (angle / 90);
            newSpeed *= airControlMod;
        }
            // The input is added to the existing velocity; friction later in UpdatePlayer limits
            // the resulting speed.
            newVelocity += newSpeed;
        return newVelocity;
    }

    /// <summary>
    /// Reports whether something is carried, as a bool, not the object itself.
    /// </summary>
    public bool GetCarryable()
    {
        return carryableObject;
    }

    /// <summary>
    /// During an attack boost, movement goes along the model's facing at forward speed regardless
    /// of vertical input, with sideways input still steering.
    /// </summary>
    private Vector3 UpdateSpeedSwing(Vector3 newVelocity)
    {
        Vector3 newSpeed = model.transform.forward * GetSpeed(false, newVelocity);
        if (IsGrounded() && !IsFalling())
        {
            // The start boost here is allowed to go down to 0.5, so a fast boost slows.
            float speedMod = Mathf.Max(2 - cc.velocity.magnitude, .5f);
            newSpeed *= speedMod;
        }
        Vector3 camRight = new Vector3(GlobalHub.Instance.gCam.transform.right.x, 0, GlobalHub.Instance.gCam.transform.right.z);
        camRight.Normalize();
        newSpeed += camRight * GetSpeed(true, newVelocity) * hInput;
        newVelocity += newSpeed;
        return newVelocity;
    }

    /// <summary>
    /// Returns velocity for climbing: vertical from input and trunk type, and horizontal only from
    /// holding on to and circling the trunk. Needs a CapsuleCollider and a Climbable on
    /// climbingObject.
    /// </summary>
    private Vector3 UpdateSpeedClimb(Vector3 newVelocity)
    {
        CapsuleCollider c = climbingObject.GetComponent<CapsuleCollider>();
        Vector3 finalSpeed = new Vector3(0, 0, 0);

        Vector3 playerCoords = transform.position;
        Vector3 trunkCenter = climbingObject.transform.TransformPoint(c.center);
        // The trunk centre plus the collider's world extents gives the top corner, and its y is
        // used as the climb limit.
        Vector3 trunkExtents = trunkCenter + c.bounds.extents;
        // Any other climb type leaves vertical speed unchanged.
        switch (climbingObject.GetComponent<Climbable>().climbType)
        {
            case Climbable.ClimbType.NORMAL:
                //y velocity
                if (vInput > 0.1f && playerCoords.y + 0.75f < trunkExtents.y)
                {
                    // Climbing stops 0.75 below the top: full input at momentum 0 climbs at 3 per
                    // second, at momentum 1 at 6.
                    newVelocity.y = 3f * (1 + momentum) * vInput; //player climb control speed
                }
                else if (vInput < -0.1f)
                {
                    // Descending is a direct 3.6 per second at full input.
                    newVelocity.y = 3.6f * vInput;
                }
                else
                {
                    newVelocity.y = 0;
                }
                break;
            case Climbable.ClimbType.SLIPPERY:
                // Slippery trunks accelerate instead of setting speed: 8 per second squared from
                // near rest, 4 once moving, with momentum scaling both.
                if (vInput > 0.1f && playerCoords.y + 0.75f < trunkExtents.y)
                {
                    float mod = newVelocity.y < 1 ? 8 : 4; //faster burst of speed when previously still during holding
                    mod *= 1 + momentum;
                    newVelocity.y += mod * vInput * Time.deltaTime; //player climb control speed
                }
                else if (vInput < -0.1f)
                {
                    newVelocity.y += 4.6f * vInput * Time.deltaTime;
                }
                // Slow gravity of 3.2 per second squared always applies on slippery trunks.
                newVelocity.y -= slowGravityEasy * Time.deltaTime; //fall with slow gravity on slippery trunks for some resistance
                break;
        }

        //x velocity (player movement on sides while climbing)
        Vector3 playerToTrunk = playerCoords - trunkCenter;
        //disable buggy behavior where you get pushed off when moving down close to the ground
        //also causes model to periodically face other direction
        playerToTrunk.y = 0;
        // Beyond 0.3 from the trunk axis the player is pulled back toward it at 4 per second.
        bool tooFarFromTrunk = Mathf.Abs(playerToTrunk.magnitude) > .3f;
        playerToTrunk = playerToTrunk.normalized;
        if (tooFarFromTrunk)
        {
            finalSpeed -= playerToTrunk * 4;
        }
        //hInput is addition of parallel axis (perpendicular to vector connecting player to trunk)
        Vector3 perp = Vector3.Cross(Vector3.up, playerToTrunk);
        // Sideways input circles the trunk at 1.5 per second along the horizontal tangent.
        if (Mathf.Abs(hInput) > 0.1f)
        {
            perp *= hInput;
            finalSpeed += perp * -1.5f;
        }
        // Horizontal velocity is replaced, so any push from before climbing is lost.
        newVelocity.x = finalSpeed.x;
        newVelocity.z = finalSpeed.z;

        return newVelocity;
    }

    //rotates camera around for that angled third-person perspective
    private void UpdateCameraCenter(bool gradual)
    {
        // Places the camera pivot near the player, snapped to ground below when found, holding its
        // height during jumps until the player moves far enough. gradual false snaps instantly, as
        // Warp uses.
        if (IsGrounded())
        {
            // On the ground the pivot height is remembered and the airborne follow is disarmed.
            lastCamY = camCenter.y;
            camTriggerAdjust = false;
        }

        //smoothly adjusting camera dynamically based on what's underneath you decreases jank
        //by incorporating whatever's underneath you / the in-world parallax of the trunk platform
        Vector3 newCamPosition;
        // Of four corner rays 0.2 out, the shortest hit wins.
        RaycastHit camCenterHit = new RaycastHit();
        Vector3[] rayOrigins = new Vector3[] { new Vector3(-0.2f, 0.32f, 0.2f), new Vector3(0.2f, 0.32f, 0.2f), new Vector3(-0.2f, 0.32f, -0.2f), new Vector3(0.2f, 0.32f, -0.2f) };
        for (int i = 0; i < rayOrigins.Length; i++)
        {
            Ray ray = new Ray(transform.position + rayOrigins[i], Vector3.down);
            // Rays reach distanceFromGroundBeforeAdjustY, 2.8 by default, so ground further below
            // is ignored.
            float rayLength = distanceFromGroundBeforeAdjustY;
            Physics.Raycast(ray, out RaycastHit hit, rayLength, 1 << LayerMask.NameToLayer("Default"));
            //ground found on any of the four corners
            if (hit.collider != null && (camCenterHit.collider == null || camCenterHit.distance > hit.distance))
            {
                camCenterHit = hit;
            }
        }
        //ground found & mesh collider on it
        if (!IsClimbing() && !IsUnderwater() && camCenterHit.collider != null && !HoverBootsActive())
        {
            // Over ground, and not while climbing, swimming or riding hover boots, the pivot sits
            // at the ground's height below the player.
            newCamPosition = new Vector3(transform.position.x, camCenterHit.point.y, transform.position.z);
        }
        //ground not found or no collider
        else
        {
            newCamPosition = transform.position;
        }

        //visual adjustment: move towards new position on fall if the wall is too close
        newCamPosition.y += 0.5f;
        // The pivot sits 0.5 above the base height, or 0.5 below when a CameraBound ceiling was
        // found this frame.
        if (ceilingIsAbove)
        {
            newCamPosition.y--;
        }

        if (gradual)
        {
            // Gradual movement closes 6 × deltaTime of the gap each frame, about 10% at 60 fps.
            camCenter = Vector3.Lerp(camCenter, newCamPosition, 6 * Time.deltaTime);
        }
        else
        {
            camCenter = newCamPosition;
        }

        //while other camera events are around
        if (!gradual)
        {
            // A snap puts the pivot at the player's exact height.
            camCenter.y = transform.position.y;
        }
        else if (GlobalHub.Instance.WarpActive())
        {
            // During a warp the pivot height is held at lastCamY.
            camCenter.y = lastCamY;
            lastCamY = camCenter.y;
        }
        else if (!IsGrounded() && !IsClimbing() && !IsUnderwater() && setVelocity.magnitude < .01)
        {
            // Airborne without a set velocity, the pivot holds lastCamY until the player moves
            // more than 1.25 from it, then chases at 8 × deltaTime for the rest of the airtime.
            if (Mathf.Abs(lastCamY - transform.position.y) > maxScreenPositionYBeforeCameraMoves)
            {
                camTriggerAdjust = true;
            }
            if (camTriggerAdjust)
            {
                lastCamY = Mathf.Lerp(lastCamY, transform.position.y, 8 * Time.deltaTime);
            }
            camCenter.y = lastCamY;
        } else if (IsClimbing() || IsUnderwater())
        {
            // Climbing or swimming keeps lastCamY at the player's height.
            lastCamY = transform.position.y;
        }

        camCenterObj.transform.position = camCenter;
        // The pivot object faces the model's flattened forward.
        Vector3 tempForward = Vector3.ProjectOnPlane(model.transform.forward, Vector3.up);
        camCenterObj.transform.rotation = Quaternion.LookRotation(tempForward.normalized, Vector3.up);
    }

    //used as a check to see if a raycast gets cut short during a clipping event (including the camera sphere center) to detect parts of the level
    //that should be pierceable by them instead of blocking them
    private bool CameraClip(Vector3 newCamPosition, float n, Vector3 start, Vector3 diff)
    {
        // Returns true only if a Default-layer ray from start along diff, extended n beyond diff's
        // length, first hits a CameraBound-tagged collider.
        Ray ray = new Ray(start, diff.normalized);
        float rayLength = diff.magnitude;
        Physics.Raycast(ray, out RaycastHit hit, rayLength + n, 1 << LayerMask.NameToLayer("Default"));
        return hit.collider != null && hit.collider.gameObject.tag.Equals("CameraBound");
    }

    /// <summary>
    /// Attaches a Carryable: its collider is disabled and its Rigidbody frozen, so the object needs
    /// both components.
    /// </summary>
    private void PickUpObject(Carryable carryable)
    {
        carryableObject = carryable;
        carryableObject.GetComponent<Collider>().enabled = false; //disables collider of picked up object
        carryableObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        //feed adjusted parameters
        carryableObject.gameObject.transform.SetParent(rollCarryableObjectPlacement.transform);
        // The object goes under the placement parent at carryableOffset, which UpdatePlayer
        // reapplies every frame.
        carryableObject.gameObject.transform.localPosition = carryableOffset;
        TutorialHandler.Instance.StartTutorial(TutorialNode.TutorialType.THROW);
        // Carryable.PickUp runs after the object is attached.
        carryable.PickUp();
        pickUpSFX.Play();
    }

    /// <summary>
    /// The controller is disabled around the position change, since an enabled CharacterController
    /// can override a direct transform move.
    /// </summary>
    public void Move(Transform dest)
    {
        //literal
        cc.enabled = false;
        transform.position = dest.position;
        model.transform.rotation = dest.rotation;
        cc.enabled = true;
        // Any climb is dropped, without unparenting from the trunk.
        climbingObject = null;
    }

    //DO NOT MODIFY
    public void Warp(Transform dest)
    {
        // Clears level-dependent state before moving so nothing from the old place carries over.
        TakeOffPath();

        //reset level effects
        climbingObject = null;
        // The player is unparented from any mover or trunk and scales are reset.
        movingObject = null;
        transform.SetParent(null);
        underwater = false;
        surface = SurfaceType.Surface.NORMAL;
        transform.localScale = new Vector3(1, 1, 1);
        model.transform.localScale = new Vector3(1, 1, 1);
        cameraTrigger = null;

        //roll prevention
        rolling = bouncing = paddling = startedShoot = mucky = false;
        
        //cancel warp velocity
        storedVelocity = new Vector3();

        // justWarped makes the next UpdatePlayer start from zero velocity.
        justWarped = true;
        // Move does the actual repositioning with the controller disabled.
        Move(dest);

        //warping player horizontally works as usual due to center being where you left, but vertical historically never worked
        cxValue = dest.rotation.eulerAngles.y;
        // The pivot snaps to the destination instead of gliding across the level.
        UpdateCameraCenter(false);

        //reset certain timers that might cause crummy movement upon warping, like immediately after first meet
        landTimer.EndAndDeactivate(); //incredibly flimsy: only working sometimes
    }

    //Teleport anchors: teleport player some vector ignoring physics updates & events
    public void Teleport(Vector3 teleport)
    {
        // Shifts the position by an offset with the controller disabled, so no collisions or
        // controller callbacks occur during the jump.
        cc.enabled = false;
        transform.position += teleport;
        cc.enabled = true;
    }

    /// <summary>
    /// Pushes accumulate until the next UpdatePlayer; wind pushes are ignored while negateForce is
    /// positive and also raise the wind sound.
    /// </summary>
    public void AddStoredVelocity(Vector3 vel, bool wind)
    {
        if (wind && negateForce > 0)
        {
            return;
        }
        storedVelocity += vel;
        if (wind)
        {
            // Wind volume grows with push strength times windVolumeMod, 0.5.
            airVolume += vel.magnitude * windVolumeMod;
        }
    }

    /// <summary>
    /// Replaces any pending set velocity; the last call before UpdatePlayer wins, and it only takes
    /// effect if longer than 0.01.
    /// </summary>
    public void SetVelocity(Vector3 vel)
    {
        setVelocity = vel;
    }

    //when going into action with carried item, move back so the item isn't inside the wall
    private void MoveBack()
    {
        // Steps 1.05 back and 1 down through the controller, so the step still collides, and only
        // when the wall ray hit last frame.
        if (WallInFront())
        {
            // The downward part keeps the player on the ground.
            cc.Move(-model.transform.forward * wallForwardLength + Vector3.down);
        }
    }

    //enemy interactions
    public void Hurt(GameObject hurtingObj)
    {
        // Does nothing while already hurt or during any cutscene.
        if (IsInvincible())
        {
            return;
        }
        // The knockback direction is flattened to horizontal and normalised before scaling.
        Vector3 dir = transform.position - hurtingObj.transform.position;

        // hurtingObj needs a Hurt component, whose power, vertical power and type are read here.
        Hurt h = hurtingObj.GetComponent<Hurt>();
        dir.y = 0;
        dir = dir.normalized;
        // Knockback goes through setVelocity, replacing all other velocity at the next
        // UpdatePlayer.
        setVelocity = h.GetPower() * dir;
        setVelocity.y = h.GetYPower();
        // Getting hurt wipes momentum.
        momentum = 0;
        // The model faces along the knockback direction, away from the source.
        model.transform.rotation = Quaternion.LookRotation(dir, Vector3.up);
        // A 0.25 lift avoids starting the knockback while embedded in the hurting object.
        transform.localPosition += new Vector3(0, 0.25f, 0); //go up on hurt early to resolve contact issues

        //reactions
        Uncurl(false, cc.velocity);
        // Paddling, flight states and diving all end.
        paddling = false;
        EndAirStates();
        diving = false;
        // A carried object is dropped forward and released.
        if (IsCarrying())
        {
            carryableObject.Drop(model.transform.forward);
            ReleaseCarryable(model.transform.forward);
        }
        // Boots come off without notifying GlobalHub, since both arguments are false.
        EquipHoverBoots(false, false);

        hurtTimer.Reset();
        hurtSFX.Play();
        HurtEffects(h.type);

        // A drown effect in the current area is hurt as well, when present.
        if (GlobalHub.Instance.GetArea() && GlobalHub.Instance.GetArea().drown)
        {
            GlobalHub.Instance.GetArea().drown.Hurt();
        }
    }

    /// <summary>
    /// Accepts either a Hurt.HurtType or a Kill.KillType and plays the matching sounds; other enum
    /// values do nothing.
    /// </summary>
    private void HurtEffects(System.Enum type)
    {
        //condensed switch statement for getting hurt by various sources: end results are typically the same
        if (type is Hurt.HurtType)
        {
            // Each hurt type differs only in its sound; all three run the shared flash and hitlag.
            switch ((Hurt.HurtType)type)
            {
                case global::Hurt.HurtType.NORMAL:
                    hurtNormalSFX.Play();
                    HurtEffectsHelper();
                    return;
                case global::Hurt.HurtType.FIRE:
                    hurtFireSFX.Play();
                    HurtEffectsHelper();
                    return;
                case global::Hurt.HurtType.BITE:
                    hurtBiteSFX.Play();
                    HurtEffectsHelper();
                    return;
            }
        }
        if (type is Kill.KillType)
        {
            switch ((Kill.KillType)type)
            {
                case Kill.KillType.NORMAL:
                    hurtNormalSFX.Play();
                    fallSFX.Play();
                    HurtEffectsHelper();
                    return;
                case Kill.KillType.FALL: //do this instead of hurtFlash: thematically similar
                    // A fall kill skips hitlag and the flash and only starts the hurt timer and
                    // fall sound.
                    hurtTimer.Reset();
                    fallSFX.Play();
                    return;
                case Kill.KillType.DROWN:
                    drownSFX.Play();
                    return;
            }
        }
    }

    /// <summary>
    /// Shared reaction for hurts and normal kills.
    /// </summary>
    private void HurtEffectsHelper()
    {
        //ensuring animation is updated immediately since it uses prevAnim for animation cancellable control
        prevAnim = "HurtPose";
        // prevAnim is set by hand so UpdateAnimation does not cross-fade away from the pose
        // immediately.
        animator.Play("HurtPose");

        // A normal hitlag starts, pausing forces and camera updates.
        GlobalHub.Instance.ResetHitlag(GlobalHub.HitlagType.NORMAL);
        // The hurt effect spawns at the player, is lifted 0.5 and unparented so it stays in place.
        Component c = Instantiate(hurtFX, transform).transform;
        c.transform.position += new Vector3(0, 0.5f, 0);
        c.transform.SetParent(null);

        hurtFlashTimer.Reset();
    }

    /// <summary>
    /// Only releases the given trunk, so a stale call for another object does nothing.
    /// </summary>
    public void EndClimb(GameObject obj)
    {
        if (climbingObject == obj)
        {
            climbingObject = null;
            transform.SetParent(null);
        }
    }

    /// <summary>
    /// Destroys the carried object outright and reports whether anything was carried.
    /// </summary>
    public bool RemoveCarryable()
    {
        if (IsCarrying())
        {
            Destroy(carryableObject.gameObject);
            carryableObject = null;
            return true;
        }
        return false;
    }

    /// <summary>
    /// IsFlying requires the flying flag, no ground and no water, so ground or water contact hides
    /// the flag without clearing it.
    /// </summary>
    public bool IsUnderwater() { return underwater; }
    public bool IsFlying() { return flying && !IsGrounded() && !IsUnderwater(); }
    public bool IsWingTypeState() { return IsUnderwater() || IsFlying(); }

    /// <summary>
    /// Starts death through GlobalHub and plays kill effects; it is ignored when the player cannot
    /// act.
    /// </summary>
    public void Die(Kill.KillType killType)
    {
        //prevent dying after defeat cutscene
        if (!GlobalHub.Instance.PlayerCanAct())
        {
            // Skipping here avoids dying again after death has begun.
            return;
        }
        //drop
        if (IsCarrying())
        {
            carryableObject.Drop(model.transform.forward);
            ReleaseCarryable(model.transform.forward);
        }

        GlobalHub.Instance.StartDeath(killType);
        HurtEffects(killType);
        EndAirStates();
        // Boots are removed without the disappear effect or GlobalHub notice.
        wearingHoverBoots = false;
    }

    /// <summary>
    /// Launches upward at 10.4, or 13 with hover boots, replacing vertical speed, and ends the dive
    /// and air states.
    /// </summary>
    private Vector3 DiveBounce(Vector3 newVelocity)
    {
        float diveMaxJump = diveJumpStrongStr;
        boingSFX.Play();
        if (WearingHoverBoots())
        {
            // diveBounceTimer blocks jumps, dives and rolls while it runs.
            diveMaxJump *= diveBounceHoverBootsMultiplier;
        }
        // Only the vertical part is replaced; horizontal speed is kept.
        newVelocity.y = diveMaxJump;
        diving = false;
        EndAirStates();
        diveBounceTimer.Reset();
        diveSFX.Play();
        Instantiate(diveFX, transform).transform.SetParent(null);
        return newVelocity;
    }

    /// <summary>
    /// Called by the controller for each collider touched during Move; the last hit of a move
    /// decides surface and wallNormal.
    /// </summary>
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.GetComponent<SurfaceType>())
        {
            surface = hit.gameObject.GetComponent<SurfaceType>().type;
        }
        else
        {
            surface = SurfaceType.Surface.NORMAL;
        }
        // wallNormal feeds IsFalling and the wall push in UpdateInputs.
        wallNormal = hit.normal;
    }

    /// <summary>
    /// Handles entering water, bounce pads, kill volumes and dye pickups; several can apply to one
    /// collider.
    /// </summary>
    private void OnTriggerEnter(Collider collision)
    {
        //water
        if (collision.gameObject.tag == "Water")
        {
            //water with an enabled hurt component is likely deadly, so don't enter it normally
            if (!collision.gameObject.GetComponent<Hurt>() || (!collision.gameObject.GetComponent<Hurt>().enabled && !IsPaddling()))
            {
                //only paddle if you're near the surface of the water
                if ((collision.ClosestPoint(new Vector3(transform.position.x, 4000, transform.position.z)).y - 1 <= transform.position.y))
                {
                    // Near the top of the water, taken as within 1 unit below the highest point of
                    // the volume above the player, the player paddles: with the top at 10, a
                    // player at 9.5 paddles and one at 8 goes under.
                    MakeSeperateParticleSystem(splashFX);
                    //just paddle, don't dive
                    TryToPaddle(collision);
                }
                //otherwise way underneath, underwater at full depth
                else
                {
                    // Deeper entries go straight underwater with paddling cleared.
                    paddling = false;
                    ChangeUnderwater(true);
                }
                dye = new Color32(0, 0, 0, 0); //must implement other failsafes for cutting off dye just in case a player's capabilities e.g., paddle/flight
                //capabilities are acquired while dyed, since post challenge cleanup often excludes to minimize "hacking" capabilities in unintended ways
            }
        }

        //governs bounce upon touch
        BounceTrigger bounceTrigger = collision.gameObject.GetComponent<BounceTrigger>();
        // Bounce triggers act only when CanBounce allows.
        if (bounceTrigger != null && bounceTrigger.CanBounce())
        {
            bounceTrigger.Bounce();
            if (bounceTrigger.fun)
            {
                happySFX.Play();
            }
            // A dive into a bounce pad is 25% stronger and ends the dive.
            Vector3 trigForce = bounceTrigger.GetPower();
            if (IsDiving())
            {
                trigForce *= 1.25f;
                diving = false;
            }
            EndAirStates();
            // The bounce adds to any pending set velocity and keeps current horizontal speed.
            setVelocity += (trigForce + new Vector3(cc.velocity.x, 0, cc.velocity.z));

            //start specific states
            bounceVector = trigForce / 4;
            // A quarter of the horizontal bounce is re-added on every airborne frame through
            // bounceVector until landing.
            bounceVector.y = 0;
            // bouncing selects the somersault animation and breaks hover-boot grounding.
            bouncing = true;
            Uncurl(false, new Vector3());
            bounceTimer.Reset();
        }

        //receive hurt from collider
        if (collision.gameObject.GetComponent<Kill>())
        {
            // Touching any Kill component calls Die with its type.
            Die(collision.gameObject.GetComponent<Kill>().type);
        }

        //pick up dye from a dye prefab
        if (collision.gameObject.GetComponent<Dye>())
        {
            // Touching a Dye object sets the dye colour, which is blended into the tint while its
            // alpha is above zero.
            dye = collision.gameObject.GetComponent<Dye>().color;
        }
    }

    /// <summary>
    /// Runs for every trigger overlap on each physics step: water, collectibles, climbing, forces,
    /// whirlpools and camera triggers.
    /// </summary>
    private void OnTriggerStay(Collider collision)
    {
        //start underwater
        if (collision.gameObject.tag == "Water" && !underwater && !IsPaddling())
        {
            // Any water overlap while not paddling makes the player underwater and ends flight.
            underwater = true;
            flying = false;
        }

        //interaction with collectible systems
        Collectible c = collision.gameObject.GetComponent<Collectible>();
        if (c != null)
        {
            // Collect is called on every step of contact.
            c.Collect();
        }

        //climbing a tree
        if (collision.gameObject.GetComponent<Climbable>() && climbingObject == null && CanClimb())
        {
            // A trunk is grabbed only if its top is more than 1 unit above the player.
            float trunkMax = collision.gameObject.GetComponent<CapsuleCollider>().bounds.max.y;
            //tree above player head
            if (transform.position.y + 1 < trunkMax)
            {
                climbingObject = collision.gameObject;
                // The player is parented to the trunk so a moving trunk carries them.
                transform.SetParent(climbingObject.transform);
                if (IsCarrying())
                {
                    StockSFX.Instance.whistleDown.Play();
                    // Grabbing a trunk drops any carried object behind the player.
                    carryableObject.Drop(-model.transform.forward);
                    ReleaseCarryable(-model.transform.forward);
                }
            }
        }

        //force negation
        if (collision.gameObject.GetComponent<ForceNegation>() != null)
        {
            // negateForce is refreshed to 5 on every step inside a ForceNegation volume.
            negateForce = 5;
        }

        //receive push/pull forces
        Force f = collision.gameObject.GetComponent<Force>();
        // Forces are skipped during negation.
        if (f != null && negateForce <= 0)
        {
            //force temp references
            Vector3 forcePos;
            forcePos = f.GetForce();

            //if congruent with velocity
            if (f.pullTowardSource)
            {
                // A pull force reduces momentum by airFric on every physics step, with no
                // frame-rate adjustment.
                momentum *= airFric;
            }
            // groundOnly forces act only on the ground, and ignoreHover forces skip a flying
            // player.
            if (!f.groundOnly || IsGrounded())
            {
                if (!f.ignoreHover || !IsFlying())
                {
                    // Set forces replace velocity next frame; others accumulate in storedVelocity
                    // scaled by deltaTime.
                    if (f.set)
                    {
                        setVelocity = forcePos;
                    }
                    else
                    {
                        //add to stored velocity (flattened when grounded in hover boots)
                        if ((WearingHoverBoots() && IsGrounded()))
                        {
                            // With hover boots on the ground, the vertical part of the force is
                            // removed.
                            forcePos = new Vector3(forcePos.x, 0, forcePos.z);
                        }
                        storedVelocity += forcePos * Time.deltaTime;
                        if (f.regainFlight)
                        {
                            // regainFlight forces restart the touchedUpdraft countdown.
                            touchedUpdraft = 5;
                        }
                        if (f.makeWindSound)
                        {
                            // makeWindSound forces raise the wind volume in proportion to their
                            // strength.
                            airVolume += forcePos.magnitude * windVolumeMod;
                        }
                    }
                }
            }
        }

        //rotation force: whirlpool
        Whirlpool w = collision.gameObject.GetComponent<Whirlpool>();
        if (w != null)
        {
            // Whirlpools push along their rotating cube's change in position, scaled by strength.
            Vector3 change = w.rotateCube.GetChangePosition() * w.strength;
            storedVelocity += change * Time.deltaTime;
        }

        //on camera trigger
        CameraTrigger ct = collision.gameObject.GetComponent<CameraTrigger>();
        if (ct != null)
        {
            // Camera triggers are taken only on the ground unless they work in midair.
            if (IsGrounded() || ct.worksInMidair)
            {
                cameraTrigger = ct;
            }
        }
    }

    /// <summary>
    /// Leaving a trunk's trigger releases the climb; leaving water may start paddling and can
    /// launch the player.
    /// </summary>
    private void OnTriggerExit(Collider collision)
    {
        //unparent from tree
        if (collision.gameObject.GetComponent<Climbable>())
        {
            climbingObject = null;
            transform.SetParent(null);
        }

        if (collision.gameObject.tag == "Water") //water
        {
            // Rising out of water while airborne tries to paddle; the underwater flag then clears.
            if (IsUnderwater())
            {
                if (!IsGrounded())
                {
                    TryToPaddle(collision);
                }
                underwater = false;
            }
            else
            {
                // Leaving water that the player was not under ends paddling.
                paddling = false;
            }
            MakeSeperateParticleSystem(splashFX);

            //water torrent jump mimic
            if (cc.velocity.y > 0 && !IsRolling() && !IsWingTypeState() && !IsHurt())
            {
                // Leaving the water upward adds a jump: rising at 8 gives 4.8 + 4.5 = 9.3, capped
                // at 34.8.
                setVelocity.y = 4.8f + Mathf.Clamp(cc.velocity.y - 3.5f, 0, 30);
                // jumpTimer is ended so the animation reads this as a fall rather than a jump.
                jumpTimer.End(); //found out of air for sake of animations
            }
        }

        //close camera trigger
        if (collision.gameObject.GetComponent<CameraTrigger>() != null)
        {
            // Leaving any camera trigger clears the current one.
            cameraTrigger = null;
        }
    }

    /// <summary>
    /// Returns where the player's position would end up after turning angle degrees about an axis
    /// through center; the transform is not moved.
    /// </summary>
    private Vector3 RotateAround(Vector3 center, Vector3 axis, float angle)
    {
        Vector3 pos = transform.position;
        Quaternion rot = Quaternion.AngleAxis(angle, axis); // get the desired rotation
        Vector3 dir = pos - center; // find current direction relative to center
        dir = rot * dir; // rotate the direction
        return center + dir; // define new position
    }

    //function used to obtain various directional speeds for the player
    private float GetSpeed(bool lateral, Vector3 origVelocity)
    {
        //base speed is determined by whether the player 1) is in the air 2) is in the water 3) attacking 4) on the ground
        float speed = 0;
        // Returns the speed to add for one axis this frame, already multiplied by deltaTime, from
        // the current state, slipperiness, momentum and godMode.
        if (IsGrounded())
        {
            // Aiming a shot or winding up a throw on the ground blocks ground movement.
            if (IsShootStarted() || IsWindingUp())
            {
                speed = 0;
            }
            else if (IsRolling())
            {
                // Rolling steers sideways at 9 but pushes forward at only 3.8.
                speed = lateral ? rollSpeedStrLateral : rollSpeedStr;
            }
            else if (IsAttackBoosting() && attackTimer.GetCounter() < 10)
            {
                // The first 10 counts of a boosted attack lunge at 72.
                speed = attackBoostSpeed;
            }
            else if (IsAttacking())
            {
                // A plain attack moves at 20, under a third of the normal 64.
                speed = 20;
            }
            else
            {
                speed = speedStr;
            }
            if (IsSlippery())
            {
                // Slippery ground halves speed by default.
                speed *= IsRolling() ? slipperyRollSpeedModifier : slipperySpeedModifier;

                //deceleration checks down an incline
                Vector3 flatVelocity = Vector3.ProjectOnPlane(velocityAddition, Vector3.up);
                // Both the input direction and the ground normal are flattened; the flat normal
                // points downhill.
                Vector3 flatSurfaceNormal = Vector3.ProjectOnPlane(GetHitNormal(), Vector3.up);

                // On nearly flat ground the deceleration is skipped.
                if (flatSurfaceNormal.magnitude > deadZone)
                {
                    float angleFromNormalDelta = Vector3.Angle(flatVelocity, flatSurfaceNormal);
                    // Pushing downhill keeps full speed; pushing straight uphill keeps only the
                    // momentum, so momentum 0.3 keeps 30%.
                    float skateDecelerationMod = Mathf.Clamp(1 + momentum - angleFromNormalDelta / 180, 0, 1);
                    speed *= skateDecelerationMod;
                    Debug.DrawLine(transform.position, transform.position + flatVelocity, Color.blue);
                    Debug.DrawLine(transform.position, transform.position + flatSurfaceNormal, Color.red);
                }
            }
        }
        else
        {
            if (IsPaddling())
            {
                // Paddling moves at 10.2 and airborne rolling at 0.5.
                speed = paddleSpeedStr;
            } else if (IsRolling())
            {
                speed = 0.5f;
            } else if (IsParagliding())
            {
                speed = flySpeedStr;
            }
            else if (IsFlying())
            {
                // Flight is 16, hover 8.8, and not flapping adds 25%.
                speed = HasFlight() ? flySpeedStr : hoverSpeedStr;
                if (!IsFlapping()) {
                    speed *= wingNotHeldSpeedBonus;
                }
            }
            else if (IsUnderwater())
            {
                // A torpedo adds 20% to swimming.
                speed = CarryingTorpedo() ? swimSpeedStr * 1.2f : swimSpeedStr;
            }
            else
            {
                speed = airSpeedStr;
            }

            //reduced control while jumping with high momentum to prevent spiking ("braking control")
            if (IsJumping() && !IsUnderwater())
            {
                // While jumping out of water, a slow start boosts air steering: a summed planar
                // speed of 1 doubles it, and 4 or more leaves it unchanged.
                float xzPlanarVel = Mathf.Abs(cc.velocity.x) + Mathf.Abs(cc.velocity.z);
                speed *= Mathf.Clamp(5 - xzPlanarVel, 1, 2);
            }
        }

        //godmode
        float godMode = GlobalHub.Instance.godMode ? 4 : 1;

        //momentum speed boost depending on case-scenario (wing-type, rolling, or grounded)
        float momentumModifier;
        // Momentum scales speed by 1 + modifier * momentum. Momentum is clamped to 0..1, so this
        // at most multiplies speed by 2.5 in water or air-wing states, 4 while rolling, 3 on the
        // ground and 2 in the air.
        if (IsWingTypeState()) //wings
        {
            // Water and air wing states use a fixed modifier of 1.5.
            momentumModifier = 1.5f;
        }
        else if (IsRolling()) //rolling
        {
            const float rollMin = 1;
            const float rollMax = 3;
            const float modifierMax = 3;
            const float vInputSpeedMod = 48;
            float xzPlanarVel = Mathf.Abs(origVelocity.x) + Mathf.Abs(origVelocity.z);
            // Rolling gives 3 at rest, 2 at a summed planar speed of 16, and 1 from 32 up.
            momentumModifier = Mathf.Clamp(
                modifierMax * (
                    (vInputSpeedMod - xzPlanarVel)
                    / vInputSpeedMod)
                    , rollMin, rollMax);
        }
        else if (IsGrounded()) //grounded
        {
            // Ground modifier 2 means full momentum triples ground speed.
            momentumModifier = 2;
        }
        else //in the air
        {
            momentumModifier = 1;
        }
        // Momentum 0.5 on the ground doubles speed.
        speed *= 1 + momentumModifier * momentum;

        // godMode multiplies the result by 4.
        return godMode * speed * Time.deltaTime;
    }

    /// <summary>
    /// Picks the per-frame friction factor for the current state and converts it for the frame
    /// time.
    /// </summary>
    private float GetFric(bool moveInput)
    {
        float x;
        if (IsRolling())
        {
            // Grounded roll friction rises from 0.98 at rest to 0.995 at 3.2 or more: at speed 1.6
            // it is 0.9875.
            float rollFricPlane = 0.98f;
            const float rollFricMax = 0.995f;
            if (IsSlippery())
            {
                x = 0.995f;
            }
            else if (!IsGrounded())
            {
                x = 0.991f;
            }
            else
            {
                x = rollFricPlane + ((rollFricMax - rollFricPlane) * Mathf.Min(1, cc.velocity.magnitude / 3.2f));
            }
        }
        else if (IsGrounded())
        {
            if (IsSlippery())
            {
                // Slippery ground keeps 98% per frame, so it slides far.
                x = 0.98f;
            } else if (IsAttacking())
            {
                x = frictionMoving;
            } else if (IsHurt())
            {
                // Hurt on the ground keeps 96% per frame, longer than standing friction.
                x = 0.96f;
            }
            else
            {
                x = moveInput ? frictionMoving : frictionStanding;
            }
        }
        else if (IsHurt())
        {
            x = 0.99f;
        }
        else
        {
            // Air friction is off while noAirFricTimer runs after a set velocity.
            x = noAirFricTimer.Active() ? 1 : airFric;
        }

        return FrameIndependentFriction(x);
    }

    /// <summary>
    /// Uses this frame's deltaTime.
    /// </summary>
    private float FrameIndependentFriction(float friction)
    {
        return FrameIndependentFrictionHelper(friction, Time.deltaTime);
    }

    //Call for public static of FrameIndependentFriction function on a friction and gameObject-independent deltaTime
    //FrameIndependentFriction generates a controlled fold effect (max/min) to prevent oddities in Unity update windows
    public static float FrameIndependentFrictionHelper(float friction, float deltaTime) {
        // The exponent is frames elapsed at 60 fps, kept between 0.25 and 4: at 30 fps it is 2, so
        // 0.85 becomes 0.7225 per frame and the per-second effect matches 60 fps.
        float pow = Mathf.Clamp(1 + ((60 * deltaTime) - 1), .25f, 4f);
        // Frame times above 1/15 s or below 1/240 s are clamped, so very long or short frames are
        // not fully compensated.
        return Mathf.Pow(friction, pow);
    }

    /// <summary>
    /// Clears the rolling flag and reports success; the arguments do not affect the result.
    /// </summary>
    private bool Uncurl(bool fromGround, Vector3 newVelocity)
    {
        rolling = false;
        return true;
    }

    /// <summary>
    /// Decides between paddling and going under when touching the water surface, also setting mucky
    /// from any WaterModifier.
    /// </summary>
    private void TryToPaddle(Collider collider)
    {
        // mucky comes from the water's WaterModifier and is off otherwise.
        if (collider.gameObject.GetComponent<WaterModifier>())
        {
            mucky = collider.gameObject.GetComponent<WaterModifier>().mucky;
        } else
        {
            mucky = false;
        }

        //torpedo water behavior
        if (CarryingTorpedo())
        {
            // Carrying a torpedo ignores muck.
            mucky = false;
        }
        // CanPaddle refuses while rolling, carrying, flying with the flight skill, diving, hurt or
        // holding roll.
        if (CanPaddle())
        {
            //0.1 wide buffer to stop snap cycling paddling at the level of the water (should still work for hitting the bottom wall of a pool)
            if (IsUnderwater() && cc.velocity.y > 0.1f) //while underwater, when moving upwards
            {
                // Rising faster than 0.1 while underwater surfaces the player instead of starting
                // a paddle; the margin stops flickering at the waterline.
                ChangeUnderwater(false); //rises above water
                return;
            }

            //paddle when touching sides of water
            if (collider.gameObject.GetComponent<WaterModifier>())
            {
                // Water that disallows paddling toggles underwater instead.
                if (collider.gameObject.GetComponent<WaterModifier>().allowPaddle) //can paddle
                {
                    StartPaddling();
                }
                else
                {
                    // Flips the underwater flag, so entering goes under and exiting comes out.
                    ChangeUnderwater(!underwater);
                }
            }
            //regular paddle
            else if (!IsPaddling())
            {
                // Plain water starts paddling only if not already paddling.
                StartPaddling();
            }
        }
        else
        {
            // Without paddling ability, touching the surface toggles underwater.
            ChangeUnderwater(!underwater);
        }
    }

    /// <summary>
    /// Sets underwater and plays a splash whose loudness follows vertical speed.
    /// </summary>
    private void ChangeUnderwater(bool b)
    {
        underwater = b;
        // Volume is 0.05 plus vertical speed over 16: hitting water at 8 gives 0.55.
        submergeSFX.volume = 0.05f + Mathf.Abs(cc.velocity.y) / 16; //louder SFX if falling faster
        submergeSFX.Play();
        // damp stays true until EndAirStates; while it and roll are held, UpdateInputs lets
        // vertical speed build momentum.
        damp = true;

        //no flight if stepping under water
        if (b)
        {
            // Going under ends flight and completes the submerge tutorial; coming up clears mucky.
            TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.SUBMERGE);
            flying = false;
        } else
        {
            mucky = false;
        }
    }

    /// <summary>
    /// Clears water states at once, without sound or tutorial.
    /// </summary>
    public void EndUnderwaterAndPaddling()
    {
        underwater = false;
        paddling = false;
        mucky = false;
    }

    /// <summary>
    /// Paddling ends air states so hover and flight do not continue on the surface.
    /// </summary>
    private void StartPaddling()
    {
        paddling = true;
        EndAirStates();
        splashSFX.Play();
    }

    /// <summary>
    /// Detaches the carried object into the current area 1.25 ahead and 0.5 up, re-enables its
    /// collider and clears carryableObject; callers run Throw or Drop first, while the reference is
    /// still set.
    /// </summary>
    private void ReleaseCarryable(Vector3 forwardDirection)
    {
        // The area transform becomes the new parent, so the object stays with the level.
        carryableObject.gameObject.transform.SetParent(GlobalHub.Instance.GetArea().transform);
        carryableObject.gameObject.transform.position = transform.position + 1.25f * forwardDirection + new Vector3(0, 0.5f, 0);
        carryableObject.GetComponent<Collider>().enabled = true;
        carryableObject = null;
    }

    /// <summary>
    /// Only starts or stops on a change of state, so a playing system is not restarted every frame.
    /// </summary>
    private void SetParticles(ParticleSystem ps, bool b)
    {
        if (b && !ps.isPlaying)
        {
            ps.Play();
        }
        else if (!b && ps.isPlaying)
        {
            ps.Stop();
        }
    }

    //ground normal from the last downward ground-check ray
    private Vector3 GetHitNormal()
    {
        return hitNormal;
    }

    /// <summary>
    /// Fires a projectile or, in a dry area, spawns the dry effect; both start shootTimer and end
    /// the charge.
    /// </summary>
    private void Shoot(bool useCam)
    {
        shootTimer.Reset();
        startedShoot = false;
        shootSFX.Play();
        TutorialHandler.Instance.CompleteTutorial(TutorialNode.TutorialType.PROJECTILE);

        //always do throw back before shoot start
        if (!InFirstPersonMode())
        {
            // Outside first person the shot kicks the player back 8 units per second through
            // storedVelocity.
            storedVelocity += model.transform.forward * -8;
        }

        //dry check
        if (GlobalHub.Instance.GetArea().IsDry())
        {
            // In a dry area the message and dry effect replace the projectile, and no projectile
            // is made.
            GlobalHub.Instance.PlayDryMessage();
            Instantiate(dryPrefab).transform.position = transform.position +
                new Vector3(0, 0.5f, 0) + model.transform.forward / 4;
            return;
        }

        Projectile p = Instantiate(projectilePrefab);
        // The projectile starts 0.5 up and a quarter unit ahead.
        p.transform.position = transform.position + new Vector3(0, 0.5f, 0) + model.transform.forward / 4;

        //firstperson: rotate towards up vector of camera
        if (useCam)
        {
            // First-person shots use the full camera rotation, so they can aim up or down; others
            // use the model's yaw.
            p.transform.rotation = GlobalHub.Instance.gCam.transform.rotation;
        }
        else
        {
            p.transform.rotation = model.transform.rotation;
        }
    }

    /// <summary>
    /// Needs an OnPath component on this object.
    /// </summary>
    public void TakeOffPath()
    {
        GetComponent<OnPath>().enabled = false;
    }

    /// <summary>
    /// Returns a normalised heading on the ground plane: the flattened velocity when rolling, the
    /// model's forward otherwise; a rolling player at rest gives a zero vector.
    /// </summary>
    public Vector3 GetRotationOnGroundPlane()
    {
        Vector3 r;
        if (IsRolling())
        {
            r = (cc.velocity).normalized;
            r.y = 0;
        } else
        {
            r = model.transform.forward;
        }

        return r.normalized;
    }

    // ----------------------------------------------- INPUT SYSTEM
    bool IsJumpPressed()
    {
        // Pressed checks are true only on the frame the button goes down; Held checks stay true
        // while it is down.
        return jumpAction.WasPressedThisFrame();
    }
    bool IsJumpHeld()
    {
        return jumpAction.IsPressed();
    }

    bool IsActionPressed()
    {
        return actionAction.WasPressedThisFrame();
    }
    bool IsActionHeld()
    {
        return actionAction.IsPressed();
    }

    bool IsInteractPressed()
    {
        return interactAction.WasPressedThisFrame();
    }

    bool IsShootPressed()
    {
        return shootAction.WasPressedThisFrame();
    }
    bool IsShootHeld()
    {
        return shootAction.IsPressed();
    }

    bool IsRollPressed()
    {
        return rollAction.WasPressedThisFrame();
    }
    bool IsRollHeld()
    {
        return rollAction.IsPressed();
    }
    bool IsInteractHeld()
    {
        return interactAction.IsPressed();
    }

    bool IsFirstPersonPressed()
    {
        return firstPersonAction.WasPressedThisFrame();
    }

    bool IsFocusHeld()
    {
        return focusAction.IsPressed();
    }

    // ----------------------------------------------- STATE FLAGS

    private bool IsRollingFast()
    {
        // A roll counts as fast above minSprint, 4 units per second.
        if (IsRolling())
        {
            return cc.velocity.magnitude > minSprint;
        }
        return false;
    }

    /// <summary>
    /// Ground that IsTooSteep rejects does not count, so slopes past slipStart behave like air for
    /// most checks.
    /// </summary>
    public bool IsGrounded() {
        return grounded && !IsTooSteep(GetHitNormal());
    }
    /// <summary>
    /// The unfiltered flag, used for groundedLastFrame.
    /// </summary>
    public bool IsGroundedVanilla() { return grounded; }

    /// <summary>
    /// Flapping is holding jump in flight, but not when gliding.
    /// </summary>
    bool IsFlapping() { return IsFlying() && IsJumpHeld() && !IsParagliding(); }
    /// <summary>
    /// Rolling ignores the steepness filter, so steep slopes still count for roll slope physics.
    /// </summary>
    bool IsRollGrounded() { return grounded && !rollJumpTimer.Active(); }
    private bool IsDiving() { return diving; }
    public bool IsPaddling() { return paddling; }
    bool IsDropping() { return dropTimer.Active(); }
    bool IsPickingUp() { return pickupTimer.Active(); }
    /// <summary>
    /// Wind-up needs a carried object; without one the started flag has no effect.
    /// </summary>
    bool IsWindingUpGrounded() { return startedWindUp && IsGrounded() && IsCarrying(); }
    bool IsWindingUp() { return startedWindUp && IsCarrying(); }
    bool IsShootStarted() { return startedShoot; }
    bool IsThrowing() { return throwTimer.Active(); }
    /// <summary>
    /// Coyote time ends once a jump starts, so it cannot give a second jump.
    /// </summary>
    bool IsCoyoteTime() { return coyoteTimer.Active() && !IsJumping(); }

    //               JUMP: while the jump timer is running.
    bool IsJumping() { return jumpTimer.Active(); }

    //         FALLING: when touching a wall or slope that you're too big for.
    bool IsFalling()
    {
        // Falling means the wall checker is touching and the last controller hit was steep.
        bool wall = wallCheck.IsColliding();
        bool slope = IsTooSteep(wallNormal);
        return wall && slope && !IsPaddling();
    }

    //        ATTACKING: when the player is attacking.
    bool IsAttacking() { return attackTimer.Active(); }
    /// <summary>
    /// Ground attack status lasts only while the attack timer runs.
    /// </summary>
    bool IsAttackingFromGround() { return attackedFromGround && attackTimer.Active(); }
    bool IsShooting() { return shootTimer.Active(); }
    /// <summary>
    /// A trunk that has been deactivated is dropped here, so climbing ends when it disappears.
    /// </summary>
    bool IsClimbing()
    {
        if (climbingObject != null && !climbingObject.activeSelf)
        {
            climbingObject = null;
        }
        // The jump-off timer blocks re-climbing right after a tree jump.
        return climbingObject != null && !climbJumpTimer.Active();
    }
    /// <summary>
    /// Holding roll while still, and not rolling last frame, sits; so a roll started while moving
    /// continues even after stopping.
    /// </summary>
    bool IsSitting() { return IsRollHeld() && !moving && !rollPrevFrame; }

    //           ROLL: when state is rolling and the player is neither sitting nor dropping.
    public bool IsRolling() { return rolling && !IsSitting() && !IsDropping(); }

    //          SLEEP: when the player has been sitting still for a while.
    public bool IsSleeping() { return !moving && sitCounter > 300; }

    /// <summary>
    /// Steep means the normal falls in the range from slipStart to 1 as
    /// CastleLibrary.IsBetweenGivenSlopes measures it.
    /// </summary>
    private bool IsTooSteep(Vector3 normal)
    {
        return CastleLibrary.IsBetweenGivenSlopes(normal, slipStart, 1);
    }

    /// <summary>
    /// An attack boost lasts only during a ground attack started with move input.
    /// </summary>
    bool IsAttackBoosting() { return IsAttackingFromGround() && attackBoost; }

    public bool InFirstPersonMode() { return firstPersonMode; }
    public CameraTrigger GetCameraTrigger() { return cameraTrigger; }
    public GameObject GetModel() { return model; }
    public bool IsCarrying() { return carryableObject != null; }
    private bool IsBouncing() { return bouncing; }

    //if you are slipping or statue sliding  bc youre on an impossible slope (et all crap)
    bool IsSlippery() { return surface.Equals(SurfaceType.Surface.SLIPPERY) || surface.Equals(SurfaceType.Surface.IMPOSSIBLE); }
    /// <summary>
    /// Impossible ground counts as slippery too, but only it blocks high jumps and dive bounces.
    /// </summary>
    bool IsImpossible() { return surface.Equals(SurfaceType.Surface.IMPOSSIBLE); }

    //                 when state is underwater or flying
    bool IsWingTypeControl() { return IsWingTypeState() && !IsGrounded() && IsJumpHeld() && !IsDiving(); }
    /// <summary>
    /// Muck only matters while underwater.
    /// </summary>
    bool IsMucky() { return mucky && IsUnderwater(); }

    /// <summary>
    /// Before Awake has run, this logs an error and returns zero.
    /// </summary>
    public Vector3 GetVelocity()
    {
        if (!cc)
        {
            Debug.LogError("CC not set but velocity was requested", this);
            return new Vector3();
        }
        return cc.velocity;
    }

    public float GetMomentum()
    {
        return momentum;
    }
    /// <summary>
    /// Acting needs no hurt timer and GlobalHub's permission.
    /// </summary>
    private bool CanAct()
    {
        return !IsHurt() && GlobalHub.Instance.PlayerCanAct();
    }
    /// <summary>
    /// Jumps are allowed from ground, coyote time, climbing, paddling or a ground attack, so a jump
    /// can cancel an attack.
    /// </summary>
    private bool CanJump()
    {
        if (IsGrounded() || IsCoyoteTime() || IsClimbing() || IsPaddling() || IsAttackingFromGround())
        {
            if (CanJumpGlobal())
            {
                // Hover boots can jump from steep ground; otherwise steep ground blocks jumps.
                return HoverBootsActive() || !IsTooSteep(GetHitNormal());
            }
        }
        return false;
    }

    /// <summary>
    /// No jumping during a dive or its bounce.
    /// </summary>
    private bool CanJumpGlobal()
    {
        return !IsDiving() && !diveBounceTimer.Active();
    }
    /// <summary>
    /// General actions need no attack, shot, climb, dive, dive bounce or sitting.
    /// </summary>
    private bool CanAction()
    {
        return !IsAttacking() && !IsShooting() && !IsClimbing() && CanJumpGlobal() && !IsDiving() && !IsSitting();
    }
    /// <summary>
    /// Attacking from a ground roll is not allowed; a midair roll can attack.
    /// </summary>
    private bool CanAttack()
    {
        return CanAction() && HasAttack() && !IsPaddling() && (!IsRolling() || !IsGrounded());
    }
    /// <summary>
    /// godMode can always hover; otherwise hovering needs the air, the hover skill, and no climb,
    /// dive, water, flight or shot charge.
    /// </summary>
    private bool CanHover()
    {
        return GlobalHub.Instance.godMode ||
            (!IsGrounded() && !IsClimbing() && !IsDiving() && HasHover() && CanJumpGlobal() && !IsWingTypeState() && !IsShootStarted());
    }
    /// <summary>
    /// Diving needs the dive skill, the air, and no dive or dive bounce already running.
    /// </summary>
    private bool CanDive()
    {
        return HasDive() && !IsGrounded() && !diveBounceTimer.Active() && !IsDiving();
    }
    /// <summary>
    /// Ledge grabs need move input toward the ledge and the ledgeJumpTimer idle.
    /// </summary>
    private bool CanLedgeGrab()
    {
        return !IsDiving() && !IsGrounded() && !IsRolling() && isMoveInput && !ledgeJumpTimer.Active();
    }
    private bool CanWindUp()
    {
        return CanAction();
    }

    /// <summary>
    /// Skills are looked up by name in GlobalHub each call.
    /// </summary>
    private bool HasAttack()
    {
        return GlobalHub.Instance.HasSkill("ATTACK");
    }
    private bool HasHover()
    {
        return GlobalHub.Instance.HasSkill("HOVER");
    }
    private bool HasRoll()
    {
        return GlobalHub.Instance.HasSkill("ROLL");
    }
    private bool HasDive()
    {
        return GlobalHub.Instance.HasSkill("DIVE");
    }
    private bool HasShoot()
    {
        return GlobalHub.Instance.HasSkill("PROJECTILE");
    }
    private bool HasFlight()
    {
        return GlobalHub.Instance.HasSkill("FLIGHT");
    }
    /// <summary>
    /// Interaction needs acting ability, general action ability and being awake.
    /// </summary>
    private bool CanInteract()
    {
        return CanAct() && CanAction() && !IsSleeping();
    }
    private bool InteractionPresent()
    {
        return interactionPresent;
    }
    /// <summary>
    /// Climbing is only grabbed from the air, never by walking into a trunk.
    /// </summary>
    private bool CanClimb()
    {
        return CanAction() && !IsGrounded() && !IsRolling();
    }
    /// <summary>
    /// Holding roll prevents paddling, so the player sinks instead.
    /// </summary>
    private bool CanPaddle()
    {
        return !IsRolling() && !IsCarrying() && !(HasFlight() && IsFlying()) && !IsDiving() && !IsHurt()
            && !IsRollHeld();
    }
    private bool AttackHitboxActive()
    {
        // The attack hitbox opens at attack counter 10 and closes after a surface hit; a fast roll
        // with the attack skill keeps it open until a hit starts rollHitTimer.
        return ((attackTimer.GetCounter() >= 10 && IsAttacking() && !hitSurfaceDuringAttack)
                || (IsRollingFast() && HasAttack() && !rollHitTimer.Active()));
    }
    /// <summary>
    /// Rolling can begin from an attack even though CanAction excludes attacking.
    /// </summary>
    private bool CanStartRoll()
    {
        return IsGrounded() && !IsDiving() && !diveBounceTimer.Active() && (IsAttacking() || CanAction());
    }
    /// <summary>
    /// A roll can only end on the ground.
    /// </summary>
    private bool CanStopRoll()
    {
        return IsGrounded();
    }
    /// <summary>
    /// Turning is never blocked.
    /// </summary>
    private bool CanChangeDirection()
    {
        return true;
    }

    /// <summary>
    /// Picking up needs the ground and empty hands.
    /// </summary>
    private bool CanPickUpObject() //roll carry
    {
        return IsGrounded() && !IsCarrying();
    }
    /// <summary>
    /// First person is only entered on the ground or while paddling.
    /// </summary>
    private bool CanFirstPerson()
    {
        return IsGrounded() || IsPaddling();
    }

    /// <summary>
    /// Hurt time and cutscenes both give invincibility.
    /// </summary>
    private bool IsInvincible() { return IsHurt() || GlobalHub.Instance.CutsceneActive(); }

    private bool IsHurt()
    {
        return hurtTimer.Active();
    }

    /// <summary>
    /// Momentum above 0.1 counts as sprinting for animations and sparkles.
    /// </summary>
    private bool AboveMomentumFloor()
    {
        return momentum > deadZone;
    }

    public bool IsCameraBehindPlayer()
    {
        // && binds tighter than ||, so holding Focus alone is enough, while shooting needs the
        // ground, the held button and the skill; first person overrides all of it.
        return (IsWindingUp() || (IsGrounded() && IsShootHeld() && HasShoot() || IsFocusHeld()))
            && !InFirstPersonMode();
    }
    
    public bool IsGrimacing()
    {
        bool cutscene = false;
        string anim = GlobalHub.Instance.GetCutsceneAnim();
        if (anim != null)
        {
            // Scared, Die-prefixed and Fall-suffixed cutscene animations make the face grimace.
            cutscene = anim == "Scared" || (anim.StartsWith("Die") || anim.EndsWith("Fall"));
        }
        // The non-short-circuit | evaluates both sides; with bools the result is the same as ||.
        return IsHurt() | cutscene;
    }

    public bool IsScared()
    {
        // A playing hurt sound or a scary area counts as scared; a scared player skips the
        // roll-jump happy sound.
        return hurtSFX.IsPlaying() || GlobalHub.Instance.GetArea().IsScary();
    }

    /// <summary>
    /// Attacking, diving, winding up, throwing or the Bold cutscene animation count as determined.
    /// </summary>
    public bool IsDetermined()
    {
        string anim = GlobalHub.Instance.GetCutsceneAnim();
        return IsAttacking() || IsDiving() || IsWindingUp() || IsThrowing() || anim == "Bold";
    }

    public bool IsMouthOpen()
    {
        // The mouth is open while any listed voice sound plays or during a jump.
        return gruntSFX.IsPlaying() || hurtSFX.IsPlaying() || attackSFX.IsPlaying() || getupSFX.IsPlaying()
            || fallSFX.IsPlaying() || findSFX.IsPlaying() || happySFX.IsPlaying() || curiousSFX.IsPlaying()
            || curiousSFX.IsPlaying() || whimperSFX.IsPlaying() || stopSFX.isPlaying || IsJumping();
    }

    /// <summary>
    /// Charging a shot counts as puffing.
    /// </summary>
    public bool IsPuffing()
    {
        return IsShootStarted();
    }

    /// <summary>
    /// Sad only during the Sad cutscene animation.
    /// </summary>
    public bool IsSad()
    {
        bool cutscene = false;
        string anim = GlobalHub.Instance.GetCutsceneAnim();
        if (anim != null)
        {
            cutscene = anim == "Sad";
        }
        return cutscene;
    }

    /// <summary>
    /// Eyes close while sleeping or during BeingPet and Dance cutscenes.
    /// </summary>
    public bool AreEyesClosed()
    {
        bool cutscene = false;
        string anim = GlobalHub.Instance.GetCutsceneAnim();
        if (anim != null)
        {
            cutscene = anim == "BeingPet" || anim == "Dance";
        }
        return IsSleeping() | cutscene;
    }

    /// <summary>
    /// Dyed means the dye colour's alpha is above zero.
    /// </summary>
    public bool IsDyed()
    {
        return dye.a > 0;
    }

    private void MakeSeperateParticleSystem(ParticleSystem ps)
    {
        // The copy is spawned at the player and then unparented, so it stays where it was made.
        Component c = Instantiate(ps, transform).transform;
        c.transform.SetParent(null);
    }

    private bool CarryingTorpedo()
    {
        return carryingTorpedo;
    }

    /// <summary>
    /// Torpedo handling only applies underwater.
    /// </summary>
    private bool CarryingTorpedoWhileUnderwater()
    {
        return CarryingTorpedo() && IsUnderwater();
    }

    /// <summary>
    /// Underwater torpedo wind-up freezes movement in UpdateInputs and UpdatePlayer.
    /// </summary>
    private bool IsTorpedoWindUp()
    {
        return CarryingTorpedoWhileUnderwater() && IsWindingUp();
    }

    /// <summary>
    /// Last value of the wall ray in UpdateInputs.
    /// </summary>
    private bool WallInFront()
    {
        return wallInFront;
    }

    /// <summary>
    /// True only on frames where a stored push was applied.
    /// </summary>
    public bool IsForceActive()
    {
        return isForceActive;
    }

    public bool WearingHoverBoots()
    {
        return wearingHoverBoots;
    }

    /// <summary>
    /// Boots act only while grounded, including grounding carried over by the boots themselves.
    /// </summary>
    public bool HoverBootsActive()
    {
        return WearingHoverBoots() && IsGrounded();
    }

    /// <summary>
    /// True when the boots hold the player up without real ground below.
    /// </summary>
    public bool HoverBootsDoingTheirThing()
    {
        return HoverBootsActive() && hoverBootGrounded;
    }

    /// <summary>
    /// Plays the vanish effect only when boots come off; GlobalHub is told when boots go on, or
    /// when coming off from a trigger.
    /// </summary>
    public void EquipHoverBoots(bool n, bool fromTrigger)
    {
        if (wearingHoverBoots && !n)
        {
            hoverBootDisappearFX.Play();
        }
        wearingHoverBoots = n;
        // Removal from Hurt passes false for both arguments, so GlobalHub is not told then.
        if (n || fromTrigger) //makes sure hover boot gets taken off on disable boot
        {
            GlobalHub.Instance.EquipHoverBoots(n);
        }
    }
}
