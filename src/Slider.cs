using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A draggable handle between startPoint and endPoint. Its percentage is 0 at the start and 1 at
/// the end.
/// </summary>
public class Slider : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    #region public variables

    [SerializeField]
    private RectTransform startPoint;

    [SerializeField]
    private RectTransform endPoint;

    [SerializeField]
    private sliderOrientation SliderOrientation;

    /// <summary>
    /// the normalised percentage between the start/end point of, the slider
    /// </summary>
    public float slidePercentage;

    /// <summary>
    /// Flag used to determine whether we are holding on to the slider
    /// </summary>
    public bool isSliding;

    #endregion

    #region private variables

    private float availableMovementRange;

    #endregion

    public virtual void Awake()
    {
        Vector2 startPos = GetStartPosition();
        Vector2 endPos = GetEndPosition();

        switch (SliderOrientation)
        {
            case sliderOrientation.horizontal:
                // The range must be positive: the end must lie right of (or above) the start.
                // Equal positions make GetPercentage divide by zero.
                this.availableMovementRange = endPos.x - startPos.x;
                break;
            case sliderOrientation.vertical:
                this.availableMovementRange = endPos.y - startPos.y;
                break;
        }

        this.slidePercentage = this.GetPercentage();

        // Disabled sliding, by default
        this.isSliding = false;
    }

    /// <summary>
    /// Triggers when we begin Dragging the slider handle
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        this.HandleSlider(eventData.position);
        this.isSliding = true;
    }

    /// <summary>
    /// Triggers when we are dragging the slider handle
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        this.HandleSlider(eventData.position);
    }

    /// <summary>
    /// Triggers when we stop dragging the slider handle
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        this.isSliding = false;
    }

    /// <summary>
    /// Controls the slider position
    /// </summary>
    public void HandleSlider(Vector2 mousePosition)
    {
        // Widening to Vector3 sets z to 0, and the handle's position is written with z 0.
        Vector3 handlePosition = mousePosition;

        switch (SliderOrientation)
        {
            case sliderOrientation.horizontal:
                handlePosition = HandleHorizontal(handlePosition);
                break;
            case sliderOrientation.vertical:
                handlePosition = HandleVertical(handlePosition);
                break;
        }

        // Sets the slider transform according to your dragging,
        // until it reaches its limits as set by it's handles
        this.transform.position = handlePosition;

        // Gets the percentage value of the slider's position
        this.slidePercentage = this.GetPercentage();
    }

    /// <summary>
    /// Gets triggered when the normalised slide percentage is changed
    /// This function can be overridden per derived-class
    /// </summary>
    public virtual void UpdateSlidePercentage()
    {
        // No action, if not called in its derived class
    }

    #region private API Calls

    /// <summary>
    /// Get the percentage between start and end point.
    /// </summary>
    private float GetPercentage()
    {
        Vector2 startPos = GetStartPosition();
        Vector2 endPos = GetEndPosition();

        float dynamicPos = 0.0f;

        switch (SliderOrientation)
        {
            case sliderOrientation.horizontal:
                dynamicPos = this.transform.position.x - startPos.x;
                break;
            case sliderOrientation.vertical:
                dynamicPos = this.transform.position.y - startPos.y;
                break;
        }

        // For example, start x 100, end x 300 and handle x 250 give 150 / 200 = 0.75.
        dynamicPos = dynamicPos / this.availableMovementRange;

        return dynamicPos;
    }

    private Vector3 HandleHorizontal(Vector3 mousePosition)
    {
        Vector2 startPos = GetStartPosition();
        Vector2 endPos = GetEndPosition();
        float _x = 0;

        // The off axis is pinned to the start point so the handle stays on the track line.
        float _y = startPos.y;

        // The pointer is clamped onto the track, so the percentage stays within 0 to 1.
        if (mousePosition.x >= startPos.x && mousePosition.x <= endPos.x)
        {
            _x = mousePosition.x;
        }
        else if (mousePosition.x > endPos.x)
        {
            _x = endPos.x;
        }
        else
        {
            _x = startPos.x;
        }

        Vector3 result = new Vector3(_x, _y);
        return result;
    }

    private Vector3 HandleVertical(Vector3 mousePosition)
    {
        Vector2 startPos = GetStartPosition();
        Vector2 endPos = GetEndPosition();

        // The off axis is pinned to the start point so the handle stays on the track line.
        float _x = startPos.x;
        float _y = 0;

        if (mousePosition.y >= startPos.y && mousePosition.y <= endPos.y)
        {
            _y = mousePosition.y;
        }
        else if (mousePosition.y > endPos.y)
        {
            _y = endPos.y;
        }
        else
        {
            _y = startPos.y;
        }

        Vector3 result = new Vector3(_x, _y);
        return result;
    }


    private Vector2 GetStartPosition()
    {
        // The handle and both points are compared in world space.
        return startPoint.position;
    }


    private Vector2 GetEndPosition()
    {
        return endPoint.position;
    }

    #endregion
}
