/*
 * Handles the connect command. It looks the named network up in WorldData and makes it the
 * console's connected network. It then either connects at once or, for a locked network, switches
 * to networkAccess entry so the next typed line reaches ProcessAccess as the password. A
 * connection rebuilds the console's access points and sends netmap half a second later.
 */
using System.Collections.Generic;
using UnityEngine;

public class cmdConnect : CommandProcess
{
    int PasswordAccessIndex;
    List<string> accessCredentials;

    public override void OnEnable()
    {
        base.OnEnable();
        
        // Two slots are created up front because ProcessAccess assigns by index, and a List
        // indexer throws on a slot that does not exist.
        accessCredentials = new List<string>();
        accessCredentials.Add(string.Empty);
        accessCredentials.Add(string.Empty);
    }

    public override void processCommand(Command cmd)
    {
        base.processCommand(cmd);

        if(consoleRef.shouldDisplayHelp(cmd))
        {
            outputHelp(cmd, "Connect to named networks in the area");

            addOutput(string.Empty);
            addOutput("CONNECT [network name]");
            return;
        }

        int paramsCount = cmd.parameters.Count;

        if (paramsCount == 0)
        {
            addOutput("The syntax of the command is incorrect");
            addOutput("Please supply a network name to connect to. Type /? to get get more help");
            return;
        }

        if(WorldData == null)
        {
            addOutput("No active mission currently running. Please start a mission");
            return;
        }

        string connectedNetworkName = cmd.parameters[0];

        addOutput("Connecting to " + connectedNetworkName);

        OpNetwork availableNetwork = WorldData.FindNetwork(connectedNetworkName);

        if(availableNetwork == null)
        {
            addOutput($"The '{connectedNetworkName}' network doesn't exist");
            return;
        }

        OpNetwork _connectedNetwork = consoleRef.connectedNetwork;
        if(_connectedNetwork == availableNetwork)
        {
            addOutput("Already connected to " + _connectedNetwork.NetworkName);
            return;
        }

        // Set before the password check so ProcessAccess can read the network back from the
        // console.
        consoleRef.connectedNetwork = availableNetwork;

        if (consoleRef.connectedNetwork.networkLocked)
        {
            consoleRef.currentEntryMode = consoleEntryMode.networkAccess;
            PasswordAccessIndex = 0;
            addOutput("password:");
            return;
        }

        ConnectToNetwork();
    }

    void ConnectToNetwork()
    {
        consoleRef.connectedAccessPoints = null;
        consoleRef.GenerateConnectedPoints();

        addOutput("Connected to " + consoleRef.connectedNetwork.NetworkName);
        // Invoke calls DisplayAllDevices by name after 0.5 seconds, and that method sends netmap
        // as a direct command.
        Invoke("DisplayAllDevices", 0.5f);
    }

    void DisplayAllDevices()
    {
        consoleRef.SendDirectCommand("netmap");
    }



    public override void ProcessAccess(Command cmd)
    {
        base.ProcessAccess(cmd);

        accessCredentials[PasswordAccessIndex] = cmd.command;
        PasswordAccessIndex++;

        // A network password takes one entry, so the check runs at once and the index resets for
        // any later attempt.
        if (PasswordAccessIndex == 1)
        {
            PasswordAccessIndex = 0;

            if (consoleRef.connectedNetwork.CheckCredentials(accessCredentials))
            {
                // Once unlocked, later connects to this network skip the password prompt.
                consoleRef.connectedNetwork.networkLocked = false;
                ConnectToNetwork();
            }
            else
            {
                // A wrong password leaves no connected network, so connect must be run again.
                consoleRef.connectedNetwork = null;
                consoleRef.connectedAccessPoints.Clear();
                addOutput("Password incorrect");
            }

            consoleRef.currentEntryMode = consoleEntryMode.standard;
        }
    }
}
