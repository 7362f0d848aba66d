/*
 * Sick giant that sneezes on a loop until whacked. Each cycle restarts timerSneeze, plays Sneeze,
 * enables hitboxSneeze while the timer counter lies between the start and end times, and plays
 * fxSneeze once after timePlayFXSneeze. Whacking plays healCutscene and sets healed, which turns
 * the hitbox off, swaps the idle animation and chooses the after-heal talk cutscene; OnEnable
 * reads healed from the saved flag.
 */
using UnityEngine;

public class Giant : NPC {
    public GameObject hitboxSneeze;
    public ParticleSystem fxSneeze;
    public Cutscene healCutscene;
    public Cutscene talkBeforeHealCutscene;
    public Cutscene talkAfterHealCutscene;

    /// <summary>
    /// Starts at 4 * 60; each later cycle uses timerSneezeDuration.
    /// </summary>
    private Timer timerSneeze = new Timer(4 * 60);

    private bool playedfxSneeze;

    public float timerSneezeDuration = 4 * 60;
    public float timeHitboxSneezeActiveStart = 30;
    public float timeHitboxSneezeActiveEnd = 60;
    public float timePlayFXSneeze = 45;

    private bool healed;
    public string flagHealed = "GALLERY_GIANT_HEALED";

    public void OnEnable() {
        healed = GlobalHub.Instance.GetSave().GetFlag(flagHealed).On();

        SetDefaultAnimation();
    }

    private void Update() {
        base.Update();

        timerSneeze.Update();

        if(healed) {
            hitboxSneeze.SetActive(false);
            return;
        }

        if(!timerSneeze.Active()) {
            timerSneeze.Reset(timerSneezeDuration);
            GetComponentInChildren<Animator>().Play("Sneeze");
            // Reset per cycle so fxSneeze plays once in each sneeze.
            playedfxSneeze = false;
        }

        // With the defaults, the hitbox is on while GetCounter reads from 30 to 60 inclusive, and
        // the effect fires once it reaches 45.
        hitboxSneeze.SetActive(timerSneeze.GetCounter() >= timeHitboxSneezeActiveStart 
            && timerSneeze.GetCounter() <= timeHitboxSneezeActiveEnd);

        if(!playedfxSneeze && timerSneeze.GetCounter() >= timePlayFXSneeze) {
            playedfxSneeze = true;
            fxSneeze.Play();
        }
    }

    public override void Interact() {
        if(healed) {
            GlobalHub.Instance.SetCutscene(talkAfterHealCutscene);
        } else {
            GlobalHub.Instance.SetCutscene(talkBeforeHealCutscene);
        }
    }

    public override void SetDefaultAnimation() {
        string anim = "IdleSick";
        if(healed) {
            anim = "IdleHealthy";
        }
        PlayAnimation(anim);
    }

    protected override bool HandleWhack(WhackType type, GameObject source) {
        if(healed)
            return false;

        GlobalHub.Instance.SetCutscene(healCutscene);
        // Setting healed at once stops further sneeze cycles, and later whacks return false.
        healed = true;

        SetDefaultAnimation();

        return true;
    }
}
