using UnityEngine;
public class MonsterBoilListener : MonoBehaviour
{
    public Cutscene removeFirstBoilCutscene;
    public Cutscene removeAllBoilsCutscene;
    public int totalBoils = 5;
    private int numBoils;

    void Start()
    {
        // The count covers every boil present at Start, including those later loaded as healed.
        numBoils = FindObjectsOfType<MonsterBoil>().Length;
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
