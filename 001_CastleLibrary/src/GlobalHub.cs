/*
 * Central scene hub, reached through the static Instance set in Awake, that owns the save, the
 * current area and world, cutscene playback, warping, death respawn, hitlag and the time scale.
 * Awake loads save file numSaveFile and picks the starting area, and Start places the player and
 * then waits for Addressables and localization to initialize. Each Update advances the timers,
 * sets Time.timeScale, drives the player and the current cutscene, and runs the warp fade; when
 * warpTimer just ends it either respawns after a death or finishes the warp in WarpHelper. One
 * current cutscene runs at a time with a queue behind it that FinishCutscene draws from. Collect
 * writes collectibles to the save, queues unlock messages, saves for most types and reports Steam
 * achievements.
 */
using Steamworks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using TMPro;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization.Settings;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

public class GlobalHub : MonoBehaviour {
    /// <summary>
    /// Achievement ids handed to SetAchievement by SetAchievements.
    /// </summary>
    public readonly string ACHIEVEMENT_ALL_FELLAS = "allFellas";
    public readonly string ACHIEVEMENT_ALL_CARDS = "allCards";
    public Camera gCam;
    public Player player;
    /// <summary>
    /// Static, so the number set by LoadGame is still there when the Game scene's hub runs Awake.
    /// </summary>
    public static int numSaveFile = SaveHandler.SAVE_FILE_DEBUG;
    /// <summary>
    /// Applied only in Awake under DEBUG; it is then set back to -1 so this instance copies it
    /// once.
    /// </summary>
    public int numSaveFileOverrideWhenDebug = -1;
    public bool godMode;
    [Range(15, 150)]
    public int fps = 60;
    /// <summary>
    /// The enum values are not lengths; ResetHitlag maps them to 1.4, 2.1, HITLAG_LONG or DEADZONE.
    /// </summary>
    public enum HitlagType {NORMAL=0, NONE=2, SHORT=5, LONG=10}

    /// <summary>
    /// CheckSetting compares with ==, so exactly one setting matches; DEBUG alone enables god mode
    /// toggling, early cutscene ending and the save override, and it skips the first note and card
    /// messages.
    /// </summary>
    public enum Setting {RELEASE = -1, BUILD=0, PLAYTEST=1, DEBUG=2 }
    public Setting setting = Setting.DEBUG;
    /// <summary>
    /// Read through GetModeSetting to pick easy, normal or hard values.
    /// </summary>
    public enum Mode { NORMAL=0, HARD=1, EASY=2}
    public Mode mode;
    public Cutscene cutscene;
    Cutscene postWarpCutscene;
    /// <summary>
    /// Cutscenes waiting behind the current one; FinishCutscene(true), called by WarpHelper,
    /// empties it.
    /// </summary>
    Queue<Cutscene> cutsceneQueue = new Queue<Cutscene>();
    public Save save;
    public Config config;
    public UnityEngine.InputSystem.PlayerInput playerInput;
    /// <summary>
    /// Multiplies the timescale chosen in Update, so it cannot lift a menu pause: 0 times anything
    /// stays 0.
    /// </summary>
    public float timeMult = 1;
    public CameraHandler cameraHandler;
    public Cutscene gotItemCutscene, unlockHoverCutscene, unlockDiveCutscene, unlockProjectileCutscene, unlockFlightCutscene,
        bootsEquipCutscene, bootsEquipRepeatCutscene, bootsWarnCutscene, bootsRemoveCutscene, deathFall, deathWound, deathDrown, firstNoteMessage, firstCardMessage,
        allFellasMessage, paintingFellaMessage, dryMessage ;
    public ParticleSystem cutsceneItemModelDisappear; 
    public MusicHandler musicHandler, ambienceHandler;
    public MenuScreen debugWorldSelect;
    public GameObject positionStartNewFile, positionStartCorrupt, positionStartNormal, darkenBG;

    /// <summary>
    /// Reset by WarpHelper on arrival; while it runs the player cannot act and the camera is
    /// re-placed each frame.
    /// </summary>
    Timer warpEndTimer = new Timer(60);
    /// <summary>
    /// Reset by every SetCutscene; while it runs PlayerCanAct ignores an interrupting cutscene.
    /// </summary>
    Timer cutsceneRemoveControlTimer = new Timer(3);
    /// <summary>
    /// While delayListenTimer runs, GetCutsceneAnim returns null instead of "Listen".
    /// </summary>
    Timer hitlagTimer = new Timer(HITLAG_LONG), delayListenTimer = new Timer(1f), cutsceneCameraTimer = new Timer(30);

    public const float HITLAG_LONG = 3.2f;

    /// <summary>
    /// warpToLevel and warpDest hold the pending target from StartWarp until warpTimer ends.
    /// </summary>
    Area areaCurrent, warpToLevel;
    World world;
    /// <summary>
    /// lastDest is the latest warp destination and the respawn point when no checkpoint is set.
    /// </summary>
    Transform warpDest, lastDest;
    GameObject prevCutsceneCam, cutsceneCam;
    GameObject positionStart;
    TimerObj timerObj;
    Timer warpTimer;

    public Area areaStartNormal, areaStartNewFile, areaStartCorrupt;

    bool warpIsDeath, playedDryMessage, warpWalk, camInFront;

    UnityEngine.InputSystem.InputAction pauseAction, godModeAction, cancelAction, inputAction, selectAction;
    string cutsceneAnim;
    GameObject cutsceneItemModel;
    Checkpoint checkpoint;
    /// <summary>
    /// Also used by ResetHitlag as the length for HitlagType.NONE.
    /// </summary>
    public const float DEADZONE = 0.1f;
    public CameraScript cameraScript;
    /// <summary>
    /// Sets numSaveFile before loading so the new scene's Awake opens that file. Activation is held
    /// back and only allowed once progress reaches 0.9, where Unity stops an async load awaiting
    /// activation; the loop then yields until isDone.
    /// </summary>
    public static IEnumerator<MonoBehaviour> LoadGame(int num) {
        Debug.Log("Loading save file " + num);
        numSaveFile = num;
        var asyncLoad = SceneManager.LoadSceneAsync("Game", LoadSceneMode.Single);
        // Don't let the Scene activate until you allow it to
        asyncLoad.allowSceneActivation = false;

        while (!asyncLoad.isDone) {
            if (asyncLoad.progress >= 0.9f) {
                asyncLoad.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    public static GlobalHub Instance { get; private set; }
    private void Awake() {
        // Set first so the CheckSetting calls below see this instance; CheckSetting returns false
        // while Instance is unset.
        Instance = this;

        if (CheckSetting(Setting.DEBUG)&&numSaveFileOverrideWhenDebug!=-1) {
            numSaveFile = numSaveFileOverrideWhenDebug;
            numSaveFileOverrideWhenDebug = -1;
        }

        pauseAction = playerInput.actions.FindAction("Pause");
        godModeAction = playerInput.actions.FindAction("GodMode");
        cancelAction = playerInput.actions.FindAction("Cancel");
        inputAction = playerInput.actions.FindAction("Interact");
        selectAction = playerInput.actions.FindAction("Select");

        
        AudioListener.volume = 0.5F;

        // Finds an Area already active in the loaded scene, letting the editor start inside
        // whatever area is open.
        Area editorArea = FindObjectOfType<Area>();
        bool fileExists = SaveHandler.LoadFile(save, numSaveFile);

        // Runs whether or not LoadFile found a file.
        save.Initialize();

        // The editor area is used only when one exists and the setting is not RELEASE; under
        // RELEASE it is deactivated and a start area is chosen instead.
        if (!editorArea||CheckSetting(Setting.RELEASE)) {
            // The corrupt start takes priority over fileExists and applies only while the corrupt
            // flag is on and the postgame flag is off.
            bool findCorruptRoom = save.GetFlag(NPC.FLAG_CORRUPT).On() && !save.GetFlag(NPC.FLAG_POSTGAME).On();
            if (editorArea && CheckSetting(Setting.RELEASE))
                editorArea.gameObject.SetActive(false);
            Area area;
            if (findCorruptRoom) {
                Debug.Log("Existing file, placing player in final boss position");
                area = areaStartCorrupt;
                positionStart = positionStartCorrupt;
            } else if(fileExists) {
                Debug.Log("Existing file, placing player in regular position");
                area = areaStartNormal;
                positionStart = positionStartNormal;
            } else {
                Debug.Log("New file, placing player in new file position");
                area = areaStartNewFile;
                positionStart = positionStartNewFile;
            }
            areaCurrent = area;

        } else {
            Debug.Log("Placing player in active map (Should not see this in release version!)");
            // positionStart stays null here, so Start logs and leaves the player where the scene
            // placed it.
            areaCurrent = editorArea;
        }
        // world must be set here before anything calls Collect, which dereferences it, or
        // StartWarp, which compares against it.
        world = areaCurrent.GetComponentInParent<World>();
        areaCurrent.gameObject.SetActive(true);
        areaCurrent.Activate(true);
        warpTimer = new Timer(60);
        AudioListener.volume = PlayerPrefHandler.volumeGlobal;
       
    }

    /// <summary>
    /// Coroutine: the setup before the first yield runs on the first frame, then each init
    /// operation is awaited with a spare frame after it.
    /// </summary>
    IEnumerator Start() {
        if (!positionStart) {
            Debug.Log("Start position not set, defaulting to normal");
        } else {
            player.Warp(positionStart.transform);
        }
        musicHandler.StartSong();
        Application.targetFrameRate = fps;
        cameraHandler.SetCamBehindPlayer();


        // Called at start so counts already in a loaded save report their achievements.
        SetAchievements();

        Application.backgroundLoadingPriority = ThreadPriority.High;

        yield return Addressables.InitializeAsync();
        yield return null;
        yield return LocalizationSettings.InitializationOperation;
        yield return null;

        yield return LocalizationSettings.StringDatabase.PreloadOperation;
        yield return null;
    }

    void Update() {
        warpTimer.Update();
        warpEndTimer.Update();
        cutsceneRemoveControlTimer.Update();
        hitlagTimer.Update();
        delayListenTimer.Update();

        Application.targetFrameRate = fps;

        // pause timescale handling
        float timescale;
        // A pausing menu gives 0, hitlag 0.05, otherwise 1; e.g. hitlag with timeMult 2 gives
        // Time.timeScale 0.1.
        if (MenuHandler.Instance.DoesMenuPauseGameplay()) {
            timescale = 0;
        }
        else if (HitlagActive()) {
            timescale = 0.05f;
        }
        else {
            timescale = 1;
        }

        timescale *= timeMult;
        Time.timeScale = timescale;

        if (godModeAction.WasPressedThisFrame()&&CheckSetting(Setting.DEBUG))
            godMode = !godMode;
        if(pauseAction.WasPressedThisFrame() && CanPause()) {
            MenuHandler.Instance.PauseAction();
        }
        if (selectAction.WasPressedThisFrame()&&MenuHandler.Instance.IsMenuActive() && MenuHandler.Instance.CanAccessDebugMenu()) {
            MenuHandler.Instance.SetMenu(debugWorldSelect);
        }
        // The player is not updated while any menu is active, even one that does not pause
        // gameplay.
        if(!MenuHandler.Instance.IsMenuActive())
            player.UpdatePlayer();

        bool setCursorLocked = true;
        // The cursor stays free in the editor and while paused; otherwise it is locked and hidden.
        if (Application.isEditor||IsPaused()) {
            setCursorLocked = false;
        }
        Cursor.lockState = setCursorLocked ? CursorLockMode.Locked : CursorLockMode.None;
        Cursor.visible = !setCursorLocked;

        darkenBG.SetActive(MenuHandler.Instance.IsMenuActive());
        if (CutsceneActive()) {
            cutscene.UpdateCutscene();
            // Interact advances the cutscene; under DEBUG, Pause ends it early.
            if (inputAction.WasPressedThisFrame()) {
                cutscene.Input();
            } else if(CheckSetting(Setting.DEBUG) && pauseAction.WasPressedThisFrame()){
                cutscene.EndEarly();
            }

            // false keeps the queue, so the next queued cutscene starts at once.
            if (cutscene.Finished()) {
                FinishCutscene(false);
            }
        }

        if (timerObj != null) {
            UIController.Instance.SetTimer(timerObj);
            // When the displayed timer stops, EndTimer clears timerObj and hides the UI timer.
            if (!timerObj.GetTimer().Active()) {
                EndTimer();
            }
        }

        if (warpTimer.Active()) {
            UpdateWarping();
        }
        else {
            UpdateNotWarping();
        }

        // A death warp goes to FinishDeath; a normal warp drops the checkpoint before moving to
        // the new target.
        if(warpTimer.JustDeactivated()) {
            if (warpIsDeath) {
                FinishDeath();
            } else {
                checkpoint = null;
                WarpHelper(warpToLevel, warpDest);
            }
        }

        // Keeps the camera placed for the arrival while the fade-in runs, unless a cutscene
        // controls it.
        if (warpEndTimer.Active()&&!CutsceneActive()) {
            SetCam();
        }
    }

    void SetCam() {
        if (camInFront) {
            cameraHandler.SetCamInFrontOfPlayer();
        } else
            cameraHandler.SetCamBehindPlayer();
    }

    public void SetCamBehindPlayer() {
        cutsceneCam = null;
        cameraHandler.SetCamBehindPlayer();
    }

    /// <summary>
    /// With endAll the queue is cleared before the extension is checked, so a current cutscene's
    /// extension still plays after a warp. An extension is queued only when On() and its target is
    /// set; the next queued cutscene then becomes current through SetCutscene.
    /// </summary>
    void FinishCutscene(bool endAll) {
        if (cutscene == null) return;
        if (endAll) {
            Debug.Log("Cleared out cutscene queue");
            cutsceneQueue.Clear();
        }

        cutscene.Finish();
        
        if (cutscene.GetCutsceneExtension() != null) {
            var got = cutscene.GetCutsceneExtension();
            if(got.On() && got.to != null)
                cutsceneQueue.Enqueue(got.to);
        }
        if (cutsceneQueue.Count > 0) {
            var got = cutsceneQueue.Dequeue();
            if (got == null) {
                Debug.LogError("Cutscene queue has null cutscene in it");
            } else {
                SetCutscene(got);
            }
        } else {
            cutscene = null;
        }

        cutsceneCam = null;
        prevCutsceneCam = null;
        cutsceneAnim = null;

        // Setting the parent and zeroing the local position moves the effect onto the item model,
        // and unparenting keeps it there after the model is destroyed.
        var cisd = Instantiate(cutsceneItemModelDisappear);
        if (cutsceneItemModel != null) {
            cisd.transform.SetParent(cutsceneItemModel.transform);
            cisd.transform.localPosition = Vector3.zero;
            cisd.transform.SetParent(null);
            Destroy(cutsceneItemModel);
        }
    }

    void LateUpdate() {
        // Runs every frame, menus included.
        player.LateUpdatePlayer();
    }

    /// <summary>
    /// Reuses Collect with a negated amount and no model or cutscene; e.g. Spend(3, CARD) adds -3
    /// cards and still plays the card jingle and saves.
    /// </summary>
    public void Spend(int amount, Collectible.CollectibleType type) {
        Collect(-amount, type, null, null);
    }

    /// <summary>
    /// Any exception from the Steam calls is logged and swallowed, so collecting continues either
    /// way.
    /// </summary>
    void SetAchievement(string id) {
        try {
            SteamUserStats.SetAchievement(id);
            SteamUserStats.StoreStats();
            Debug.Log("Set achievement with id: " + id);
        } catch(Exception e) {
            Debug.LogError("Could not set achievement with id " + id + "\n" + e);
        }
    }

    /// <summary>
    /// The cutscene parameter shadows the field, so PlayGotItemCutscene gets the caller's cutscene.
    /// AddCollectible runs before the type check, so even an unsupported type is counted.
    /// </summary>
    public void Collect(int amount, Collectible.CollectibleType type, GameObject model = null, Cutscene cutscene = null) {
        UIController.Instance.SetModelVisible(type);
        save.AddCollectible(type, amount);
        if (type == Collectible.CollectibleType.FELLA) {
            PlayGotItemCutscene(model, cutscene);
            StockSFX.Instance.jingleCollectLarge.Play();
            SaveHandler.SaveFile(save, numSaveFile);

            // Unlock checks use ==, so each fires only when the count lands exactly on its
            // requirement. At FLIGHT_REQ the all-fellas world check is skipped; the item cutscene
            // set above plays first, and these queue behind it.
            int amountCol = save.GetCollectible(Collectible.CollectibleType.FELLA);
            if(amountCol == Sage.FLIGHT_REQ) {
                cutsceneQueue.Enqueue(unlockFlightCutscene);
            } else if(world.CheckAndSetAllFellasObtained()) {
                cutsceneQueue.Enqueue(GameObject.Instantiate(world.painting ? paintingFellaMessage : allFellasMessage));
            }
            if (amountCol == Sage.HOVER_REQ) {
                cutsceneQueue.Enqueue(unlockHoverCutscene);
            } else if(amountCol == Sage.DIVE_REQ) {
                cutsceneQueue.Enqueue(unlockDiveCutscene);
            } else if (amountCol == Sage.PROJECTILE_REQ) {
                cutsceneQueue.Enqueue(unlockProjectileCutscene);
            }

            player.findSFX.Play();
        } else if (type == Collectible.CollectibleType.NOTE) {
            if (amount > 0) {
                // Shown once per save through the FIRST_NOTE flag. Notes are not saved here, only
                // by a later SaveFile such as on warp or quit.
                if (!save.GetFlag("FIRST_NOTE").On() && !CheckSetting(Setting.DEBUG)) {
                    save.SetFlag("FIRST_NOTE", true);
                    SetCutscene(Instantiate(firstNoteMessage));
                }
                // Compared after adding, so the all-notes jingle plays on the note that makes this
                // world's count equal MAX_NOTES.
                if (save.GetCollectiblePerWorld(Collectible.CollectibleType.NOTE, world) == world.MAX_NOTES) {
                    StockSFX.Instance.jingleAllNotes.Play();
                } else {
                    StockSFX.Instance.jingleCollectTiny.Play();
                }
            }
        } else if (type == Collectible.CollectibleType.GRATITUDE) {
            StockSFX.Instance.jingleCollectLarge.Play();
            SaveHandler.SaveFile(save, numSaveFile);
        } else if (type == Collectible.CollectibleType.CARD) {
            StockSFX.Instance.jingleCollectSmall.Play();
            if (!save.GetFlag("FIRST_CARD").On() && !CheckSetting(Setting.DEBUG)) {
                save.SetFlag("FIRST_CARD", true);
                SetCutscene(Instantiate(firstCardMessage));
            }
            SaveHandler.SaveFile(save, numSaveFile);
        } else {
            Debug.LogWarning("Collectible type " + type + " not supported", this);
        }
        SetAchievements();
        // Shows the new total of the type just changed.
        UIController.Instance.collectibleCounter.text = "" + save.GetCollectible(type);
    }

    void SetAchievements() {
        // Cards need 36 or more, while fellas must equal FLIGHT_REQ exactly.
        if(save.GetCollectible(Collectible.CollectibleType.CARD) >= 36) {
            SetAchievement(ACHIEVEMENT_ALL_CARDS);
        }
        if(save.GetCollectible(Collectible.CollectibleType.FELLA) == Sage.FLIGHT_REQ) {
            SetAchievement(ACHIEVEMENT_ALL_FELLAS);
        }
    }

    public void GetItem(string flag, GameObject model, Cutscene itemCutscene) {
        // Sets both the flag and "GOT_" plus the flag; e.g. "LAMP" sets LAMP and GOT_LAMP.
        save.SetFlag(flag, true);
        save.SetFlag("GOT_" + flag, true);
        StockSFX.Instance.jingleCollectSmall.Play();
        PlayGotItemCutscene(model, itemCutscene);
    }

    void PlayGotItemCutscene(GameObject model, Cutscene itemCutscene) {
        if (itemCutscene != null)
            SetCutscene(itemCutscene);
        else {
            Debug.LogWarning("Fella cutscene is null");
        }

        // A spend, or a collect from a cutscene event, has no model to show. Otherwise the model is
        // re-parented to the player and reset to the origin with unit scale.
        if (model == null)
            return;
        // Animator and Rotate are disabled so the model stays still at the player's collectible
        // base during the cutscene.
        cutsceneItemModel = model;
        cutsceneItemModel.transform.SetParent(player.collectibleBase.transform);
        cutsceneItemModel.transform.localPosition = new Vector3(0, 0, 0);
        cutsceneItemModel.transform.localRotation = Quaternion.identity;
        cutsceneItemModel.transform.localScale = new Vector3(1, 1, 1);
        if (cutsceneItemModel.GetComponentInChildren<Animator>()!=null)
            cutsceneItemModel.GetComponentInChildren<Animator>().enabled = false;
        if(cutsceneItemModel.GetComponentInChildren<Rotate>() != null)
            cutsceneItemModel.GetComponentInChildren<Rotate>().enabled = false;
    }

    /// <summary>
    /// Only begins the fade: returns false while a warp is running, and otherwise the move happens
    /// in WarpHelper when warpTimer ends. A target in another World lengthens the timer from 60 to
    /// 90.
    /// </summary>
    public bool StartWarp(Area toLevel, Transform dest, bool warpWalk, Quaternion walkDir, bool camInFront=false, float walkSpeed=1) {
        if (warpTimer.Active()) {
            Debug.LogWarning("Tried to activate warp while warp timer is active");
            return false;
        }
        float multiplier = 1f;
        if (world != toLevel.GetComponentInParent<World>())
            multiplier = 1.5f;


        this.warpWalk = warpWalk;

        warpTimer.Reset(60 * multiplier);
        warpIsDeath = false;
        warpToLevel = toLevel;
        warpDest = dest;
        player.SetWarpWalk(walkDir, walkSpeed);
        TutorialHandler.Instance.EndTutorial();
        this.camInFront = camInFront;
        return true;
    }

    /// <summary>
    /// Moves player and camera at once with no fade, save or area change.
    /// </summary>
    public void WarpInstant(Vector3 teleport) {
        player.Teleport(teleport);
        cameraHandler.Teleport(teleport);
    }

    /// <summary>
    /// Saves before leaving the area, then ends the current cutscene and drops the queue; only an
    /// extension of the current cutscene carries across.
    /// </summary>
    void WarpHelper(Area toLevel, Transform dest) {
        // Saves before leaving the area.
        SaveHandler.SaveFile(save, numSaveFile);

        Debug.Log("Leaving: " + areaCurrent.name);
        FinishCutscene(true);
        areaCurrent.CleanUp();
        // Warping within one area skips deactivating, reactivating and the camera script reset,
        // but still moves the player and calls world.Enter.
        bool diffArea = areaCurrent != toLevel;
        if(diffArea)
            areaCurrent.gameObject.SetActive(false);
        player.Warp(dest);
        lastDest = dest;


        if(diffArea) {
            toLevel.gameObject.SetActive(true);
            toLevel.Activate(true);
            cameraScript.Reset();
        }
        areaCurrent = toLevel;
        world = areaCurrent.GetComponentInParent<World>();
        world.Enter();
        SetCam();

        // Starts the arrival phase: the screen is set fully faded and UpdateNotWarping lowers it
        // from there as warpEndTimer runs.
        warpEndTimer.Reset();
        warpIsDeath = false;
        UIController.Instance.UpdateScreenFade(1);
        UIController.Instance.DialogFinish();
    }

    public void StartDeath(Kill.KillType type) {
        // Only plays the matching cutscene; other kill types do nothing here.
        switch (type) {
            case Kill.KillType.FALL:
                SetCutscene(deathFall);
            break;
            case Kill.KillType.WOUND:
                SetCutscene(deathWound);
            break;
            case Kill.KillType.DROWN:
                SetCutscene(deathDrown);
            break;
        }
    }


    public void Die() {
        // Just warp home from this
        warpTimer.Reset(120);
        warpIsDeath = true;
        warpWalk = false;
    }

    public void SetCamera(GameObject cam, bool instant) {
        // The previous camera is kept; GetCutsceneCam returns current then previous.
        prevCutsceneCam = cutsceneCam;
        cutsceneCam = cam;
        if (instant) {
            cameraHandler.Reset(cam.transform);
        }
        player.DisableCameraTrigger();
    }

    void UpdateWarping() {
        // The first half of the percent range gives no fade; e.g. 0.75 gives (0.75-0.5)*2 = 0.5.
        float fadeCalc = Mathf.Clamp(warpTimer.GetPercent() - 0.5f, 0, 0.5f);
        fadeCalc *= 2;
        UIController.Instance.UpdateScreenFade(fadeCalc);

    }
    void UpdateNotWarping() {
        // E.g. a percent of 1 gives 0.5 and a percent of 0 gives 1.5.
        float fadeCalc = 1.5f-warpEndTimer.GetPercent();
        UIController.Instance.UpdateScreenFade(fadeCalc);
    } 

    public bool IsPaused() {
        return MenuHandler.Instance.DoesMenuPauseGameplay();
    }


    void FinishDeath() {
        EndTimer();
        areaCurrent.CleanUp();
        // An area death warp wins; otherwise the checkpoint, then the last destination, then the
        // area's own transform. The checkpoint survives because this path skips the clearing done
        // for normal warps.
        if (areaCurrent.deathWarp) {
            WarpHelper(areaCurrent.deathWarp.area, areaCurrent.deathWarp.destination.transform);
        } else { 
            // no special warp set -- warp to checkpoint or beginning (where player spawned)
            if (checkpoint != null)
                lastDest = checkpoint.transform;
            if (lastDest == null)
                lastDest = areaCurrent.transform;
            WarpHelper(areaCurrent, lastDest);
        }

    }

    public void SetFOVTarget(float fov) {
        cameraHandler.SetFOV(fov);
    }

    public Cutscene GetCutscene() {
        return cutscene;
    }

    public Area GetArea() {
        return areaCurrent;
    }

    public World GetWorld() {
        return world;
    }

    public Config GetConfig() {
        return config;
    }

    // Player skill/progression
    public void SetPlayerProgression(string skill) {
        // Skills are save flags with a "SKILL_" prefix; e.g. "Dive" becomes SKILL_Dive.
        save.SetFlag("SKILL_" + skill, true);
    }
    public bool HasSkill(string skill) {
        return save.GetFlag("SKILL_" + skill).on;
    }

    public void QueueCutscene(Cutscene cs) {
        // Does not start anything; the queue is read only when a current cutscene finishes.
        cutsceneQueue.Enqueue(cs);
    }

    public void SetCutscene(Cutscene cs) {
        // Rejected before SetFlag, so a death cutscene during a death sets no flag.
        if(warpIsDeath && cs.deathType) {
            Debug.Log("Tried to trigger death cutscene while dead");
            return;
        }

        // Runs before the DEBUG skip below, so an ignored cutscene still sets its flag.
        cs.SetFlag();

        if(!cs.important && cs.interrupt && CheckSetting(Setting.DEBUG)) {
            Debug.Log("Ignored unimportant interrupting cutscene: " + cs.gameObject.name);
            return;
        }

        Debug.Log("Set cutscene to: " + cs.gameObject.name, cs.gameObject);
        // Replaces the current cutscene without calling its Finish.
        cutscene = cs;
        cutscene.Reset(true);
        cutsceneRemoveControlTimer.Reset();
        if (cs.delayListen > 0) {
            delayListenTimer.Reset(cs.delayListen);
        }
    }

    public void PlayDryMessage() {
        // Remembered only on this hub, not in the save, so it plays once per scene load.
        if (!playedDryMessage) {
            SetCutscene(dryMessage);
            playedDryMessage = true;
        }
    }

    public bool CutsceneActive() {
        return cutscene != null;
    }

    public bool InterruptCutsceneActive() {
        return CutsceneActive() && cutscene.interrupt;
    }

    public void SetTimerObj(TimerObj to) {
        timerObj = to;
        // The timer restarts on registration; Update ends it once it stops.
        to.GetTimer().Reset();
    }

    public void EndTimer() {
        if(timerObj != null)
            timerObj.GetTimer().End();
        timerObj = null;
        UIController.Instance.DeactivateTimer();
    }

    public bool TimerActive() {
        return timerObj != null;
    }


    public bool PlayerCanAct() {
        // During warps and the arrival fade the player never acts; otherwise an interrupting
        // cutscene blocks only after cutsceneRemoveControlTimer runs out.
        return (cutsceneRemoveControlTimer.Active() || !InterruptCutsceneActive()) && !WarpActive() && !warpEndTimer.Active();
    }

    private bool CanPause() {
        return !WarpActive();
    }

    public bool WarpActive() {
        return warpTimer.Active();
    }

    public bool WarpWalkActive() {
        return WarpActive() && warpWalk;
    }
    public GameObject[] GetCutsceneCam() {
        return new GameObject[] { cutsceneCam,prevCutsceneCam };

    }
    
    public void SetCutsceneAnim(string anim) {
        cutsceneAnim = anim;
    }

    public string GetCutsceneAnim() {
        // An explicit animation wins until FinishCutscene clears it; otherwise null during the
        // listen delay, then "Listen".
        if (cutsceneAnim != null)
            return cutsceneAnim;
        if (delayListenTimer.Active())
            return null;
        return "Listen";
    }

    public void SetCheckpoint(Checkpoint cp) {
        checkpoint = cp;
    }

    public void QuitGame() {
        // Saves before loading the main menu; ChangeScene below does not save.
        SaveHandler.SaveFile(save, numSaveFile);
        SceneManager.LoadScene("MainMenu");
    }

    public static bool CheckSetting(Setting sett) {
        // Without an instance, e.g. before Awake or in a scene without a hub, every setting reads
        // as false.
        if (!Instance)
            return false;
        return Instance.setting == sett;
    }

    public Mode GetMode() {
        return mode;
    }

    public Save GetSave() {
        return save;
    }

    public bool HitlagActive() {
        return hitlagTimer.Active();
    }

    public void ResetHitlag(HitlagType hitlagType, bool shake=true) {
        float length;
        switch (hitlagType) {
            case HitlagType.SHORT:
                length = 1.4f;
                break;
            case HitlagType.NORMAL:
                length = 2.1f;
                break;
            case HitlagType.LONG:
                length = HITLAG_LONG;
                break;
            case HitlagType.NONE:
                length = DEADZONE;
                break;
            default:
                length = 2.1f;
                break;
        }
        // Under the 0.05 timescale set in Update; NONE still gives a short 0.1 slowdown.
        hitlagTimer.Reset(length);
    }

    public Player GetPlayer() {
        return player;
    }

    /// <summary>
    /// Static but reads Instance; e.g. GetModeSetting(3, 5, 8) returns 3 on EASY, 8 on HARD, else
    /// 5.
    /// </summary>
    public static T GetModeSetting<T>(T easy, T normal, T hard) {
        if(Instance.GetMode().Equals(Mode.EASY)) {
            return easy;
        } else if(Instance.GetMode().Equals(Mode.HARD)) {
            return hard;
        }
        return normal;
    }


    public void EquipHoverBoots(bool n) {
        if (n) {
            // Picks the repeat cutscene by the FIRST_HOVER_BOOTS flag, which this method does not
            // set.
            if (save.GetFlag("FIRST_HOVER_BOOTS").On())
                SetCutscene(bootsEquipRepeatCutscene);
            else
                SetCutscene(bootsEquipCutscene);
        }
        else
            SetCutscene(bootsRemoveCutscene);
    }

    public void ChangeScene(string name) {
        SceneManager.LoadScene(name);
    }
}
