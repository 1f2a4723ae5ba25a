// Builds the Terminal scene as the engine would load it: boot, desktop, OS with its window
// prefabs, console window, taskbar, clock, intro call, job board and messenger.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;
using static SceneKit;

public partial class TerminalScene
{
    public const string Name = "Terminal";
    /// <summary>
    /// The canvas is centred at half these values, (960, 540), and both the canvas and the desktop
    /// are sized 1920 by 1080.
    /// </summary>
    public const float ScreenWidth = 1920f;
    public const float ScreenHeight = 1080f;

    /// <summary>
    /// Six newline-separated lines, handed to IntroConsoleReveal in BuildBoot as its displayString,
    /// with timePerLine 0.1.
    /// </summary>
    public const string BootLog =
        "BIOS v2.11 ... OK\n" +
        "Memory check: 65536K ... OK\n" +
        "Mounting file systems ... OK\n" +
        "Starting network services ... OK\n" +
        "Loading operator profile ... OK\n" +
        "Starting desktop ...";

    /// <summary>
    /// Handed to the intro call's TextReveal, with timePerCharacter 0.02 and m_AutoClear on.
    /// </summary>
    public const string IntroCallText =
        "Incoming call...\n" +
        "Welcome, operator. Your terminal is online.\n" +
        "Open the job board and take the tutorial contract.";

    /// <summary>
    /// These references are filled in as BuildAll runs. The host and the tests read them through
    /// Current.
    /// </summary>
    public Transform Canvas;
    public Transform Prefabs;
    public OS OS;
    public WindowManager WindowManager;
    public Window ConsoleWindow;
    public Console Console;
    public TaskBar_Launcher Taskbar;
    public BootSystem Boot;
    public IntroNarrative Intro;
    public PlayableDirector IntroDirector;
    public Image BaseSkin;

    /// <summary>
    /// Window templates keyed by name. AddWindowPrefab fills it and WindowPrefab reads it.
    /// </summary>
    readonly Dictionary<string, Window> m_WindowPrefabs = new Dictionary<string, Window>();

    /// <summary>The scene's objects, for the host and the tests; set by each build.</summary>
    public static TerminalScene Current;

    /// <summary>
    /// Current is replaced before anything is built, so during BuildAll it already points at the
    /// new scene.
    /// </summary>
    public static void Build()
    {
        TerminalScene scene = new TerminalScene();
        Current = scene;
        scene.BuildAll();
    }

    void BuildAll()
    {
        GameObject canvas = UI("Canvas");
        canvas.transform.localPosition = new Vector3(ScreenWidth / 2f, ScreenHeight / 2f, 0f);
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenWidth, ScreenHeight);
        Canvas = canvas.transform;

        // Templates live under an inactive holder: they never wake, Instantiate copies them.
        Prefabs = UI("Prefabs", null, false).transform;

        // The order matters. BuildDesktop sets BaseSkin, which BuildBoot uses. BuildOS creates OS
        // and WindowManager, which later steps parent into or pass on. The templates are
        // registered before BuildTaskbar looks up JobBoard and Messenger. BuildConsoleWindow sets
        // Console before BuildTaskbar hands it the taskbar.
        BuildDesktop();
        BuildOS();
        BuildJobServer();
        BuildWindowPrefabs();
        BuildJobBoard();
        BuildConsoleWindow();
        BuildTaskbar();
        BuildMissionSystem();
        BuildBoot();
        BuildIntroCall();
    }

    void BuildDesktop()
    {
        GameObject desktop = UI("Desktop", Canvas);
        desktop.GetComponent<RectTransform>().sizeDelta = new Vector2(ScreenWidth, ScreenHeight);
        // This Image is the BaseSkin passed to BootSystem, together with its start and desktop
        // colours.
        BaseSkin = desktop.AddComponent<Image>();
        BuildWallpaper(desktop);
    }

    void BuildOS()
    {
        GameObject osGo = UI("OS", Canvas);
        CanvasGroup osCanvas = osGo.AddComponent<CanvasGroup>();
        // The OS layer is built fully transparent; its canvas group is handed to OS as
        // m_WindowOSCanvas.
        osCanvas.alpha = 0f;
        OS = osGo.AddComponent<OS>();

        GameObject windows = UI("Windows", osGo.transform);
        windows.tag = "WindowManager";
        WindowManager = windows.AddComponent<WindowManager>();

        // Set takes the target followed by pairs of field name and value; the other calls in this
        // class use the same pattern.
        Set(OS, "m_WindowOSCanvas", osCanvas, "WindowManager", WindowManager);
    }

    /// <summary>A window: scaler, fader, canvas group, title bar with drag handle and close button, and a content object.</summary>
    public Window NewWindow(string name, Transform parent, string defaultTitle, DesktopAppName app, bool active = true)
    {
        GameObject go = UI(name, parent, active);
        // Every window starts at 800 by 600.
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 600f);
        Fader(go, 0f);
        go.AddComponent<WindowScaler>();
        Window window = go.AddComponent<Window>();

        GameObject bar = UI("TitleBar", go.transform);
        // The title bar sits 280 up from the window's origin, 20 short of half its 600 height.
        bar.transform.localPosition = new Vector3(0f, 280f, 0f);
        // The bar carries both DragWindow and WindowFocus, each pointed at the window object as
        // baseWindow.
        Add<DragWindow>(bar, "baseWindow", go);
        Add<WindowFocus>(bar, "baseWindow", go);
        TextMeshProUGUI title = Label("WindowTitle", bar.transform);
        // The close button is wired by method name to the window's CloseWindow.
        Button("Close", bar.transform, "X", window, "CloseWindow");

        GameObject content = UI("Content", go.transform);
        // The content carries a WindowFocus too, aimed at the same window as the title bar's.
        Add<WindowFocus>(content, "baseWindow", go);
        Set(window, "WindowTitle", title, "DefaultWindowText", defaultTitle, "WindowContent", content, "AppID", app);
        return window;
    }

    void BuildConsoleWindow()
    {
        // The console window starts inactive under the WindowManager, and its AppID is None.
        ConsoleWindow = NewWindow("ConsoleWindow", WindowManager.transform, "Console", DesktopAppName.None, false);
        GameObject content = ConsoleWindow.WindowContent;
        TextMeshProUGUI history = Label("History", content.transform);
        history.gameObject.AddComponent<FollowedText>();
        // The prompt label starts as ">".
        TextMeshProUGUI folder = Label("Prompt", content.transform, ">");
        TextMeshProUGUI entry = Label("Entry", content.transform);

        // ConsoleSystem and Console share the content object and both get the OS reference.
        Add<ConsoleSystem>(content, "OS_Ref", OS);
        Console = Add<Console>(content, "HistoryText", history, "FolderDisplay", folder, "EntryInput", entry, "OS_Ref", OS);
        Set(OS, "ConsoleWindow", ConsoleWindow);
        // The console window is also stored directly on WindowManager, as well as on OS.
        WindowManager.m_ConsoleWindow = ConsoleWindow;
    }

    void BuildTaskbar()
    {
        GameObject bar = UI("Taskbar", OS.transform);
        bar.transform.localPosition = new Vector3(0f, -520f, 0f);
        Taskbar = bar.AddComponent<TaskBar_Launcher>();
        // WindowRef is null for a name never registered, because WindowPrefab returns null when
        // the lookup fails.
        List<TaskbarApp> apps = new List<TaskbarApp>
        {
            new TaskbarApp { AppUID = DesktopAppName.JobBoard, AppName = "Job Board", WindowRef = WindowPrefab("JobBoard") },
            new TaskbarApp { AppUID = DesktopAppName.Messenger, AppName = "Messenger", WindowRef = WindowPrefab("Messenger") },
        };
        Set(Taskbar, "AppLinks", apps, "OSRef", OS, "WindowManager", WindowManager);
        foreach (TaskbarApp app in apps)
        {
            // Each button is named after the enum value, for example "JobBoard", and its click
            // calls AppSelected on its TaskApp.
            Button button = Button(app.AppUID.ToString(), bar.transform, app.AppName);
            TaskApp task = Add<TaskApp>(button.gameObject, "AppID", app.AppUID);
            button.onClick.AddPersistentListener(task, "AppSelected");
        }
        // Console receives the taskbar here, which is why BuildConsoleWindow must run first.
        Set(Console, "Taskbar", Taskbar);

        GameObject clock = UI("Clock", bar.transform);
        // The clock sits at x 900, 60 short of half the 1920 width.
        clock.transform.localPosition = new Vector3(900f, 0f, 0f);
        clock.AddComponent<SystemClock>();
        Add<ClockTracker>(clock, "ClockText", Label("Time", clock.transform), "m_ClockDepth", ClockDepth.hour_minute_second);
    }

    void BuildBoot()
    {
        // The background starts inactive and goes to the reveal as m_Background.
        GameObject background = UI("BootBackground", Canvas, false);
        background.AddComponent<Image>();

        GameObject log = UI("BootLog", Canvas);
        log.AddComponent<TextMeshProUGUI>();
        log.AddComponent<FollowedText>();
        // The log object is passed as its own m_BootObject.
        IntroConsoleReveal reveal = Add<IntroConsoleReveal>(log, "displayString", BootLog, "autoReveal", true,
            "m_BootObject", log, "m_Background", background, "timePerLine", 0.1f);

        GameObject logo = UI("BootLogo", Canvas);
        logo.AddComponent<CanvasGroup>();
        // The logo fade starts at alpha 0 and has a fade time of 1.
        CanvasGroupFade logoFade = Add<CanvasGroupFade>(logo, "fadeTime", 1f, "startAt0Alpha", true, "defaultAlpha", 0f);
        logo.AddComponent<Image>();
        Label("LogoText", logo.transform, "[ LOGO ]").gameObject.AddComponent<FollowedText>();

        GameObject boot = UI("BootSystem", Canvas);
        // BootSystem receives the line reveal, the logo fade, the desktop Image and OS. Its start
        // colour is opaque black and its desktop colour is (0.1, 0.2, 0.3).
        Boot = Add<BootSystem>(boot, "enableBootSequence", true, "PreFadeDelay", 0.5f, "BootLogoHold", 2f,
            "LogText", reveal, "BootImage", logoFade, "BaseSkin", BaseSkin,
            "startColor", new Color(0f, 0f, 0f, 1f), "baseDesktopColor", new Color(0.1f, 0.2f, 0.3f, 1f), "OS_Controller", OS);
    }

    void BuildIntroCall()
    {
        // The loading object is handed to IntroNarrative as m_LoadObject.
        GameObject loading = UI("Loading", Canvas);
        Label("LoadingText", loading.transform, "Loading...");

        GameObject call = UI("IntroCall", Canvas);
        CanvasGroup callGroup = call.AddComponent<CanvasGroup>();
        // The call panel starts transparent. Its group is passed into IntroCallTimeline along with
        // the director.
        callGroup.alpha = 0f;
        GameObject subtitle = UI("CallText", call.transform);
        subtitle.AddComponent<TextMeshProUGUI>();
        subtitle.AddComponent<FollowedText>();
        TextReveal callText = Add<TextReveal>(subtitle, "displayString", IntroCallText, "timePerCharacter", 0.02f, "m_AutoClear", true);

        EventTable events = call.AddComponent<EventTable>();
        // The CallStarted event starts the subtitle reveal, and the StartOS event calls
        // OS.StartOS. Both are wired by method name.
        events.GetEvent("CallStarted", true).AddPersistentListener(callText, "beginReveal");
        events.GetEvent("StartOS", true).AddPersistentListener(OS, "StartOS");

        IntroDirector = call.AddComponent<PlayableDirector>();
        // The director does not play when it wakes; IntroNarrative holds both the director and the
        // timeline.
        IntroDirector.playOnAwake = false;
        PlayableAsset timeline = IntroCallTimeline(IntroDirector, callGroup);

        Intro = Add<IntroNarrative>(UI("IntroNarrative", Canvas), "m_PhoneCallDirector", IntroDirector,
            "m_PhoneCall_Intro", timeline, "m_LoadObject", loading);
    }

    public Window WindowPrefab(string name)
    {
        // On a miss, TryGetValue leaves window null, and that null is returned.
        m_WindowPrefabs.TryGetValue(name, out Window window);
        return window;
    }

    void AddWindowPrefab(string name, Window window)
    {
        // The indexer replaces an existing entry of the same name instead of throwing.
        m_WindowPrefabs[name] = window;
    }
}
