/*
 * Scrolls a UI element vertically by movement units per second, with no limit.
 */
using UnityEngine;

public class UIMove : MonoBehaviour
{
    public float movement;

    private void Update()
    {
        RectTransform rt = GetComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y + Time.deltaTime * movement);
    }
}
