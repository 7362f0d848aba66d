using UnityEngine;

public class TimerObj : MonoBehaviour
{
    public int seconds;
    bool active;
    Timer timer;
    public bool updateDuringCutscene;

    // Start is called before the first frame update
    void Start()
    {
        // The timer max is seconds times 60.
        timer = new Timer(seconds*60);
    }

    // Update is called once per frame
    void Update()
    {
        // Pauses during cutscenes unless updateDuringCutscene is set. The active flag is separate
        // from the timer.
        if (!GlobalHub.Instance.CutsceneActive() || updateDuringCutscene)
        {
            timer.Update();
        }
    }

    public Timer GetTimer()
    {
        return timer;
    }

    public void SetActive(bool n)
    {
        active = n;
    }

    public bool IsActive()
    {
        return active;
    }
}
