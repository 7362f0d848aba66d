using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.InputSystem;
using Steamworks;
using UnityEngine.Localization.Settings;

/// <summary>
/// Scene-wide tutorial prompter. The most recent Awake becomes Instance.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
    public static TutorialHandler Instance { get; private set; }

    private List<TutorialNode> nodes = new List<TutorialNode>();
    private Queue<TutorialNode> nodesActive = new Queue<TutorialNode>();

    public List<UIElementFade> dialogUI;
    public TextMeshProUGUI textUIName, textUIInfo;

    private void Awake()
	{
        Instance = this;

        // Collected once here. By default GetComponentsInChildren skips inactive children, so
        // nodes inactive now are never used.
        foreach(TutorialNode node in GetComponentsInChildren<TutorialNode>())
		{
            nodes.Add(node);
		}
	}

	// Update is called once per frame
	public void Update()
    {
    }

    public void StartTutorial(TutorialNode.TutorialType type)
	{
        //Enables features of the game that have tutorials
        if (GlobalHub.CheckSetting(GlobalHub.Setting.DEBUG))
		{
            Debug.Log("Skipped tutorial because Setting is DEBUG.");
            return;
		}

        // Completion is stored per type under the key TUTORIAL_<type>_COMPLETE.
        if (GlobalHub.Instance.GetSave().GetFlag("TUTORIAL_" + type + "_COMPLETE").On())
		{
            Debug.Log("Already finished tutorial of type " + type);
            return;
		}

        // Enqueues every node of this type in child order. Calling again before they finish queues
        // duplicates.
        foreach (TutorialNode n in nodes)
		{
            if (type.Equals(n.type))
			{
                nodesActive.Enqueue(n);
            }
        }

        RefreshUI();
	}

    /// <summary>
    /// Completes the current tutorial node if it is of the given type
    /// </summary>
    /// <param name="type"></param>
    public void CompleteTutorial(TutorialNode.TutorialType type)
	{
        //Dequeue ONLY if the story IS in the type
        if (nodesActive.Count > 0)
		{
            TutorialNode top = nodesActive.Peek();
            if (type.Equals(top.type))
			{
                //Finish tutorial sound cue
                StockSFX.Instance.jingleGoodShort.Play();

                // Set when the first node of the type completes, so a later StartTutorial for this
                // type is skipped.
                GlobalHub.Instance.GetSave().SetFlag("TUTORIAL_" + type + "_COMPLETE", true);

                nodesActive.Dequeue();
			}
		}

        RefreshUI();
    }

    private void RefreshUI()
	{
        // Shows the head node's name and control text, or hides the dialog when the queue is
        // empty.
        if (nodesActive.Count > 0)
		{
            TutorialNode top = nodesActive.Peek();
            foreach (UIElementFade ui in dialogUI)
                ui.Show();
            textUIName.text = top.strName.GetLocalizedString();
            // Text comes from the node's control-specific string.
            textUIInfo.text = top.GetStrControl().GetLocalizedString();
		}
        else
		{
            foreach (UIElementFade ui in dialogUI)
                ui.Hide();
		}
	}

    public void EndTutorial()
	{
        // Only clears the queue. The UI stays visible until the next RefreshUI.
        nodesActive.Clear();
	}

    /// <summary>
    /// Returns control type of current device
    /// </summary>
    /// <returns></returns>
    public static ControlType GetControlType()
    {
        ControlType type = ControlType.KEYBOARD;

        //Unity's API can't detect Steam Deck, so we also use Steam's API
        if(Gamepad.all.Count > 0) //More like input device :/
		{
            type = ControlType.CONTROLLER;
		}
        else if(SteamManager.Initialized && SteamUtils.IsSteamRunningOnSteamDeck())
		{
            type = ControlType.CONTROLLER;
		}

        Debug.Log("Control type: " + type);
        return type;
    }

    public enum ControlType
	{
        KEYBOARD,
        CONTROLLER,

        /// <summary>
        /// SWITCH is explicitly 3, so no member has the value 2.
        /// </summary>
        SWITCH = 3 //XBOX configuration is auto-correct for switch, so there's no need for an extra control icon
	};
}
