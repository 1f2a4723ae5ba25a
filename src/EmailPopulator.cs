/*
 * Fills the email view's subject, sender, receiver, body and attachment labels from one
 * Client_MailMessage.
 */
using UnityEngine;
using TMPro;

public class EmailPopulator : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_Subject = null;
    [SerializeField]
    private TextMeshProUGUI m_Sender = null;
    [SerializeField]
    private TextMeshProUGUI m_Receiver = null;
    [SerializeField]
    private TextMeshProUGUI m_Content = null;
    [SerializeField]
    private TextMeshProUGUI m_Attachment = null;

    public void Populate(Client_MailMessage _mailMessage)
    {
        string _contents = _mailMessage.FileContents;
        // Turns each literal two-character "/n" into a real line break, so "Hi/nBye" shows on two
        // lines. The other fields are shown unchanged.
        _contents = _contents.Replace("/n", "\n");

        m_Subject.SetText(_mailMessage.m_Subject);
        m_Sender.SetText(_mailMessage.m_Sender);
        m_Receiver.SetText(_mailMessage.m_Receiver);
        m_Content.SetText(_contents);
        m_Attachment.SetText(_mailMessage.m_Attachment);
    }
}
