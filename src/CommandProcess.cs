/*
 * Serves as the base for console command handlers that sit on the same GameObject as a Console and
 * send their output through it. Subclasses override processCommand for normal dispatch, or
 * ProcessAccess for the console's password-style entry modes.
 */
using UnityEngine;

public class CommandProcess : MonoBehaviour
{
    public Console consoleRef;
    public OS OS_Ref;
    public LocationController WorldData;

    public virtual void OnEnable()
    {
        // References are copied once, when the component is enabled, so a WorldData set on the
        // Console later is not seen here unless it is assigned to this field separately.
        consoleRef = GetComponent<Console>();
        OS_Ref = consoleRef.OS_Ref;
        WorldData = consoleRef.WorldData;
    }

    public void addOutput(string newText)
    {
        consoleRef.addOutput(newText);
    }

    public void outputHelp(Command cmd, string description)
    {
        consoleRef.outputHelp(cmd, description);
    }

    public virtual void processCommand(Command cmd)
    {

    }

    public virtual void ProcessAccess(Command cmd)
    {

    }

    public virtual bool ParameterCheck(Command cmd)
    {
        // Valid only when at least one parameter was given.
        bool valid = true;

        if( cmd.parameters.Count == 0 )
        {
            valid = false;
        }

        return valid;
    }

    public bool isConnectedToMission()
    {
        bool valid = false;

        // Checks the Console's own WorldData rather than the copy cached in OnEnable, and prints a
        // notice when it is missing.
        if(consoleRef.WorldData != null)
        {
            valid = true;
        }

        if (!valid)
        {
            addOutput("Currently not connected to an active mission");
        }

        return valid;
    }
}
