/*
 * Maps the LAUNCH argument to a DesktopAppName and asks the console's taskbar to open that app.
 * Only the job board and the messenger can be launched.
 */
using UnityEngine;

/// <summary>
/// LAUNCH command: opens the job board or the messenger through the taskbar.
/// </summary>
public class cmdLaunch : CommandProcess
{
    public override void processCommand(Command cmd)
    {
        base.processCommand(cmd);

        if (consoleRef.shouldDisplayHelp(cmd))
        {
            outputHelp(cmd, "LAUNCH [app name] - Opens a desktop app: JOBBOARD or MESSENGER");
            return;
        }

        if (!ParameterCheck(cmd))
        {
            addOutput("The syntax of the command is incorrect");
            addOutput("Please supply an app name to launch. Type /? to get get more help");
            return;
        }

        string appName = cmd.parameters[0];
        DesktopAppName requestedApp = DesktopAppName.None;

        // Matching ignores case: "JobBoard", "JOBBOARD" and "jobboard" all pick
        // DesktopAppName.JobBoard.
        switch (appName.ToLower())
        {
            case "jobboard":
                requestedApp = DesktopAppName.JobBoard;
                break;
            case "messenger":
                requestedApp = DesktopAppName.Messenger;
                break;
        }

        // None stays set when the name matches neither case.
        if (requestedApp == DesktopAppName.None)
        {
            addOutput($"The '{appName}' app doesn't exist");
            return;
        }

        // The name is echoed exactly as the user typed it, not in lower case.
        addOutput("Launching " + appName);
        // This needs the Console's Taskbar, which TerminalScene.BuildTaskbar sets.
        consoleRef.Taskbar.LaunchApp(requestedApp);
    }
}
