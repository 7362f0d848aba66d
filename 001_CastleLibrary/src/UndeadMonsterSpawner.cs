/*
 * Spawns UndeadMonsters periodically on the ground at random spots around the spawner, up to 100,
 * numbering each in spawn order so that later ones are faster and larger. The spawn countdown runs
 * only while the player can act. Activate pacifies every monster spawned so far and disables
 * spawning, and the two loaded states switch spawning on or off. Reset, called by UndeadCleanUp,
 * zeroes the count and forgets the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UndeadMonsterSpawner : Activation
{
    private readonly int MAX_NUMBER = 100;
    /// <summary>
    /// Tracks spawned monsters so Activate can pacify them; Reset clears the list without
    /// destroying them.
    /// </summary>
    List<UndeadMonster> spawnedMonsters = new List<UndeadMonster>();
    public UndeadMonster undeadMonsterPrefab;
    private Timer spawnTimer;
    public int spawnTime = 300;
    private int number = 0;
    public float minDistance = 16;
    public float distVariance = 4;
    public Dialog dialogNotPeaceful;
    public Dialog dialogPeaceful;
    private bool disabled;

    public void Reset()
    {
        number = 0;
        spawnedMonsters.Clear();
    }

    void Start()
    {
        spawnTimer = new Timer(spawnTime);
        spawnTimer.Reset();
    }

    void Update()
    {
        if (GlobalHub.Instance.PlayerCanAct())
        {
            spawnTimer.Update();
        }
        if (!spawnTimer.Active() && number < MAX_NUMBER && !disabled)
        {
            SpawnMonster();
            spawnTimer.Reset();
        }
    }

    void SpawnMonster()
    {
        UndeadMonster m = Instantiate(undeadMonsterPrefab);

        // Starts 100 units up so the downward ray can find the ground below.
        Vector3 spawnPos = new Vector3(transform.position.x, 100, transform.position.z);

        // Splits dist between x and z with weights summing to 1, each with a random sign: dist 18
        // with spawnX 0.25 gives 4.5 on x and 13.5 on z, so the straight-line distance falls
        // between dist/√2 and dist.
        float dist = minDistance + Random.value * distVariance;
        float spawnX = Random.value;
        float spawnZ = 1 - spawnX;
        float signX = Mathf.Sign(Random.value - 0.5f);
        float signZ = Mathf.Sign(Random.value - 0.5f);
        spawnPos.x += spawnX * dist * signX;
        spawnPos.z += spawnZ * dist * signZ;
        // Get the height from a raycast
        float y;
        float rayDist = 200;
        RaycastHit hit;
        // The ray hits only the Default layer within 200 units; a miss puts the monster at y 0.
        Physics.Raycast(new Ray(spawnPos, Vector3.down), out hit, rayDist, 1 << LayerMask.NameToLayer("Default"));
        if (hit.collider != null)
        {
            y = hit.point.y;
        }
        else
        {
            y = 0;
            print("Couldn't find y position for undead monster");
        }
        m.transform.position = new Vector3(spawnPos.x, y, spawnPos.z);

        // SetNumber receives the count before the increment, so the first monster is number 0.
        m.SetNumber(number);
        m.dialogPeaceful = dialogPeaceful;
        m.dialogNotPeaceful = dialogNotPeaceful;
        number++;
        spawnedMonsters.Add(m);
    }

    public override void Activate()
    {
        foreach (UndeadMonster u in spawnedMonsters)
        {
            u.MakePeaceful();
        }
        disabled = true;
    }

    protected override void LoadStateA()
    {
        disabled = false;
    }

    /// <summary>
    /// State B leaves spawning disabled, as Activate does.
    /// </summary>
    protected override void LoadStateB()
    {
        disabled = true;
    }
}
