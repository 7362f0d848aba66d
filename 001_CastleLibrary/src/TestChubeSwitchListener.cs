/*
 * When Wrong is called, it waits until every switch is activated, then plays the bad jingle and
 * deactivates all of them, which also resets the shared order counter.
 */
using UnityEngine;

public class TestChubeSwitchListener : Listener<TestChubeSwitch>
{
    protected override void Wrong()
    {
        foreach (TestChubeSwitch t in lst)
        {
            if (!t.IsActivated())
            {
                return;
            }
        }
        StockSFX.Instance.jingleBad.Play();
        foreach (TestChubeSwitch t in lst)
        {
            t.Deactivate();
        }

    }
}
