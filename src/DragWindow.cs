using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Dragging this handle moves baseWindow, which must carry a Window component.
/// </summary>
public class DragWindow : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private GameObject baseWindow;

    private Vector2 pointerWindowOffset;

    /// <summary>
    /// Events that Trigger the interface behaviours are below
    /// More can be implemented, as necessary
    /// </summary>
    #region drag-interface-events
    public void OnBeginDrag(PointerEventData eventData)
    {
        // On drag event
        // Sets the parent object to the front of the Canvas
        // This is important so that we can see the windows being draged
        // and its not being overridden by another window behind it
        this.baseWindow.GetComponent<Window>().MoveToFront();
        // The pointer's offset from the window pivot is kept for the whole drag. A grab 30 px
        // right of the pivot keeps the window 30 px left of the pointer, so it does not jump.
        this.pointerWindowOffset = eventData.position - new Vector2(this.baseWindow.transform.position.x, this.baseWindow.transform.position.y);
        this.SetDraggedPosition(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        this.SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        this.SetDraggedPosition(eventData);
    }
    #endregion

    // Drag Position Setter
    private void SetDraggedPosition(PointerEventData eventData)
    {
        Vector2 setPosition = eventData.position - this.pointerWindowOffset;
        this.baseWindow.transform.position = setPosition;
    }
}
