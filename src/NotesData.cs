/*
 * Serializable note holding a title, date and body, plus its linked ClientPC and OpNetwork.
 */
using UnityEngine;

[System.Serializable]
public class NotesData
{
    public string NotesTitle;
    public string DateID;

    public string NotesBody;

    public ClientPC LinkedPC;
    public OpNetwork Network;
}
