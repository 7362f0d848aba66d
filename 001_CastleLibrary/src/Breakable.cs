/*
 * Makes an object that breaks on any whack that reaches HandleWhack. Break greys its materials,
 * plays its sounds, sets the TwoState flag and starts a short timer. Update waits for that timer
 * to run out, then leaves particles behind in the world, breaks each linked Breakable, starts an
 * optional cutscene and destroys this object. The broken flag keeps a second whack from restarting
 * the sequence.
 */
using UnityEngine;
using System;

public class Breakable : Whackable {
    public GameObject breakParticles;
    public AudioSource breakSFXStock;
    public AudioSolo breakSFX;
    public Breakable[] friends;
    public Cutscene cutsceneOnBreak;
    /// <summary>
    /// The 4-tick delay between breaking and being destroyed.
    /// </summary>
    private Timer breakTimer = new Timer(4f);
    private bool broken;

    // Methods
    public void Start()
    {
        if (GetComponent<TwoState>() == null)
        {
            Debug.LogWarning("Missing TwoState component!", this);
        }
    }

    new protected void Update()
    {
        breakTimer.Update();

        // Runs once the timer started in Break has expired; before Break, broken is false, so
        // nothing happens here.
        if (broken && !breakTimer.Active())
        {
            if (breakParticles != null)
            {
                GameObject particles = Instantiate(breakParticles, transform);
                // Leave behind
                particles.transform.SetParent(null);
                particles.transform.rotation = new Quaternion();
            }
            // Friends are hit through HandleWhack directly, which skips the direction and type
            // checks in Whack; a friend that is already broken returns early in Break.
            foreach (Breakable f in friends) f.HandleWhack(WhackType.ATTACK, null);

            if (cutsceneOnBreak != null)
            {
                GlobalHub.Instance.SetCutscene(cutsceneOnBreak);
            }

            Destroy(gameObject);
        }
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        Break();
        return true;
    }

    protected virtual void Break()
    {
        if (broken)
        {
            return; // Don't break twice
        }
        broken = true;
        foreach (Renderer rend in GetComponentsInChildren<Renderer>())
        {
            foreach (Material mat in rend.materials)
            {
                try
                {
                    mat.SetColor("_Screen", Color.grey);
                }
                catch (Exception e)
                {
                    Debug.LogError(e, this);
                }
            }
        }
        if (breakSFXStock != null)
        {
            breakSFXStock.Play();
        }
        if (breakSFX != null)
        {
            breakSFX.Play();
        }

        if (GetComponent<TwoState>())
        {
            GetComponent<TwoState>().SetFlag();
        }
        else
        {
            Debug.Log("Breakable doesn't have twostate", this);
        }
        breakTimer.Reset(); // Start death
    }
}
