using UnityEngine;
using TMPro;

/// <summary>
/// Loads save slot 1 to 3 while showing the loading menu.
/// </summary>
public class MO_LOAD_FILE : MenuOption
{
	[Range(1, 3)]
	public int num;

	public MenuScreen loadMenu;
	public MenuScreen configMenu;

	//These depend on the load menu and the background
	public DragonMainMenu dragonMainMenu;

	public override bool OnSelect()
	{
		FileRow fileRow = GetComponentInParent<FileRow>();
		MenuHandler.Instance.SetMenu(loadMenu, false);

		dragonMainMenu.WakeUp();
		// Started on loadMenu so the coroutine runs on an object that stays active during loading.
		loadMenu.StartCoroutine(GlobalHub.LoadGame(num));
		return true;
	}
}
