/*
 * A one-shot effect that grows and fades over a Timer of length dur, then destroys itself. The
 * timer is built in Start, so the inspector value of dur is the one used.
 */
using UnityEngine;

public class SpinGFX : MonoBehaviour
{
    public int dur = 24;
    public float startScale = 0.5f;
    public float maxScale = 3.5f;

    public bool spinY = false;

    private Timer duration;
    public void Start()
    {
        duration = new Timer(dur);
        duration.Reset();
    }

    void Update()
    {
        duration.Update();
        if(!duration.Active())
        {
            Destroy(gameObject);
        }

        // The scale grows from startScale by maxScale times the eased percent; spinY keeps Y at 1
        // instead of Z.
        float scaleMod = startScale + (CastleLibrary.EaseInAndOut(duration.GetPercent())) * (maxScale);
        if(spinY)
        {
            transform.localScale = new Vector3(scaleMod, 1, scaleMod);
        }
        else
        {
            transform.localScale = new Vector3(scaleMod, scaleMod, 1);
        }

        // Opacity stays at 1 for the first half, then falls to 0; a percent of 0.75, for example,
        // gives 0.5.
        float spriteOpacity = Mathf.Clamp(2 * (1-duration.GetPercent()), 0, 1);

        foreach(SpriteRenderer s in GetComponentsInChildren<SpriteRenderer>())
        {
            s.color = new Color(1, 1, 1, spriteOpacity);
        }

        if (GetComponentInChildren<MeshRenderer>() != null)
        {
            foreach (Material m in GetComponentInChildren<MeshRenderer>().materials)
            {
                m.color = new Color(1, 1, 1, spriteOpacity);
            }
        }
    }
}
