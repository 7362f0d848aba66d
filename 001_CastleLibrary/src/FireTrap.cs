/*
 * Runs a trap that shoots a line of flame pieces in front of it, or a line of bubbles once
 * activated. activeTimer drives each cycle: once it is past half, one piece spawns each time
 * spawnTimer runs out until counter reaches flameLength, and the eyes turn bright near that point.
 * When the timer ends and the trap is not alwaysOn, the cycle and the counter restart. alwaysOn
 * keeps the eyes bright and makes fireballs permanent. Activate destroys the pieces spawned so far
 * and restarts the line at zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class FireTrap : Activation
{
    public GameObject fireballPrefab;
    public GameObject bubblePrefab;
    public GameObject bubbleHeadPrefab;
    public GameObject eyesDark;
    public GameObject eyesBright;

    public bool alwaysOn;

    int flameLength = 7;
    int counter = 1;
    Timer spawnTimer = new Timer(5);
    Timer activeTimer = new Timer(20);
    List<GameObject> spawnedObjects = new List<GameObject>();

    // private stuff
    const float ACTIVATE_PERCENT = 0.5f;

    // sfx
    public AudioSource sfxFlame;
    public AudioSource sfxBubble;

    void OnEnable()
    {
        // With activeTimer ended, the next Update restarts the cycle from the start unless
        // alwaysOn is set.
        activeTimer.End();
    }

    void Awake()
    {
        // Each cycle lasts 20 ticks per flame piece, which is 140 ticks for the default length of
        // 7.
        activeTimer = new Timer(flameLength * 20);
        if (alwaysOn) activeTimer.Reset();
    }

    // Update is called once per frame
    void Update()
    {
        spawnTimer.Update();
        activeTimer.Update();
        float percent = activeTimer.GetPercent();

        // The eyes are bright when 20*(percent-0.4) is above 0.6, that is when percent is above
        // 0.43. At 0.45 the value is 1 after clamping.
        bool bright = Mathf.Clamp(20 * (percent - 0.4f), 0, 1) > 0.6f || alwaysOn;
        eyesDark.SetActive(!bright);
        eyesBright.SetActive(bright);

        if (!spawnTimer.Active())
            if (activeTimer.GetPercent() > ACTIVATE_PERCENT)
            {
                // With counter starting at 1, a cycle spawns six pieces (counters 1 to 6). After
                // Activate the line starts at 0 and spawns seven.
                if (counter < flameLength)
                {
                    if (counter == 1)
                    {
                        if (activated) sfxBubble.Play();
                        else sfxFlame.Play();
                    }

                    // spawn fire
                    GameObject objectToSpawn;
                    if (activated)
                    {
                        // The last piece of a bubble line, at counter 6, uses the head prefab.
                        if(counter == flameLength - 1)
                            objectToSpawn = bubbleHeadPrefab;
                        else
                            objectToSpawn = bubblePrefab;
                    }
                    else
                        objectToSpawn = fireballPrefab;
                    GameObject spawn = Instantiate(objectToSpawn, transform);
                    spawnedObjects.Add(spawn);
                    if (alwaysOn && spawn.GetComponent<Fireball>())
                    {
                        spawn.GetComponent<Fireball>().SetPermanent();
                        if (spawn.GetComponentInChildren<SpriteFadeOut>())
                            spawn.GetComponentInChildren<SpriteFadeOut>().enabled = false;
                    }
                    // Pieces line up along forward one unit apart, the first half a unit from the
                    // origin, all scaled by the trap's x scale and slightly raised.
                    spawn.transform.position = transform.position + transform.forward * (counter - 0.5f) * transform.localScale.x + new Vector3(0, 0.075f, 0);
                    // Pieces grow along the line: counter 1 gives 0.05+1/7/0.65, about 0.27, and
                    // counter 6 gives about 1.37.
                    spawn.transform.localScale = new Vector3(1, 1, 1) * (0.05f + counter / (float)flameLength / 0.65f);
                    counter++;
                    spawnTimer.Reset();
                }
            }

        if (!activeTimer.Active() && !alwaysOn)
        {
            activeTimer.Reset();
            counter = 1;
        }
    }

    /// <summary>
    /// Switches the trap to bubbles, restarts the line at counter 0 and destroys every piece
    /// spawned so far.
    /// </summary>
    public override void Activate()
    {
        activated = true;
        counter = 0;

        foreach (GameObject g in spawnedObjects)
        {
            Destroy(g);
        }
    }

    /// <summary>
    /// Saved state A is the fire mode and state B is the bubble mode.
    /// </summary>
    protected override void LoadStateA()
    {
        activated = false;
    }

    protected override void LoadStateB()
    {
        activated = true;
    }
}
