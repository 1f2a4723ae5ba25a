// Stand-in for UnityEngine.CanvasGroup: alpha, interactable and raycast blocking for a UI subtree.
using System;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField] internal float m_Alpha = 1f;
        [SerializeField] internal bool m_Interactable = true;
        [SerializeField] internal bool m_BlocksRaycasts = true;

        /// <summary>Clamped to [0, 1].</summary>
        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable { internal get { return m_Interactable; } set { m_Interactable = value; } }

        public bool blocksRaycasts { internal get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }

        /// <summary>True when every enabled CanvasGroup on t and its parents passes the test.</summary>
        internal static bool GroupsAllow(Transform t, Func<CanvasGroup, bool> test)
        {
            for (; t != null; t = t.parent)
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
                    if (g.enabled && !test(g))
                        return false;
            return true;
        }
    }
}
