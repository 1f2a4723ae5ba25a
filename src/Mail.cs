/*
 * Builds the mail list. GenerateMailData stores the emails and creates one summary button per
 * entry, each holding a back-reference and an index. Pressing a button calls SelectEmail, which
 * fills the detail fields and slides to the detail view.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Mail : MonoBehaviour
{
    public List<MailData> StoredMail;
    private MailData storedMail;

    [SerializeField] private Transform MailHolder;
    [SerializeField] private MailButton EmailSummaryPrefab;
    [SerializeField] private Details_DisplayController MailDisplayController;

    public TextMeshProUGUI Email_Sender;
    public TextMeshProUGUI Email_Recipient;
    public TextMeshProUGUI Email_Date;
    public TextMeshProUGUI Email_Subject;
    public TextMeshProUGUI Email_Message;

    public void GenerateMailData(List<MailData> _Emails)
    {
        StoredMail = _Emails;

        StoredMail.ForEach((MailData _data) =>
        {
            MailButton _emailButt = Instantiate(EmailSummaryPrefab, MailHolder);
            _emailButt.MailParent = this;
            // The index comes from the holder's child count, so it matches the list position only
            // if MailHolder starts empty. With two existing children, the first email's index
            // would be 2.
            _emailButt.MailIndex = MailHolder.childCount - 1;
            
            _emailButt.SetEmailData(_data);
        });
    }

    public void SelectEmail(int EmailID)
    {
        // An index outside StoredMail throws ArgumentOutOfRangeException.
        storedMail = StoredMail[EmailID];

        Email_Sender.SetText(storedMail.SenderID);
        Email_Recipient.SetText(storedMail.RecipientID);
        Email_Date.SetText(storedMail.DateID);
        Email_Subject.SetText(storedMail.SubjectTitle);
        Email_Message.SetText(storedMail.MessageData);
        
        MailDisplayController.TransitionToNote();
    }
}
