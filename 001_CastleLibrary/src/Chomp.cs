/*
 * Chomp attack driven by a Timer(30). TriggerAttack restarts the timer only when it is idle. While
 * the timer runs past a counter of 5, Update shows the model and hitbox and pushes the model
 * forward.
 */
using UnityEngine;

public class Chomp : MonoBehaviour {
    public AudioSource growlSound;
    public GameObject attackHitbox;
    public GameObject model;
    Timer attackTimer = new Timer(30);

    // Use this for initialization
    void Start() {
        
    }
	
	// Update is called once per frame
	void Update () {
        attackTimer.Update();

        // While the counter is 5 or less, the hitbox and model stay hidden even though the attack
        // has started.
        bool attackActive = (attackTimer.GetCounter() > 5) && attackTimer.Active();

        attackHitbox.SetActive(attackActive);
        model.SetActive(attackActive);

        Vector3 bonk = new Vector3(0f, 0f, 1f);

        // Local z is 8 while attacking and -1 otherwise.
        Vector3 newPos = (attackActive) ? bonk * 8f : bonk * -1f;

        model.transform.localPosition = newPos;
    }

    public void TriggerGrowl()
    {
        // A growl that is already playing is left alone instead of being restarted.
        if (!growlSound.isPlaying)
            growlSound.Play ();
    }

    public void TriggerAttack()
    {
        // An attack already in progress is not extended by further triggers.
        if (!attackTimer.Active ())
            attackTimer.Reset ();
    }
}
