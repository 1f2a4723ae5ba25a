/*
 * On a pointer press, it brings baseWindow's Window component to the front; baseWindow must have
 * one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WindowFocus : MonoBehaviour, IPointerDownHandler {
    [SerializeField]
    private GameObject baseWindow;
    public void OnPointerDown(PointerEventData eventData)
    {
        baseWindow.GetComponent<Window>().MoveToFront();
    }
}
