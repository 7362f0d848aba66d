/*
 * Switches to a cutscene camera and, over zoomDuration, moves it along its forward axis by
 * zoomAmount from a spawned origin marker. It can also blend the camera's rotation. Start spawns
 * the marker at the camera's starting position. Activate switches the camera and restarts the move
 * timer, and Update eases the camera each frame while the event is activated.
 */
using UnityEngine;

public class CutsceneCamEvent : Event
{
	public GameObject cutsceneCam;
    public GameObject cutsceneCamOriginPrefab;
    public bool useOriginFALSEIFPATH = true;
	public CastleLibrary.ZoomType zoomType = CastleLibrary.ZoomType.EASE;
    public float zoomAmount;
	public int zoomDuration = 30;
    public bool instant = false;
    public bool changeRotation = false;
    public Quaternion newRotation;

    private Vector3 originalPosition;
    private Vector3 newPosition;
    private Quaternion originalRotation;
    private Timer moveTimer;
    private GameObject cutsceneCamOrigin;

    // Use this for initialization
    void Start ()
    {
        base.Start();

        // The marker keeps the starting point, so each frame lerps from a fixed origin rather than
        // from the moving camera.
        cutsceneCamOrigin = Instantiate(cutsceneCamOriginPrefab);
        cutsceneCamOrigin.transform.position = cutsceneCam.transform.position;
        // Sharing this event's parent makes the marker move with the cutscene hierarchy.
        cutsceneCamOrigin.transform.parent = transform.parent;
        // Captured once, so each activation blends from the camera's rotation at Start.
        originalRotation = cutsceneCam.transform.localRotation;

        moveTimer = new Timer(zoomDuration);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (IsActivated())
        {
            moveTimer.Update();

            // When this is false, the event only switches cameras and leaves the position and
            // rotation alone.
            if (useOriginFALSEIFPATH)
            {
                originalPosition = cutsceneCamOrigin.transform.position;
                // A zoomAmount of 10 puts the end point 10 units ahead of the origin along the
                // camera's current forward.
                newPosition = originalPosition + (cutsceneCam.transform.forward * zoomAmount);
                // GetTransition reshapes the timer's linear percent according to zoomType before
                // it is used for both lerps.
                float percent = CastleLibrary.GetTransition(moveTimer.GetPercent(), zoomType);
                cutsceneCam.transform.position = Vector3.Lerp(originalPosition, newPosition, percent);
                if (changeRotation)
                    cutsceneCam.transform.localRotation = Quaternion.Lerp(originalRotation, newRotation, percent);
            }
        }
	}

    protected override void Activate()
	{
		GlobalHub.Instance.SetCamera (cutsceneCam, instant);
        // Restarting here lets a re-activated event replay the full move.
        moveTimer.Reset();
	}
}
