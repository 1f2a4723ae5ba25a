// Jobs T4, T5, T9, T11, T12 and T15: the job board, loading the mission, access, leave, doors and
// the mission's end, typed and clicked through the host.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Play.Boot() starts at the desktop, and Play.Mission() starts with the tutorial mission accepted.
/// The tests drive the host through typed lines and '!' commands (click, wait, screen), and they
/// reach scene objects through SceneKit and World.
/// </summary>
public class MissionTests
{
    [Fact]
    public void JobBoardListsJobsAndOnlyTheTutorialCanBeTaken()
    {
        Play play = Play.Boot();
        // Clicks the JobBoard taskbar button and waits one second. Thirteen JobInfo rows are then
        // expected in the scene.
        play.Type("!click JobBoard", "!wait 1");
        JobInfo[] rows = Object.FindObjectsOfType<JobInfo>();
        Assert.Equal(13, rows.Length);
        // Single requires exactly one row whose texts include the tutorial title.
        JobInfo tutorial = rows.Single(r => r.GetComponentsInChildren<TMP_Text>().Any(t => t.text == TerminalScene.TutorialTitle));
        // The tutorial row is expected to show its m_TransferText object.
        Assert.True(SceneKit.Get<GameObject>(tutorial, "m_TransferText").activeSelf);
        Assert.Contains("Operators Online: ", play.Host.Screen());

        // A ranked job shows the invalid-privileges screen; OK dismisses it.
        string title = rows.First(r => r != tutorial).GetComponentsInChildren<TMP_Text>().First(t => t.name == "Title").text;
        // Rows are clicked by their Title text. The first non-tutorial row brings up the warning,
        // which '!screen' captures.
        Assert.Contains("INVALID PRIVILEGES", play.Type("!click " + title, "!wait 1", "!screen"));
        // After Ok the warning is no longer on screen.
        Assert.DoesNotContain("INVALID PRIVILEGES", play.Type("!click Ok", "!screen"));

        // The tutorial slides its details in; Back slides them out again.
        string details = play.Type("!click " + TerminalScene.TutorialTitle, "!wait 1", "!screen");
        Assert.Contains("Your first contract", details);
        // Back hides the details again after the one-second slide.
        Assert.DoesNotContain("Your first contract", play.Type("!click Back", "!wait 1", "!screen"));

        // Operators online drift every 5 to 10 seconds.
        TMP_Text online = Object.FindObjectsOfType<TMP_Text>().Single(t => t.name == "OperatorsOnline");
        string before = online.text;
        play.Wait(30f);
        // Thirty seconds covers at least three intervals of at most 10 s each, so the text has had
        // time to change.
        Assert.NotEqual(before, online.text);

        // A generator that wakes before its server keeps the jobs it added there.
        JobServer server = World.Asleep("LateServer").AddComponent<JobServer>();
        Transform holder = World.Asleep("Holder").transform;
        // The copied generator is pointed at the still-asleep server through its m_JobServer
        // field.
        SceneKit.Set(Object.Instantiate(Object.FindObjectOfType<JobGenerator>(), holder), "m_JobServer", server);
        // The holder wakes first, so the generator adds its jobs before the server wakes. Waking
        // the server afterwards must keep all 13.
        World.Wake(holder.gameObject);
        World.Wake(server.gameObject);
        Assert.Equal(13, server.GetDetailsFromIndexOnwards(0).Count);
    }

    [Fact]
    public void AcceptLoadsTheMissionLinksCommandsAndOpensTheBlueprint()
    {
        Play play = Play.Boot();
        // Accept starts the load, and ten seconds lets the output run on to the blueprint window
        // opening.
        string output = play.Type("!click JobBoard", "!wait 1", "!click Tutorial", "!wait 1", "!click Accept", "!wait 10");
        string[] order = { "Loading Mission Data", "Loading: ", "Loading complete!", "Mission loaded", "[window opened: BLUEPRINT]" };
        int at = 0;
        foreach (string step in order)
        {
            // Each search starts at the previous match, so steps out of order give -1 and fail the
            // next assertion.
            at = output.IndexOf(step, at, System.StringComparison.Ordinal);
            Assert.True(at >= 0, "missing or out of order: " + step);
        }
        // Two scenes are loaded once the mission is in.
        Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.sceneCount);
        Assert.Same(play.Sandbox.World, play.Terminal.Console.WorldData);
        // The taskbar's JobBoard button is no longer interactable once a job is taken.
        Assert.False(play.Terminal.Taskbar.transform.Find("JobBoard").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void AccessOpensEachKindOfDevice()
    {
        Play play = Play.Mission();
        play.Type("connect CafeWifi", "!wait 1");
        Assert.Contains("NOPE couldn't be found", play.Type("access NOPE"));

        string pc = play.Type("access RECEPTION-PC");
        Assert.Contains("[window opened: FILE BROWSER]", pc);
        // The console's folder display switches to the accessed PC's prompt.
        Assert.Equal("RECEPTION-PC>", SceneKit.Get<TMP_Text>(play.Terminal.Console, "FolderDisplay").text);
        // Only one device at a time: the camera is refused while the PC is held, until LEAVE.
        Assert.Contains("Currently connected to RECEPTION-PC. Please LEAVE", play.Type("access Cam1"));
        play.Type("leave", "!wait 1");

        // A camera whose security has no protection opens as an unguarded one does.
        Object.FindObjectsOfType<AccessPoint>().Single(p => p.ObjectName == "Cam1").gameObject.AddComponent<SecurityBase>();
        // A SecurityBase with no protection set must not stop the camera window from opening.
        play.Type("access Cam1", "!wait 1");
        Assert.NotNull(Opened(play, "Cam1").WindowContent.GetComponent<SecurityCamWindow>());
        int windows = play.Terminal.WindowManager.OpenWindows.Count;
        play.Type("access Cam1");
        // Accessing the same camera again opens no further window.
        Assert.Equal(windows, play.Terminal.WindowManager.OpenWindows.Count);

        // The two typed lines answer the PIN prompt. 1111 is declined and 4321 is accepted, which
        // unlocks the keypad.
        string keypad = play.Type("access KEYPAD1", "1111", "4321");
        Assert.Contains("PIN declined", keypad);
        Assert.Contains("PIN accepted", keypad);
        Assert.False(play.Sandbox.Keypad.m_IsLocked);

        play.Type("connect CorpNet", "hunter2", "!wait 1");
        string login = play.Type("access ADMIN-PC", "admin", "nope");
        Assert.Contains("username:", login);
        Assert.Contains("Password incorrect", login);
        // The login accepts ADMIN/LetMeIn here and admin/letmein in the last test, so case does
        // not matter. admin/nope above fails.
        Assert.Contains("ADMIN-PC>", play.Type("access ADMIN-PC", "ADMIN", "LetMeIn", "!screen"));
        play.Type("leave", "!wait 1");
        play.Type("access DRONE1", "!wait 1");
        // A drone opens a DroneCamWindow rather than a security camera window.
        Assert.NotNull(Opened(play, "DRONE1").WindowContent.GetComponent<DroneCamWindow>());
    }

    /// <summary>
    /// Finds the single AccessPoint with that name (Single throws if there are none or several) and
    /// asks the OS for the window linked to it.
    /// </summary>
    static Window Opened(Play play, string device)
    {
        AccessPoint point = Object.FindObjectsOfType<AccessPoint>().Single(p => p.ObjectName == device);
        return play.Terminal.OS.GetAccessPointWindow(point);
    }

    [Fact]
    public void HiddenDeviceIsRevealedByName()
    {
        Play play = Play.Mission();
        Assert.DoesNotContain("SERVER-X", play.Type("connect CafeWifi", "!wait 1"));
        // A hidden device is missing from the connect listing but can still be accessed by its
        // name, which clears isHidden.
        Assert.Contains("Accessing SERVER-X", play.Type("access SERVER-X"));
        Assert.False(play.Sandbox.HiddenPC.isHidden);
        Assert.Contains("SERVER-X", play.Type("leave", "netmap"));
    }

    [Fact]
    public void LeaveDisconnectsThePcAndClosesTheBrowser()
    {
        Play play = Play.Mission();
        // leave with no PC held is reported instead of being ignored.
        Assert.Contains("System is not currently connected to any client operating systems", play.Type("leave"));
        play.Type("connect CafeWifi", "!wait 1", "access RECEPTION-PC", "!wait 1");
        // Any argument after leave is a syntax error, and the PC stays connected.
        Assert.Contains("The syntax of the command is incorrect", play.Type("leave now"));
        string left = play.Type("leave", "!wait 1");
        Assert.Contains("You have left RECEPTION-PC", left);
        Assert.Contains("[window closed: FILE BROWSER]", left);
        // Leaving puts the prompt back to ">" and clears connectedPC.
        Assert.Equal(">", SceneKit.Get<TMP_Text>(play.Terminal.Console, "FolderDisplay").text);
        Assert.Null(play.Terminal.Console.connectedPC);
    }

    [Fact]
    public void DoorsObeyTheirKeypad()
    {
        Play play = Play.Mission();
        play.Type("connect CafeWifi", "!wait 1");
        Transform pivot = play.Sandbox.Door.m_PivotPoint.transform;
        // While locked, the pivot has not turned after 1.5 s; the third Assert argument compares
        // to two decimal places.
        Assert.Contains("DOOR1 is locked. Please use KEYPAD to unlock", play.Type("open door1", "!wait 1.5"));
        Assert.Equal(0f, pivot.localEulerAngles.y, 2);
        // An unknown door name is reported, and close with no name is a syntax error.
        Assert.Contains("GATE couldn't be found", play.Type("open gate"));
        Assert.Contains("The syntax of the command is incorrect", play.Type("close"));

        // The keypad's PIN 4321 unlocks DOOR1, after which open turns the pivot to 90 degrees and
        // close turns it back to 0.
        play.Type("access KEYPAD1", "4321");
        Assert.Contains("DOOR1 opening.", play.Type("open DOOR1", "!wait 1.5"));
        Assert.Equal(90f, pivot.localEulerAngles.y, 2);
        Assert.Contains("DOOR1 closing", play.Type("close DOOR1", "!wait 1.5"));
        Assert.Equal(0f, pivot.localEulerAngles.y, 2);
    }

    [Fact]
    public void CopyingTheObservedFileEndsTheMission()
    {
        Play play = Play.Mission();
        play.Type("connect CorpNet", "hunter2", "!wait 1", "access ADMIN-PC", "admin", "letmein", "cd documents");
        // Copying accounts starts the mission's end without the observed file being set here.
        // Music is playing at this point.
        play.Type("cp accounts");
        AudioSource music = play.Terminal.Music.MpPlayer;
        Assert.True(music.isPlaying);

        // Nothing happens for 20 seconds; then input stops, windows close and the end plays.
        play.Wait(19f);
        // Input is still standard at 19 s. By 25 s (19 + 6) entry is disabled and the end has
        // played.
        Assert.Equal(consoleEntryMode.standard, play.Terminal.Console.currentEntryMode);
        string end = play.Wait(6f);
        Assert.Equal(consoleEntryMode.disabled, play.Terminal.Console.currentEntryMode);
        Assert.True(play.Terminal.Console.WaitingForCommandToFinish);
        Assert.Contains("[window closed: CONSOLE]", end);
        Assert.Contains("Mission complete. Connection terminated.", end);
        // The end gives the observer's m_DesktopImage a texture.
        Assert.NotNull(SceneKit.Get<UnityEngine.UI.RawImage>(play.Sandbox.Observer, "m_DesktopImage").texture);
        // The music is stopped by the end.
        Assert.False(music.isPlaying);
    }
}
