// Stand-in for UnityEngine.UI.Graphic and the graphics built on it (Image, RawImage, Text): they hold what is set on them.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] internal Color m_Color = Color.white;
        /// <summary>Set when the graphic changed since its mesh was last rebuilt.</summary>
        internal bool m_Dirty = true;
        /// <summary>How many times SetAllDirty was called.</summary>
        internal int m_SetAllDirtyCount;

        public Color color
        {
            internal get { return m_Color; }
            set { m_Color = value; m_Dirty = true; }
        }

        public void SetAllDirty()
        {
            m_SetAllDirtyCount++;
            m_Dirty = true;
        }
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
            set { m_Sprite = value; m_Dirty = true; }
        }

        /// <summary>Clamped to [0, 1].</summary>
        public float fillAmount
        {
            internal get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); m_Dirty = true; }
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] internal Texture m_Texture;

        public Texture texture
        {
            internal get { return m_Texture; }
            set { m_Texture = value; m_Dirty = true; }
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] internal string m_Text = string.Empty;

        /// <summary>null is stored as "".</summary>
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; m_Dirty = true; }
        }
    }
}
