/*
 * Opens or closes a named door. One class serves both commands and reads the direction from the
 * command word. It toggles the door only when the access point has a DoorControl that is not
 * locked.
 */
using UnityEngine;

public class cmdDoorControl : CommandProcess
{
    bool doorOpen = false;

    public override void processCommand(Command cmd)
    {
        base.processCommand(cmd);
        // Reset on every call, so any command word other than open closes the door.
        doorOpen = false;

        if (cmd.command == "open")
        {
            doorOpen = true;
        }

        if (consoleRef.shouldDisplayHelp(cmd))
        {
            ShowHelp(cmd, doorOpen);
            return;
        }

        int paramsCount = cmd.parameters.Count;

        if (paramsCount == 0)
        {
            addOutput("The syntax of the command is incorrect");
            ShowHelp(cmd, doorOpen);
            return;
        }

        // The typed id is uppercased before lookup, so its case does not matter.
        string connectedDoorName = cmd.parameters[0].ToUpper();
        AccessPoint connectionDevice = consoleRef.FindAccessPoint(connectedDoorName);

        if (connectionDevice == null)
        {
            addOutput(connectedDoorName + " couldn't be found. Please check your spelling and try again");
            return;
        }

        DoorControl doorRef = connectionDevice.GetComponent<DoorControl>();

        if (doorRef == null)
        {
            // A device without a DoorControl ends the command with no output.
            return;
        }

        if (doorRef.IsLocked())
        {
            addOutput($"{connectedDoorName} is locked. Please use KEYPAD to unlock");
            return;
        }

        doorRef.ToggleDoor(doorOpen);
        string action = doorOpen ? " opening." : " closing";
        addOutput(connectedDoorName + action);
    }


    private void ShowHelp(Command cmd, bool _doorOpen)
    {
        if (_doorOpen)
        {
            outputHelp(cmd, "open <door id> - opens requested door");
        }
        else
        {
            outputHelp(cmd, "close <door id> - close requested door");
        }
    }
}
