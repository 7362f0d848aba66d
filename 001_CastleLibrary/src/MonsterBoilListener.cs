using UnityEngine;
public class MonsterBoilListener : MonoBehaviour
{
    public Cutscene removeFirstBoilCutscene;
    public Cutscene removeAllBoilsCutscene;
    public int totalBoils = 5;
    private int numBoils;

    void Start()
    {
        // Boils loaded as healed have already been removed, so the count is added to.
        numBoils += FindObjectsOfType<MonsterBoil>().Length;
    }
    public void RemoveBoil()
    {
        numBoils--;
        if (numBoils == 0)
        {
            GlobalHub.Instance.SetCutscene(removeAllBoilsCutscene);
            Destroy(gameObject);
        }
        else if (numBoils == totalBoils - 1)
        {
            GlobalHub.Instance.SetCutscene(removeFirstBoilCutscene);
        }
    }
}
