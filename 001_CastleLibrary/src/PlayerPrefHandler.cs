/*
 * Keeps player settings in static fields for other scripts to read, persists them through
 * PlayerPrefs, and pushes them to audio, screen mode, the CRT filter, the free-look camera and the
 * music handler. Awake registers the static Instance; Start writes the current defaults on first
 * run, then loads and applies. Callers change the statics, then call Apply to take effect and Save
 * to persist; these are separate calls.
 */
using UnityEngine;
using Cinemachine;

public class PlayerPrefHandler : MonoBehaviour {
    /// <summary>
    /// Marker key; when it is absent, no preferences have been written on this device yet.
    /// </summary>
    private static readonly string PLAYER_PREFS_SET = "PLAYER_PREFS_SET";

    //keys
    private static readonly string VOLUME_MUSIC = "VOLUME_MUSIC";
    private static readonly string VOLUME_GLOBAL = "VOLUME_GLOBAL";
    private static readonly string CAMERA_SENSITIVITY = "CAMERA_SENSITIVITY";
    private static readonly string X_AXIS_INVERTED = "X_AXIS_INVERTED";
    private static readonly string Y_AXIS_INVERTED = "Y_AXIS_INVERTED";
    private static readonly string BLUR_FILTER_ENABLED = "BLUR_FILTER_ENABLED";
    private static readonly string FULLSCREEN = "FULLSCREEN";

    /// <summary>
    /// Sensitivity multiplies these into the free-look max speeds, e.g. 0.5 gives 150 for X and 1
    /// for Y.
    /// </summary>
    private readonly float sensitivityXBase = 2f * 150f;
    private readonly float sensitivityYBase = 2f;

    //settings actual
    public static float volumeMusic = 0.7f;
    public static float volumeGlobal = 0.7f;
    public static float cameraSensitivity = 0.5f;
    public static bool xAxisInverted = false;
    public static bool yAxisInverted = false;
    public static bool blurFilterEnabled = true;
    public static bool fullScreen = false;

    public static PlayerPrefHandler Instance { get; private set; }

    public CRTEffect blurFilter;

    public CinemachineFreeLook fl;

    private void Awake() {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start() {
        // Without this first save, Load would read PlayerPrefs' missing-key values (0 and false)
        // instead of the field initializers, e.g. volume 0 instead of 0.7.
        if(!PlayerPrefs.HasKey(PLAYER_PREFS_SET)) {
            PlayerPrefs.SetInt(PLAYER_PREFS_SET, 1);
            Save();
        }

        Load();
        Apply();
    }

    private void Load() {
        volumeMusic = PlayerPrefs.GetFloat(VOLUME_MUSIC);
        volumeGlobal = PlayerPrefs.GetFloat(VOLUME_GLOBAL);
        cameraSensitivity = PlayerPrefs.GetFloat(CAMERA_SENSITIVITY);
        // Booleans are stored as ints; any non-zero value reads as true.
        xAxisInverted = PlayerPrefs.GetInt(X_AXIS_INVERTED) != 0;
        yAxisInverted = PlayerPrefs.GetInt(Y_AXIS_INVERTED) != 0;
        blurFilterEnabled = PlayerPrefs.GetInt(BLUR_FILTER_ENABLED) != 0;
        fullScreen = PlayerPrefs.GetInt(FULLSCREEN) != 0;

        Debug.Log("Loaded player preferences");
    }

    public void Save() {
        PlayerPrefs.SetFloat(VOLUME_MUSIC, volumeMusic);
        PlayerPrefs.SetFloat(VOLUME_GLOBAL, volumeGlobal);
        PlayerPrefs.SetFloat(CAMERA_SENSITIVITY, cameraSensitivity);
        PlayerPrefs.SetInt(X_AXIS_INVERTED, xAxisInverted ? 1 : 0);
        PlayerPrefs.SetInt(Y_AXIS_INVERTED, yAxisInverted ? 1 : 0);
        PlayerPrefs.SetInt(BLUR_FILTER_ENABLED, blurFilterEnabled ? 1 : 0);
        PlayerPrefs.SetInt(FULLSCREEN, fullScreen ? 1 : 0);

        // Writes the pending values to disk now.
        PlayerPrefs.Save();

        Debug.Log("Saved player preferences");
    }

    public void Apply() {
        AudioListener.volume = volumeGlobal;
        Screen.fullScreen = fullScreen;
        blurFilter.enabled = blurFilterEnabled;

        // Camera and music steps are skipped when their targets are absent, so Apply still works
        // without them.
        if(fl) {
            fl.m_XAxis.m_MaxSpeed = sensitivityXBase * cameraSensitivity;
            fl.m_YAxis.m_MaxSpeed = sensitivityYBase * cameraSensitivity;

            fl.m_XAxis.m_InvertInput = xAxisInverted;
            fl.m_YAxis.m_InvertInput = yAxisInverted;
        }

        if(GlobalHub.Instance) {
            GlobalHub.Instance.musicHandler.mainVolume = volumeMusic;
        }

        Debug.Log("Applied player preferences");
    }
}
