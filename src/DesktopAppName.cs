/// <summary>
/// Apps the desktop can open as windows; a window's AppID and a task bar button's AppUID name one.
/// </summary>
public enum DesktopAppName
{
    None,
    Blueprint,
    FileBrowser,
    JobBoard,
    Messenger
}
