/*
 * A temporary platform that lives for one lifeTimer span. It grows in at the start and shrinks out
 * at the end, its model spins more slowly as time runs out, and it destroys itself when the timer
 * ends.
 */
using UnityEngine;

public class Lilypad : MonoBehaviour
{
    public Timer lifeTimer = new Timer(360);
    GameObject model;
    // Start is called before the first frame update
    void Start()
    {
        lifeTimer.Reset();
        model = transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        lifeTimer.Update();
        
        // Scale is ten times the closeness to the midpoint, clamped to 0 to 1. With a max of 360
        // the model is full size except within 18 ticks of either end, and a counter of 9 gives
        // 0.5.
        float scale = 10 * (1-Mathf.Abs(lifeTimer.GetCounter() - lifeTimer.GetMax()/2)/(lifeTimer.GetMax()/2));
        scale = Mathf.Clamp(scale, 0, 1);
        model.transform.localScale = new Vector3(scale, scale, scale);

        Vector3 rotation = model.transform.rotation.eulerAngles;
        rotation.z += 120 * Time.deltaTime * (1-lifeTimer.GetPercent());
        model.transform.rotation = Quaternion.Euler(rotation);

        if (!lifeTimer.Active())
        {
            Destroy(gameObject);
        }
    }
}
