/*
 * On enable, sets this object active to enable when the hub's mode equals mode, and to the
 * opposite otherwise.
 */
using UnityEngine;
public class ModeEnable : MonoBehaviour
{
    public GlobalHub.Mode mode;
    public bool enable;
    private void OnEnable()
    {
        if (mode == GlobalHub.Instance.GetMode())
        {
            gameObject.SetActive(enable);
        }
        else
        {
            gameObject.SetActive(!enable);
        }
    }
}
