using UnityEngine;

/// <summary>
/// PHREAK command: finds a phone in the mission's cell networks by its number and opens its
/// window.
/// </summary>
public class cmdPhreak : CommandProcess
{
    public override void processCommand(Command cmd)
    {
        base.processCommand(cmd);

        if (consoleRef.shouldDisplayHelp(cmd))
        {
            outputHelp(cmd, "Connects directly to an available phone specified by a telephone number");
            return;
        }

        if (!ParameterCheck(cmd))
        {
            addOutput("The syntax of the command is incorrect");
            addOutput("Please supply a telephone number to connect to. Type /? to get get more help");
            return;
        }

        if (!isConnectedToMission())
        {
            return;
        }

        string telephoneNo = cmd.parameters[0];
        Phone phone = WorldData.FindCellPhone(telephoneNo);

        if (phone == null)
        {
            addOutput(telephoneNo + " couldn't be found. Please check the number and try again");
            return;
        }

        // A phone already open comes forward instead of opening a second window.
        Window phoneWindow = OS_Ref.GetAccessPointWindow(phone);
        if (phoneWindow != null)
        {
            phoneWindow.MoveToFront();
            return;
        }

        addOutput("Connecting to " + telephoneNo);
        OS_Ref.InstantiatePhoneWindow(phone);
        consoleRef.connectedPhones.Add(phone);
    }
}
