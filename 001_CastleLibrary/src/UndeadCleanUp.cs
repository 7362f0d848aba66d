/*
 * Clean destroys every active UndeadMonster and resets the spawner's count and list.
 */
using UnityEngine;

public class UndeadCleanUp : CleanUp
{
    public override void Clean()
    {
        foreach (UndeadMonster m in FindObjectsOfType<UndeadMonster>())
        {
            Destroy(m.gameObject);
        }
        FindObjectOfType<UndeadMonsterSpawner>().Reset();
    }
}
