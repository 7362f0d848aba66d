using UnityEngine;

/// <summary>
/// Links to a follow-up Cutscene. On reports whether the named save flag is on, and a null or empty
/// condition counts as on.
/// </summary>
public class CutsceneExtension : MonoBehaviour
{
    public string condition;
    public Cutscene to;

    public bool On()
    {
        if(condition != null && condition != "")
        {
            return GlobalHub.Instance.save.GetFlag(condition).On();
        }

        return true;
    }
}
