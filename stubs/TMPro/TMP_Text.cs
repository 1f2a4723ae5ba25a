// Stand-in for TextMeshPro's TMP_Text, TextMeshProUGUI and TextMeshPro: text, colour alpha and a preferred width measured from the text.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        static readonly Regex s_Tags = new Regex("</?[A-Za-z#][^<>]*>");

        [SerializeField] internal string m_text = string.Empty;
        [SerializeField] internal float m_fontSize = 36f;

        /// <summary>Width of one character, as a fraction of the font size.</summary>
        internal const float CharWidth = 0.5f;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }

        public void SetText(string sourceText) { text = sourceText; }

        /// <summary>The alpha of the text colour.</summary>
        public float alpha
        {
            internal get { return m_Color.a; }
            set { m_Color.a = value; }
        }

        /// <summary>The text without its rich-text tags, as it is shown.</summary>
        internal string parsedText { get { return s_Tags.Replace(m_text, string.Empty); } }

        /// <summary>Width of the longest shown line: characters × fontSize × CharWidth.</summary>
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in parsedText.Split('\n'))
                    longest = Math.Max(longest, line.TrimEnd('\r').Length);
                return longest * m_fontSize * CharWidth;
            }
        }

        /// <summary>Nothing is drawn, so there is no mesh to rebuild; preferredWidth is measured on read.</summary>
        public void ForceMeshUpdate() { }

        public void ForceMeshUpdate(bool ignoreActiveState) { }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
