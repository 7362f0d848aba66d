/*
 * Gives a bounce pad its force, cooldown and feedback: Bounce restarts a timer and plays a boing,
 * CanBounce refuses while that timer runs, and Update squashes the optional model during that time
 * and eases it back to its starting scale afterward.
 */
using UnityEngine;

public class BounceTrigger : MonoBehaviour
{
    protected Timer timer = new Timer(20);
    public Vector3 power = new Vector3(0, 20, 0);
    public float pitch = 1;
    public bool fun = true;
    protected Vector3 baseScale;
    public GameObject model;
    public bool isDirectionOfBounceFromRotation = true;

    public void Start()
    {
        if (model)
        {
            baseScale = model.transform.localScale;
        }
        else
        {
            baseScale = new Vector3();
        }
    }

    public void Update()
    {
        timer.Update();
        if (model)
        {
            Vector3 to;
            if (timer.Active())
            {
                to = new Vector3();
                // Halfway through (10 of 20) p is 1, and at either end it is 0.5; squaring below
                // turns that into 0.25 to 1, so at the peak x and y reach 1.5x and z 0.5x.
                float p = 1 - Mathf.Abs(timer.GetCounter() - (timer.GetMax() / 2f)) / timer.GetMax();
                p = Mathf.Pow(p * 2, 2) / 4;
                to.x = baseScale.x * (p + 0.5f);
                to.y = baseScale.y * (p + 0.5f);
                to.z = baseScale.z * (1.5f - p);
            }
            else
            {
                to = baseScale;
            }
            model.transform.localScale = Vector3.Lerp(model.transform.localScale, to, 15f * Time.deltaTime);
        }
    }

    public virtual bool CanBounce()
    {
        return !timer.Active();
    }

    public virtual void Bounce()
    {
        timer.Reset();
        AudioSource a = GetComponent<AudioSource>() ? GetComponent<AudioSource>() : StockSFX.Instance.boing;
        a.pitch = pitch;
        a.Play();
    }

    public Vector3 GetPower()
    {
        if (isDirectionOfBounceFromRotation)
        {
            // Keeps power's length but points it along the pad's up axis; power (0,20,0) on a pad
            // turned 90° about z gives (-20,0,0).
            return (transform.rotation * Vector3.up).normalized * power.magnitude;
        }
        return power;
    }
}
