// Stand-in for TextMesh Pro (TMPro): text Graphics holding text, colour (Graphic.color), alpha and font style; nothing is drawn.
using System;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }

    public abstract class TMP_Text : MaskableGraphic
    {
        [UnityEngine.SerializeField] protected string m_text = "";
        [UnityEngine.SerializeField] protected FontStyles m_fontStyle;
        public string text { get => m_text; set => m_text = value ?? ""; }
        public float alpha { get => color.a; set => color.a = value; }
        public FontStyles fontStyle { get => m_fontStyle; set => m_fontStyle = value; }
    }

    // The world-space text.
    public class TextMeshPro : TMP_Text { }

    // The canvas (UI) text.
    public class TextMeshProUGUI : TMP_Text { }
}
