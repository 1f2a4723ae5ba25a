// The Terminal scene's desktop wallpaper and window prefabs (file browser, keypad, camera, drone,
// blueprint, phone, messenger with its notifications, notepad), with what each window's code reads.
using System.Collections.Generic;
using TMPro;
using UGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using static SceneKit;

public partial class TerminalScene
{
    /// <summary>
    /// Side length handed to Desktop as squareSize; the wallpaper square prefab itself gets no size
    /// here.
    /// </summary>
    public const int WallpaperSquare = 120;
    /// <summary>Seconds after the scene starts that the messenger narrative wakes; its first message comes 5 s later.</summary>
    public const float NarrativeWakeDelay = 60f;

    /// <summary>
    /// Three messages, copied into MessengerNarrative.UserMessages in this order, with read times
    /// 4, 4 and 0.
    /// </summary>
    static readonly (string text, float readTime)[] s_NarrativeMessages =
    {
        ("Client: a new contract is waiting on the job board.", 4f),
        ("Client: scan the area before you connect to anything.", 4f),
        ("Client: message me on the messenger if you get stuck.", 0f),
    };

    /// <summary>
    /// Builds the wallpaper square prefab under Prefabs and hands it to a Desktop on the given
    /// object. It then sets up the messenger narrative that wakes later.
    /// </summary>
    void BuildWallpaper(GameObject desktop)
    {
        GameObject square = UI("WallpaperSquare", Prefabs);
        square.AddComponent<Image>();
        // Transition times run from 1 to 3. SquareColor and the delay fields are set directly on
        // the component after Add, not through its name and value pairs.
        WallpaperElement element = Add<WallpaperElement>(square, "m_MinTransitionTime", 1f, "m_MaxTransitionTime", 3f);
        element.SquareColor = new Color(0.2f, 0.35f, 0.5f, 0.6f);
        element.minDelayTime = 0.5f;
        element.delayRange = 4f;
        Add<Desktop>(desktop, "squareSize", WallpaperSquare, "ElementPrefab", element, "SquaresPerCycle", 10);

        // The narrative wakes once the desktop is up; its messages then open the messenger.
        GameObject narrative = UI("MessengerNarrative", desktop.transform, false);
        MessengerNarrative messages = narrative.AddComponent<MessengerNarrative>();
        foreach (var m in s_NarrativeMessages)
            messages.UserMessages.Add(new MessageDetails { DisplayText = m.text, messageReadTime = m.readTime });
        // The timer sits on a separate, active NarrativeStart object because the narrative object
        // is created inactive, and components on an inactive object do not update. The timer is
        // handed the narrative as its target and NarrativeWakeDelay as its delay.
        Add<EnableAfterDelay>(UI("NarrativeStart", desktop.transform), "delay", NarrativeWakeDelay, "target", narrative);
    }

    /// <summary>
    /// Builds eight windows, sets each into the OS field of the same name and registers each one as
    /// a window prefab.
    /// </summary>
    void BuildWindowPrefabs()
    {
        // The notepad has no builder method of its own: it is a plain window with one Notes label.
        Window notepad = NewWindow("NotepadWindow", Prefabs, "Notepad", DesktopAppName.None);
        Label("NotepadText", notepad.WindowContent.transform, "Notes:");
        var windows = new[]
        {
            ("FileBrowserWindow", FileBrowserWindow()), ("KeypadWindow", KeypadWindow()), ("CameraWindow", CameraWindow()),
            ("DroneWindow", DroneWindow()), ("BlueprintViewWindow", BlueprintWindow()), ("PhoneWindow", PhoneWindow()),
            ("MessengerWindow", MessengerWindow()), ("NotepadWindow", notepad),
        };
        // The OS's fields are named "<App>Window"; the prefabs are listed by "<App>".
        foreach (var (field, window) in windows)
        {
            Set(OS, field, window);
            // String.Replace removes every occurrence, so FileBrowserWindow becomes FileBrowser
            // and BlueprintViewWindow becomes BlueprintView.
            AddWindowPrefab(field.Replace("Window", string.Empty), window);
        }
    }

    /// <summary>A UI object at a local position, with a size when given.</summary>
    static GameObject At(string name, Transform parent, float x, float y, float w = 0f, float h = 0f, bool active = true)
    {
        GameObject go = UI(name, parent, active);
        go.transform.localPosition = new Vector3(x, y, 0f);
        // The size is applied only when w is positive. With w at 0 the height is ignored too, and
        // the object keeps its existing size.
        if (w > 0f)
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        return go;
    }

    /// <summary>A canvas group faded by CanvasGroupFade, starting at the given alpha.</summary>
    static CanvasGroupFade Fader(GameObject go, float alpha)
    {
        // The group is added first, with the starting alpha. The fader then gets a 0.25 fade time,
        // startAt0Alpha set, and the same alpha as defaultAlpha.
        Group(go, alpha);
        return Add<CanvasGroupFade>(go, "fadeTime", 0.25f, "startAt0Alpha", true, "defaultAlpha", alpha);
    }

    static CanvasGroup Group(GameObject go, float alpha)
    {
        // Each call adds a new CanvasGroup, so in this file Fader and Group are never both applied
        // to one object.
        CanvasGroup group = go.AddComponent<CanvasGroup>();
        group.alpha = alpha;
        return group;
    }

    /// <summary>Replaces what the window's close button does.</summary>
    static void CloseCalls(Window window, Object target, string method)
    {
        // The close button is found by the path TitleBar/Close under the window; if either child
        // is missing, Find returns null and GetComponent throws.
        Button close = window.transform.Find("TitleBar").Find("Close").GetComponent<Button>();
        close.onClick.RemoveAllListeners();
        close.onClick.AddPersistentListener(target, method);
    }

    /// <summary>A prefab row under Prefabs: an image button carrying T, with the named labels.</summary>
    T Row<T>(string name, out TextMeshProUGUI[] labels, params string[] labelNames) where T : Component
    {
        // Each row gets an Image and a Button before T. Labels come back in the order of
        // labelNames, so callers index them as they named them: labels[0] is the first name.
        GameObject row = UI(name, Prefabs);
        row.AddComponent<Image>();
        row.AddComponent<Button>();
        labels = new TextMeshProUGUI[labelNames.Length];
        for (int i = 0; i < labelNames.Length; i++)
            labels[i] = Label(labelNames[i], row.transform);
        return row.AddComponent<T>();
    }

    static void Click(Component c, string method, params object[] args)
    {
        // The Button is looked up on c's own object, so c must share an object with one, as every
        // Row does; the listener's target is c itself.
        c.GetComponent<Button>().onClick.AddPersistentListener(c, method, args);
    }

    #region File browser

    Window FileBrowserWindow()
    {
        Window window = NewWindow("FileBrowserWindow", Prefabs, "File Browser", DesktopAppName.FileBrowser);
        Transform content = window.WindowContent.transform;
        // The details pane starts at alpha 0 and is passed as m_DetailsPane; the mail view and the
        // file text both sit inside it.
        GameObject details = At("Details", content, 200f, 0f, 400f, 500f);
        CanvasGroup pane = Group(details, 0f);
        GameObject mail = UI("MailView", details.transform);
        EmailPopulator email = Add<EmailPopulator>(mail, "m_Subject", Label("MailSubject", mail.transform),
            "m_Sender", Label("MailSender", mail.transform), "m_Receiver", Label("MailReceiver", mail.transform),
            "m_Content", Label("MailBody", mail.transform), "m_Attachment", Label("MailAttachment", mail.transform));
        // The folder and file prefabs come from Element. The tree is placed at x -300 and the
        // contents list at -100, both at their existing size.
        FileBrowserApp app = Add<FileBrowserApp>(window.gameObject, "FolderPrefab", Element("FolderElement"),
            "FilePrefab", Element("FileElement"), "TreeParent", At("Tree", content, -300f, 0f).transform,
            "ContentsParent", At("Contents", content, -100f, 0f).transform, "m_PC_Name", Label("PCName", content),
            "m_FolderPath", Label("Path", content), "m_DetailsPane", pane, "m_EmailDisplay", email,
            "m_FileDetails", Label("FileText", details.transform));
        window.gameObject.AddComponent<FileBrowser_InputListener>();
        // Closing the browser leaves the PC, which closes the window.
        CloseCalls(window, app, "CloseApp");
        return window;
    }

    BrowserElement Element(string name)
    {
        // The one label, Name, becomes DisplayName. Only the exact name FolderElement gets
        // Folder_BrowserElement; any other name, such as FileElement, gets File_BrowserElement.
        BrowserElement element = Row<BrowserElement>(name, out TextMeshProUGUI[] labels, "Name");
        Set(element, "DisplayName", labels[0]);
        if (name == "FolderElement")
            element.gameObject.AddComponent<Folder_BrowserElement>();
        else
            element.gameObject.AddComponent<File_BrowserElement>();
        Click(element, "ElementSelected");
        return element;
    }

    #endregion

    #region Keypad

    Window KeypadWindow()
    {
        Window window = NewWindow("KeypadWindow", Prefabs, "Keypad", DesktopAppName.None);
        Transform content = window.WindowContent.transform;
        KeypadApp app = window.gameObject.AddComponent<KeypadApp>();
        GameObject entry = At("CodeEntry", content, 0f, 0f, 400f, 500f);
        List<Button> keys = new List<Button>();
        // Digits 0 to 9 each call InputDigit with their own value, so keys[d] is the key for digit
        // d and Backspace lands at index 10.
        for (int digit = 0; digit < 10; digit++)
            keys.Add(Button("Key" + digit, entry.transform, digit.ToString(), app, "InputDigit", digit));
        keys.Add(Button("Backspace", entry.transform, "<", app, "RemoveDigit"));
        // The unlocked panel has the same place and size as the code entry. Their groups start at
        // 1 and 0, so the code entry shows first.
        GameObject unlocked = At("UnlockedPanel", content, 0f, 0f, 400f, 500f);
        // Lock passes true and Unlock passes false to the same ToggleLockStatus method.
        Button("Lock", unlocked.transform, "LOCK", app, "ToggleLockStatus", true);
        Button("Unlock", unlocked.transform, "UNLOCK", app, "ToggleLockStatus", false);
        // This gives Disconnect two listeners, added in order: Button adds the app's Disconnect,
        // then CloseWindow on the window comes after it.
        Button("Disconnect", content, "DISCONNECT", app, "Disconnect").onClick.AddPersistentListener(window, "CloseWindow");
        Set(app, "m_CodeEntryGroup", Group(entry, 1f), "m_UnlockPadScreen", Group(unlocked, 0f),
            "m_KeypadNameDisplay", Label("KeypadName", content), "m_KeypadDisplay", Label("KeypadDisplay", entry.transform, "----"),
            "m_KeypadButtons", keys, "m_KeypadUnlockedDisplay", Label("LockStatus", unlocked.transform));
        window.gameObject.AddComponent<KeypadApp_InputListener>();
        return window;
    }

    #endregion

    #region Camera and drone

    /// <summary>A thumbstick knob of type T centred in a 200 px base.</summary>
    static T Stick<T>(string name, Transform parent, float x, float y) where T : Thumbstick
    {
        // The base is 200 by 200 at x, y. The 40 by 40 knob is its child at local 0, 0, so it
        // starts centred, and T is added to the knob.
        GameObject stickBase = At(name + "Base", parent, x, y, 200f, 200f);
        return At(name, stickBase.transform, 0f, 0f, 40f, 40f).AddComponent<T>();
    }

    /// <summary>A slider handle of type T between two end points, starting at the given fraction.</summary>
    static T Track<T>(string name, Transform parent, float x, float y, bool vertical, float at) where T : Slider
    {
        // The track runs 150 either side of x, y, and the handle sits at (2 × at − 1) × 150 from
        // the centre. At 0 it is on the start point, at 0.5 in the middle, and at 1 on the end.
        Vector3 axis = vertical ? new Vector3(0f, 150f, 0f) : new Vector3(150f, 0f, 0f);
        GameObject start = At(name + "Start", parent, x - axis.x, y - axis.y);
        GameObject end = At(name + "End", parent, x + axis.x, y + axis.y);
        GameObject handle = At(name, parent, x + (2f * at - 1f) * axis.x, y + (2f * at - 1f) * axis.y, 30f, 30f);
        T slider = Add<T>(handle, "startPoint", start.GetComponent<RectTransform>(), "endPoint", end.GetComponent<RectTransform>(),
            "SliderOrientation", vertical ? sliderOrientation.vertical : sliderOrientation.horizontal);
        // slidePercentage is set to the same fraction the handle was placed at, so position and
        // value agree from the start.
        slider.slidePercentage = at;
        return slider;
    }

    Window CameraWindow()
    {
        Window window = NewWindow("CameraWindow", Prefabs, "Security Viewer", DesktopAppName.None);
        GameObject content = window.WindowContent;
        SecurityCamWindow cam = Add<SecurityCamWindow>(content, "CameraTitle", Label("CameraTitle", content.transform));
        cam.CameraFeed = At("Feed", content.transform, 0f, 60f, 384f, 256f).AddComponent<RawImage>();
        // The stick and the zoom slider are both linked back to the same SecurityCamWindow. The
        // zoom handle, horizontal at 0, sits on its start point: 150 − 150 = 0, at y -180.
        Set(Stick<Thumbstick_SecurityCam>("CamStick", content.transform, -250f, -180f), "SecurityWindow", cam);
        Set(Track<Slider_SecurityCam>("CamZoom", content.transform, 150f, -180f, false, 0f), "SecurityWindow", cam);
        return window;
    }

    Window DroneWindow()
    {
        Window window = NewWindow("DroneWindow", Prefabs, "Drone Viewer", DesktopAppName.None);
        GameObject content = window.WindowContent;
        DroneCamWindow drone = Add<DroneCamWindow>(content, "CameraTitle", Label("CameraTitle", content.transform));
        drone.CameraFeed = At("Feed", content.transform, 0f, 60f, 500f, 344f).AddComponent<RawImage>();
        Set(Stick<Thumbstick_DroneControl>("DroneStick", content.transform, -250f, -180f), "DroneWindow", drone);
        // The height slider is vertical and starts at 0.5, so its handle sits midway between (330,
        // -150) and (330, 150), at (330, 0).
        Set(Track<Slider_DroneControl>("DroneHeight", content.transform, 330f, 0f, true, 0.5f), "DroneWindow", drone);
        // An event trigger on each button holds its direction while the pointer is down.
        foreach (var (name, label, direction) in new[] { ("Up", "UP", DroneDirection.up), ("Down", "DOWN", DroneDirection.down) })
        {
            GameObject button = Button(name, content.transform, label).gameObject;
            ButtonVertical_DroneControl control = Add<ButtonVertical_DroneControl>(button, "DroneWindow", drone, "m_Direction", direction);
            EventTrigger trigger = button.AddComponent<EventTrigger>();
            // Each button gets two entries. PointerDown calls ToggleButton(true) then
            // UpdateResponse, and PointerUp calls ToggleButton(false) then UpdateResponse.
            foreach (var (type, pressed) in new[] { (EventTriggerType.PointerDown, true), (EventTriggerType.PointerUp, false) })
            {
                EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
                entry.callback.AddPersistentListener(control, "ToggleButton", pressed);
                entry.callback.AddPersistentListener(control, "UpdateResponse");
                trigger.triggers.Add(entry);
            }
        }
        return window;
    }

    #endregion

    #region Blueprint

    Window BlueprintWindow()
    {
        Window window = NewWindow("BlueprintViewWindow", Prefabs, "Blueprint", DesktopAppName.Blueprint);
        GameObject content = window.WindowContent;
        RenderTexture texture = Assets.BlueprintTexture;
        // The render object takes its size from the texture's width and height.
        GameObject render = At("BlueprintRender", content.transform, 0f, 0f, texture.width, texture.height);
        RawImage image = render.AddComponent<RawImage>();
        // The first child holds the labels, its origin at the render's lower-left corner.
        Transform labels = At("Labels", render.transform, -texture.width / 2f, -texture.height / 2f).transform;
        // BlueprintDraggable sits on the render object with zoom bounds 5 and 40 and the same
        // texture as camTexture.
        Add<BlueprintDraggable>(render, "m_MinZoom", 5f, "m_MaxZoom", 40f, "camTexture", texture);

        // The label prefab lives under Prefabs, not under Labels; the viewer gets it together with
        // Labels as LabelParent.
        GameObject label = UI("BlueprintLabel", Prefabs);
        BlueprintLabel labelPrefab = Add<BlueprintLabel>(label, "HackableObjectName", Label("DeviceName", label.transform));
        Add<BlueprintViewer>(content, "labelPrefab", labelPrefab, "renderTexture", texture, "BlueprintRender", image, "LabelParent", labels);
        return window;
    }

    #endregion

    #region Phone

    Window PhoneWindow()
    {
        Window window = NewWindow("PhoneWindow", Prefabs, "Phone", DesktopAppName.None);
        Transform content = window.WindowContent.transform;
        PhoneLinker linker = window.gameObject.AddComponent<PhoneLinker>();

        GameObject os = At("PhoneOS", content, 0f, 0f, 300f, 500f);
        PhoneOS phoneOS = os.AddComponent<PhoneOS>();
        Transform apps = At("Apps", os.transform, 0f, 0f, 300f, 500f).transform;
        // The icons pass 0 to 3 to SelectApp in the order Notes, Voicemail, Mail, Photos, and the
        // app screens below are created under Apps in that same order.
        string[] names = { "Notes", "Voicemail", "Mail", "Photos" };
        for (int i = 0; i < names.Length; i++)
            Button(names[i] + "Icon", os.transform, names[i], phoneOS, "SelectApp", i);
        Notes notes = NotesApp(apps);
        Voicemails voicemails = VoicemailApp(apps);
        Mail mail = MailApp(apps);
        Label("NoPhotos", PhoneApp<App_Photos>("PhotosApp", apps).transform, "No photos");
        GameObject closeGroup = UI("CloseAppGroup", os.transform);
        Button("CloseApp", closeGroup.transform, "HOME", phoneOS, "CloseCurrentApp");
        // The HOME button's group goes through Fader and starts at alpha 0.
        Set(phoneOS, "AppParent", apps, "CloseAppGroup", Fader(closeGroup, 0f));

        // The overlay is created after PhoneOS under the same parent, so as the later sibling it
        // draws over the phone; its fader starts at alpha 1.
        GameObject overlay = At("PhreakOverlay", content, 0f, 0f, 300f, 500f);
        Label("PhreakText", overlay.transform, "PHREAKING...");
        App_Phreak phreak = Add<App_Phreak>(overlay, "Fader", Fader(overlay, 1f), "Background", overlay.AddComponent<Image>());

        // As on the keypad, the linker's DisconnectPhone is added first and CloseWindow second.
        Button("Disconnect", content, "DISCONNECT", linker, "DisconnectPhone").onClick.AddPersistentListener(window, "CloseWindow");
        Set(linker, "PhoneOS", phoneOS, "PhoneTitle", Label("PhoneTitle", content), "VoicemailApp", voicemails,
            "NotesApp", notes, "MailApp", mail, "PhreakApp", phreak);
        return window;
    }

    /// <summary>An app screen: canvas group faded in and out, scaled like a window.</summary>
    static T PhoneApp<T>(string name, Transform apps) where T : App
    {
        // Every app screen is 300 by 500 at the Apps origin and starts at alpha 0, so all of them
        // start invisible.
        GameObject go = At(name, apps, 0f, 0f, 300f, 500f);
        Fader(go, 0f);
        go.AddComponent<WindowScaler>();
        return go.AddComponent<T>();
    }

    /// <summary>A list and a detail view side by side, slid by a Details_DisplayController; the back button slides back.</summary>
    static Details_DisplayController ListAndDetail(Transform app, string back, out Transform list, out Transform detail)
    {
        // List and detail share position and size, and the detail starts inactive. Its BACK button
        // calls TransitionToList on the same controller. Both transforms go back to the caller
        // through the out parameters so the caller can fill them.
        GameObject strip = UI("Strip", app);
        list = At("List", strip.transform, 0f, 0f, 300f, 500f).transform;
        detail = At("Detail", strip.transform, 0f, 0f, 300f, 500f, false).transform;
        Details_DisplayController controller = Add<Details_DisplayController>(strip, "SummaryList", list.GetComponent<RectTransform>(),
            "DetailView", detail.GetComponent<RectTransform>());
        Button(back, detail, "BACK", controller, "TransitionToList");
        return controller;
    }

    Notes NotesApp(Transform apps)
    {
        // Notes sits beside App_Notes on the app screen's object, and the shared list and detail
        // are built on that object.
        Notes notes = PhoneApp<App_Notes>("NotesApp", apps).gameObject.AddComponent<Notes>();
        Details_DisplayController controller = ListAndDetail(notes.transform, "NotesBack", out Transform list, out Transform detail);
        Notes_Button row = Row<Notes_Button>("NoteButton", out TextMeshProUGUI[] labels, "NoteTitle", "NoteDate");
        // labels[0] and labels[1] are NoteTitle and NoteDate, in the order given to Row.
        Set(row, "NotesTitle", labels[0], "NotesDate", labels[1]);
        Click(row, "SelectNote");
        // Set returns its target, so this returns notes.
        return Set(notes, "NotesHolder", list, "NotesPrefab", row, "NotesDisplayController", controller,
            "NoteDisplay", Label("NoteBody", detail));
    }

    Voicemails VoicemailApp(Transform apps)
    {
        Voicemails voicemails = PhoneApp<App_Voicemail>("VoicemailApp", apps).gameObject.AddComponent<Voicemails>();
        Transform app = voicemails.transform;
        VoicemailBlock row = Row<VoicemailBlock>("VoicemailBlock", out TextMeshProUGUI[] labels, "Caller", "Date", "Length");
        Set(row, "CallerID", labels[0], "DateID", labels[1], "VoicemailLength", labels[2]);
        Click(row, "SelectVoicemail");

        GameObject player = At("Player", app, 0f, -150f, 300f, 100f);
        GameObject bar = At("PlayBar", player.transform, 0f, -30f, 260f, 10f);
        // The bar is 260 wide, so -130 puts the 4-wide marker at its left end.
        PlayIndicator marker = At("PlayMarker", bar.transform, -130f, 0f, 4f, 10f).AddComponent<PlayIndicator>();
        Button play = Button("Play", player.transform, "PLAY", voicemails, "PlayVoiceMail");
        Button stop = Button("Stop", player.transform, "STOP", voicemails, "StopVoiceMail");
        stop.gameObject.SetActive(false);
        TextMeshProUGUI length = Label("PlayLength", player.transform);
        length.gameObject.SetActive(false);
        SpeechPlayController controls = Add<SpeechPlayController>(player, "VoicemailLength", length, "playIndicator", marker,
            "PlaySymbol", play.gameObject, "StopSymbol", stop.gameObject);

        GameObject speech = At("Speech", app, 0f, -60f, 260f, 60f);
        GameObject transcript = UI("Transcript", speech.transform);
        TextMeshProUGUI text = Label("TranscriptText", transcript.transform);
        // The same text label serves as DisplayText for the analyser and as the text the scroll
        // component drives.
        VoicemailTextScroll scroll = Add<VoicemailTextScroll>(transcript, "TextMeshProComponent", text);
        GameObject waveform = UI("Waveform", speech.transform);
        waveform.AddComponent<Image>();
        SpeechAnalyser analyser = Add<SpeechAnalyser>(speech, "DisplayText", text, "voicemailText", scroll, "m_WaveformView", waveform);

        // VM_Container is built here at (0, 100), 300 by 300, above the player; the two item
        // colours are passed in this order.
        return Set(voicemails, "speechAnalyser", analyser, "PlayControls", controls, "VMButtonPrefab", row,
            "VM_Container", At("VoicemailList", app, 0f, 100f, 300f, 300f).transform,
            "ItemColors", new List<Color> { new Color(0.2f, 0.3f, 0.4f, 1f), new Color(0.25f, 0.35f, 0.45f, 1f) });
    }

    Mail MailApp(Transform apps)
    {
        Mail mail = PhoneApp<App_Mail>("MailApp", apps).gameObject.AddComponent<Mail>();
        Details_DisplayController controller = ListAndDetail(mail.transform, "MailBack", out Transform list, out Transform detail);
        // Labels map in order: Subject, Sender, Date and Preview become SubjectTitle, SenderName,
        // Date and Message.
        MailButton row = Row<MailButton>("MailButton", out TextMeshProUGUI[] labels, "Subject", "Sender", "Date", "Preview");
        Set(row, "SubjectTitle", labels[0], "SenderName", labels[1], "Date", labels[2], "Message", labels[3]);
        Click(row, "SelectEmail");
        // These detail fields are assigned directly, not through Set; all five labels sit in the
        // detail view built by ListAndDetail.
        mail.Email_Sender = Label("MailFrom", detail);
        mail.Email_Recipient = Label("MailTo", detail);
        mail.Email_Date = Label("MailDate", detail);
        mail.Email_Subject = Label("MailSubject", detail);
        mail.Email_Message = Label("MailMessage", detail);
        return Set(mail, "MailHolder", list, "EmailSummaryPrefab", row, "MailDisplayController", controller);
    }

    #endregion

    #region Messenger and notifications

    Window MessengerWindow()
    {
        Window window = NewWindow("MessengerWindow", Prefabs, "Messenger", DesktopAppName.Messenger);
        Transform content = window.WindowContent.transform;

        GameObject panel = At("MessagePanel", content, 100f, 0f, 500f, 500f);
        GameObject typing = At("Typing", panel.transform, 0f, -230f);
        // The typing text is a bare TextMeshProUGUI added to the Typing object, not one made by
        // Label.
        TypingDisplay typingDisplay = Add<TypingDisplay>(typing, "TypingText", typing.AddComponent<TextMeshProUGUI>());
        GameObject message = UI("IM_Message", Prefabs);
        // The message prefab gets a canvas group at alpha 1, but its CanvasGroupFade is disabled.
        Fader(message, 1f).enabled = false;
        GameObject bubble = UI("Bubble", message.transform);
        bubble.AddComponent<Image>();
        IM_Message messagePrefab = Add<IM_Message>(message, "TextDisplay", Label("MessageText", bubble.transform),
            "TimeStamp", Label("MessageTime", bubble.transform), "Background", bubble);
        // The panel gets the message prefab, a Messages parent 20 above its centre, and the typing
        // display.
        MessagePanel messages = Add<MessagePanel>(panel, "MessagePrefab", messagePrefab,
            "MessageParent", At("Messages", panel.transform, 0f, 20f).transform, "UserIsTyping", typingDisplay);

        GameObject users = At("UsersPanel", content, -300f, 0f, 180f, 500f);
        users.AddComponent<UsersPanel>();
        Label("User1", users.transform, "Client");
        Label("User2", users.transform, "You");
        // The app is linked to the panel and to the UsersPanel added above it; the SEND button
        // calls the app's SendTestMessage.
        MessengerApp app = Add<MessengerApp>(content.gameObject, "MessagePanel", messages, "UsersPanel", users.GetComponent<UsersPanel>());
        Button("Send", content, "SEND", app, "SendTestMessage");
        BuildNotifications(content);
        return window;
    }

    /// <summary>The notification panel: shown and hidden by a timeline played forward or backward; each message fades in by the same timeline.</summary>
    void BuildNotifications(Transform parent)
    {
        GameObject go = At("Notifications", parent, 250f, 150f, 300f, 250f);
        CanvasGroup panelGroup = Group(go, 0f);
        TimelineAsset timeline = new TimelineAsset { name = "Notification" };
        CanvasGroupAlphaTrack track = timeline.CreateTrack<CanvasGroupAlphaTrack>(null, "Fade");
        // Two 0.25 s clips: 0 to 0.25 at alpha 0.5, then 0.25 to 0.5 at alpha 1, so the timeline
        // lasts 0.5 s.
        foreach (var (start, alpha) in new[] { (0.0, 0.5f), (0.25, 1f) })
        {
            CanvasGroupAlphaClip clip = new CanvasGroupAlphaClip();
            clip.template.alpha = alpha;
            track.AddClip(start, 0.25, clip);
        }
        // The panel opens as the messenger window does.
        PlayableDirector director = go.AddComponent<PlayableDirector>();
        // Hold keeps the last clip's alpha after the end, so the panel stays at 1 once shown
        // instead of snapping back.
        director.extrapolationMode = DirectorWrapMode.Hold;
        director.SetGenericBinding(track, panelGroup);
        director.playableAsset = timeline;
        go.AddComponent<ReverseTimeline>();

        GameObject note = UI("NotificationMessage", Prefabs);
        CanvasGroup noteGroup = Group(note, 0f);
        PlayableDirector noteDirector = note.AddComponent<PlayableDirector>();
        // The note's director does not play on awake, and its playableAsset is left unset here. It
        // binds the shared track to the note's own group, and the manager gets the timeline as
        // NotificationPlayable.
        noteDirector.playOnAwake = false;
        noteDirector.extrapolationMode = DirectorWrapMode.Hold;
        noteDirector.SetGenericBinding(track, noteGroup);
        NotificationMessage prefab = Add<NotificationMessage>(note, "DisplayMessage", Label("NotificationText", note.transform));
        Button("Dismiss", note.transform, "DISMISS", prefab, "DismissNotification");

        NotificationManager manager = Add<NotificationManager>(go, "NotificationPanel", At("NotificationList", go.transform, 0f, 0f).transform,
            "MessagePrefab", prefab, "NotificationPlayable", timeline);
        // SHOW sits on the messenger content outside the panel; HIDE sits inside the panel.
        Button("ShowNotifications", parent, "NOTIFICATIONS", manager, "ShowDisplay");
        Button("HideNotifications", go.transform, "HIDE", manager, "HideDisplay");
    }

    #endregion
}
