/*
 * Handles the "leave" command. After the help check it rejects any parameters and refuses when no
 * PC is connected; otherwise it clears the console's PC and access point, resets the prompt and
 * closes an open file browser window.
 */
using UnityEngine;

public class cmdUnlink : CommandProcess
{
    public cmdUnlink()
    {

    }

    public override void processCommand(Command cmd)
    {
        base.processCommand(cmd);

        if( consoleRef.shouldDisplayHelp( cmd ) )
        {
            outputHelp(cmd, "Leave currently connected desktop");
            return;
        }

        int parameters = cmd.parameters.Count;
        if(parameters > 0)
        {
            addOutput("The syntax of the command is incorrect");
            addOutput("Type /? to get get more help");
            return;
        }

        if(consoleRef.connectedPC == null)
        {
            addOutput("System is not currently connected to any client operating systems");

            return;
        }

        LeavePC();
    }

    public void LeavePC()
    {
        // connectedPC's name is read before the field is cleared, so this method, also called
        // through Console.LeavePC, must only run while a PC is connected.
        addOutput("You have left " + consoleRef.connectedPC.ObjectName);

        consoleRef.connectedPC = null;
        consoleRef.connectedAccessPoint = null;

        consoleRef.UpdateFolderInputEntry();

        Window fb = consoleRef.OS_Ref.GetWindow( DesktopAppName.FileBrowser );
        // Unity's bool test on the window is false when none was returned or it has been
        // destroyed.
        if (fb)
        {
            fb.CloseWindow();
        }
    }
}
