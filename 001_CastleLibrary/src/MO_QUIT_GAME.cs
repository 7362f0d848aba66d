/*
 * Asks GlobalHub to quit the game on select.
 */
using UnityEngine;

public class MO_QUIT_GAME : MenuOption
{
    public override bool OnSelect()
    {
		GlobalHub.Instance.QuitGame();

        return true;
    }
}
