/*
 * Each frame picks an animation from two ChompTriggers, attack first: Inhale with the wind object
 * on, else Alert, else Idle. It crossfades only when the choice changes, and forces both triggers
 * off during any cutscene. TriggerGrowl plays the growl unless it is already playing.
 */
using UnityEngine;

public class PaintingMimic : MonoBehaviour {
    public float animSpeed = 5f;

    public AudioSource growlSound;
    public GameObject inhaleWind;

    public ChompTrigger triggerGrowl;
    public ChompTrigger triggerAttack;

    private string prevAnim = "";

    private void Update() {
        bool inhaling = false;
        string anim = "Idle";
        if(triggerAttack.IsTriggered()) {
            anim = "Inhale";
            inhaling = true;
        } else if(triggerGrowl.IsTriggered()) {
            anim = "Alert";
        }

        // Comparing with prevAnim keeps the crossfade from restarting every frame.
        if(prevAnim != anim)
            GetComponentInChildren<Animator>().CrossFade(anim, animSpeed * Time.deltaTime);
        prevAnim = anim;

        inhaleWind.SetActive(inhaling);

        if(GlobalHub.Instance.CutsceneActive()) {
            triggerAttack.ForceDeactivate();
            triggerGrowl.ForceDeactivate();
        }
    }

    public void TriggerGrowl() {
        if(!growlSound.isPlaying)
            growlSound.Play();
    }

    public void TriggerAttack() {
    }
}
