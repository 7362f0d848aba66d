/*
 * A pickup that, when collected, first detaches its model and cutscene so they outlive it. It then
 * sets its TwoStateExists flag, reports amount and type to the global hub, plays detached
 * particles and destroys itself.
 */
using UnityEngine;

public class Collectible : MonoBehaviour
{
    /// <summary>
    /// The values skip numbers: FELLA is 0, SECRET 2, PALACE 3, ITEM 4, GRATITUDE 5, NOTE 8, CARD 9
    /// and KEY 10.
    /// </summary>
    public enum CollectibleType { FELLA, SECRET = 2, PALACE, ITEM, GRATITUDE, NOTE = 8, CARD, KEY };
    public CollectibleType type;

    public int amount = 1;
    public GameObject model;
    public Cutscene cutscene;
    public ParticleSystem fx;

    public virtual void Collect()
    {
        if (model != null)
            model.transform.SetParent(null);
        if (cutscene != null)
            cutscene.transform.SetParent(null);
        GetComponent<TwoStateExists>().SetFlag();
        GlobalHub.Instance.Collect(amount, type, model, cutscene);
        CollectEffects();
        Destroy(gameObject);
    }

    protected virtual void CollectEffects()
    {
        if (fx != null)
        {
            ParticleSystem particles = Instantiate(fx, transform);
            particles.transform.position = transform.position;
            particles.transform.SetParent(null);
            particles.Play();
        }
    }
}
