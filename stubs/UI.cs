// Stand-in for Unity's UI package (UnityEngine.UI) and RectTransform: the graphics hold their
// colour, texture and position; nothing is laid out or drawn. Not the package.
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// The transform of a UI element. Its anchored position and rect are held as set; no layout
    /// runs.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;

        // The element's rectangle in its own space. Settable here so a scene builder can give an
        // element its size, as the editor would.
        public Rect rect { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }
}
