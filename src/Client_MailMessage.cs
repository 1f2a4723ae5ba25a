/*
 * Serializable mail file that formats its subject, sender, receiver, contents and attachment into
 * one labelled text.
 */
using UnityEngine;

[System.Serializable]
public class Client_MailMessage : OS_File
{
    public string m_Sender;
    public string m_Subject;
    public string m_Receiver;

    public string m_Attachment;

    public string GetMailContents()
    {
        string mailContents = string.Format("Subject: {0} \nSender: {1} \nReceiver: {2} \nMessage: {3} \nAttachments: {4}", m_Subject, m_Sender, m_Receiver, FileContents, m_Attachment);
        // Turns literal backslash-n pairs in the fields into real line breaks.
        mailContents = mailContents.Replace(@"\n", "\n");

        return mailContents;
    }
}
