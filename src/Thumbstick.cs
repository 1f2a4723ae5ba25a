/*
 * Draggable UI knob that follows the pointer, clamped to a circle of half the parent's scaled
 * width, and records its direction from the parent as a unit vector. Ending the drag recenters it
 * and zeroes the direction. Subclasses override UpdateRotation and read GetRotation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Thumbstick : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler 	//IDragHandler is an interface that includes OnDrag
{

	private float radius;
	private RectTransform parentT;
	private Vector3 deltaRotation;
	private Vector3 previousPos;
	public bool isDragging = false;



	private void Awake ()
	{
		parentT = transform.parent.GetComponent<RectTransform> ();
		// A width of 200 at scale 0.5 gives a radius of 50.
		radius = parentT.rect.width * parentT.localScale.x / 2;
		previousPos = transform.localPosition;
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
		HandleThumbStickDrag (eventData.position);
		isDragging = true;
	}

	public void OnDrag (PointerEventData eventData)
	{
		HandleThumbStickDrag (eventData.position);
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		// The knob snaps back to the parent's local origin.
		transform.localPosition = Vector3.zero;
		deltaRotation = Vector3.zero;
		isDragging = false;
	}

	public virtual void UpdateRotation ()
	{

	}

	private Vector2 GetParentPosition ()
	{
		return new Vector2 (parentT.position.x, parentT.position.y);
	}

	private void HandleThumbStickDrag (Vector2 mousePos)
	{
		Vector2 parentPosition = GetParentPosition ();
		float distance = Vector2.Distance (mousePos, GetParentPosition ());

		Vector2 finalPos = mousePos;

		// The offset is scaled onto the circle edge. With radius 50 and the pointer 100 units
		// right of center, it is halved to 50.
		if (distance > radius) {
			Vector2 fromOriginToObject = mousePos - parentPosition;
			fromOriginToObject *= radius / distance;
			finalPos = parentPosition + fromOriginToObject;
		}
		GetComponent<RectTransform> ().position = finalPos;

		previousPos = GetComponent<RectTransform> ().localPosition;
		// The direction is normalized, so its length is 1 however far the knob is pushed; a knob
		// exactly at center gives zero.
		deltaRotation = previousPos.normalized;
	}

	public Vector3 GetRotation ()
	{
		return deltaRotation;
	}
}
