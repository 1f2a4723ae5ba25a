/*
 * Serializable voicemail: caller, date, the text shown while it plays, length in seconds, and
 * linked ClientPC and OpNetwork.
 */
using UnityEngine;

[System.Serializable]
public class VoicemailData
{
    public string CallerID;
    public string DateID;
    public string StringData;
    public float VoicemailLength;

    public ClientPC LinkedPC;
    public OpNetwork Network;
}
