/*
 * Spawns notification bubbles into a panel and opens or closes the whole notification display.
 * Each bubble runs the shared NotificationPlayable on its own PlayableDirector. The display itself
 * is played forward by this object's director and backward through ReverseTimeline.
 */
using UnityEngine;
using UnityEngine.Playables;

public class NotificationManager : MonoBehaviour
{

    [SerializeField]
    private Transform NotificationPanel = null;

    [SerializeField]
    private NotificationMessage MessagePrefab = null;

    [SerializeField]
    private PlayableAsset NotificationPlayable = null;

    private PlayableDirector director;

    private ReverseTimeline reverseBehaviour;
    
    private bool isOpen = false;

    private void Awake()
    {
        // Both components are taken from this object, so it needs a PlayableDirector and a
        // ReverseTimeline.
        director = GetComponent<PlayableDirector>();
        reverseBehaviour = GetComponent<ReverseTimeline>();
    }

    [ContextMenu("Test")]
    public void TestNotification()
    {
        AddNotification("Test");
    }

    public void AddNotification(string _message)
    {
        NotificationMessage _notification = Instantiate(MessagePrefab, NotificationPanel);
        _notification.PopulateNotification(_message);

        PlayableDirector _director = _notification.gameObject.GetComponent<PlayableDirector>();
        // The asset is set on each new bubble's own director before Play, so every bubble runs the
        // timeline independently of the others.
        _director.playableAsset = NotificationPlayable;
        _director.Play();
    }

    public void DismissNotification(NotificationMessage _message)
    {
        Destroy(_message.gameObject);
    }

    [ContextMenu("Show Display")]
    public void ShowDisplay()
    {
        ToggleDisplay(true);
    }

    [ContextMenu("Hide Display")]
    public void HideDisplay()
    {
        ToggleDisplay(false);
    }

    public void ToggleDisplay(bool display)
    {
        if(display)
        {
            director.Play();
        }
        else
        {
            reverseBehaviour.PlayBackward();
        }

        isOpen = display;
    }

}
