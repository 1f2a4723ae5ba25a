/*
 * Maps taskbar requests to OS launch calls. LaunchApp handles only JobBoard and Messenger, and
 * both reuse an open window before cloning a new one; any other app name is ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector entry tying an app identifier to a display name and a window.
/// </summary>
[System.Serializable]
public class TaskbarApp
{
    public DesktopAppName AppUID;
    public string AppName;
    public Window WindowRef;
}

/// <summary>
/// Provides intended app from the taskbar
/// </summary>
public class TaskBar_Launcher : MonoBehaviour
{
    [SerializeField] List<TaskbarApp> AppLinks;
    [SerializeField] OS OSRef;

    [SerializeField] WindowManager WindowManager;

    /// <summary>
    /// Asks OS to open new window.
    /// </summary>
    public void LaunchApp(DesktopAppName requestedApp)
    {
        switch (requestedApp)
        {
            case DesktopAppName.JobBoard:
                OSRef.LaunchJobBoard();
                break;

            case DesktopAppName.Messenger:
                OSRef.LaunchMessenger();
                break;
        }
    }

    TaskbarApp FindApp(DesktopAppName requestedApp)
    {
        // A miss returns a new empty TaskbarApp, not null. With duplicate AppUIDs the last entry
        // wins.
        TaskbarApp _appRef = new TaskbarApp();
        AppLinks.ForEach(_app =>
        {
            if (_app.AppUID == requestedApp)
                _appRef = _app;
        });
        return _appRef;
    }
}
