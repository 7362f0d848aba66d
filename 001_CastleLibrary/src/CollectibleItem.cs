/*
 * Collects an item by handing its TwoState flag, model and cutscene to the hub, then sets the flag
 * and destroys itself.
 */
using UnityEngine;

public class CollectibleItem : Collectible
{
    public override void Collect()
    {
        model.transform.SetParent(null);
        GlobalHub.Instance.GetItem(GetComponent<TwoState>().flag, model, cutscene);
        CollectEffects();
        GetComponent<TwoState>().SetFlag();
        Destroy(gameObject);
    }
}
