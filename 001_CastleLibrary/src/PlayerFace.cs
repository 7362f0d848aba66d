/*
 * Sets the player's eye and mouth textures every frame from the expression queries on
 * GlobalHub.Instance.player. Start finds which material slots of the SkinnedMeshRenderer to
 * change. Update then runs a blink timer and lets any active expression override it, writing the
 * result into those slots.
 */
using UnityEngine;
public class PlayerFace : MonoBehaviour
{
    public Texture eyeOpen; //eyes
    public Texture eyeClosed;
    public Texture eyeDetermined;
    public Texture eyeHurt;
    public Texture eyePuff;
    public Texture eyeScared;
    public Texture mouthNormal; //mouths
    public Texture mouthGrimace;
    public Texture mouthOpen;
    public Texture mouthPuff;

    private int eyeIndex;
    private int mouthIndex;

    /// <summary>
    /// Blink cycle timer; Update re-arms it with a random length whenever it stops being active.
    /// </summary>
    Timer eyeTimer = new Timer(60);
    void Start()
    {
        int i = 0;
        foreach(Material m in GetComponent<SkinnedMeshRenderer>().materials)
        {
            // Matching is by substring, and a later match overwrites an earlier one; a slot that
            // never matches leaves its index at 0, the first material.
            if(m.name.Contains("eye"))
            {
                eyeIndex = i;
            }
            if(m.name.Contains("mouth"))
            {
                mouthIndex = i;
            }

            i++;
        }
    }

    void Update()
    {
        eyeTimer.Update();
        if (!eyeTimer.Active())
        {
            eyeTimer.Reset((int)(Random.value * 70) + 30); //blink every 0.5 - 1.5 seconds
        }
        
        //choose eye texture
        Texture texture = ((eyeTimer.GetMax()-eyeTimer.GetCounter()) < 10 || GlobalHub.Instance.player.AreEyesClosed()) ? eyeClosed : eyeOpen;

        // The eyes show closed while GetMax() minus GetCounter() is below 10 or the player reports
        // closed eyes. Any expression overrides that, in this order: puffing, grimacing, sad,
        // determined, scared, with sad and scared sharing eyeScared.
        if(GlobalHub.Instance.player.IsPuffing())
        {
            texture = eyePuff;
        }
        else if (GlobalHub.Instance.player.IsGrimacing())
        {
            texture = eyeHurt;
        }
        else if (GlobalHub.Instance.player.IsSad())
        {
            texture = eyeScared;
        }
        else if (GlobalHub.Instance.player.IsDetermined())
        {
            texture = eyeDetermined;
        }
        else if(GlobalHub.Instance.player.IsScared())
        {
            texture = eyeScared;
        }
        // Renderer.materials returns this renderer's own material instances, so the shared asset
        // is left unchanged.
        GetComponent<SkinnedMeshRenderer>().materials[eyeIndex].mainTexture = texture;

        //choose mouth texture
        texture = mouthNormal;

        // The mouth uses a different priority from the eyes: sad is checked before grimacing, and
        // both give mouthGrimace.
        if(GlobalHub.Instance.player.IsPuffing())
        {
            texture = mouthPuff;
        } else if (GlobalHub.Instance.player.IsSad())
        {
            texture = mouthGrimace;
        }
        else if (GlobalHub.Instance.player.IsGrimacing())
        {
            texture = mouthGrimace;
        }
        else if (GlobalHub.Instance.player.IsMouthOpen())
        {
            texture = mouthOpen;
        }
        GetComponent<SkinnedMeshRenderer>().materials[mouthIndex].mainTexture = texture;
    }
}
