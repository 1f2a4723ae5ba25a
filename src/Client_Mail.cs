/*
 * Mail program: after the base class creates its folder under programs, each serialized message is
 * added to it as a file.
 */
using System.Collections.Generic;
using UnityEngine;

public class Client_Mail : Client_Program
{
    public List<Client_MailMessage> messages;

    private void Awake()
    {
        fileSystem = GetComponent<OS_FileSystem>();
    }

    public override void Start()
    {
        base.Start();

        PopulateMessages();
    }

    void PopulateMessages()
    {
        messages.ForEach(_message =>
        {
            programRoot.AddFile(_message);
        });

    }
}
