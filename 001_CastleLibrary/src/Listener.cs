/*
 * Base for puzzles over every object of type T in the scene. Each frame, if every object is
 * correct, it plays the success cutscene unless that was already activated, ends any linked timer
 * and destroys itself. Each incorrect object calls Wrong, and so does a linked timer that has run
 * out. Subclasses override Wrong to react.
 */
using UnityEngine;

public class Listener<T> : MonoBehaviour where T : MonoBehaviour, ListenTo
{
    protected T[] lst;
    public Cutscene successCutscene;
    public TimerObj timer;
    private void Start()
    {
        lst = FindObjectsOfType<T>();
        Debug.Log("Listener list size: " + lst.Length + " for " + typeof(T), this);
    }

    protected void Update()
    {
        bool turnOff = true;

        foreach (T l in lst)
        {
            if (!l.Correct())
            {
                turnOff = false;
                Wrong();
            }
        }
        if (turnOff)
        {
            if (!successCutscene.CheckIfAlreadyActivated())
            {
                GlobalHub.Instance.SetCutscene(successCutscene);
            }
            if(timer)
                GlobalHub.Instance.EndTimer();
            Destroy(this.gameObject);
        }
        if (timer && !timer.GetTimer().Active())
        {
            Wrong();
        }
    }

    protected virtual void Wrong()
    {
    }
}
