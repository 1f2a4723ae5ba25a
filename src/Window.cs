/*
 * Wraps every desktop window. OnEnable caches its WindowScaler and CanvasGroupFade and finds the
 * WindowManager by tag, and Start plays the open animation and sets the title. Closing scales and
 * fades the window out. When the fade completes, the window asks WindowManager to remove it from
 * OpenWindows and destroy it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Required wrapper for all window types
/// </summary>
public class Window : MonoBehaviour
{
    #region Variables

    [SerializeField] TextMeshProUGUI WindowTitle;
    [SerializeField] string DefaultWindowText;

    WindowScaler windowScaler;
    CanvasGroupFade windowFader;

    Transform WindowParent;
    public GameObject WindowContent;
    public DesktopAppName AppID;
    public WindowManager WindowManager;
    public string PersonalisedText;

    public AccessPoint LinkedAccessPoint;

    [SerializeField] bool m_OverwriteWindowLabel = true;

    #endregion Variables

    private void OnEnable()
    {
        windowScaler = GetComponent<WindowScaler>();
        windowFader = GetComponent<CanvasGroupFade>();
        // A GameObject tagged "WindowManager" must exist in the scene; this overwrites any value
        // assigned in the inspector.
        WindowManager = GameObject.FindGameObjectWithTag("WindowManager").GetComponent<WindowManager>();
    }

    private void Start()
    {
        OpenWindow();
        if (m_OverwriteWindowLabel)
            SetWindowTitle(PersonalisedText);
    }

    /// <summary>
    /// Triggers opening sequence for the current window
    /// </summary>
    [ContextMenu("OpenWindow")]
    public void OpenWindow()
    {
        windowScaler.gameObject.SetActive(true);
        // The isOpen guard stops a repeated call from subscribing the completion handler twice.
        // WindowOpened then unsubscribes itself once the fade ends.
        if (!windowScaler.isOpen)
        {
            windowScaler.OpenWindow();
            windowFader.OnFadeCompleted += WindowOpened;
            windowFader.FadeIn();
        }
    }

    void WindowOpened()
    {
        windowFader.OnFadeCompleted -= WindowOpened;
    }

    /// <summary>
    /// Triggers closing sequence for the current window
    /// </summary>
    [ContextMenu("CloseWindow")]
    public void CloseWindow()
    {
        if (windowScaler.isOpen)
        {
            windowScaler.CloseWindow();
            // Subscribing before FadeOut means removal waits for the fade to finish; the window is
            // destroyed in WindowClosed, not here.
            windowFader.OnFadeCompleted += WindowClosed;
            windowFader.FadeOut();
        }
    }

    void WindowClosed()
    {
        windowFader.OnFadeCompleted -= WindowClosed;
        WindowManager.RemoveWindow(this);
    }

    public void SetWindowTitle(string WindowName)
    {
        string _completeName = DefaultWindowText;

        // An empty name falls back to DefaultWindowText, and the result is upper-cased, so "notes"
        // shows as "NOTES".
        if (WindowName != string.Empty)
        {
            _completeName = WindowName;
        }

        WindowTitle.text = _completeName.ToUpper();
    }

    public void MoveToFront()
    {
        // In Unity UI the last sibling draws on top of the others under the same parent.
        GetComponent<RectTransform>().SetAsLastSibling();
    }
}
