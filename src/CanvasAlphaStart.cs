/*
 * Each time the object is enabled, it resets the CanvasGroup on the same object to the serialized
 * alpha, interactable and raycast-blocking values.
 */
using UnityEngine;

public class CanvasAlphaStart : MonoBehaviour {

    [SerializeField] private float m_StartAlpha;
    [SerializeField] private bool m_StartInteractable = true;
    [SerializeField] private bool m_StartBlocking = true;

	private void OnEnable () {
        CanvasGroup t_Group = GetComponent<CanvasGroup>();
        t_Group.alpha = m_StartAlpha;
        t_Group.interactable = m_StartInteractable;
        t_Group.blocksRaycasts = m_StartBlocking;
	}
	
}
