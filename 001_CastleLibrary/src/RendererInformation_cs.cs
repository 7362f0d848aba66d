/*
 * At Start, writes one line per active Renderer in the scene to filePath, giving the renderer's
 * hierarchy path and its material names. The file is overwritten on each run.
 */
using UnityEngine;
using System.IO;

public class RendererInformation_cs : MonoBehaviour
{
    public string filePath = "C:/Users/exampleuser/Documents/rendererInfo.txt";
    
    void Start()
    {
        using (StreamWriter write = new StreamWriter(filePath))
        {
            foreach(Renderer r in FindObjectsOfType(typeof(Renderer)))
            {
                write.WriteLine(printHierarchy(r.gameObject) + " has the materials: " + printMaterials(r));
            }
        }
    }

    private string printHierarchy(GameObject go)
    {
        string ret = go.name;

        // Climbs the parents up to the root and puts each name in front, for example
        // Root/Arm/Hand.
        while(go.transform.parent != null)
        {
            go = go.transform.parent.gameObject;
            ret = go.name + "/" + ret;
        }
        return ret;
    }

    private string printMaterials(Renderer r)
    {
        string ret = "";

        foreach (Material m in r.materials)
        {
            ret += m.name + ", ";
        }

        // A renderer without materials leaves ret empty; otherwise the trailing comma and space
        // are cut off.
        if(ret.Length < 2)
        {
            return "";
        }

        return ret.Substring(0, ret.Length - 2);
    }
}
