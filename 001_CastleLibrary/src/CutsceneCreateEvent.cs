/*
 * On activation, instantiates prefab and, if moveObjectToThisPosition, places the copy at this
 * event's position.
 */
using UnityEngine;

public class CutsceneCreateEvent : Event {
    public GameObject prefab;
    public bool moveObjectToThisPosition = true;

    protected override void Activate() {
        if(!prefab)
            Debug.LogError("Null prefab", this);

        GameObject go = Instantiate(prefab);

        // Only the position is copied; the rotation stays the prefab's.
        if(moveObjectToThisPosition)
            go.transform.position = transform.position;
    }
}
