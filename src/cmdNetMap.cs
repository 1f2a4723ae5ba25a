using UnityEngine;

/// <summary>
/// NETMAP command: lists the visible devices of the connected network and labels them on the
/// blueprint viewer when it is open.
/// </summary>
public class cmdNetMap : CommandProcess
{
    public override void processCommand(Command cmd)
    {
        base.processCommand(cmd);

        if (consoleRef.shouldDisplayHelp(cmd))
        {
            outputHelp(cmd, "Scans the currently connected network for visible devices that can be accessed");
            return;
        }

        if (cmd.parameters.Count > 0)
        {
            addOutput("The syntax of the command is incorrect");
            addOutput("Type /? to get get more help");
            return;
        }

        if (consoleRef.connectedNetwork == null)
        {
            addOutput("Not currently connected to a network. Please CONNECT to a network first");
            return;
        }

        addOutput("Devices on " + consoleRef.connectedNetwork.NetworkName + ":");
        consoleRef.GenerateConnectedPoints().ForEach(_point =>
        {
            if (!_point.isHidden)
            {
                addOutput(_point.ObjectName);
            }
        });

        RevealDevices();
    }

    public void RevealDevices()
    {
        if (consoleRef.connectedNetwork == null)
        {
            return;
        }

        consoleRef.GenerateConnectedPoints().ForEach(RevealSpecificDevice);
    }

    /// <summary>
    /// Does nothing while the blueprint viewer is closed. Hidden devices stay off the map, and a
    /// device already labelled is not labelled again.
    /// </summary>
    public void RevealSpecificDevice(AccessPoint _point)
    {
        BlueprintViewer _viewer = OS_Ref.GetBlueprintViewer();

        if (_viewer != null && !_point.isHidden && !_viewer.DoesItemExist(_point))
        {
            _viewer.LinkItem(_point);
        }
    }
}
