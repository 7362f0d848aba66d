using UnityEngine;

/// <summary>
/// Keeps the one open menu screen and runs it. One is placed in every scene with menus; Instance
/// is set in Awake.
/// </summary>
public class MenuHandler : MonoBehaviour
{
	public static MenuHandler Instance { get; private set; }

	public AudioSource menuMove;
	public AudioSource menuSelect;
	public AudioSource menuPageFlip;

	// Opened at start when set, as on the main menu.
	public MenuScreen startMenu;
	public MenuScreen pauseMenu;

	private MenuScreen menu;

	public void Awake()
	{
		Instance = this;
	}

	public void Start()
	{
		if (startMenu)
		{
			SetMenu(startMenu);
		}
	}

	public void Update()
	{
		if (menu)
		{
			menu.MenuUpdate();
		}
	}

	/// <summary>
	/// Closes the open menu and opens m. Escaping passes playSound, since nothing else plays a
	/// sound for it; options that change menu already get the select sound from Menu.
	/// </summary>
	public void SetMenu(MenuScreen m, bool playSound = false)
	{
		if (menu)
		{
			menu.Close();
		}
		menu = m;
		menu.Open();
		if (playSound)
		{
			menuSelect.Play();
		}
	}

	public void CloseMenu()
	{
		if (menu)
		{
			menu.Close();
		}
		menu = null;
	}

	/// <summary>
	/// Opens the pause menu, or backs out of the open menu as its own escape would.
	/// </summary>
	public void PauseAction()
	{
		if (!menu)
		{
			SetMenu(pauseMenu);
			return;
		}
		menu.Escape();
	}

	public bool IsMenuActive()
	{
		return menu != null;
	}

	public bool DoesMenuPauseGameplay()
	{
		return menu && menu.pauseWhileActive;
	}

	public bool CanAccessDebugMenu()
	{
		return IsMenuActive() && GlobalHub.CheckSetting(GlobalHub.Setting.DEBUG);
	}

	public bool IsEncyclopedia()
	{
		return menu is Encyclopedia;
	}
}
