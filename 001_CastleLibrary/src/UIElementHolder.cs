/*
 * Shows every active UIElementFade on this object and its children in one call.
 */
using UnityEngine;

public class UIElementHolder : MonoBehaviour
{
    public void Show()
    {
        foreach (UIElementFade uief in GetComponentsInChildren<UIElementFade>())
        {
            uief.Show();
        }
    }

}
