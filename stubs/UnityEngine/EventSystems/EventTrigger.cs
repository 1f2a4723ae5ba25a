// Stand-in for UnityEngine.EventSystems.EventTrigger: a list of entries, each calling its listeners
// when its pointer event reaches the object (pointer down and pointer up only).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown, PointerUp }

    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEventBase { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown); }

        public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp); }

        void Execute(EventTriggerType id)
        {
            foreach (Entry entry in triggers)
                if (entry.eventID == id)
                    entry.callback.InvokeCalls();
        }
    }
}
