/*
 * Quits the application on select; Unity ignores this in the Editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MO_EXIT_GAME : MenuOption
{
    public override bool OnSelect()
    {
        Application.Quit();

        return true;
    }
}
