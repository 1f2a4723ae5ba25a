/*
 * Serializable record of one email's text fields plus the ClientPC and OpNetwork it is linked to.
 */
using UnityEngine;

[System.Serializable]
public class MailData
{
    public string SenderID;
    public string RecipientID;
    public string DateID;
    public string SubjectTitle;

    public string MessageData;

    public ClientPC LinkedPC;
    public OpNetwork Network;

}
