/*
 * Spawns and reopens desktop windows. Each launch clones a serialized prefab under the
 * WindowManager's transform and registers it with AddWindow, so the window can be found only after
 * that call. Device windows also get LinkedAccessPoint set and the device passed to their content
 * component. The job board and messenger reuse an open window before cloning a new one. StartOS
 * shows the OS canvas and activates the console a second later.
 */
using UnityEngine;

/// <summary>
/// Launches new window types
/// </summary>
public class OS : MonoBehaviour
{
    /// <summary>
    /// Apart from ConsoleWindow, which is activated in place, these windows are prefabs cloned on
    /// each launch.
    /// </summary>
    [Header("Window/Canvas Setup")]
    [SerializeField] CanvasGroup m_WindowOSCanvas;

    [SerializeField] Window ConsoleWindow;
    [SerializeField] Window PhoneWindow;
    [SerializeField] Window CameraWindow;
    [SerializeField] Window DroneWindow;
    [SerializeField] Window BlueprintViewWindow;
    [SerializeField] Window JobBoard;
    [SerializeField] Window MessengerWindow;
    [SerializeField] Window FileBrowserWindow;
    [SerializeField] Window NotepadWindow;
    [SerializeField] Window KeypadWindow;

    [SerializeField] WindowManager WindowManager;

    #region Setup Windows
    public void StartOS()
    {
        m_WindowOSCanvas.alpha = 1f;
        // LeanTween.delayedCall runs ShowConsoleWindow after one second, so the canvas is visible
        // before the console appears.
        LeanTween.delayedCall(1f, ShowConsoleWindow);
    }

    public void ShowConsoleWindow()
    {
        ConsoleWindow.gameObject.SetActive(true);
    }

    public void InstantiatePhoneWindow(Phone phoneDevice)
    {
        Window _newPhone = Instantiate(PhoneWindow, WindowManager.transform);
        WindowManager.AddWindow(_newPhone);

        _newPhone.GetComponent<PhoneLinker>().PopulatePhoneData(phoneDevice);
        // Setting LinkedAccessPoint lets GetAccessPointWindow find this window from the phone
        // later.
        _newPhone.LinkedAccessPoint = phoneDevice;

        // Activation comes last, after the window is registered and filled with the phone's data.
        _newPhone.gameObject.SetActive(true);
    }

    public void InstantiateCamera(SecurityCamera securityCam)
    {
        Window _newCam = Instantiate(CameraWindow, WindowManager.transform);
        WindowManager.AddWindow(_newCam);
        _newCam.LinkedAccessPoint = securityCam;

        // Camera data goes to the SecurityCamWindow on WindowContent, not on the window root, so
        // the prefab must carry that component on its content object.
        SecurityCamWindow _secCamWindow = _newCam.WindowContent.GetComponent<SecurityCamWindow>();
        _secCamWindow.ProcessCamData(securityCam);

        _newCam.gameObject.SetActive(true);
    }

    public void InstantiateDroneCam(Drone droneRef)
    {
        Window _newCam = Instantiate(DroneWindow, WindowManager.transform);
        WindowManager.AddWindow(_newCam);
        _newCam.LinkedAccessPoint = droneRef;

        DroneCamWindow _droneCamWindow = _newCam.WindowContent.GetComponent<DroneCamWindow>();
        _droneCamWindow.ProcessCamData(droneRef);

        _newCam.gameObject.SetActive(true);
    }

    public void InstantiateBlueprintView()
    {
        Window _newView = Instantiate(BlueprintViewWindow, WindowManager.transform);
        WindowManager.AddWindow(_newView);

        BlueprintViewer _blueViewer = _newView.WindowContent.GetComponent<BlueprintViewer>();
        // The viewer is not linked to any access point, so GetBlueprintViewer finds it by app type
        // alone.
        _blueViewer.LinkBlueprintCam();

        _newView.gameObject.SetActive(true);
    }

    public void InstantiateFileBrowserWindow(OS_FileSystem fileSystem)
    {
        Window _fileBrowser = Instantiate(FileBrowserWindow, WindowManager.transform);
        WindowManager.AddWindow(_fileBrowser);

        // Unlike the camera and blueprint components, FileBrowserApp is read from the window root.
        // Its file system is assigned before PopulateSystem is called.
        FileBrowserApp _fileBrowserApp = _fileBrowser.GetComponent<FileBrowserApp>();
        _fileBrowserApp.storedFileSystem = fileSystem;
        _fileBrowserApp.PopulateSystem();
    }

    [ContextMenu("Open Notepad")]
    public void InstantiateNotepadWindow()
    {
        Window _notepad = Instantiate(NotepadWindow, WindowManager.transform);
        WindowManager.AddWindow(_notepad);
    }

    public Window InstantiateKeypadWindow(Keypad _keypadRef)
    {
        Window _keypad = Instantiate(KeypadWindow, WindowManager.transform);
        // The window is linked through the keypad's AccessPoint component and returned, so the
        // caller keeps a reference to it.
        _keypad.LinkedAccessPoint = _keypadRef.GetComponent<AccessPoint>();
        WindowManager.AddWindow(_keypad);

        KeypadApp _keypadApp = _keypad.GetComponent<KeypadApp>();
        _keypadApp.LinkKeypad(_keypadRef);
        return _keypad;
    }

    public BlueprintViewer GetBlueprintViewer()
    {
        // A null access point makes suggestedWindow accept any open Blueprint window, returning
        // the last match in OpenWindows. The result is null if none is open or if its content
        // lacks a BlueprintViewer.
        Window _blueprintView = WindowManager.suggestedWindow(DesktopAppName.Blueprint, WindowManager.OpenWindows, null);
        if (_blueprintView != null)
        {
            if (_blueprintView.WindowContent.GetComponent<BlueprintViewer>())
                return _blueprintView.WindowContent.GetComponent<BlueprintViewer>();
            else
                return null;
        }
        return null;
    }

    /// <summary>
    /// Opens first instance of job board, or launches new job board
    /// </summary>
    public void LaunchJobBoard()
    {
        // An existing job board is reopened, which replays the open animation only if it was
        // closed. Otherwise a fresh clone is registered.
        Window _jobBoard = GetWindow(DesktopAppName.JobBoard);
        if (_jobBoard != null)
        {
            _jobBoard.OpenWindow();
            return;
        }
        else
        {
            Window _newJobBoard = Instantiate(JobBoard, WindowManager.transform);
            WindowManager.AddWindow(_newJobBoard);
        }
    }

    public Window GetWindow(DesktopAppName _appName)
    {
        // Returns the last open window of that app type, or null, ignoring linked access points.
        Window _window = WindowManager.suggestedWindow(_appName, WindowManager.OpenWindows, null);
        return _window;
    }

    public Window LaunchMessenger()
    {
        // Like LaunchJobBoard, except the window, whether reused or new, is returned;
        // WindowManager.FindWindow_TaskbarType relies on that return value.
        Window _messengerWindow = GetWindow(DesktopAppName.Messenger);

        if (_messengerWindow != null)
        {
            _messengerWindow.OpenWindow();
            return _messengerWindow;
        }

        Window _newMessenger = Instantiate(MessengerWindow, WindowManager.transform);
        WindowManager.AddWindow(_newMessenger);
        return _newMessenger;
    }

    public bool DoesWindowExist(Window _window)
    {
        return WindowManager.DoesWindowExist(_window);
    }

    public Window GetAccessPointWindow(AccessPoint _accessPoint)
    {
        // Matches each open window's LinkedAccessPoint by reference. With several matches the last
        // in OpenWindows wins, and null means no window is linked.
        return WindowManager.FindWindow_ConnectedAccessPoint(_accessPoint);
    }

    #endregion Setup Windows
}
