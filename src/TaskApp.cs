/*
 * Launches the app set by AppID through the scene's TaskBar_Launcher.
 */
using UnityEngine;

public class TaskApp : MonoBehaviour
{
    [SerializeField]
    private DesktopAppName AppID;

    public void AppSelected()
    {
        FindObjectOfType<TaskBar_Launcher>().LaunchApp(AppID);
    }
}
