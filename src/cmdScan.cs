using UnityEngine;

/// <summary>
/// SCAN command: lists the names of the mission's networks that are not hidden.
/// </summary>
public class cmdScan : CommandProcess
{
    public override void processCommand(Command cmd)
    {
        base.processCommand(cmd);

        if (consoleRef.shouldDisplayHelp(cmd))
        {
            outputHelp(cmd, "Scans the available mission area for publicly available networks");
            return;
        }

        if (cmd.parameters.Count > 0)
        {
            addOutput("The syntax of the command is incorrect");
            addOutput("Type /? to get get more help");
            return;
        }

        if (!isConnectedToMission())
        {
            return;
        }

        addOutput("Scanning for available networks");
        // Hidden networks are left out, but CONNECT still finds them by name.
        WorldData.Networks.ForEach(_network =>
        {
            if (!_network.networkHidden)
            {
                addOutput(_network.NetworkName);
            }
        });
    }
}
