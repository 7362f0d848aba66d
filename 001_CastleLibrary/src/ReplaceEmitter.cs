/*
 * Keeps one copy of prefab spawned as a child; it respawns on loading either state and, when the
 * copy is gone, once the player is more than one unit away.
 */
using UnityEngine;

public class ReplaceEmitter : TwoState
{
    public GameObject prefab;
    private GameObject instantiatedPrefab;
    public bool boots;

    // Update is called once per frame
    void Update()
    {
        float f = Mathf.Abs((transform.position - GlobalHub.Instance.player.transform.position).magnitude);
        // Unity treats a destroyed object as null, so this also catches a copy destroyed
        // elsewhere; with boots set, respawning waits until the player is not wearing hover boots.
        if (instantiatedPrefab == null && f > 1.0f)
        {
            if (!boots || !GlobalHub.Instance.player.WearingHoverBoots())
            {
                ClearThenInstantiatePrefab();
            }
        }
    }
    
    public GameObject GetInstantiatedPrefab()
    {
        return instantiatedPrefab;
    }

    protected override void LoadStateA()
    {
        ClearThenInstantiatePrefab();
    }

    private void ClearThenInstantiatePrefab()
    {
        if (instantiatedPrefab)
        {
            bool playerCarrying = GlobalHub.Instance.GetPlayer().IsCarrying();
            bool isTheSame = false;
            if (playerCarrying)
            {
                isTheSame = GlobalHub.Instance.GetPlayer().GetCarryable() == instantiatedPrefab;
            }

            // A carried copy is left alive and a new one is made anyway, so both exist.
            if (isTheSame)
            {
                Debug.Log("Player is carrying instantiated prefab, so we won't destroy it", this);
            } else
            {
                Destroy(instantiatedPrefab);
            }
        }
        instantiatedPrefab = Instantiate(prefab, transform);
    }

    protected override void LoadStateB()
    {
        ClearThenInstantiatePrefab();
    }
}
