// Builds the "MainMenu" scene in code, as the editor would have saved it: the camera with its CRT
// filter, the preference and menu handlers, the title, file select, delete, options and loading
// menus, and the sleeping dragon behind them. Art is blank placeholder.
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class MainMenuScene
{
    // Options are stacked this far apart on their page.
    const float OptionSpacing = 80;

    public static void Build()
    {
        Transform prefabs = SceneParts.PrefabHolder();
        Save savePrefab = SceneParts.Add<Save>("Save", prefabs);

        // Camera: the CRT filter is switched by the preferences.
        GameObject cam = SceneParts.Object("Main Camera", null, typeof(Camera), typeof(AudioListener), typeof(CRTEffect), typeof(CRTOnCamera));
        cam.tag = "MainCamera";
        CRTEffect crt = cam.GetComponent<CRTEffect>();
        crt.material = new Material();

        PlayerPrefHandler prefs = SceneParts.Add<PlayerPrefHandler>("PlayerPrefHandler", null);
        prefs.blurFilter = crt;

        PlayerInput input = SceneParts.Add<PlayerInput>("PlayerInput", null);

        MenuHandler menus = SceneParts.Add<MenuHandler>("MenuHandler", null);
        menus.menuMove = SceneParts.Sound("MenuMove", menus.transform, 0.1f);
        menus.menuSelect = SceneParts.Sound("MenuSelect", menus.transform, 0.1f);
        menus.menuPageFlip = SceneParts.Sound("MenuPageFlip", menus.transform, 0.1f);

        DragonMainMenu dragon = Dragon();

        Transform canvas = SceneParts.Ui("Canvas", null).transform;

        // The menus first, so options can point at any of them.
        GenericMenu title = MenuOf<GenericMenu>("TitleMenu", canvas, input);
        title.canEscape = false;
        FileSelectMenu fileSelect = MenuOf<FileSelectMenu>("FileSelectMenu", canvas, input);
        fileSelect.escapeMenu = title;
        GenericMenu delete = MenuOf<GenericMenu>("DeleteMenu", canvas, input);
        delete.escapeMenu = fileSelect;
        GenericMenu options = MenuOf<GenericMenu>("OptionsMenu", canvas, input);
        options.escapeMenu = title;
        options.savePrefsOnExit = true;
        LoadingMenu loading = MenuOf<LoadingMenu>("LoadingMenu", canvas, input);
        SceneParts.Ui("Page", loading.transform, typeof(Page));
        menus.startMenu = title;

        // Title: start, options, exit.
        Transform page = CursorPageOf(title);
        Option<MO_CHANGE_MENU>("Start", page, 0).menuScreen = fileSelect;
        Option<MO_CHANGE_MENU>("Options", page, 1).menuScreen = options;
        Option<MO_EXIT_GAME>("Exit", page, 2);

        // File select: one row a slot, each loading it; then the way to the delete menu.
        page = CursorPageOf(fileSelect);
        for (int num = 1; num <= 3; num++)
        {
            MO_LOAD_FILE load = Option<MO_LOAD_FILE>("File" + num, page, num - 1);
            load.num = num;
            load.loadMenu = loading;
            load.dragonMainMenu = dragon;

            FileRow row = load.gameObject.AddComponent<FileRow>();
            row.num = num;
            row.savePrefab = savePrefab;
            row.stringNewFile = SceneParts.Text("FILE_NEW");
            row.textDisplayFellaCount = SceneParts.Ui("FellaCount", load.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
            row.spriteFella = SceneParts.Ui("SpriteFella", load.transform, typeof(Image));
            row.spriteAllFellas = SceneParts.Ui("SpriteAllFellas", load.transform, typeof(Image));
            row.spriteAllCards = SceneParts.Ui("SpriteAllCards", load.transform, typeof(Image));
        }
        Option<MO_CHANGE_MENU>("Delete", page, 3).menuScreen = delete;

        // Delete: one option a slot; each goes back to the file select.
        page = CursorPageOf(delete);
        for (int num = 1; num <= 3; num++)
        {
            MO_DELETE_FILE del = Option<MO_DELETE_FILE>("DeleteFile" + num, page, num - 1);
            del.num = num;
            del.menuScreen = fileSelect;
        }

        // Options: volume, camera sensitivity with its display, axis inversion.
        page = CursorPageOf(options);
        Option<MO_VolumeControl>("VolumeUp", page, 0).direction = 1;
        Option<MO_VolumeControl>("VolumeDown", page, 1).direction = -1;
        Option<MO_CAMERA_SENSITIVITY>("SensitivityUp", page, 2).direction = 1;
        Option<MO_CAMERA_SENSITIVITY>("SensitivityDown", page, 3).direction = -1;
        SceneParts.Ui("SensitivityDisplay", page, typeof(TextMeshProUGUI), typeof(CameraSensitivityDisplay));
        Axis("AxisX", page, 4, false);
        Axis("AxisY", page, 5, true);
    }

    static T MenuOf<T>(string name, Transform canvas, PlayerInput input) where T : MenuScreen
    {
        T menu = SceneParts.Ui(name, canvas, typeof(T)).GetComponent<T>();
        menu.playerInput = input;
        return menu;
    }

    // The menu's one page, with the cursor image.
    public static Transform CursorPageOf(MenuScreen menu)
    {
        CursorPage page = SceneParts.Ui("Page", menu.transform, typeof(CursorPage)).GetComponent<CursorPage>();
        page.cursorImage = SceneParts.Ui("Cursor", page.transform, typeof(Image)).GetComponent<Image>();
        return page.transform;
    }

    // An option at its row on the page; its first child is the background graphic.
    public static T Option<T>(string name, Transform page, int row) where T : MenuOption
    {
        GameObject go = SceneParts.Ui(name, page, typeof(T));
        ((RectTransform)go.transform).anchoredPosition = new Vector2(0, -OptionSpacing * row);
        Image bg = SceneParts.Ui("BG", go.transform, typeof(Image)).GetComponent<Image>();
        bg.rectTransform.rect = new Rect(0, 0, 400, 60);
        return go.GetComponent<T>();
    }

    static void Axis(string name, Transform page, int row, bool isY)
    {
        MO_AXIS axis = Option<MO_AXIS>(name, page, row);
        axis.isY = isY;
        axis.text = SceneParts.Ui("Text", axis.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        axis.onStr = SceneParts.Text("OPTION_ON");
        axis.offStr = SceneParts.Text("OPTION_OFF");
    }

    // The dragon asleep behind the menus: its eye is material 6.
    static DragonMainMenu Dragon()
    {
        GameObject go = SceneParts.Object("DragonMainMenu", null, typeof(Animator), typeof(DragonMainMenu));
        DragonMainMenu dragon = go.GetComponent<DragonMainMenu>();
        dragon.meshRenderer = SceneParts.Add<SkinnedMeshRenderer>("Mesh", go.transform);
        Material[] mats = new Material[7];
        for (int i = 0; i < mats.Length; i++)
        {
            mats[i] = new Material();
        }
        dragon.meshRenderer.sharedMaterials = mats;
        dragon.texEyesClosed = new Texture();
        dragon.texEyesOpen = new Texture();
        dragon.sfxGrunt = SceneParts.Sound("Grunt", go.transform);
        return dragon;
    }
}
