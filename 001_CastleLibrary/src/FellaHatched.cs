/*
 * Drives a hatched fella NPC as a small state machine over FellaBehaviour. OnEnable and Hatch pick
 * the starting state. Update rolls random transitions among the calm states each time
 * stateChangeTimer expires, then applies that state's body texture, mouth texture, walking and
 * note cloud. SetBehaviour is the one place that changes the state and starts the matching
 * animation. Interact chooses a cutscene by state, any whack forces CRY, and Feed records notes in
 * the save under index, which notesFed and IsFed then follow.
 */
using UnityEngine;

public class FellaHatched : NPC {
    // Header
    public enum FellaBehaviour { SLEEP, CRY = 2, WALK, HUNGRY, SIT, NOT_SET = 999}
    public static readonly string fed = "_FED";
    public static readonly string hatched = "_HATCHED";
    [System.Serializable]
    public struct ChanceOfTransition {
        public FellaBehaviour behaviour;
        public float chance;

    }

    //Serialized stuff
    public string flag = "FELLA_???";
    public string gratitudeFlag = "GRATITUDE_?";
    /// <summary>
    /// Also the key for this fella's note count in the save, read in OnEnable and written in Feed.
    /// </summary>
    public int index; // Read in order - which fella is this
    //All visual models
    public GameObject model;
    public GameObject noteCloud;
    public SkinnedMeshRenderer body, mouth, shellHat;
    public Texture texNormal, texSleep, texShellHat, texMouthNormal, texMouthOpen, texMouthHappy, texMouthSad;
    //Interacts
    public Cutscene feedCutscene, talkCutscene, noMoreNotesCutscene, hurtCutscene, interactSleep, interactCry, interactWalk, interactSit;
    public float gravity = 9.8f;
    public float radiusCheckForBall = 2f;
    public float speedAnimator = 1f;
    public System.Collections.Generic.List<AudioSource> listSFX;

    //Unserialized stuff
    private FellaBehaviour behaviour = FellaBehaviour.NOT_SET;
    private Animator animator;
    private CharacterController cc;
    /// <summary>
    /// Cached copy of the save's count, refreshed only in OnEnable and Feed.
    /// </summary>
    private int notesFed;
    public int notesRequirement = 25;
    /// <summary>
    /// animPrev holds the animation that was current when this frame began; SetBehaviour replays
    /// only when the new animation differs from it.
    /// </summary>
    private string animCurr, animPrev;

    public float changeStateTime = 240f;
    public float chanceTransition = .5f, chanceTransitionSleep = .1f;
    /// <summary>
    /// Weights for the cumulative roll in Update, tried in array order.
    /// </summary>
    public ChanceOfTransition[] dictChanceOfTransitionTo;
    /// <summary>
    /// Starts finished, so the first Update already expires it; every expiry, the first included,
    /// resets it with changeStateTime.
    /// </summary>
    private Timer stateChangeTimer = new Timer(240f);


    public float walkSpeed = 1f;
    public float changeDirectionLerp = 1f;
    public float maxDistanceFromCenter = 8f;
    public float changeDirectionTime = 60f;
    [Range(0f,1f)]
    public float changeDirectionOdds = .5f;
    private Vector3 walkDirection = new Vector3(1f, 0f, 1f);
    private Vector3 targetDirection = new Vector3(1f, 0f, 1f);
    private Timer walkDirectionChangeTimer = new Timer(60f);



	public void Awake () {
        animator = GetComponentInChildren< Animator > ();
        animator.speed = speedAnimator;
        cc = GetComponent< CharacterController >();

        if(shellHat) {
            Debug.Log("Shell hat is null", this);
            shellHat.material.mainTexture = texShellHat;
        }

        if(body == null)    Debug.LogError("Body is null", this);
        if(mouth == null)   Debug.LogError("Mouth is null", this);
	}

	public void OnEnable () {
        Save s = GlobalHub.Instance.GetSave();
        notesFed = s.GetFellaNotes(index);
        // Clearing both names guarantees that the SetBehaviour call below plays its animation.
        animPrev = "";
        animCurr = "";
        // With the gratitude flag on, the fella starts walking; otherwise it starts hungry.
        if(s.GetFlag(gratitudeFlag).On())
            SetBehaviour(FellaBehaviour.WALK);
        else
            SetBehaviour(FellaBehaviour.HUNGRY);
    }

    public void Hatch() {
        // Awake runs again so the animator and controller are fetched before use; SetBehaviour
        // plays Whine, which the Hatch call right after overrides.
        Awake();
        SetBehaviour(FellaBehaviour.HUNGRY);
        animator.Play("Hatch");
    }


    public override void Interact() {
        Save s = GlobalHub.Instance.GetSave();
        switch(behaviour) {
            case FellaBehaviour.HUNGRY: 
                // With no notes collected, the no-more-notes cutscene plays and no feed cutscene
                // is created.
                if(GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.NOTE) <= 0) {
                    GlobalHub.Instance.SetCutscene(noMoreNotesCutscene);
                    return;
                }
                // Only the feed cutscene is instantiated as a fresh copy; the other states pass
                // their assigned cutscene directly.
                Cutscene c = Instantiate(feedCutscene);
                GlobalHub.Instance.SetCutscene(c);
                break;
            case FellaBehaviour.CRY:
                GlobalHub.Instance.SetCutscene(interactCry);
                break;
            case FellaBehaviour.SIT:
                GlobalHub.Instance.SetCutscene(interactSit);
                break;
            case FellaBehaviour.SLEEP:
                GlobalHub.Instance.SetCutscene(interactSleep);
                break;
            case FellaBehaviour.WALK:
                GlobalHub.Instance.SetCutscene(interactWalk);
                break;
            default:
                Debug.LogWarning("Unknown behaviour " + behaviour, this);
                GlobalHub.Instance.SetCutscene(interactSit);
                break;
        }
    }

    public void Update () {
        // Snapshot taken before anything this frame can call SetBehaviour.
        animPrev = animCurr;
        base.Update();
        stateChangeTimer.Update();
        if(!stateChangeTimer.Active()) {
            stateChangeTimer.Reset(changeStateTime);
            // Only WALK, SIT and SLEEP roll transitions; HUNGRY and CRY leave only through
            // SetBehaviour calls.
            if(InTransitionaryBehaviour()) {
                float modifier;
                if(behaviour.Equals(FellaBehaviour.SLEEP))
                    modifier = chanceTransitionSleep;
                else modifier = chanceTransition;
                // SLEEP rolls with chanceTransitionSleep (0.1 by default) and the other states
                // with chanceTransition (0.5).
                if(CheckRandom(modifier)) {
                    float baseChanceSum = 0;
                    bool success = false;
                    foreach(ChanceOfTransition chance in dictChanceOfTransitionTo) {
                        // Each entry draws a fresh random value against the running sum. With
                        // chances 0.3 then 0.5, the first is picked 30% of the time and the second
                        // 70% × 80% = 56%. Once the sum passes 1 the check cannot fail.
                        if(CheckRandom(baseChanceSum + chance.chance)) {
                            SetBehaviour(chance.behaviour);
                            success = true;
                            break;
                        } else baseChanceSum += chance.chance;
                    }
                    // A short or empty list can fall through here, leaving the state unchanged.
                    if(!success) 
                        Debug.LogWarning("Didn't choose Fella transition in list", this);
                }
            }
        }
        switch(behaviour) {
            default:
                Debug.LogError("Unknown Fella Behaviour!: " + behaviour);
                break;
            // SLEEP and CRY share the sleep body texture.
            case FellaBehaviour.SLEEP: 
                body.material.mainTexture = texSleep;
                break;
            case FellaBehaviour.CRY: 
                body.material.mainTexture = texSleep;
                break;
            case FellaBehaviour.WALK:
                UpdateWalk();
                body.material.mainTexture = texNormal;
                break;
            case FellaBehaviour.SIT:
                body.material.mainTexture = texNormal;
                break;
            case FellaBehaviour.HUNGRY:
                body.material.mainTexture = texNormal; 
                break;
        }
        Texture mouthTexture = texMouthNormal;
        // SIT and SLEEP get the happy mouth, CRY gets the sad one, and every other state keeps the
        // normal mouth.
        if(behaviour.Equals(FellaBehaviour.SIT) || behaviour.Equals(FellaBehaviour.SLEEP)) {
            mouthTexture = texMouthHappy;
        } else if(behaviour.Equals(FellaBehaviour.CRY)) {
            mouthTexture = texMouthSad;
        }
        // Any playing sound in listSFX overrides the mouth to open, whatever the state.
        foreach(var s in listSFX)
            if(s.isPlaying)
                mouthTexture = texMouthOpen;
        mouth.material.mainTexture = mouthTexture;
        // CharacterController.Move applies no gravity of its own, so this pushes down at a
        // constant rate each frame rather than accelerating.
        cc.Move(new Vector3(0f, -gravity, 0f) * Time.deltaTime);
        // The note cloud shows only while hungry.
        noteCloud.gameObject.SetActive(behaviour == FellaBehaviour.HUNGRY);
    }

    private void UpdateWalk() {
        walkDirectionChangeTimer.Update();
        if(!walkDirectionChangeTimer.Active()) {
            walkDirectionChangeTimer.Reset(changeDirectionTime);
            // Distance is measured from the world origin on the XZ plane; at or beyond
            // maxDistanceFromCenter the target points straight back at the origin.
            if(new Vector3(transform.position.x, 0f, transform.position.z).magnitude >= maxDistanceFromCenter)
                targetDirection = new Vector3(-transform.position.x, 0f, -transform.position.z);
            else if(CheckRandom(changeDirectionOdds)) {
                // Each component lies in [-1,1], and averaging with the old target smooths turns:
                // target (1,0,1) with a draw of (-1,0,0.2) gives (0,0,0.6).
                float newX = 1f - 2f * Random.value, newZ = 1f - 2f * Random.value;
                targetDirection = new Vector3((targetDirection.x + newX) / 2f, 0f, (targetDirection.z + newZ) / 2f);
            }
        }
        // walkDirection eases toward the unit-length target but is not normalized itself, so its
        // length also scales the speed; it starts at a length of about 1.41.
        walkDirection = Vector3.Lerp(walkDirection, targetDirection.normalized, changeDirectionLerp * Time.deltaTime);
        model.transform.forward = walkDirection;
        cc.Move(walkDirection * walkSpeed * Time.deltaTime);


        // Every walking frame, any collider carrying a Float within radiusCheckForBall gets an
        // ATTACK whack from this fella.
        foreach(Collider c in Physics.OverlapSphere(transform.position, radiusCheckForBall)) {
            if(c.GetComponent<Float>()) 
                c.GetComponent<Float>().Whack(Whackable.WhackType.ATTACK, gameObject);
        }
    }

    public void SetBehaviour(FellaBehaviour newBehaviour) {
        Debug.Log("switching from " + behaviour + " to new behaviour: " + newBehaviour, this);
        behaviour = newBehaviour;

        string animation;
        switch(newBehaviour) {
            case FellaBehaviour.CRY:
                animation = "Cry";
                break;
            case FellaBehaviour.HUNGRY:
                animation = "Whine";
                break;
            case FellaBehaviour.SLEEP:
                animation = "FallAsleep";
                break;
            case FellaBehaviour.WALK:
                animation = "Roll";
                break;
            case FellaBehaviour.SIT:
                animation = "A_Sit";
                break;
            default: 
                animation = "A_Sit";
                break;
        }
        //Change Animation Here
        if(animation != animPrev) {
            animCurr = animation;
            animator.Play(animCurr);
        }
    }

    protected override bool HandleWhack(Whackable.WhackType type, GameObject source) {
        // Handles every whack type the same way and always reports it as handled.
        SetBehaviour(FellaBehaviour.CRY);
        GlobalHub.Instance.SetCutscene(hurtCutscene);
        return true;
    }

    private bool CheckRandom(float odds) {
        return Random.value < odds;

    }
    
    public void Feed(int amount) {
        Save s = GlobalHub.Instance.GetSave();
        // The save holds the total, so notesFed is re-read rather than incremented to keep it
        // equal to the stored value.
        s.AddFellaNote(index, amount);
        notesFed = s.GetFellaNotes(index);
        GlobalHub.Instance.Collect(0, Collectible.CollectibleType.NOTE, null, null);
        animator.Play("Eat");
    }

    public int GetNotesRequired() {
        // Goes negative once the fella is overfed: 25 required and 30 fed gives -5.
        return notesRequirement - notesFed;
    }
    public bool IsFed() {
        return notesFed >= notesRequirement;
    }

    public void StopBeingHungry() {
        // Feed does not change the state; this call moves HUNGRY to SLEEP, one of the states
        // Update can roll away from.
        SetBehaviour(FellaBehaviour.SLEEP);
    }

    /// <summary>
    /// Left empty, so calling it has no effect on this class.
    /// </summary>
    public override void SetDefaultAnimation() {
    }

    private bool InTransitionaryBehaviour() {
        return behaviour.Equals(FellaBehaviour.WALK) || behaviour.Equals(FellaBehaviour.SIT) || behaviour.Equals(FellaBehaviour.SLEEP);
    }

}
