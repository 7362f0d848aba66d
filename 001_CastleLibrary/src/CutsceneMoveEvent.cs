/*
 * On activation, snaps objToMove to the world position and rotation of transformMoveObjTo in one
 * call.
 */
using UnityEngine;

public class CutsceneMoveEvent : Event {
    public GameObject objToMove;
    public Transform transformMoveObjTo;

    protected override void Activate() {
        objToMove.transform.SetPositionAndRotation(transformMoveObjTo.position, transformMoveObjTo.rotation);
    }
}
