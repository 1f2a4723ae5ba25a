// Jobs W1-W11: the desktop's windows and apps, clicked and dragged through the host, then the rules
// they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Each test drives the game through a Play harness: Type feeds console lines and host commands
/// such as !click, !drag, !scroll and !wait and returns the text printed meanwhile, Wait advances
/// game time and returns its output, and window parts are then read back by object name.
/// </summary>
public class WindowTests
{
    /// <summary>
    /// Matches on the text of the window's WindowTitle part. Single throws when no window or more
    /// than one window carries the title, so a window that failed to open, or opened twice, fails
    /// the test here.
    /// </summary>
    static Window Opened(Play play, string title)
    {
        return play.Terminal.WindowManager.OpenWindows.Single(w => SceneKit.Get<TMP_Text>(w, "WindowTitle").text == title);
    }

    static T Part<T>(Component root, string name)
    {
        // The search includes root itself and inactive descendants, and takes the first object
        // with that exact name in hierarchy order. First throws when no object has the name;
        // GetComponent gives null when the named object lacks a T.
        return root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).GetComponent<T>();
    }

    static string Text(Component root, string name)
    {
        return Part<TMP_Text>(root, name).text;
    }

    static float Alpha(Component root, string name)
    {
        return Part<CanvasGroup>(root, name).alpha;
    }

    static Play Connected(string network, params string[] lines)
    {
        // With no extra lines, as in W7, this only connects and then waits one second.
        Play play = Play.Mission();
        play.Type("connect " + network);
        // The trailing one-second wait lets anything the last line opens finish opening before the
        // test reads it.
        play.Type(lines.Concat(new[] { "!wait 1" }).ToArray());
        return play;
    }

    [Fact]
    public void W1_WindowsOpenComeForwardDragAndClose()
    {
        Play play = Play.Boot();
        WindowManager manager = play.Terminal.WindowManager;
        // The notepad is opened by calling the OS directly, not through a taskbar click, and the
        // new window is the last in OpenWindows.
        play.Terminal.OS.InstantiateNotepadWindow();
        Window notepad = manager.OpenWindows.Last();
        Assert.Contains("[window opened: NOTEPAD]", play.Wait(1f));
        Assert.Equal(1f, notepad.GetComponent<CanvasGroup>().alpha);
        // Being the manager's last child puts the window in front, because later UI siblings draw
        // over earlier ones.
        Assert.Equal(notepad.transform, manager.transform.GetChild(manager.transform.childCount - 1));

        // A drag on the front title bar moves that window; a press on the console brings it forward.
        Vector3 from = notepad.transform.position;
        // The drag lasts 0.2 s, and the window moves by exactly the pointer's travel of (100,
        // -50).
        play.Type("!drag TitleBar 100 -50 0.2");
        Assert.Equal(from + new Vector3(100f, -50f, 0f), notepad.transform.position);
        // The pointer-down is called directly with a blank event. Focusing the console's content
        // must still raise the whole console window to the last sibling.
        play.Terminal.ConsoleWindow.WindowContent.GetComponent<WindowFocus>().OnPointerDown(new PointerEventData(Vector2.zero, Vector2.zero, Vector2.zero));
        Assert.Equal(play.Terminal.ConsoleWindow.transform, manager.transform.GetChild(manager.transform.childCount - 1));

        // Close shrinks and fades the window, then removes and destroys it.
        notepad.CloseWindow();
        play.Wait(0.1f);
        // After 0.1 s the window is partway through its shrink, so its scale is below 1 but it
        // still exists.
        Assert.True(notepad.transform.localScale.x < 1f);
        Assert.Contains("[window closed: NOTEPAD]", play.Wait(0.5f));
        // This uses UnityEngine.Object's bool conversion, which is false once the object has been
        // destroyed.
        Assert.False(notepad);
        Assert.Empty(manager.OpenWindows);

        // Close all: the console at once, each open window 0.25 s after the last.
        play.Terminal.OS.InstantiateNotepadWindow();
        play.Terminal.OS.InstantiateNotepadWindow();
        play.Wait(1f);
        // With two notepads open, CloseAllWindows(false) returns 1.
        Assert.Equal(1f, manager.CloseAllWindows(false));
        Assert.False(play.Terminal.ConsoleWindow.GetComponent<WindowScaler>().isOpen);
        play.Wait(0.55f);
        // At 0.55 s the first notepad is closing while the second is still open. By 1.35 s in
        // total both have been removed.
        Assert.Equal(new[] { false, true }, manager.OpenWindows.Select(w => w.GetComponent<WindowScaler>().isOpen));
        play.Wait(0.8f);
        Assert.Empty(manager.OpenWindows);

        // An app opened by the manager is made once, listed and returned.
        manager.WindowPrefabs.Add(play.Terminal.WindowPrefab("JobBoard"));
        TaskbarApp app = new TaskbarApp { AppUID = DesktopAppName.JobBoard };
        // The second call must return the window made by the first rather than build another one,
        // leaving exactly one listed.
        Assert.Same(manager.OpenSelectedApp(app), manager.OpenSelectedApp(app));
        Assert.Single(manager.OpenWindows);
    }

    [Fact]
    public void W2_TaskbarButtonsOpenOneWindowEach()
    {
        Play play = Play.Boot();
        Assert.Contains("[window opened: MESSENGER]", play.Type("!click Messenger"));
        Assert.Contains("[window opened: JOB BOARD]", play.Type("!click Job Board"));
        // Clicking each taskbar button a second time must open nothing new. The list stays at two
        // windows, ordered by first click.
        play.Type("!click Messenger", "!click Job Board");
        Assert.Equal(new[] { "Messenger", "JobBoard" }, play.Terminal.WindowManager.OpenWindows.Select(w => w.AppID.ToString()));
    }

    [Fact]
    public void W3_FileBrowserClicksMoveThePromptAndPrintFiles()
    {
        Play play = Connected("CafeWifi", "access RECEPTION-PC");
        Window browser = Opened(play, "FILE BROWSER");
        // FolderDisplay is the console's prompt, which the browser's clicks are expected to keep
        // in step.
        TMP_Text prompt = SceneKit.Get<TMP_Text>(play.Terminal.Console, "FolderDisplay");
        Assert.Equal("RECEPTION-PC", Text(browser, "PCName"));
        // The tree lists the root's folders in order: documents, mail, programs.
        Assert.Equal(new[] { "documents", "mail", "programs" }, Part<Transform>(browser, "Tree").GetComponentsInChildren<BrowserElement>().Select(e => Text(e, "Name")));

        play.Type("!click documents");
        // The prompt is built as PC name, a backslash, the folder path and then ">".
        Assert.Equal("RECEPTION-PC\\documents>", prompt.text);
        Assert.Equal(new[] { "readme", "rota" }, Part<Transform>(browser, "Contents").GetComponentsInChildren<BrowserElement>().Select(e => Text(e, "Name")));
        // Clicking a file prints its text to the console and also opens the Details panel in the
        // browser.
        Assert.Contains("Reception PC. Guests use CafeWifi.", play.Type("!click readme"));
        Assert.Equal(1f, Alpha(browser, "Details"));
        Assert.StartsWith("Reception PC.", Text(browser, "FileText"));

        // The console moves the browser too; a mail shows in the mail view.
        play.Type("cd..", "!click mail");
        Assert.Equal("> mail", Text(browser, "Path"));
        Assert.Contains("Subject: ", play.Type("!click welcome"));
        Assert.Equal("Your account is ready.\nThe admin login is kept in logins on this PC.", Text(browser, "MailBody"));
        // A mail uses MailView in place of FileText, so only one of the two is active.
        Assert.True(Part<Transform>(browser, "MailView").gameObject.activeSelf);
        Assert.False(Part<Transform>(browser, "FileText").gameObject.activeSelf);

        // The Close button both leaves the PC and closes the window, and the prompt falls back to
        // a bare ">".
        string closed = play.Type("!click Close", "!wait 1");
        Assert.Contains("You have left RECEPTION-PC", closed);
        Assert.Contains("[window closed: FILE BROWSER]", closed);
        Assert.Equal(">", prompt.text);
        play.Type("access RECEPTION-PC", "!wait 1");
        // On a second access the tree again holds three entries, not six, so the tree is rebuilt
        // rather than added to.
        Assert.Equal(3, Part<Transform>(Opened(play, "FILE BROWSER"), "Tree").childCount);
    }

    [Fact]
    public void W4_KeypadClicksUnlockAndLockTheDoor()
    {
        Play play = Connected("CafeWifi", "access KEYPAD1");
        Window keypad = Opened(play, "KEYPAD");
        Assert.Equal("KEYPAD1", Text(keypad, "KeypadName"));
        // Keypad clicks are typed into the console's entry line, one digit at a time.
        play.Type("!click 4", "!click 3", "!click 2");
        Assert.Equal("432", SceneKit.Get<TMP_Text>(play.Terminal.Console, "EntryInput").text);
        // The fourth digit completes 4321, which is submitted at once. The reply lists the
        // unlocked panel's commands, LOCK among them.
        string accepted = play.Type("!click 1", "!wait 1");
        Assert.Contains("PIN accepted", accepted);
        Assert.Contains("LOCK - Locks the panel", accepted);
        Assert.Equal(0f, Alpha(keypad, "CodeEntry"));
        Assert.Equal(1f, Alpha(keypad, "UnlockedPanel"));
        Assert.Equal("Unlocked", Text(keypad, "LockStatus"));

        // LOCK on the panel locks the door as well as the panel; UNLOCK frees it.
        play.Type("open DOOR1", "!wait 1", "!click LOCK");
        Assert.True(play.Sandbox.Keypad.m_IsLocked);
        Assert.Equal("Locked", Text(keypad, "LockStatus"));
        Assert.Contains("DOOR1 is locked", play.Type("close DOOR1"));
        // After UNLOCK the same close command goes through, and the door ends shut.
        play.Type("!click UNLOCK", "close DOOR1");
        Assert.False(play.Sandbox.Door.m_IsOpen);

        // DISCONNECT on the panel drops the connection and closes the window together.
        string gone = play.Type("!click DISCONNECT", "!wait 1");
        Assert.Contains("Disconnected from KEYPAD1", gone);
        Assert.Contains("[window closed: KEYPAD]", gone);
    }

    [Fact]
    public void W5_CameraStickTurnsAndSliderZooms()
    {
        Play play = Connected("CafeWifi", "access Cam1");
        Window window = Opened(play, "SECURITY VIEWER {CAM1}");
        SecurityCamera cam = (SecurityCamera)window.LinkedAccessPoint;
        // The viewer shows the camera's own render texture, and the camera renders only while it
        // is being viewed.
        Assert.Same(cam._camTexture, window.WindowContent.GetComponent<SecurityCamWindow>().CameraFeed.texture);
        Assert.True(cam.CameraRef.enabled);
        // The camera's parent server lists Cam1 and Cam2 in that order.
        Assert.Equal(new[] { "Cam1", "Cam2" }, cam.GetComponentInParent<CameraServer>().availableCameras.Select(c => c.ObjectName));

        play.Type("!drag CamStick 100 0 1");
        // Holding the stick 100 to the right for 1 s turns the yaw about 20 degrees. On release
        // the stick springs back to its centre.
        Assert.InRange(cam.CamParentT.localEulerAngles.y, 18f, 23f);
        Assert.Equal(Vector3.zero, Part<Transform>(window, "CamStick").localPosition);
        play.Type("!drag CamZoom 150 0 0.2");
        // Moving the zoom slider 150 to the right narrows the field of view to 45, compared to 3
        // decimal places.
        Assert.Equal(45f, cam.CameraRef.fieldOfView, 3);
    }

    [Fact]
    public void W6_DroneMovesUnderStickSliderAndButtons()
    {
        // "hunter2" is sent as its own line after connecting to CorpNet, answering the network's
        // password prompt.
        Play play = Connected("CorpNet", "hunter2", "!wait 1", "access DRONE1");
        Drone drone = play.Sandbox.Drone;
        DroneMovement move = drone.GetComponent<DroneMovement>();
        Assert.Same(drone._camTexture, Opened(play, "DRONE VIEWER {DRONE1}").WindowContent.GetComponent<DroneCamWindow>().CameraFeed.texture);
        Vector3 start = drone.transform.position;
        drone.SetForwardSpeed(-0.5f);
        // A negative forward speed is stored as a positive backward feed: -0.5 gives
        // customFeed_backward 0.5.
        Assert.Equal(0.5f, move.customFeed_backward);

        // The stick pushed up flies forward at 5 units a second while held, then stops.
        play.Type("!drag DroneStick 0 100 1");
        // One second at 5 units a second gives 5. The 4.5 to 5.6 range allows for frame stepping
        // and ramping.
        Assert.InRange(drone.transform.position.z - start.z, 4.5f, 5.6f);
        Assert.Equal(0f, move.customFeed_forward);

        // The height slider at the top climbs at half the climb speed and holds there; UP and DOWN act only while held.
        play.Type("!drag DroneHeight 0 150 0.2");
        // The slider is pushed fully to the top, giving an upward feed of 0.5, which stays after
        // the drag ends.
        Assert.Equal(0.5f, move.customFeed_upward);
        // Enqueue starts the one-second hold without running it, so the feed can be sampled
        // halfway through at 0.5 s.
        play.Host.Enqueue("!drag Up 0 0 1");
        play.Wait(0.5f);
        // While UP is held the feed is 1, twice the slider's 0.5. Once it is released the feed
        // drops to 0, not back to 0.5.
        Assert.Equal(1f, move.customFeed_upward);
        play.Wait(1f);
        Assert.Equal(0f, move.customFeed_upward);
        float y = drone.transform.position.y;
        play.Type("!drag Down 0 0 1");
        Assert.True(drone.transform.position.y < y);
        y = drone.transform.position.y;
        play.Wait(1f);
        Assert.True(drone.transform.position.y > start.y);
        // After DOWN is released the drone stays within 0.01 of that height, still above where it
        // started.
        Assert.InRange(drone.transform.position.y - y, -0.01f, 0.01f);
    }

    [Fact]
    public void W7_BlueprintLabelsPopInAndFollowAPan()
    {
        Play play = Connected("CafeWifi");
        Window window = Opened(play, "BLUEPRINT");
        // The blueprint opens on joining CafeWifi with no access command. It carries five labels,
        // each at full scale with an opaque name.
        BlueprintLabel[] labels = window.GetComponentsInChildren<BlueprintLabel>();
        Assert.Equal(5, labels.Length);
        Assert.All(labels, l => Assert.Equal(Vector3.one, l.transform.localScale));
        Assert.All(labels, l => Assert.Equal(1f, Part<TMP_Text>(l, "DeviceName").alpha));
        Camera cam = play.Sandbox.BlueprintCam;
        BlueprintLabel door = labels.Single(l => l.HackableAccessPoint == play.Sandbox.Door);
        // Each label sits at its device's screen point under the blueprint camera. The cast to
        // Vector2 drops the depth component.
        Assert.Equal((Vector2)cam.WorldToScreenPoint(play.Sandbox.Door.transform.position), (Vector2)door.transform.localPosition);

        // A drag pans the camera against the pointer and the labels follow; a pan out of bounds is dropped.
        Vector3 label = door.transform.localPosition;
        play.Type("!drag BlueprintRender 300 0 0.2");
        // Dragging 300 to the right moves the camera to x = -10, against the pointer.
        Assert.Equal(-10f, cam.transform.position.x, 3);
        // On that same pan the door label moves 192 to the right, or 0.64 of the pointer's 300.
        Assert.Equal(label.x + 192f, door.transform.localPosition.x, 1);
        play.Type("!drag BlueprintRender 3000 0 0.2");
        // A 3000 pan would leave the bounds, so it is dropped entirely and the camera stays at -10
        // rather than being clamped.
        Assert.Equal(-10f, cam.transform.position.x, 3);

        // Scrolling zooms between the limits.
        play.Type("!scroll BlueprintRender 4");
        // Scrolling 4 sets the orthographic size to 16. Positive scroll shrinks the size, which
        // zooms in.
        Assert.Equal(16f, cam.orthographicSize);
        play.Type("!scroll BlueprintRender 100");
        // The size stops at 5 when scrolling in and at 40 when scrolling out, however large the
        // scroll.
        Assert.Equal(5f, cam.orthographicSize);
        play.Type("!scroll BlueprintRender -100");
        Assert.Equal(40f, cam.orthographicSize);
    }

    [Fact]
    public void W8_PhoneAppsOpenTheirItems()
    {
        Play play = Play.Mission();
        // Phreaking the number and waiting 2.5 s opens the phone, and its phreak overlay has faded
        // out by then.
        play.Type("phreak 5550101", "!wait 2.5");
        Window phone = Opened(play, "PHONE");
        Assert.Equal("Admin Phone", Text(phone, "PhoneTitle"));
        Assert.Equal(0f, Alpha(phone, "PhreakOverlay"));

        play.Type("!click Notes", "!click Keypad memo");
        Assert.Equal(1f, Alpha(phone, "NotesApp"));
        Assert.Equal("Storage door PIN is 4321.", Text(phone, "NoteBody"));
        // Opening a note slides the notes strip to x = -300. Back and then HOME return it to 0 and
        // hide the app.
        Assert.Equal(-300f, Part<Transform>(Part<Transform>(phone, "NotesApp"), "Strip").localPosition.x);
        play.Type("!click NotesBack", "!click HOME");
        Assert.Equal(0f, Part<Transform>(Part<Transform>(phone, "NotesApp"), "Strip").localPosition.x);
        Assert.Equal(0f, Alpha(phone, "NotesApp"));

        // Voicemails take the item colours in turn; one plays with its transcript and marker moving, and stops by itself.
        Assert.Equal(SceneKit.Get<List<Color>>(phone.GetComponentInChildren<Voicemails>(), "ItemColors"),
            phone.GetComponentsInChildren<VoicemailBlock>().Select(b => b.GetComponent<UnityEngine.UI.Image>().color));
        // The Ben voicemail is sampled 1.5 s into playback. PlayLength reads "0:4", the stop
        // button and waveform are shown, and the transcript has scrolled left.
        play.Type("!click Voicemail", "!click Ben", "!wait 1.5");
        Assert.Equal("0:4", Text(phone, "PlayLength"));
        Assert.True(Part<Transform>(phone, "Stop").gameObject.activeSelf);
        Assert.True(Part<Transform>(phone, "Waveform").gameObject.activeSelf);
        Assert.True(Part<Transform>(phone, "TranscriptText").localPosition.x < 0f);
        Assert.InRange(Part<Transform>(phone, "PlayMarker").localPosition.x, -20f, 20f);
        // By 3.7 s playback has ended of its own accord: the stop button is hidden and the marker
        // is back at -130.
        play.Wait(2.2f);
        Assert.False(Part<Transform>(phone, "Stop").gameObject.activeSelf);
        Assert.Equal(-130f, Part<Transform>(phone, "PlayMarker").localPosition.x);

        play.Type("!click HOME", "!click Mail", "!click Password reset");
        // The mail's body and sender appear in the phone's mail view after it is clicked.
        Assert.Equal("Your CorpNet password was reset to hunter2.", Text(phone, "MailMessage"));
        Assert.Equal("it@sandbox.local", Text(phone, "MailFrom"));

        Assert.Contains("[window closed: PHONE]", play.Type("!click DISCONNECT", "!wait 1"));
        // Disconnecting removes the phone from the console's connectedPhones as well as closing
        // its window.
        Assert.Empty(play.Terminal.Console.connectedPhones);
    }

    [Fact]
    public void W9_NotificationsArriveAndMessengerShowsTyping()
    {
        Play play = Play.Boot();
        // This runs the host until NarrativeWakeDelay + 6 s after boot, minus the time boot has
        // already used.
        play.Host.Run(TerminalScene.NarrativeWakeDelay + 6f - play.Host.Time);
        Window messenger = Opened(play, "MESSENGER");
        // The messenger opened by itself during that run. It shows three messages and a single
        // notification, which is already fully visible.
        Assert.Equal(3, messenger.GetComponentsInChildren<IM_Message>().Length);
        NotificationMessage[] notes = messenger.GetComponentsInChildren<NotificationMessage>();
        Assert.Equal("Client: a new contract is waiting on the job board.", Text(notes.Single(), "NotificationText"));
        Assert.Equal(1f, notes[0].GetComponent<CanvasGroup>().alpha);
        // Eight seconds later three notifications are showing. Clicking Dismiss removes exactly
        // one of them.
        play.Wait(8f);
        Assert.Equal(3, messenger.GetComponentsInChildren<NotificationMessage>().Length);
        play.Type("!click Dismiss");
        Assert.Equal(2, messenger.GetComponentsInChildren<NotificationMessage>().Length);

        // History comes in at once; Send: the client types (dots cycling), then the reply fades in and the dots go.
        messenger.WindowContent.GetComponent<MessengerApp>().PopulateMessageHistory(new List<string> { "Morning", "Welcome" });
        play.Type("!click SEND");
        // Right after SEND the list holds just the two history lines, so the reply has not been
        // added yet.
        Assert.Equal(new[] { "Morning", "Welcome" }, messenger.GetComponentsInChildren<IM_Message>().Select(m => Text(m, "MessageText")));
        TMP_Text typing = Part<TMP_Text>(messenger, "Typing");
        Assert.True(typing.gameObject.activeSelf);
        // "Client is typing." is the first frame of the cycling dots.
        Assert.Equal("Client is typing.", typing.text);
        play.Wait(1.5f);
        // By 1.5 s the typing line is hidden. The reply is now the last message, with its fade
        // component enabled.
        Assert.False(typing.gameObject.activeSelf);
        IM_Message received = messenger.GetComponentsInChildren<IM_Message>().Last();
        Assert.Equal("An example test to check message receiving", Text(received, "MessageText"));
        Assert.True(received.GetComponent<CanvasGroupFade>().enabled);
    }

    [Fact]
    public void W10_WallpaperSquaresFade()
    {
        Play play = Play.Boot();
        WallpaperElement[] squares = play.Terminal.BaseSkin.GetComponentsInChildren<WallpaperElement>();
        // The boot skin carries 198 wallpaper squares.
        Assert.Equal(198, squares.Length);
        float[] before = squares.Select(s => s.GetComponent<UnityEngine.UI.Image>().color.a).ToArray();
        play.Wait(0.5f);
        float[] after = squares.Select(s => s.GetComponent<UnityEngine.UI.Image>().color.a).ToArray();
        // Within 0.5 s more than 150 of the 198 squares have changed alpha. Each alpha stays
        // within 0 to 0.6, give or take 0.02.
        Assert.True(before.Zip(after, (a, b) => a != b).Count(c => c) > 150);
        Assert.All(after, a => Assert.InRange(a, -0.02f, 0.62f));
    }

    [Fact]
    public void W11_ClockShowsTheTime()
    {
        Play play = Play.Boot();
        // The clock reads 24-hour HH:mm:ss.
        string shown = Part<TMP_Text>(play.Terminal.Taskbar, "Time").text;
        Assert.Matches("^\\d\\d:\\d\\d:\\d\\d$", shown);
        // Within two seconds either way, taken around the clock so a run across midnight holds.
        double late = (DateTime.Now.TimeOfDay - TimeSpan.Parse(shown)).TotalSeconds;
        // Adding 86402 keeps the value positive, because C# % keeps the dividend's sign. A clock 2
        // s slow gives 4 and one 2 s fast gives 0. Shown as 23:59:59 and read at 00:00:00, late is
        // -86399, which gives 3.
        Assert.InRange((late + 86402) % 86400, 0, 4);
    }

    [Theory]
    [InlineData(100f, 0f, 1, 60f)]
    [InlineData(-100f, 0f, 1, -60f)]
    [InlineData(0f, 100f, 2, 30f)]
    public void CameraStopsAtItsAngleLimits(float dx, float dy, int axis, float limit)
    {
        Play play = Connected("CafeWifi", "access Cam2");
        SecurityCamera cam = (SecurityCamera)Opened(play, "SECURITY VIEWER {CAM2}").LinkedAccessPoint;
        // The stick is held for 5 s, long enough to reach the limit in the given direction.
        play.Type($"!drag CamStick {dx} {dy} 5");
        Vector3 euler = cam.CamParentT.localEulerAngles;
        // Axis 1 reads the yaw (y) and any other value reads z.
        float angle = axis == 1 ? euler.y : euler.z;
        // Unity reports angles from 0 to 360. For example, 300 becomes -60 here.
        if (angle > 180f)
            angle -= 360f;
        // Multiplying by the limit's sign makes both directions positive. For the -60 case, -60
        // times -1 gives 60, which must lie between 59 and 60.
        Assert.InRange(angle * Math.Sign(limit), Math.Abs(limit) - 1f, Math.Abs(limit));
    }

    [Theory]
    [InlineData(-50f, 60f, 1f)]
    [InlineData(500f, 30f, 0.2f)]
    public void CameraZoomsBetweenItsFieldOfViewLimits(float dx, float fov, float turnRate)
    {
        Play play = Connected("CafeWifi", "access Cam1");
        SecurityCamera cam = (SecurityCamera)Opened(play, "SECURITY VIEWER {CAM1}").LinkedAccessPoint;
        play.Type($"!drag CamZoom {dx} 0 0.2");
        Assert.Equal(fov, cam.CameraRef.fieldOfView, 3);
        // ZoomSpeedDecrease is 1 at the widest view of 60 and 0.2 at the narrowest view of 30.
        Assert.Equal(turnRate, cam.ZoomSpeedDecrease, 3);
    }

    [Fact]
    public void KeypadDigitsBackspaceAndSubmit()
    {
        Play play = Connected("CafeWifi", "access KEYPAD1");
        Window keypad = Opened(play, "KEYPAD");
        TMP_Text entry = SceneKit.Get<TMP_Text>(play.Terminal.Console, "EntryInput");
        play.Type("!click 1", "!click 9");
        // The display pads the entry with dashes up to four characters.
        Assert.Equal("19--", Text(keypad, "KeypadDisplay"));
        play.Type("!click Backspace");
        // Backspace removes the last digit from both the display and the console's entry line.
        Assert.Equal("1---", Text(keypad, "KeypadDisplay"));
        Assert.Equal("1", entry.text);

        // Four digits submit; the keys wait a second, then the display clears.
        string declined = play.Type("!click 2", "!click 3", "!click 4", "!wait 1");
        // The completed 1234 is echoed at the console prompt before the keypad replies.
        Assert.Contains(">1234", declined);
        Assert.Contains("PIN declined", declined);
        // After the one-second wait every keypad button accepts clicks again and the display is
        // back to four dashes.
        Assert.All(SceneKit.Get<List<UnityEngine.UI.Button>>(keypad.GetComponent<KeypadApp>(), "m_KeypadButtons"),
            b => Assert.True(b.interactable));
        Assert.Equal("----", Text(keypad, "KeypadDisplay"));

        // A keypad closed mid-entry stops listening, and an unlocked one takes no digits: they stay in the console.
        play.Type("!click X", "!wait 1");
        // After X and a wait, 4321 typed at the console is still taken as the PIN, and a KEYPAD
        // window is open afterwards showing Unlocked.
        Assert.Contains("PIN accepted", play.Type("4321", "!wait 1"));
        Assert.Equal("Unlocked", Text(Opened(play, "KEYPAD"), "LockStatus"));
        // A line that begins with digits then runs as an ordinary console command instead of going
        // to the keypad.
        Assert.Contains("Connecting to 5550101", play.Type("phreak 5550101"));
    }

    [Fact]
    public void FileBrowserPathLabels()
    {
        Play play = Play.Mission();
        OS_FileSystem files = play.Sandbox.ReceptionPC.GetComponent<OS_FileSystem>();
        // The file is added to the root before connecting, so it appears at the browser's top
        // level.
        files.RootFolder.FileList.Add(new OS_File("motd", "text", "Hello"));
        play.Type("connect CafeWifi", "!wait 1", "access RECEPTION-PC");
        Window browser = Opened(play, "FILE BROWSER");
        // The path label reads HOME at the root.
        Assert.Equal("HOME", Text(browser, "Path"));
        play.Type("!click motd");
        // A file at the root gives the label ">  > motd", with a double space between the markers.
        Assert.Equal(">  > motd", Text(browser, "Path"));
        play.Type("!click programs", "!click mailbox");
        // The path label shows only the innermost folder, while the console prompt shows the full
        // path.
        Assert.Equal("> mailbox", Text(browser, "Path"));
        Assert.Equal("RECEPTION-PC\\programs\\mailbox>", SceneKit.Get<TMP_Text>(play.Terminal.Console, "FolderDisplay").text);
        play.Type("!click invoice");
        Assert.Equal("> mailbox > invoice", Text(browser, "Path"));
        // A mail opened inside a folder is appended to the path label, and its subject appears in
        // MailSubject.
        Assert.Equal("Invoice 2291", Text(browser, "MailSubject"));
    }

    [Theory]
    [InlineData(7.6f, "0:08", "0:7.6")]
    [InlineData(75f, "1:15", "0:75")]
    public void VoicemailLengthText(float length, string listed, string playing)
    {
        Play play = Play.Mission();
        // The voicemail is added to PhoneB before it is phreaked, so the added entry is listed.
        play.Sandbox.PhoneB.StoredVoicemails.Add(new VoicemailData { CallerID = "Ann", DateID = "01/01", StringData = "Hi", VoicemailLength = length });
        play.Type("phreak 5550199", "!wait 2.5");
        Window phone = Opened(play, "PHONE");
        // The list rounds the length to whole seconds and splits off minutes: 7.6 becomes "0:08",
        // 75 becomes "1:15".
        Assert.Equal(listed, Text(phone, "Length"));
        play.Type("!click Voicemail", "!click Ann");
        // The playing screen writes "0:" followed by the raw seconds: 7.6 gives "0:7.6", 75 gives
        // "0:75".
        Assert.Equal(playing, Text(phone, "PlayLength"));
    }

    [Fact]
    public void NotificationPanelShowsAndHides()
    {
        Play play = Play.Boot();
        play.Type("!click Messenger", "!wait 1");
        Window messenger = Opened(play, "MESSENGER");
        // The notifications panel is fully visible when the messenger opens.
        Assert.Equal(1f, Alpha(messenger, "Notifications"));

        // Hide plays the panel's timeline backward to its start, where the director stops.
        play.Type("!click HIDE");
        Assert.Equal(0f, Alpha(messenger, "Notifications"));
        // The director's time reads exactly 0 once the panel has played back to its start.
        Assert.Equal(0.0, Part<UnityEngine.Playables.PlayableDirector>(messenger, "Notifications").time);
        play.Type("!click NOTIFICATIONS", "!wait 0.5");
        // Clicking NOTIFICATIONS and waiting 0.5 s brings the panel back to full view.
        Assert.Equal(1f, Alpha(messenger, "Notifications"));
    }

    [Theory]
    [InlineData(1000f, 500f, 100, 84)]
    public void WallpaperGridCoversTheDesktop(float width, float height, int square, int count)
    {
        World.Fresh();
        // The prefab lives under an inactive parent, so it never takes part in the run itself.
        GameObject prefab = SceneKit.UI("Square", World.Asleep("Prefabs").transform);
        prefab.AddComponent<UnityEngine.UI.Image>();
        GameObject desktop = World.Asleep("Desktop");
        desktop.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        // The desktop is 1000 by 500 with 100-unit squares, and 10 squares are placed per cycle.
        SceneKit.Add<Desktop>(desktop, "squareSize", square, "ElementPrefab", prefab.AddComponent<WallpaperElement>(), "SquaresPerCycle", 10);
        World.Wake(desktop);
        // For 84 squares, 84 / 10 + 1 gives 9 frames, which is room for up to 90 at 10 a frame.
        World.Step(count / 10 + 1);
        // Passing false counts only active squares, so hidden leftovers would not be counted.
        Assert.Equal(count, desktop.GetComponentsInChildren<WallpaperElement>(false).Length);
    }
}
