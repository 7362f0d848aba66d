/*
 * Overrides Escape to do nothing, so escape input leaves the loading screen open.
 */
using UnityEngine;

public class LoadingMenu : MenuScreen {
    public override void Escape() {
        return;
    }
}
