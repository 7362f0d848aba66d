/*
 * Central HUD controller, reached through the static Instance set in Awake. StartDialog builds a
 * Textbox and opens the dialog graphic. Update then drives the Textbox and the TeleType each frame
 * until AdvanceDialog, DialogFinish or auto-completion calls EndTextHelper to clear it.
 * blockAdvanceDialogTimer is restarted whenever a dialog starts, and until it runs out
 * AdvanceDialog will not jump to the end of the text. The class also shows collectible counts and
 * models, the timer clock, the screen fade, the world title and the first-person reticle.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Localization;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; the last UIController to wake replaces any earlier one.
    /// </summary>
    public static UIController Instance { get; private set; }
    public Menu pauseMenu;
    public TextMeshProUGUI collectibleCounter;
    public TextMeshProUGUI time;
    public Cutscene dialogBaseCutscene;
    public RawImage collectibleRenderer;
    public RawImage screenFade;
    public RawImage waterTint;
    public Image textContinueButton;
    public Image clock;
    public DialogGraphic dialogGraphic;
    public GameObject controls;
    public GameObject dialogName;
    public CollectibleModel[] collectibleModels;
    public UIElementFade worldTitle;
    public UIElementFade reticle;

    /// <summary>
    /// Set by StartDialog and cleared by EndTextHelper; a non-null value means a dialog is open.
    /// </summary>
    private Textbox textbox;
    /// <summary>
    /// Kept from SetTimer so that DeactivateTimer can switch the same object off.
    /// </summary>
    private TimerObj timer;
    private bool showGratitude;
    /// <summary>
    /// Restarted on each dialog start; while it is active, AdvanceDialog will not reveal the
    /// remaining text.
    /// </summary>
    private Timer blockAdvanceDialogTimer = new Timer(5);

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        
    }

    public void Update()
    {
        blockAdvanceDialogTimer.Update();
        if (textbox != null)
        {
            textbox.Update();
            TeleType teleType = dialogGraphic.GetComponentInChildren<TeleType>();
            // The continue button shows only when the text is fully revealed and the line is not
            // auto-completing, because auto-completing lines close on their own just below.
            bool displayButton = teleType.AllCharacterVisible() && !teleType.AutoComplete();
            textContinueButton.gameObject.SetActive(displayButton);
            if (teleType.AutoComplete() && teleType.AutoCompleteReady())
            {
                EndTextHelper();
            }            
        }

        // While this is set, every frame reselects the gratitude model and refreshes its count,
        // overriding whatever SetModelVisible chose.
        if (showGratitude == true)
        {
            foreach (CollectibleModel cm in collectibleModels)
            {
                cm.model.SetActive(cm.type == Collectible.CollectibleType.GRATITUDE);
            }
            collectibleCounter.text = "" + GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.GRATITUDE);
            collectibleCounter.GetComponent<UIElementFade>().Show();
            collectibleRenderer.GetComponent<UIElementFade>().Show();
        }

        // Cutscenes always hide the reticle, and first-person mode makes it constant once;
        // otherwise it is hidden only if it was constant, which leaves a non-constant reticle
        // untouched.
        if (GlobalHub.Instance.CutsceneActive())
        {
            reticle.Hide();
        }
        else if (GlobalHub.Instance.player.InFirstPersonMode() && !reticle.IsConstant())
        {
            reticle.ShowConstant();
        }
        else
        {
            if (reticle.IsConstant())
            {
                reticle.Hide();
            }
        }
    }

    public void SetModelVisible(Collectible.CollectibleType type)
    {
        foreach (CollectibleModel cm in collectibleModels)
        {
            cm.model.SetActive(cm.type.Equals(type));
        }
        collectibleCounter.GetComponent<UIElementFade>().Show();
        collectibleRenderer.GetComponent<UIElementFade>().Show();
    }

    /// <summary>
    /// Clones the base dialog cutscene, whose first child holds the Dialog and the DialogEvent,
    /// fills in the text and hands the cutscene to GlobalHub; a dialog that does not interrupt is
    /// set to auto-complete.
    /// </summary>
    public void StartDialogPlainText(LocalizedString ls, bool interrupt = true)
    {
        Cutscene cutscene = Instantiate(dialogBaseCutscene);
        cutscene.interrupt = interrupt;
        Dialog dialog = cutscene.transform.GetChild(0).gameObject.GetComponent<Dialog>();
        DialogEvent e = cutscene.transform.GetChild(0).gameObject.GetComponent<DialogEvent>();
        dialog.text = ls;
        e.autoComplete = !interrupt;
        e.Start();
        GlobalHub.Instance.SetCutscene(cutscene);
        blockAdvanceDialogTimer.Reset();
    }

    public bool StartDialog(Dialog dialog)
    {
        string input = dialog.GetText();
        DialogSetting setting = dialog.GetSetting();
        // Villain dialog is refused once the postgame flag is on, unless the current area
        // overrides the check; the caller gets false and nothing opens.
        if (setting.isVillain && GlobalHub.Instance.GetSave().GetFlag(NPC.FLAG_POSTGAME).On() && !GlobalHub.Instance.GetArea().overrideVillainDialogCheck)
        {
            Debug.Log("Not starting villain dialog in postgame: " + input);
            return false;
        }
        Debug.Log("Starting dialog: " + input);
        textbox = new Textbox(input, false);
        dialogGraphic.GetComponent<DialogGraphic>().Open();
        string value = textbox.GetText();
        // The text starts with zero visible characters; the TeleType call below then controls how
        // many of them appear.
        dialogGraphic.GetComponentInChildren<TextMeshProUGUI>().maxVisibleCharacters = 0;
        dialogGraphic.GetComponentInChildren<TextMeshProUGUI>().text = value;
        dialogGraphic.GetComponentInChildren<TextMeshProUGUI>().color = setting.color;
        dialogGraphic.GetComponentInChildren<TeleType>().StartIncrementingCharacters(input, setting, dialog);

        // A null speakerName, or a null localized result, hides the name plate and clears its
        // text.
        string speakerName = setting.speakerName?.GetLocalizedString();
        if (speakerName != null)
        {
            // Passing true includes inactive children, which matters because dialogName may still
            // be hidden from an earlier line.
            dialogName.GetComponentInChildren<TextMeshProUGUI>(true).text = speakerName;
            dialogName.GetComponentInChildren<TextMeshProUGUI>(true).color = setting.color;
            dialogName.SetActive(true);
        }
        else
        {
            dialogName.GetComponentInChildren<TextMeshProUGUI>(true).text = "";
            dialogName.SetActive(false);
        }

        blockAdvanceDialogTimer.Reset();
        return true;
    }

    public bool IsDialogActive()
    {
        return textbox != null;
    }

    /// <summary>
    /// On fully revealed text this closes the dialog and returns true. On partly revealed text it
    /// reveals everything only once blockAdvanceDialogTimer has run out, and returns false either
    /// way.
    /// </summary>
    public bool AdvanceDialog()
    {
        if (dialogGraphic.GetComponentInChildren<TeleType>().AllCharacterVisible())
        {
            EndTextHelper();
            return true;
        }

        if (!blockAdvanceDialogTimer.Active())
        {
            dialogGraphic.GetComponentInChildren<TeleType>().InputAllCharacters();
            return false;
        }
        return false;
    }

    public void DialogFinish()
    {
        EndTextHelper();
    }

    /// <summary>
    /// Shared close path for AdvanceDialog, DialogFinish and auto-completion in Update.
    /// </summary>
    private void EndTextHelper()
    {
        textbox = null;
        dialogGraphic.GetComponent<DialogGraphic>().Close();
    }

    public void SetTimer(TimerObj to)
    {
        time.gameObject.SetActive(true);
        // Shows (max minus counter) / 60, truncated: a max of 600 with a counter of 150 displays
        // 7.
        time.text = ""+(int)((to.GetTimer().GetMax() - to.GetTimer().GetCounter()) / 60f);
        timer = to;
        timer.SetActive(true);
        clock.gameObject.SetActive(true);
    }

    public void DeactivateTimer()
    {
        time.gameObject.SetActive(false);
        clock.gameObject.SetActive(false);
        // timer stays null until SetTimer has been called at least once.
        if (timer != null)
        {
            timer.SetActive(false);
        }
    }

    public void UpdateScreenFade(float percent)
    {
        // percent becomes the fade image's alpha directly: 0 leaves it transparent and 1 makes it
        // fully opaque.
        SetScreenFadeAlpha(percent);
    }

    private void SetScreenFadeAlpha(float a)
    {
        Color c = screenFade.color;
        c.a = a;
        screenFade.color = c;
    }

    public void ShowWorldTitle()
    {
        worldTitle.GetComponent<TextMeshProUGUI>().text = GlobalHub.Instance.GetWorld().displayName.GetLocalizedString();
        worldTitle.Show();
    }

    public void SetShowGratitude(bool b)
    {
        showGratitude = b;
    }

    /// <summary>
    /// Pairs a collectible type with the model shown beside its counter.
    /// </summary>
    [System.Serializable]
    public struct CollectibleModel
    {
        public Collectible.CollectibleType type;
        public GameObject model;
    }
}
