// Builds the "Game" scene in code, as the editor would have saved it: the camera, the handlers the
// hub and the player read (preferences, music, ambience, sounds, footsteps, tutorials, cameras,
// menus), the HUD, the save, one World with the three start Areas, the player, the cutscenes the
// hub plays, the hub itself and, after it, the pause menu with the encyclopedia. Art is blank
// placeholder; prefabs sleep under an inactive holder.
using System;
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class GameScene
{
    public static void Build()
    {
        // Made first so every helper below can put copy-only objects (the save template, the
        // player's path, projectile parts, message cutscenes, the warp option) under this one
        // holder.
        Transform prefabs = SceneParts.PrefabHolder();

        // Objects wake in the order they are made: the preferences and the music wake before the
        // hub, whose Awake may save (preferences) and activates the start area (music).
        GameObject cam = SceneParts.Object("Main Camera", null, typeof(Camera), typeof(AudioListener), typeof(CinemachineBrain),
            typeof(CameraScript), typeof(CRTEffect), typeof(SphereCollider), typeof(Rigidbody));
        // Unity's Camera.main finds the camera by this tag.
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 2, -4);
        // The CRT effect draws the camera image through this material. The same component is
        // handed to the preferences below as blurFilter, so both act on one effect.
        cam.GetComponent<CRTEffect>().material = new Material();
        // In Unity, trigger overlaps are only reported when one side has a Rigidbody. The body is
        // made kinematic so physics never pushes the camera around.
        cam.GetComponent<SphereCollider>().isTrigger = true;
        cam.GetComponent<Rigidbody>().isKinematic = true;
        SceneParts.Add<CinemachineImpulseSource>("Impulse", cam.transform);

        // Made after the camera because it takes the camera's CRTEffect.
        PlayerPrefHandler prefs = SceneParts.Add<PlayerPrefHandler>("PlayerPrefHandler", null);
        prefs.blurFilter = cam.GetComponent<CRTEffect>();

        // The true flag makes this the song handler, which also gets a menu track. The ambience
        // handler gets only the alternate track.
        MusicHandler music = Music("MusicHandler", true);
        MusicHandler ambience = Music("AmbienceHandler", false);

        // This one PlayerInput is shared by the player, the camera handler, every menu screen and
        // the hub.
        PlayerInput input = SceneParts.Add<PlayerInput>("PlayerInput", null);
        // The save is an instance of the save prefab.
        Save save = UnityEngine.Object.Instantiate(SceneParts.Add<Save>("Save", prefabs));
        // Unity adds a "(Clone)" suffix to the name of an instantiated copy, so the plain name is
        // set back here. The copy is made with no parent, so it sits at the scene root, outside
        // the inactive holder. Save.GetFlag and SetFlag need Save.Initialize to have built the
        // flag lookup before they are called.
        save.name = "Save";
        Config config = SceneParts.Add<Config>("Config", null);

        StockSFX stock = SceneParts.Add<StockSFX>("StockSFX", null);
        // Reflection over the public fields gives every AudioSource field of StockSFX a child
        // sound named after that field. A new AudioSource field is therefore filled with no change
        // here; fields of other types are left unset.
        foreach (var field in typeof(StockSFX).GetFields())
        {
            if (field.FieldType == typeof(AudioSource))
            {
                field.SetValue(stock, SceneParts.Sound(field.Name, stock.transform));
            }
        }

        FootstepHandler footsteps = SceneParts.Add<FootstepHandler>("FootstepHandler", null);
        List<FootstepHandler.FootstepTypeList> lists = new List<FootstepHandler.FootstepTypeList>();
        // Adds one list for each FootstepType value, each with empty material and name lists.
        // After this, ftLists has exactly one entry for every type.
        foreach (FootstepHandler.FootstepType type in Enum.GetValues(typeof(FootstepHandler.FootstepType)))
        {
            lists.Add(new FootstepHandler.FootstepTypeList { ft = type, mats = new List<Material>(), names = new List<string>() });
        }
        footsteps.ftLists = lists.ToArray();

        // This canvas holds the HUD, the tutorial panel and the darkening backdrop. The pause menu
        // and the debug menu get their own canvases later.
        Transform canvas = SceneParts.Ui("Canvas", null).transform;
        UIController ui = Hud(canvas, prefabs);
        // The camera script and the HUD share one water tint image, so Hud has to run before this
        // line.
        cam.GetComponent<CameraScript>().waterTint = ui.waterTint;
        TutorialPanel(canvas);
        GameObject darkenBG = SceneParts.Ui("DarkenBG", canvas, typeof(RawImage));
        darkenBG.SetActive(false);

        // The two arrays pair up by index: 0 is the new-file start, 1 the normal start and 2 the
        // corrupt start. The hub fields below read them in that order.
        World world = StartWorld(out Area[] areas, out GameObject[] starts);
        // The player is placed at the new-file area's position, before any area is awake.
        Player player = Player(input, prefabs, areas[0].transform);

        CameraHandler cameras = Cameras(input, player, cam.GetComponent<CinemachineBrain>());
        // This cast holds because Cameras stores a CinemachineFreeLook in standardCam.
        prefs.fl = (CinemachineFreeLook)cameras.standardCam;

        // startMenu is left unset, so MenuHandler.Start opens nothing and play begins with no menu
        // open. pauseMenu is assigned at the very end.
        MenuHandler menus = SceneParts.Add<MenuHandler>("MenuHandler", null);
        menus.menuMove = SceneParts.Sound("MenuMove", menus.transform, 0.1f);
        // MenuHandler.SetMenu plays this sound itself when playSound is passed.
        menus.menuSelect = SceneParts.Sound("MenuSelect", menus.transform, 0.1f);
        menus.menuPageFlip = SceneParts.Sound("MenuPageFlip", menus.transform, 0.1f);

        GlobalHub hub = SceneParts.Add<GlobalHub>("GlobalHub", null);
        hub.setting = GlobalHub.Setting.RELEASE;
        hub.gCam = cam.GetComponent<Camera>();
        hub.player = player;
        hub.save = save;
        hub.config = config;
        hub.playerInput = input;
        hub.cameraHandler = cameras;
        hub.cameraScript = cam.GetComponent<CameraScript>();
        hub.musicHandler = music;
        hub.ambienceHandler = ambience;
        hub.darkenBG = darkenBG;
        // The debug menu gets the world's transform as the origin its warp options land on.
        hub.debugWorldSelect = DebugWorldSelect(canvas, input, prefabs, world.transform);
        // Area and position pairs share an index, so each start object lies inside the area it is
        // paired with.
        hub.areaStartNewFile = areas[0];
        hub.areaStartNormal = areas[1];
        hub.areaStartCorrupt = areas[2];
        hub.positionStartNewFile = starts[0];
        hub.positionStartNormal = starts[1];
        hub.positionStartCorrupt = starts[2];
        // Runs after the hub's fields are set and before the pause menu is made, so the hub's
        // cutscene fields are filled when the pause menu's icons wake.
        Cutscenes(hub, prefabs);

        // The pause menu has its own canvas, made after the hub: its item icons read the hub's
        // save when they wake.
        PauseMenu pause = PauseMenu(SceneParts.Ui("MenuCanvas", null).transform, input, world);
        // The same menu is handed to both. With no menu open, MenuHandler.PauseAction opens it;
        // with a menu open, it calls that menu's Escape instead.
        menus.pauseMenu = pause;
        ui.pauseMenu = pause;
    }

    static T UiAdd<T>(string name, Transform parent) where T : Component
    {
        // Shorthand: makes a UI object with a component of type T and returns that component.
        return SceneParts.Ui(name, parent, typeof(T)).GetComponent<T>();
    }

    // A UI graphic that fades in and out.
    static UIElementFade Fade<T>(string name, Transform parent) where T : MaskableGraphic
    {
        UIElementFade fade = SceneParts.Ui(name, parent, typeof(T), typeof(UIElementFade)).GetComponent<UIElementFade>();
        // Every fade made through this helper shares these three values.
        fade.fullTime = 120;
        fade.fadeTime = 30;
        fade.maxAlpha = 1;
        return fade;
    }

    // A sound group: two or more sources to pick from.
    static AudioGroup Group(string name, Transform parent)
    {
        AudioGroup group = SceneParts.Add<AudioGroup>(name, parent);
        // The two sources are children named after the group, for example "jumpSFX1" and
        // "jumpSFX2" for a field named jumpSFX.
        SceneParts.Sound(name + "1", group.transform);
        SceneParts.Sound(name + "2", group.transform);
        return group;
    }

    static ParticleSystem Particles(string name, Transform parent)
    {
        return SceneParts.Add<ParticleSystem>(name, parent);
    }

    // Music or ambience: its own source and low-pass filter, and the alternate (and menu) tracks.
    static MusicHandler Music(string name, bool song)
    {
        GameObject go = SceneParts.Object(name, null, typeof(AudioSource), typeof(AudioLowPassFilter), typeof(MusicHandler));
        // The main source loops. The alternate and menu tracks pass true as Sound's last argument,
        // as the player's wind and swim sounds do.
        go.GetComponent<AudioSource>().loop = true;
        MusicHandler music = go.GetComponent<MusicHandler>();
        music.song = song;
        music.audioAlt = SceneParts.Sound("Alt", go.transform, 1, true);
        if (song)
        {
            // Only the song handler gets a menu track. The ambience handler's audioMenu is left
            // unset.
            music.audioMenu = SceneParts.Sound("Menu", go.transform, 1, true);
        }
        return music;
    }

    // The HUD and the dialog box, with the template the plain-text dialogs are copied from.
    static UIController Hud(Transform canvas, Transform prefabs)
    {
        // The controller lives on the canvas object itself, not on a child.
        UIController ui = canvas.gameObject.AddComponent<UIController>();
        ui.screenFade = UiAdd<RawImage>("ScreenFade", canvas);
        ui.waterTint = UiAdd<RawImage>("WaterTint", canvas);
        ui.reticle = Fade<Image>("Reticle", canvas);
        ui.worldTitle = Fade<TextMeshProUGUI>("WorldTitle", canvas);
        // Fade returns the UIElementFade. GetComponent then takes the graphic that sits beside it
        // on the same object.
        ui.collectibleCounter = Fade<TextMeshProUGUI>("CollectibleCounter", canvas).GetComponent<TextMeshProUGUI>();
        ui.collectibleRenderer = Fade<RawImage>("CollectibleRenderer", canvas).GetComponent<RawImage>();
        List<UIController.CollectibleModel> models = new List<UIController.CollectibleModel>();
        foreach (Collectible.CollectibleType type in Enum.GetValues(typeof(Collectible.CollectibleType)))
        {
            // Adds one model object per CollectibleType under the renderer, named after the type.
            // FELLA, for example, gives "ModelFELLA".
            models.Add(new UIController.CollectibleModel { type = type, model = SceneParts.Object("Model" + type, ui.collectibleRenderer.transform) });
        }
        ui.collectibleModels = models.ToArray();
        ui.time = UiAdd<TextMeshProUGUI>("Time", canvas);
        // The timer text and the clock start hidden.
        ui.time.gameObject.SetActive(false);
        ui.clock = UiAdd<Image>("Clock", canvas);
        ui.clock.gameObject.SetActive(false);
        ui.controls = SceneParts.Ui("Controls", canvas);

        GameObject dialog = SceneParts.Ui("DialogGraphic", canvas, typeof(Image), typeof(DialogGraphic));
        // With x and y scaled to zero, the box draws nothing until something scales it up.
        dialog.transform.localScale = new Vector3(0, 0, 1);
        ui.dialogGraphic = dialog.GetComponent<DialogGraphic>();
        ui.dialogGraphic.appear = SceneParts.Sound("Appear", dialog.transform);
        ui.dialogGraphic.disappear = SceneParts.Sound("Disappear", dialog.transform);
        // The text object carries its own AudioSource beside TeleType and the text component.
        GameObject text = SceneParts.Ui("Text", dialog.transform, typeof(TextMeshProUGUI), typeof(TeleType), typeof(AudioSource));
        text.GetComponent<AudioSource>().clip = new AudioClip(0.05f);
        ui.dialogName = SceneParts.Ui("DialogName", canvas, typeof(Image));
        // The name plate's text is a child of the plate.
        UiAdd<TextMeshProUGUI>("Text", ui.dialogName.transform);
        ui.textContinueButton = UiAdd<Image>("ContinueButton", canvas);
        ui.textContinueButton.gameObject.SetActive(false);

        // A null key becomes an empty text key, because this box is only a template. It is set to
        // destroy itself on finish, so copies made from it remove themselves after they play.
        ui.dialogBaseCutscene = Message("DialogBaseCutscene", prefabs, null);
        ui.dialogBaseCutscene.destroyOnFinish = true;
        return ui;
    }

    // The tutorial panel and one node a tutorial type.
    static void TutorialPanel(Transform canvas)
    {
        TutorialHandler tutorials = SceneParts.Ui("TutorialHandler", canvas, typeof(TutorialHandler)).GetComponent<TutorialHandler>();
        // dialogUI ends up holding the panel, name and info fades, in that order.
        tutorials.dialogUI = new List<UIElementFade> { Fade<Image>("Panel", tutorials.transform) };
        tutorials.textUIName = Fade<TextMeshProUGUI>("Name", tutorials.transform).GetComponent<TextMeshProUGUI>();
        tutorials.textUIInfo = Fade<TextMeshProUGUI>("Info", tutorials.transform).GetComponent<TextMeshProUGUI>();
        tutorials.dialogUI.Add(tutorials.textUIName.GetComponent<UIElementFade>());
        tutorials.dialogUI.Add(tutorials.textUIInfo.GetComponent<UIElementFade>());
        // Adds one node per TutorialType value. Each node takes four text keys built from the
        // type's name: one for the name and one each for keyboard, controller and Switch controls.
        foreach (TutorialNode.TutorialType type in Enum.GetValues(typeof(TutorialNode.TutorialType)))
        {
            TutorialNode node = SceneParts.Add<TutorialNode>("Tutorial" + type, tutorials.transform);
            node.type = type;
            node.strName = SceneParts.Text("TUTORIAL_" + type + "_NAME");
            node.strControlKeyboard = SceneParts.Text("TUTORIAL_" + type + "_KEYBOARD");
            node.strControlController = SceneParts.Text("TUTORIAL_" + type + "_CONTROLLER");
            node.strControlSwitch = SceneParts.Text("TUTORIAL_" + type + "_SWITCH");
        }
    }

    // One world with the three start areas (new file, normal, corrupt), asleep until the hub
    // activates one. Only one area is awake at a time, so they share the place: each has its floor
    // (top at height 0) around the world's origin and its start a few steps apart.
    static World StartWorld(out Area[] areas, out GameObject[] starts)
    {
        // The GameObject name "World" is the world's id. Its per-world save counts are keyed by
        // "World", and its entered flag is "WORLD_ENTERED_World". painting stays false, so the
        // painting message never applies to this world.
        World world = SceneParts.Add<World>("World", null);
        world.displayName = SceneParts.Text("WORLD_START");
        string[] names = { "AreaNewFile", "AreaNormal", "AreaCorrupt" };
        areas = new Area[names.Length];
        starts = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            Area area = SceneParts.Add<Area>(names[i], world.transform);
            // The display key is the area name in upper case, for example "AREANEWFILE".
            area.displayName = SceneParts.Text(names[i].ToUpperInvariant());
            area.song = new AudioClip(60);
            area.ambience = new AudioClip(60);
            // An empty array rather than null, so the area has no cleaners to run.
            area.cleaners = new CleanUp[0];
            BoxCollider floor = SceneParts.Add<BoxCollider>("Floor", area.transform);
            // The box is 1 high and centred half a unit down, so it spans heights -1 to 0. Its 40
            // by 40 size reaches 20 units each way from the area's origin.
            floor.center = new Vector3(0, -0.5f, 0);
            floor.size = new Vector3(40, 1, 40);
            starts[i] = SceneParts.Object("Start", area.transform);
            // The starts sit at z = 0, 8 and 16 for the new-file, normal and corrupt areas.
            starts[i].transform.localPosition = new Vector3(0, 0, 8 * i);
            area.gameObject.SetActive(false);
            areas[i] = area;
        }
        // What the world holds, as the totals count it.
        world.MAX_FELLAS = 3;
        world.MAX_NOTES = 5;
        world.MAX_CARDS = 2;
        return world;
    }

    // The player: controller, model with animator and face, the check and anchor children, effects
    // and sounds.
    static Player Player(PlayerInput input, Transform prefabs, Transform start)
    {
        GameObject go = SceneParts.Object("Player", null, typeof(CharacterController), typeof(OnPath), typeof(Player));
        go.tag = "Player";
        // Uses the transform passed in, here the new-file area's root.
        go.transform.position = start.position;
        CharacterController cc = go.GetComponent<CharacterController>();
        // A capsule of height 1 centred at y 0.5 runs from y 0 to y 1, so the object's origin sits
        // at the player's feet.
        cc.height = 1;
        cc.radius = 0.3f;
        cc.center = new Vector3(0, 0.5f, 0);
        Player player = go.GetComponent<Player>();
        player.playerInput = input;

        // Child 0 is the model.
        GameObject model = SceneParts.Object("Model", go.transform, typeof(Animator));
        GameObject body = SceneParts.Object("Body", model.transform, typeof(SkinnedMeshRenderer), typeof(PlayerFace));
        Material eye = new Material { name = "eye" };
        Material mouth = new Material { name = "mouth" };
        // The material slots are body, eye and mouth at indices 0, 1 and 2. The eye and mouth
        // slots are the same objects as the eye and mouth variables.
        body.GetComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material { name = "body" }, eye, mouth };
        PlayerFace face = body.GetComponent<PlayerFace>();
        // All six eye fields point to one texture object, and all four mouth fields point to
        // another.
        face.eyeOpen = face.eyeClosed = face.eyeDetermined = face.eyeHurt = face.eyePuff = face.eyeScared = new Texture();
        face.mouthNormal = face.mouthGrimace = face.mouthOpen = face.mouthPuff = new Texture();

        // Its path, off until a cutscene puts the player on it.
        OnPath onPath = go.GetComponent<OnPath>();
        // The path lives under the prefab holder and has a single node.
        onPath.path = SceneParts.Add<Path>("PlayerPath", prefabs);
        SceneParts.Add<PathNode>("Node", onPath.path.transform);
        onPath.enabled = false;

        // The wall check finds what it touches on Default; on layer 2 it does not find itself. Its
        // kinematic body lets PLAYER triggers (which look for the CollisionCheck) see it.
        GameObject wall = SceneParts.Object("WallCheck", go.transform, typeof(BoxCollider), typeof(CollisionCheck), typeof(Rigidbody));
        // Layer 2 is Unity's built-in Ignore Raycast layer.
        wall.GetComponent<Rigidbody>().isKinematic = true;
        wall.layer = 2;
        wall.transform.localPosition = new Vector3(0, 0.5f, 0);
        wall.GetComponent<BoxCollider>().isTrigger = true;
        // The check is 0.7 wide and deep, slightly wider than the capsule's 0.6 diameter, so it
        // touches walls before the controller does. It is 0.6 tall and centred at y 0.5.
        wall.GetComponent<BoxCollider>().size = new Vector3(0.7f, 0.6f, 0.7f);
        player.wallCheck = wall.GetComponent<CollisionCheck>();

        PlayFootstep steps = SceneParts.Add<PlayFootstep>("PlayFootstep", go.transform);
        // Each surface gets its own child sound, all made with the same 0.2f argument.
        steps.grass = SceneParts.Sound("Grass", steps.transform, 0.2f);
        steps.stone = SceneParts.Sound("Stone", steps.transform, 0.2f);
        steps.sand = SceneParts.Sound("Sand", steps.transform, 0.2f);
        steps.water = SceneParts.Sound("Water", steps.transform, 0.2f);
        steps.wood = SceneParts.Sound("Wood", steps.transform, 0.2f);
        steps.metal = SceneParts.Sound("Metal", steps.transform, 0.2f);
        steps.jingle = SceneParts.Sound("Jingle", steps.transform, 0.2f);

        player.attackGFX = SceneParts.Object("AttackGFX", model.transform);
        player.attackAirGFX = SceneParts.Object("AttackAirGFX", model.transform);
        player.interactBubble = SceneParts.Object("InteractBubble", go.transform);
        player.skull = SceneParts.Object("Skull", model.transform);
        player.camCenterObj = SceneParts.Object("CamCenter", null);
        player.lookAtFirstPerson = SceneParts.Object("LookAtFirstPerson", go.transform);
        player.collectibleBase = SceneParts.Object("CollectibleBase", go.transform);
        player.rollCarryableObjectPlacement = SceneParts.Object("CarryPlacement", model.transform);
        // The skill mesh lists start empty, so showing or hiding a skill's mesh touches no
        // objects.
        player.attackMesh = new List<GameObject>();
        player.hoverMesh = new List<GameObject>();
        player.diveMesh = new List<GameObject>();
        player.projectileMesh = new List<GameObject>();
        player.flightMesh = new List<GameObject>();
        player.hoverBootsMesh = new List<GameObject>();

        // Every public field of Player whose type is ParticleSystem, AudioSource or AudioGroup is
        // filled here and named after its field. Fields of other types, such as those set above,
        // are left alone.
        foreach (var field in typeof(Player).GetFields())
        {
            if (field.FieldType == typeof(ParticleSystem))
            {
                field.SetValue(player, Particles(field.Name, go.transform));
            }
            else if (field.FieldType == typeof(AudioSource))
            {
                // The last argument is true only for windSFX and swimSFX.
                field.SetValue(player, SceneParts.Sound(field.Name, go.transform, 1, field.Name == "windSFX" || field.Name == "swimSFX"));
            }
            else if (field.FieldType == typeof(AudioGroup))
            {
                field.SetValue(player, Group(field.Name, go.transform));
            }
        }
        // bubbleFX is read after the field loop, which is where this method fills the player's
        // typed fields. The looping bubble sound goes on the same object as that effect.
        AudioSource bubbles = player.bubbleFX.gameObject.AddComponent<AudioSource>();
        bubbles.clip = new AudioClip(1);
        bubbles.loop = true;
        player.diveFX = SceneParts.Object("DiveFX", model.transform);

        // Prefabs it makes copies of.
        player.dryPrefab = SceneParts.Object("DryPuff", prefabs, typeof(ParticleSystem));
        Projectile projectile = SceneParts.Add<Projectile>("Projectile", prefabs);
        SceneParts.Object("Model", projectile.transform);
        projectile.destructionEffect = SceneParts.Object("ProjectileBurst", prefabs, typeof(ParticleSystem));
        projectile.endEffect = SceneParts.Object("ProjectileEnd", prefabs, typeof(ParticleSystem));
        // Each projectile sound object gets an AudioSolo beside its source, and that AudioSolo is
        // what the projectile keeps.
        projectile.createSound = SceneParts.Sound("Create", projectile.transform).gameObject.AddComponent<AudioSolo>();
        projectile.popSound = SceneParts.Sound("Pop", projectile.transform).gameObject.AddComponent<AudioSolo>();
        player.projectilePrefab = projectile;
        return player;
    }

    // The virtual cameras the handler picks from: a free look with three orbits, first person,
    // wind-up, and the trigger and cutscene cameras placed by a transposer.
    static CameraHandler Cameras(PlayerInput input, Player player, CinemachineBrain brain)
    {
        CameraHandler cameras = SceneParts.Add<CameraHandler>("CameraHandler", null);
        cameras.playerInput = input;
        cameras.brain = brain;
        cameras.standardCam = SceneParts.Add<CinemachineFreeLook>("StandardCam", cameras.transform);
        // The free look and wind-up cameras aim at the player's CamCenter object. The first-person
        // camera aims at LookAtFirstPerson.
        cameras.standardCam.LookAt = player.camCenterObj.transform;
        cameras.firstPersonCam = SceneParts.Add<CinemachineVirtualCamera>("FirstPersonCam", cameras.transform);
        cameras.firstPersonCam.LookAt = player.lookAtFirstPerson.transform;
        cameras.windUpCam = SceneParts.Add<CinemachineVirtualCamera>("WindUpCam", cameras.transform);
        cameras.windUpCam.LookAt = player.camCenterObj.transform;
        // The trigger and cutscene cameras each have a CinemachineTransposer on the same object as
        // the virtual camera.
        cameras.triggerCam = SceneParts.Object("TriggerCam", cameras.transform, typeof(CinemachineVirtualCamera), typeof(CinemachineTransposer)).GetComponent<CinemachineVirtualCamera>();
        cameras.cutsceneCam = SceneParts.Object("CutsceneCam", cameras.transform, typeof(CinemachineVirtualCamera), typeof(CinemachineTransposer)).GetComponent<CinemachineVirtualCamera>();
        return cameras;
    }

    // A menu screen on the canvas.
    static T MenuOf<T>(string name, Transform canvas, PlayerInput input) where T : MenuScreen
    {
        T menu = UiAdd<T>(name, canvas);
        menu.playerInput = input;
        // Each menu starts at zero scale, so it is invisible until opened.
        menu.transform.localScale = Vector3.zero;
        return menu;
    }

    static T PageOf<T>(string name, MenuScreen menu) where T : CursorPage
    {
        T page = UiAdd<T>(name, menu.transform);
        // Each page gets its own cursor image as a child.
        page.cursorImage = UiAdd<Image>("Cursor", page.transform);
        return page;
    }

    // An option at its row on a page; its first child is the background graphic.
    static T Option<T>(string name, Transform page, int row) where T : MenuOption
    {
        T option = UiAdd<T>(name, page);
        ((RectTransform)option.transform).anchoredPosition = new Vector2(0, -80 * row);
        UiAdd<Image>("BG", option.transform).rectTransform.rect = new Rect(0, 0, 400, 60);
        option.text = UiAdd<TextMeshProUGUI>("Text", option.transform);
        return option;
    }

    // The pause menu: the world's name and totals, a story item's icon, quit and the encyclopedia
    // on the first page, the world's row on the second.
    static PauseMenu PauseMenu(Transform canvas, PlayerInput input, World world)
    {
        PauseMenu pause = MenuOf<PauseMenu>("PauseMenu", canvas, input);
        pause.flipLeftImage = UiAdd<Image>("FlipLeft", pause.transform);
        pause.flipRightImage = UiAdd<Image>("FlipRight", pause.transform);
        CursorPage page = PageOf<CursorPage>("Page", pause);
        pause.worldName = UiAdd<TextMeshProUGUI>("WorldName", page.transform);
        pause.totalFellas = UiAdd<TextMeshProUGUI>("TotalFellas", page.transform);
        pause.totalNotes = UiAdd<TextMeshProUGUI>("TotalNotes", page.transform);
        pause.totalGratitude = UiAdd<TextMeshProUGUI>("TotalGratitude", page.transform);
        pause.sageReminder = SceneParts.Ui("SageReminder", page.transform, typeof(TextMeshProUGUI));
        // The icon is tied to the save flag "ITEM_PRINCESS_1".
        UiAdd<Image>("ItemPrincess1", page.transform).gameObject.AddComponent<InventoryScreenItem>().flag = "ITEM_PRINCESS_1";
        Option<MO_QUIT_GAME>("Quit", page.transform, 0);
        // Choosing Encyclopedia, on row 1 of the first page, switches the menu to the encyclopedia
        // built here.
        Option<MO_CHANGE_MENU>("Encyclopedia", page.transform, 1).menuScreen = Encyclopedia(canvas, input, pause);

        CursorPage totals = PageOf<CursorPage>("Totals", pause);
        // There is one totals row per world, and this world has only one. The row is named
        // "RowWorld".
        TotalsRow row = Option<TotalsRow>("Row" + world.name, totals.transform, 0);
        row.world = world;
        row.bg = row.GetComponentInChildren<Image>();
        row.worldName = row.text;
        // Two colour pairs: incomplete or complete, and not entered or entered.
        row.colorIncomplete = Color.white;
        row.colorComplete = Color.yellow;
        row.colorNotEntered = Color.grey;
        row.colorEntered = Color.blue;
        // Each count type gets its own holder with current and max texts, and both texts are
        // written straight into the row's fields.
        row.fellaTotals = Totals("Fellas", row.transform, out row.currentFellas, out row.maxFellas);
        row.noteTotals = Totals("Notes", row.transform, out row.currentNotes, out row.maxNotes);
        row.cardTotals = Totals("Cards", row.transform, out row.currentCards, out row.maxCards);
        return pause;
    }

    // The encyclopedia: the chosen entry's name, text and element, one page of entries and the
    // default entry that locked ones show. Escape goes back to the pause menu.
    static Encyclopedia Encyclopedia(Transform canvas, PlayerInput input, PauseMenu pause)
    {
        Encyclopedia enc = MenuOf<Encyclopedia>("Encyclopedia", canvas, input);
        // Escape from the encyclopedia leads back to the pause menu.
        enc.escapeMenu = pause;
        enc.nameTextbox = UiAdd<TextMeshProUGUI>("Name", enc.transform);
        enc.descTextbox = UiAdd<TextMeshProUGUI>("Desc", enc.transform);
        enc.imageElement = UiAdd<RawImage>("Element", enc.transform);
        enc.texEarth = new Texture();
        enc.texFire = new Texture();
        enc.texWater = new Texture();
        enc.texAir = new Texture();
        enc.texDark = new Texture();
        enc.texNone = new Texture();
        // The default entry sits on the encyclopedia itself rather than on its page, so it is not
        // one of the page's options.
        enc.defaultEntry = Entry("DEFAULT", enc.transform, 0, EncyclopediaEntry.Element.NONE);
        CursorPage page = PageOf<CursorPage>("Page", enc);
        page.parentMenu = enc;
        // Three entries on rows 0 to 2 with earth, fire and water elements. Entry "A" uses the
        // flag "ENC_A" and the texts "ENC_A_NAME" and "ENC_A_DESC".
        Entry("A", page.transform, 0, EncyclopediaEntry.Element.EARTH);
        Entry("B", page.transform, 1, EncyclopediaEntry.Element.FIRE);
        Entry("C", page.transform, 2, EncyclopediaEntry.Element.WATER);
        return enc;
    }

    // An entry: its row, whose text is its name box, its flag, texts and model, hidden until it
    // is chosen.
    static EncyclopediaEntry Entry(string key, Transform parent, int row, EncyclopediaEntry.Element element)
    {
        EncyclopediaEntry entry = Option<EncyclopediaEntry>("Entry" + key, parent, row);
        // The row's own text doubles as the entry's name box.
        entry.nameTextbox = entry.text;
        entry.flag = "ENC_" + key;
        entry.nameLocalizedStr = SceneParts.Text("ENC_" + key + "_NAME");
        entry.entryLocalizedStr = SceneParts.Text("ENC_" + key + "_DESC");
        entry.element = element;
        entry.model = SceneParts.Object("Model", entry.transform);
        entry.model.SetActive(false);
        return entry;
    }

    static GameObject Totals(string name, Transform row, out TextMeshProUGUI current, out TextMeshProUGUI max)
    {
        // The holder is returned so the row keeps both texts together under one object.
        GameObject totals = SceneParts.Ui(name, row);
        current = UiAdd<TextMeshProUGUI>("Current", totals.transform);
        max = UiAdd<TextMeshProUGUI>("Max", totals.transform);
        return totals;
    }

    // The debug world select: one warp option per area, made from the prefab when it opens, each
    // landing on the world's origin.
    static MenuScreen DebugWorldSelect(Transform canvas, PlayerInput input, Transform prefabs, Transform origin)
    {
        GenericMenu menu = MenuOf<GenericMenu>("DebugWorldSelectMenu", canvas, input);
        // The page is the DebugWorldSelect component, but the method returns the GenericMenu that
        // holds it.
        DebugWorldSelect page = PageOf<DebugWorldSelect>("DebugWorldSelect", menu);
        page.currentAreaText = UiAdd<TextMeshProUGUI>("CurrentArea", page.transform);
        page.currentWorldText = UiAdd<TextMeshProUGUI>("CurrentWorld", page.transform);
        // The warp option template is made under the prefab holder at row 0, and copies are made
        // from it.
        page.mo_debug_warp_prefab = Option<MO_DEBUG_WARP>("MO_DEBUG_WARP", prefabs, 0);
        page.origin = origin;
        return menu;
    }

    // A cutscene with its events in order; npcs empty.
    static Cutscene Cutscene(string name, Transform parent)
    {
        Cutscene cutscene = SceneParts.Add<Cutscene>(name, parent);
        cutscene.npcs = new List<NPC>();
        // The flag is an empty string, not null.
        cutscene.flag = "";
        return cutscene;
    }

    // A cutscene that shows one dialog, waiting for the player to close it.
    static Cutscene Message(string name, Transform parent, string key)
    {
        Cutscene cutscene = Cutscene(name, parent);
        GameObject line = SceneParts.Object("Dialog", cutscene.transform, typeof(Dialog), typeof(DialogEvent));
        // With a null key, the dialog text key is the empty string.
        line.GetComponent<Dialog>().text = SceneParts.Text(key ?? "");
        line.GetComponent<DialogEvent>().autoComplete = false;
        return cutscene;
    }

    static Cutscene Death(string name, Transform parent)
    {
        Cutscene cutscene = Cutscene(name, parent);
        // Death cutscenes are marked with deathType and end in a die event.
        cutscene.deathType = true;
        SceneParts.Add<CutsceneDieEvent>("Die", cutscene.transform);
        return cutscene;
    }

    static Cutscene Unlock(string skill, Transform parent)
    {
        Cutscene cutscene = Message("Unlock" + skill, parent, "UNLOCK_" + skill);
        // The flag event is made after the dialog, so it comes second among the cutscene's events.
        // It sets "SKILL_HOVER" for HOVER.
        CutsceneFlagEvent flag = SceneParts.Add<CutsceneFlagEvent>("Flag", cutscene.transform);
        flag.flag = "SKILL_" + skill;
        return cutscene;
    }

    // The cutscenes the hub plays as they are live in the scene; those it copies (messages made
    // per pickup, the item-vanish effect) are prefabs.
    static void Cutscenes(GlobalHub hub, Transform prefabs)
    {
        // The live cutscenes sit under an active holder at the scene root, apart from the prefab
        // holder.
        Transform live = SceneParts.Object("Cutscenes", null).transform;
        hub.deathFall = Death("DeathFall", live);
        hub.deathWound = Death("DeathWound", live);
        hub.deathDrown = Death("DeathDrown", live);
        hub.unlockHoverCutscene = Unlock("HOVER", live);
        hub.unlockDiveCutscene = Unlock("DIVE", live);
        hub.unlockProjectileCutscene = Unlock("PROJECTILE", live);
        hub.unlockFlightCutscene = Unlock("FLIGHT", live);
        hub.gotItemCutscene = Message("GotItem", live, "MESSAGE_GOT_ITEM");
        hub.bootsEquipCutscene = Message("BootsEquip", live, "MESSAGE_BOOTS_EQUIP");
        hub.bootsEquipRepeatCutscene = Message("BootsEquipRepeat", live, "MESSAGE_BOOTS_EQUIP_REPEAT");
        hub.bootsWarnCutscene = Message("BootsWarn", live, "MESSAGE_BOOTS_WARN");
        hub.bootsRemoveCutscene = Message("BootsRemove", live, "MESSAGE_BOOTS_REMOVE");
        hub.dryMessage = Message("DryMessage", live, "MESSAGE_DRY");

        // These four are made under the inactive holder, so only copies of them play.
        hub.firstNoteMessage = Message("FirstNoteMessage", prefabs, "MESSAGE_FIRST_NOTE");
        hub.firstCardMessage = Message("FirstCardMessage", prefabs, "MESSAGE_FIRST_CARD");
        hub.allFellasMessage = Message("AllFellasMessage", prefabs, "MESSAGE_ALL_FELLAS");
        hub.paintingFellaMessage = Message("PaintingFellaMessage", prefabs, "MESSAGE_PAINTING_FELLA");
        foreach (Cutscene copied in new[] { hub.firstNoteMessage, hub.firstCardMessage, hub.allFellasMessage, hub.paintingFellaMessage })
        {
            // Copies of these messages destroy themselves once they finish.
            copied.destroyOnFinish = true;
        }
        // The vanish effect is a plain particle system under the prefab holder.
        hub.cutsceneItemModelDisappear = Particles("ItemModelDisappear", prefabs);
    }
}
