using System.Collections.Generic;
using UnityEngine;
using TMPro;
/// <summary>
/// The chat message list and the "is typing" indicator.
/// </summary>
public class MessagePanel : MonoBehaviour
{
    [SerializeField]
    private IM_Message MessagePrefab = null;

    [SerializeField]
    private Transform MessageParent = null; //parenting for the vertical rows

    [SerializeField]
    private TypingDisplay UserIsTyping = null;

    private void Awake()
    {
        //disable the typing animation
        ToggleUserTyping(false);
    }

    public void ClearMessageHistory()
    {
        int _childCount = MessageParent.childCount;

        // Destroys in reverse order; Destroy is deferred, so either order works, and the count is
        // read once.
        for(int i = _childCount - 1; i >= 0 ; i--)
        {
            Destroy(MessageParent.GetChild(i).gameObject);
        }
    }

    public void AddMessageHistory(List<string> _messages)
    {
        //send message display names to populate
        _messages.ForEach(_message =>
        {
            AddMessage(_message);
        });
    }

    //context function for testing
    [ContextMenu("Test Message")]
    public void AddTempMessage()
    {
        // instant is false here, so the test message plays the animation.
        AddMessage("Random test", false);
    }

    //this displays message with animations
    public void AddMessage(string _message)
    {
        // This overload passes true, which means no animation, against what its comment says.
        AddMessage(_message, true);
    }

    //for pushing historic messages with no animation
    //dynamic messages start with IM_message at 0 alpha, or hide - then animate
    public void AddMessage(string _message, bool instant)
    {
        //instanitate new prefab and populate
        IM_Message _newMessage = Instantiate(MessagePrefab, MessageParent);
        _newMessage.SetMessage(_message);

        //for dynamic messages play animation
        if(!instant)
        {
            _newMessage.AnimateIn();
        }
    }

    public void ToggleUserTyping(bool display)
    {
        UserIsTyping.ToggleTyping(display);
        // The indicator object is shown or hidden along with the typing state.
        UserIsTyping.gameObject.SetActive(display);
    }
}
