/*
 * Maps material names to footstep surface types. Start registers the component as Instance and
 * copies each listed material's name into its entry's names list. GetFootstepType searches the
 * entries in array order and returns the first type whose names contain the given name, or GRASS
 * if none does.
 */
using System.Collections.Generic;
using UnityEngine;

public class FootstepHandler : MonoBehaviour
{

    public enum FootstepType
    {
        GRASS,STONE,SAND,WATER,WOOD,METAL,NONE
    }

    [System.Serializable]
    public struct FootstepTypeList
    {
        public FootstepType ft;

        public List<Material> mats;

        public List<string> names;

    }

    public FootstepTypeList[] ftLists;

    public static FootstepHandler Instance { get; private set; }

    // Start is called before the first frame update
    public void Start()
    {
        Instance = this;

        foreach (FootstepTypeList ftl in ftLists)
        {
            SetupList(ftl);
        }
    }

    /// <summary>
    /// The struct arrives by value, but names is a shared List reference, so Add fills the list
    /// held in ftLists. Null materials are skipped.
    /// </summary>
    private void SetupList(FootstepTypeList ftList)
    {
        foreach (Material m in ftList.mats)
        {
            if (m!=null)
            {
                ftList.names.Add(m.name);
            }
        }
    }

    public FootstepType GetFootstepType(string matName)
    {
        foreach (FootstepTypeList ftList in ftLists)
        {
            if (ftList.names.Contains(matName))
            {
                return ftList.ft;
            }
        }
        // Any name with no match falls back to GRASS.
        return FootstepType.GRASS;
    }
}
