/*
 * One summary row in the mail list. It shows subject, sender, date and message, and on selection
 * passes MailIndex to MailParent.SelectEmail, so both must be set first.
 */
using UnityEngine;
using TMPro;

public class MailButton : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI SubjectTitle;
    [SerializeField] private TextMeshProUGUI SenderName;
    [SerializeField] private TextMeshProUGUI Date;
    [SerializeField] private TextMeshProUGUI Message;

    public Mail MailParent;
    public int MailIndex;

    public void SetEmailData(MailData _data)
    {
        SubjectTitle.SetText(_data.SubjectTitle);
        SenderName.SetText(_data.SenderID);
        Date.SetText(_data.DateID);
        Message.SetText(_data.MessageData);
    }

    public void SelectEmail()
    {
        MailParent.SelectEmail(MailIndex);
    }
}
