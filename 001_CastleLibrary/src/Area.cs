/*
 * Holds one area's settings. Activate pushes its music, ambience, skybox and camera rig scaling
 * into the global handlers, and Update drives fog and the underwater tint each frame from its two
 * fog sources. The save flag named by skyboxFlag picks the alternate skybox and song. Activate
 * also caches that flag for IsScary, so IsScary can lag until Activate runs again. Update turns
 * drown progression into a pitch multiplier, which GetRaisePitch returns.
 */
using UnityEngine;

public class Area : MonoBehaviour
{
    public float songVolume = 1f;
    public float ambienceVolume = 1f;
    public float timerChange = 2f;
    public float timerVolumeChange = 1.2f;
    public float pitchChange = 1f;

    public float rigRadiusChange = 1f;

    public float minLowPass = 0.02f;

    public FogHandler normalFog;
    public FogHandler waterFog;
    public Material skybox;
    public Material skybox2;

    public AudioClip song;
    public AudioClip song2;
    public AudioClip songAlt;
    public AudioClip ambience;
    public AudioClip sky;

    public bool scary;
    public bool shop;
    public bool dry;
    public bool overrideVillainDialogCheck;

    public DrownWater drown;

    public float skyboxRotation;

    public string skyboxFlag;

    public CleanUp[] cleaners;

    public WarpTrigger deathWarp;

    public UnityEngine.Localization.LocalizedString displayName;


    private float raisePitch = 1f;
    /// <summary>
    /// Ticked every Update and restarted only when Activate is called with reset; GetFogGradient
    /// returns its percent.
    /// </summary>
    private Timer timerFogGradient = new Timer(240f);

    /// <summary>
    /// Copy of the skyboxFlag save flag, refreshed only by Activate; IsScary reads it.
    /// </summary>
    private bool flagOn = false;

    public void Activate(bool changeObjectStates = true,bool reset = false)
    {

        Debug.Log("I am activating my settings",this);

        if (changeObjectStates)
        {
            NPC[] npcs = GetComponentsInChildren<NPC>();
            for (int i = 0; i < npcs.Length; i++)
            {
                NPC npc = npcs[i];
                npc.SetDefaultAnimation();
                Debug.Log("Set NPC Default Animation: ",npc);
            }
            // Passing true includes inactive children, so TwoState objects under disabled parents
            // are set too; the NPC lookup above omits it, so only active NPCs get default
            // animations.
            TwoState[] states = GetComponentsInChildren<TwoState>(true);
            for (int i = 0; i < states.Length; i++)
            {
                TwoState state = states[i];
                state.SetState();
                Debug.Log("Set TwoState",state);
            }
        } else
        {
            Debug.Log("Not changing object states");
        }
        
        if (reset)
        {
            timerFogGradient.Reset();
        }

        // The scene skybox is replaced only when the base skybox is assigned; with only skybox2
        // set, nothing changes even if the flag is on.
        if (skybox)
        {
            RenderSettings.skybox = GetSkybox();
            Debug.Log("Set skybox to: ",RenderSettings.skybox);
        }

        GlobalHub.Instance.musicHandler.SetAudio(GetSong(), songAlt, pitchChange);
        Debug.Log("Set Song",GetSong());

        // Ambience always goes out with no alternate clip and a pitch of 1, unlike the song, which
        // carries songAlt and pitchChange.
        GlobalHub.Instance.ambienceHandler.SetAudio(ambience,null,1f);
        Debug.Log("Set Ambience",ambience);

        GlobalHub.Instance.cameraHandler.SetRigRadiusChange(rigRadiusChange);
        Debug.Log("Set Rig Radius Change to " + rigRadiusChange,this);

        flagOn = GlobalHub.Instance.GetSave().GetFlag(skyboxFlag).on;

    }

    public string GetName()
    {
        return this.name;
    }

    public void Update()
    {

        timerFogGradient.Update();

        if (drown != null)
        {
            // Example: timerChange 2 and a progression of 0.5 give raisePitch 2. Without a drown
            // component the last computed value is kept, starting at 1.
            raisePitch = 1f + timerChange * drown.GetProgression();
        }

        bool cameraWet = GlobalHub.Instance.cameraScript.IsCameraUnderwater();

        // Colour and density switch together on the camera's underwater state. A missing
        // FogHandler yields transparent black and zero density.
        RenderSettings.fogColor = cameraWet ? GetWaterFogColor() : GetFogColor();
        RenderSettings.fogDensity = cameraWet ? GetWaterFogDensity() : GetFogDensity();
     
        Color c = RenderSettings.fogColor;
        // Tint alpha is 0.2 when underwater plus density×4 capped at 0.7058824. Example: density
        // 0.1 underwater gives 0.2 + 0.4 = 0.6; density 0.1 above water gives 0.4.
        float waterAlpha2 = Mathf.Clamp(RenderSettings.fogDensity*4f , 0f, 0.7058824f);
        float waterAlpha1 = cameraWet ? 0.2f : 0f;


        UIController.Instance.waterTint.color = new Color(c.r, c.g, c.b, waterAlpha1 + waterAlpha2);

        if (skyboxRotation!=0f)
        {
            // Adds skyboxRotation × deltaTime to the current skybox material's rotation each
            // frame, so it accumulates on whichever material is active.
            RenderSettings.skybox.SetFloat("_Rotation", RenderSettings.skybox.GetFloat("_Rotation") + Time.deltaTime * skyboxRotation);
        }
    }

    public float GetRaisePitch()
    {
        return raisePitch;
    }

    public bool IsDry()
    {
        return dry;
    }

    public Color GetFogColor()
    {
        // Unity's overloaded bool test also treats a destroyed FogHandler as missing; new Color()
        // is (0,0,0,0).
        if (!normalFog)
        {
            return new Color();
        }
        return normalFog.GetColor();
    }

    public Color GetWaterFogColor()
    {
        if (!waterFog)
        {
            return new Color();
        }

        return waterFog.GetColor();
    }

    public float GetFogDensity()
    {
        if (!normalFog)
        {
            return 0f;
        }
        return normalFog.GetDensity();
    }

    public float GetWaterFogDensity()
    {
        if (!waterFog)
        {
            return 0f;
        }
        return waterFog.GetDensity();
    }

    public Material GetSkybox()
    {
        // With a flag named and on, skybox2 is returned even when it is unassigned.
        if (skyboxFlag != null && skyboxFlag != "")
        {
            if (GlobalHub.Instance.GetSave().GetFlag(skyboxFlag).on)
            {
                return skybox2;
            }
            else
            {
                return skybox;
            }
        }
        return skybox;
    }

    private AudioClip GetSong()
    {
        AudioClip returned;
        // Unlike GetSkybox, the alternate song is only chosen when song2 is assigned, so a missing
        // song2 falls back to song.
        if (song2!=null && skyboxFlag != null && skyboxFlag != "")
        {
            if (GlobalHub.Instance.GetSave().GetFlag(skyboxFlag).on)
            {
                returned = song2;
            }
            else
            {
                returned = song;
            }
        } else
        {
            returned=  song;
        }
        Debug.Log("Setting song to: " + song);
        return returned;
    }

    public void CleanUp()
    {
        // Runs each cleaner in array order.
        foreach (CleanUp c in cleaners)
        {
            print(c.name);
            c.Clean();
        }
    }

    public bool IsScary()
    {
        // Scary only while the cached flag is off.
        return !flagOn && scary;
    }

    public float GetFogGradient()
    {
        return timerFogGradient.GetPercent();
    }

    public bool IsDrownActive()
    {
        // Implicit UnityEngine.Object conversion: true only when drown is assigned and not
        // destroyed.
        return drown;
    }
}
