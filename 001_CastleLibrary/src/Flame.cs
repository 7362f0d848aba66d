/*
 * A breakable flame that reports to its FlameHolder, when one is set, before breaking.
 */
using UnityEngine;

public class Flame : Breakable {

    public FlameHolder fh;

    protected override void Break() {
        if(fh) fh.Notify();
        base.Break();
    }
}
