/*
 * Hooks LogMessage to the attached director's completion event at Start; EventHit only logs when
 * something invokes it.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimelineEventExample : MonoBehaviour
{
    void Start()
    {
        PlayableDirector director = GetComponent<PlayableDirector>();
        // GetOnCompleteEvent is the extension defined in TimelineEvents.
        director.GetOnCompleteEvent().AddListener(LogMessage);
    }

    public void LogMessage()
    {
        Debug.Log("PlayableDirector finished");
    }

    public void EventHit()
    {
        Debug.Log("PlayableDirector EventHit");
    }
}
