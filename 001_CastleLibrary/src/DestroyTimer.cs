using UnityEngine;

/// <summary>
/// Destroys its object dur frames after Start.
/// </summary>
public class DestroyTimer : MonoBehaviour
{
    public int dur;

    private Timer timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = new Timer(dur);
        timer.Reset();
    }

    // Update is called once per frame
    void Update()
    {
        timer.Update();
        if (!timer.Active())
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Lets others, such as Fireball, read how far along the countdown is.
    /// </summary>
    public Timer GetTimer()
    {
        return timer;
    }
}
