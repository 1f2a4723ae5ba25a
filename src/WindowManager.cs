/*
 * Tracks desktop windows in OpenWindows and finds them by app type, linked access point or
 * reference. Windows enter the list through AddWindow, called by OS and OpenSelectedApp. They
 * leave through RemoveWindow when their close fade finishes, which also destroys them.
 * WindowPrefabs supplies templates for taskbar launches, and CloseAllWindows staggers closing and
 * reports how long it will take.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WindowManager : MonoBehaviour
{
    public List<Window> OpenWindows;
    public List<Window> WindowPrefabs;

    public Window m_ConsoleWindow;

    public void MoveWindowToTop(Transform windowT)
    {
    }

    public Window OpenSelectedApp(TaskbarApp AppRef)
    {
        // With no open window, a new one is made from the prefab, added to OpenWindows and
        // returned.
        Window _window = suggestedWindow(AppRef, OpenWindows);
        if (_window == null)
        {
            // The prefab is chosen by AppID from WindowPrefabs, with the last match winning.
            Window _instantiatePrefab = suggestedWindow(AppRef, WindowPrefabs);
            _window = Instantiate(_instantiatePrefab, transform);
            AddWindow(_window);
        }
        else
        {
            // Reopening leaves OpenWindows unchanged; Window.OpenWindow animates only if the
            // window is currently closed.
            _window.OpenWindow();
        }

        return _window;
    }

    public bool DoesWindowExist(Window _window)
    {
        for (int i = 0; i < OpenWindows.Count; i++)
        {
            if (OpenWindows[i] == _window)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Filters by app type and, when an access point is given, also by link; a null access point
    /// accepts any window of that type. The loop does not stop early, so it returns the last match
    /// in the list, or null.
    /// </summary>
    public Window suggestedWindow(DesktopAppName appName, List<Window> windows, AccessPoint _accessPoint)
    {
        Window _window = null;
        windows.ForEach(_windowRef =>
        {
            if (_windowRef.AppID == appName)
            {
                if (_accessPoint != null)
                {
                    if (_windowRef.LinkedAccessPoint == _accessPoint)
                    {
                        _window = _windowRef;
                    }
                }
                else
                    _window = _windowRef;
            }
        });
        return _window;
    }

    /// <summary>
    /// The same search keyed on the taskbar entry's AppUID, ignoring access points; it returns the
    /// last match or null.
    /// </summary>
    public Window suggestedWindow(TaskbarApp _appRef, List<Window> windows)
    {
        Window _window = null;
        windows.ForEach(_windowRef =>
        {
            if (_windowRef.AppID == _appRef.AppUID)
            {
                _window = _windowRef;
            }
        });
        return _window;
    }

    #region Window Controls

    public void AddWindow(Window _windowRef)
    {
        OpenWindows.Add(_windowRef);
    }

    public void RemoveWindow(Window _windowRef)
    {
        // The window leaves the list before destruction, so later lookups cannot return it.
        OpenWindows.Remove(_windowRef);
        Destroy(_windowRef.gameObject);
    }

    public Window FindWindow_ConnectedAccessPoint(AccessPoint _suggestedPoint)
    {
        // Matches by reference, so passing null matches windows with no linked access point.
        Window _window = null;
        OpenWindows.ForEach(_openWindow =>
        {
            if (_openWindow.LinkedAccessPoint == _suggestedPoint)
            {
                _window = _openWindow;
            }
        });

        return _window;
    }

    /// <summary>
    /// Returns an open window of the given type.
    /// <para>If no such window is open, launches the messenger.</para>
    /// </summary>
    public Window FindWindow_TaskbarType(DesktopAppName appName)
    {
        Window _window = null;
        OpenWindows.ForEach(_openWindow =>
        {
            if (_openWindow.AppID == appName)
            {
                _window = _openWindow;
            }
        });

        //no window of requested type, launch messenger
        if (_window == null)
        {
            // Searches the scene for the OS instance each time this fallback runs.
            OS _OSref = FindObjectOfType<OS>().GetComponent<OS>();
            _window = _OSref.LaunchMessenger();
        }

        return _window;
    }

    /// <summary>
    /// Closes all open windows. Returns total delay time based on windows left open
    /// </summary>
    /// <param name="_immediate">Closes windows without delay. Returns 0f time delay for _immediate flags</param>
    [ContextMenu("Close Windows")]
    public float CloseAllWindows(bool _immediate)
    {
        // Example with three open windows and _immediate false: the windows close at 0.5, 0.75 and
        // 1.0 seconds, and 1.25 is returned as the total wait. With _immediate true they all close
        // at once and 0 is returned.
        float timePerDevice = 0.25f;
        float accumulatedDelayTime = timePerDevice;

        // The console closes first and without delay in both modes, and it is not counted in the
        // returned time.
        m_ConsoleWindow.CloseWindow();

        OpenWindows.ForEach(_window =>
        {
            if (!_immediate)
            {
                accumulatedDelayTime += timePerDevice;

                // The delayed call is bound to the window's own GameObject.
                LeanTween.delayedCall(_window.gameObject, accumulatedDelayTime, () =>
                {
                    _window.gameObject.GetComponent<Window>().CloseWindow();
                });
            }
            else
                _window.CloseWindow();
        }
        );

        if (!_immediate)
            accumulatedDelayTime += timePerDevice;
        else
            accumulatedDelayTime = 0f;

        return accumulatedDelayTime;
    }

    #endregion Window Controls
}
