/*
 * Chat window controller that seeds the message panel with a starting history, then adds incoming
 * messages with animation and toggles the typing indicator through MessagePanel.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class MessengerApp : MonoBehaviour
{

    [SerializeField]
    private MessagePanel MessagePanel = null;
    [SerializeField]
    private UsersPanel UsersPanel = null;

    private MessengerNarrative MessengerServer;

    private void Awake()
    {
        MessengerServer = FindObjectOfType<MessengerNarrative>();

        List<string> _history = new List<string>();
        _history.Add("A test string to see if working");
        _history.Add("Morning all. Fat burning cardio and crazy 8s done");
        _history.Add("Mornig Delphine - welcome to the group!");
        // History goes through MessagePanel.AddMessage(string), which passes instant true, so
        // these rows appear without the entry animation.
        PopulateMessageHistory(_history);
    } 

    /// <summary>
    /// Existing rows are cleared first, so calling this again replaces the history rather than
    /// appending to it.
    /// </summary>
    public void PopulateMessageHistory(List<string> _messages)
    {
        //clear history
        MessagePanel.ClearMessageHistory();

        //populate with new messages
        MessagePanel.AddMessageHistory(_messages);
    }

    //context function for testing
    [ContextMenu("Send Text Message")]
    public void SendTestMessage()
    {
        //display client is typing message
        ToggleUserTyping(true);

        //small delay for dramatic effect
        LeanTween.delayedCall(1.5f, () =>
        {
            //stop typing
            ToggleUserTyping(false);

            //display them a new text message
            ReceiveMessage("An example test to check message receiving");
        });
    }

    public void ReceiveMessage(string displayText)
    {
        // Passing instant false makes the new bubble fade and slide in.
        MessagePanel.AddMessage(displayText, false);
    }

    public void ToggleUserTyping(bool display)
    {
        MessagePanel.ToggleUserTyping(display);
    }
}
