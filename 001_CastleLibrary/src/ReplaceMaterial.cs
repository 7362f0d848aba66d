/*
 * Swaps one material slot on toReplace for replaceWith when activated, or when state B loads.
 */
using UnityEngine;

public class ReplaceMaterial : Activation
{
    public MeshRenderer toReplace;
    public string matNameToReplace;
    public Material replaceWith;

    public override void Activate()
    {
        Material[] materials = toReplace.materials;
        int i = 0;
        int toRep = 0;

        // Reading materials gives per-renderer instances whose names end in " (Instance)"; if no
        // name matches, toRep stays 0 and the first slot is replaced.
        string rName = matNameToReplace + " (Instance)";
        foreach (Material mat in materials)
        {
            if (mat.name == rName)
            {
                toRep = i;
                break;
            }
            i++;
        }

        print("Mat index to replace is: " + toRep);
        Material[] newMats = new Material[materials.Length];
        for (int j = 0; j < newMats.Length; j++)
        {
            newMats[j] = materials[j];
        }
        newMats[toRep] = replaceWith;
        // The array must be assigned back for the renderer to use the new material.
        toReplace.materials = newMats;
    }

    protected override void LoadStateA()
    {
        
    }

    protected override void LoadStateB()
    {
        Activate();
    }
}
