/*
 * Five seconds after Awake, posts the UserMessages entries in order to the messenger window's
 * notification list. It waits each entry's messageReadTime before posting the next. The messenger
 * is found through the tagged WindowManager the first time it is needed.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MessageDetails
{
    public string DisplayText;
    public float messageReadTime;
}

public class MessengerNarrative : MonoBehaviour
{
    public List<MessageDetails> UserMessages;
    public NotificationManager MessengerApp;

    private void Awake()
    {
        LeanTween.delayedCall(5f, TempMessages);
    }

    [ContextMenu("Parse Messages")]
    public void TempMessages()
    {
        ParseMessageList(UserMessages, 0);
    }

    public void ParseMessageList(List<MessageDetails> messages, int currentIndex)
    {
        if(MessengerApp == null)
        {
            PopulateMessengerApp();
        }

        // Ends the chain once the index passes the last entry; each step schedules the next
        // through a LeanTween delayed call rather than a loop.
        if (currentIndex >= UserMessages.Count)
        {
            return;
        }

        MessageDetails _currentMessage = UserMessages[currentIndex];
        MessengerApp.AddNotification(_currentMessage.DisplayText);

        LeanTween.delayedCall(gameObject, _currentMessage.messageReadTime, () => ParseMessageList(messages, currentIndex + 1));
    }

    private void PopulateMessengerApp()
    {
        WindowManager windowManager = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>();
        Window _window = windowManager.FindWindow_TaskbarType(DesktopAppName.Messenger);
        MessengerApp = _window.GetComponentInChildren<NotificationManager>();
    }

}
