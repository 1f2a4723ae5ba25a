// Stand-in for the UnityEngine.EventSystems pointer-event interfaces and PointerEventData; the host makes the events and calls the handlers.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The event record carries only position, delta and scroll delta, and its constructor is
    /// internal, where the engine's public one takes an event system.
    /// </summary>
    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }

    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    /// <summary>Screen-pixel pointer state of one event.</summary>
    public class PointerEventData
    {
        internal PointerEventData(Vector2 position, Vector2 delta, Vector2 scrollDelta)
        {
            this.position = position;
            this.delta = delta;
            this.scrollDelta = scrollDelta;
        }

        public Vector2 position { get; internal set; }
        public Vector2 delta { get; internal set; }
        public Vector2 scrollDelta { get; internal set; }
    }
}
