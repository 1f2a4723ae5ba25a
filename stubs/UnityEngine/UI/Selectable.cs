// Stand-in for UnityEngine.UI.Selectable, ColorBlock and Button: interactable state, the normal tint colour and the click event.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        [SerializeField] internal Color m_NormalColor;

        public Color normalColor { internal get { return m_NormalColor; } set { m_NormalColor = value; } }

        /// <summary>The engine's default: white.</summary>
        internal static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { m_NormalColor = Color.white }; }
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
    }
}
