/*
 * Menu that opens itself whenever it is enabled and runs MenuUpdate after the base update each
 * frame.
 */
using UnityEngine;

public class SelfUpdateMenu : Menu
{
    private void OnEnable()
    {
        Open();
    }

    public override void Update()
    {
        base.Update();
        MenuUpdate();
    }
}
