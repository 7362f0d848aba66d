using UnityEngine;

/// <summary>
/// One heart of the health bar, shown full or empty.
/// </summary>
public class HealthBarHeart : MonoBehaviour
{
    public GameObject heartFull;
    public GameObject heartEmpty;

    public void Set(bool full)
    {
        heartFull.SetActive(full);
        heartEmpty.SetActive(!full);
    }
}
