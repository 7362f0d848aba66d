/*
 * Moves the object between a start and a raised local position, raise apart, easing over raiseTime
 * on Activate or Deactivate. Update lerps every update from one end to the other by raiseTimer's
 * eased progress. Setup, run by the load states, records both ends from the current position.
 * Until it runs, both positions are zero, so Update moves the object to its parent's origin.
 */
using UnityEngine;

public class Raise : Activation
{
    public int raiseTime = 240;
    public Vector3 raise = new Vector3(0, 2.5f, 0);
    protected Vector3 positionStart;
    protected Vector3 positionRaised;
    private bool raised;
    /// <summary>
    /// Length 0 until Setup builds one with raiseTime.
    /// </summary>
    protected Timer raiseTimer = new Timer(0);
    public CastleLibrary.ZoomType zoomType = CastleLibrary.ZoomType.EASE;
    private bool startPositionSet;
    protected void Update()
    {
        raiseTimer.Update();
        // When raised, the motion goes from start to raised; otherwise from raised to start, so
        // Deactivate plays it in reverse.
        Vector3 startPosition = raised ? positionStart : positionRaised;
        Vector3 endPosition = raised ? positionRaised : positionStart;
        float t = CastleLibrary.GetTransition(raiseTimer.GetPercent(), zoomType);
        Vector3 pos = Vector3.Lerp(startPosition, endPosition, t);
        // Written every update, so nothing else can hold this object's localPosition.
        transform.localPosition = pos;
    }
    public override void Activate() 
    {
        // Activating while already raised does nothing.
        if (!raised)
            HandleActivate();
    }
    protected virtual void HandleActivate()
    {
        if (GetComponentInParent<Swing>())
        {
            // Raising also enables a Swing on a parent, if there is one.
            GetComponentInParent<Swing>().enabled = true;
        }
        ResetRaiseTimerAndPlaySFX();
        activated = true;
        raised = true;
    }
    public override void Deactivate() 
    {
        ResetRaiseTimerAndPlaySFX();
        activated = false;
        raised = false;
    }
    private void ResetRaiseTimerAndPlaySFX()
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Play();
        }
        if (raiseTimer == null)
        {
            raiseTimer = new Timer(raiseTime);
        }
        raiseTimer.Reset();
    }
    protected override void LoadStateA()
    {
        Setup();
    }
    protected override void LoadStateB()
    {
        Setup();
        SetToRaisedPosition();
    }
    protected void Setup()
    {
        // Runs once, so later load states keep the first recorded positions.
        if (startPositionSet)
        {
            return;
        }
        if (raised)
        {
            // If already raised, the current position is taken as the top: y 5 with raise 2.5
            // gives a start at y 2.5.
            positionRaised = transform.localPosition;
            positionStart = positionRaised - raise;
        }
        else
        {        
            positionStart = transform.localPosition;
            positionRaised = positionStart + raise;
        }
        raiseTimer = new Timer(raiseTime);
        startPositionSet = true;
    }
    private void SetToRaisedPosition()
    {
        transform.localPosition = positionRaised;
        activated = true;
        raised = true;
        // Ends the timer so Update keeps the object at the raised position instead of replaying
        // the motion.
        raiseTimer.End();
    }
}
