/*
 * Access point that marks itself as a phone on enable and holds a cell number and stored data.
 */
using System.Collections.Generic;
using UnityEngine;

public class Phone : AccessPoint
{
    public string CellNo;

    public List<NotesData> StoredNotes;
    public List<VoicemailData> StoredVoicemails;
    public List<MailData> StoredEmails;

    void OnEnable()
    {
        ObjectType = DeviceType.Phone;
    }

}
