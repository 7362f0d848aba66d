/*
 * On activation, reparents toParent under parent and, if doMoveToParent, zeroes its local position
 * so it sits on the parent's origin.
 */
using UnityEngine;

public class CutsceneParentEvent : Event {
    public Transform parent;
    public Transform toParent;

    public bool doMoveToParent;

    protected override void Activate() {
        // The finally block runs the reparenting even when building the log message throws.
        try {
            Debug.Log("Set toParent " + toParent.gameObject.name + " to parent: " + parent.gameObject.name);
        } finally {
            toParent.SetParent(parent);
            if (doMoveToParent) {
                toParent.transform.localPosition = new Vector3(0, 0, 0);
            }
        }
    }
}
