/*
 * On enable, sets the tint and screen colors on every material of every renderer in this object
 * and its children; usesColor picks _Color instead of _Tint.
 */
using UnityEngine;

public class Tint : MonoBehaviour
{
    public Color tint = new Color(1, 1, 1, 1);
    public Color screen = new Color(0, 0, 0, 1);
    public bool usesColor;

    private void OnEnable()
    {
        Apply();
    }

    public void Apply()
    {
        Renderer[] rends = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rends)
        {
            foreach (Material m in r.materials)
            {
                try
                {
                    if (usesColor)
                    {
                        m.SetColor("_Color", tint);
                    } else
                    {
                        m.SetColor("_Tint", tint);
                    }
                    m.SetColor("_Screen", screen);
                } catch (System.Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
