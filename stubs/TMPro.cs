// Stand-in for the TextMesh Pro package (TMPro): texts hold their string, colour and visible
// count; no glyph is laid out or drawn. Not the package.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public string text;

        public int maxVisibleCharacters = 99999;

        public TMP_TextInfo textInfo
        {
            get { return new TMP_TextInfo(this); }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }

    /// <summary>
    /// Layout results for a text. Only the character count is kept, and it always follows the
    /// current text.
    /// </summary>
    public class TMP_TextInfo
    {
        readonly TMP_Text owner;

        internal TMP_TextInfo(TMP_Text owner)
        {
            this.owner = owner;
        }

        public int characterCount
        {
            get { return owner.text == null ? 0 : owner.text.Length; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
