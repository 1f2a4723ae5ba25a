// Stand-in for UnityEngine.UI.Graphic and the graphics built on it (Image, RawImage, Text): they hold what is set on them.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] internal Color m_Color = Color.white;

        public Color color
        {
            internal get { return m_Color; }
            set { m_Color = value; }
        }

        /// <summary>Nothing is drawn, so there is no mesh to rebuild.</summary>
        public void SetAllDirty() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] internal Sprite m_Sprite;
        [SerializeField] internal float m_FillAmount = 1f;

        public Sprite sprite
        {
            internal get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>Clamped to [0, 1].</summary>
        public float fillAmount
        {
            internal get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] internal Texture m_Texture;

        public Texture texture
        {
            internal get { return m_Texture; }
            set { m_Texture = value; }
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] internal string m_Text = string.Empty;

        /// <summary>null is stored as "".</summary>
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
