/*
 * Shows one notification's text and, when dismissed, asks the scene's NotificationManager to
 * destroy its GameObject.
 */
using UnityEngine;
using TMPro;
public class NotificationMessage : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI DisplayMessage = null;

    public void PopulateNotification(string _message)
    {
        DisplayMessage.SetText(_message);
    }

    public void DismissNotification()
    {
        NotificationManager manager = FindObjectOfType<NotificationManager>();
        manager.DismissNotification(this);
    }
}
