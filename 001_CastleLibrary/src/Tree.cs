/*
 * Shakes the tree and drops whatever its ReplaceEmitter produces, locked so that it can only fall
 * straight down.
 */
using UnityEngine;

public class Tree : Whackable {
    public ReplaceEmitter replacerDefault;

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        GetComponentInChildren<Animator>().Play("Shake");
        ReplaceEmitter replace = GetComponentInChildren<ReplaceEmitter>();
        if (!replace)
        {
            replace = replacerDefault; // Use player seed if no replacer
        }
        GameObject spawned = replace.GetInstantiatedPrefab();
        if (spawned != null)
        {
            // Freezing X, Z and rotation leaves only vertical movement; unparenting stops the
            // spawned object from moving with the tree.
            spawned.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
            spawned.transform.SetParent(null);
            return true;
        }
        // Returns false when the emitter gives nothing, though the shake animation still plays.
        return false;
    }
}
