/*
 * A fire piece. Once its DestroyTimer is more than 90% through, it removes its Hurt component and,
 * each frame, shrinks its second child by 0.8 and stretches that child's height by 1.03.
 * SetPermanent removes the DestroyTimer, so this stage never comes.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<DestroyTimer>() && GetComponent<DestroyTimer>().GetTimer().GetPercent() > 0.9f)
        {
            // Kill fire
            Destroy(GetComponentInChildren<Hurt>());

            // Shrink smoke
            transform.GetChild(1).localScale *= .8f;
            transform.GetChild(1).localScale = new Vector3(transform.GetChild(1).localScale.x, transform.GetChild(1).localScale.y * 1.03f, transform.GetChild(1).localScale.z);
        }
    }

    public void SetPermanent()
    {
        Destroy(GetComponent<DestroyTimer>());
    }
}
