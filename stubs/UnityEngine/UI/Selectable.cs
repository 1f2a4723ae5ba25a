// Stand-in for UnityEngine.UI.Selectable, ColorBlock and Button: interactable state, tint colours and the click event.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        [SerializeField] internal Color m_NormalColor;
        [SerializeField] internal Color m_HighlightedColor;
        [SerializeField] internal Color m_PressedColor;
        [SerializeField] internal Color m_DisabledColor;

        public Color normalColor { internal get { return m_NormalColor; } set { m_NormalColor = value; } }
        internal Color highlightedColor { get { return m_HighlightedColor; } set { m_HighlightedColor = value; } }
        internal Color pressedColor { get { return m_PressedColor; } set { m_PressedColor = value; } }
        internal Color disabledColor { get { return m_DisabledColor; } set { m_DisabledColor = value; } }

        /// <summary>The engine's defaults: white, light grey when highlighted, grey when pressed, half-transparent grey when disabled.</summary>
        internal static ColorBlock defaultColorBlock
        {
            get
            {
                return new ColorBlock
                {
                    m_NormalColor = Color.white,
                    m_HighlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f),
                    m_PressedColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 1f),
                    m_DisabledColor = new Color(0.7843137f, 0.7843137f, 0.7843137f, 0.5019608f),
                };
            }
        }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] internal bool m_Interactable = true;
        [SerializeField] internal ColorBlock m_Colors = ColorBlock.defaultColorBlock;

        public bool interactable
        {
            internal get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        /// <summary>Interactable, active and enabled, and no enabled CanvasGroup above it (or on it) forbids interaction.</summary>
        internal bool IsInteractable()
        {
            return m_Interactable && isActiveAndEnabled && CanvasGroup.GroupsAllow(transform, g => g.m_Interactable);
        }
    }

    public class Button : Selectable
    {
        [SerializeField] private UnityEvent m_OnClick = new UnityEvent();

        /// <summary>Public for the host, which presses a button with onClick.Invoke().</summary>
        public UnityEvent onClick { get { return m_OnClick; } }

        /// <summary>A pointer click: invokes onClick when the button is interactable.</summary>
        internal bool Press()
        {
            if (!IsInteractable())
                return false;
            m_OnClick.Invoke();
            return true;
        }
    }
}
