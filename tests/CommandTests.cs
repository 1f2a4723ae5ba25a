// Jobs T6-T8, T10, T13, T14: the console commands typed in the host, on the tutorial mission.
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests start from Mission(), which has the Sandbox mission linked.
/// LaunchOpensOneWindowPerApp and BadInputAndHelpBeforeAMission start from Play.Boot() instead, so
/// scan and phreak there report that no mission is active.
/// </summary>
public class CommandTests
{
    /// <summary>Opens the job board, accepts the tutorial job and waits until the Sandbox mission is linked.</summary>
    static Play Mission()
    {
        Play play = Play.Mission();
        // Stops a test here if the console has no mission world, before any command is typed.
        Assert.NotNull(play.Terminal.Console.WorldData);
        return play;
    }

    /// <summary>
    /// Counts the windows open right now that match the predicate; the tests use it to show that
    /// repeating a command does not open a second window.
    /// </summary>
    static int Windows(Play play, System.Func<Window, bool> match)
    {
        return play.Terminal.WindowManager.OpenWindows.Count(match);
    }

    [Fact]
    public void ScanListsPublicNetworks()
    {
        Play play = Mission();
        string scan = play.Type("scan");
        // The public networks follow the header one per line, in this order. Backdoor is left out
        // because scan skips it, though the next test joins it by name.
        Assert.Contains("Scanning for available networks\nCafeWifi\nCorpNet", scan);
        Assert.DoesNotContain("Backdoor", scan);
    }

    [Fact]
    public void ConnectOpenLockedAndUnknownNetworks()
    {
        Play play = Mission();
        // Network names match regardless of case, so lowercase cafewifi connects. The "!wait 1"
        // advances time before the output is collected, and the device list is expected in that
        // output.
        Assert.Contains("Connected to CafeWifi\nDevices on CafeWifi:\nRECEPTION-PC", play.Type("connect cafewifi", "!wait 1"));
        Assert.Contains("Already connected to CafeWifi", play.Type("connect CafeWifi"));
        Assert.Contains("The 'Nowhere' network doesn't exist", play.Type("connect Nowhere"));

        // A locked network prompts for a password, and the reply is echoed after '>'. A wrong one
        // leaves connectedNetwork null, as the next line checks.
        Assert.Contains("password:\n>wrong\nPassword incorrect", play.Type("connect CorpNet", "wrong"));
        Assert.Null(play.Terminal.Console.connectedNetwork);
        // The second typed line answers the password prompt; hunter2 is accepted and the device
        // list follows.
        Assert.Contains("Connected to CorpNet\nDevices on CorpNet:\nADMIN-PC\nDRONE1", play.Type("connect CorpNet", "hunter2", "!wait 1"));
        // The hidden network is not scanned but joins by name.
        Assert.Contains("Devices on Backdoor:\nMAINT-PC", play.Type("connect Backdoor", "!wait 1"));
    }

    [Fact]
    public void NetmapListsVisibleDevicesAndLabelsThemOnce()
    {
        Play play = Mission();
        play.Type("connect CafeWifi", "!wait 1");
        string map = play.Type("netmap");
        // Only visible devices on CafeWifi are listed. SERVER-X is on this network but stays off
        // the map until it is revealed.
        Assert.Contains("Devices on CafeWifi:\nRECEPTION-PC\nKEYPAD1\nDOOR1\nCam", map);
        Assert.DoesNotContain("SERVER-X", map);

        SandboxScene sandbox = SandboxScene.Current;
        BlueprintViewer viewer = play.Terminal.OS.GetBlueprintViewer();
        // The blueprint viewer holds the visible reception PC but not the hidden one, and five
        // labels exist before the reveal.
        Assert.True(viewer.DoesItemExist(sandbox.ReceptionPC));
        Assert.False(viewer.DoesItemExist(sandbox.HiddenPC));
        Assert.Equal(5, Object.FindObjectsOfType<BlueprintLabel>().Length);

        // Accessing the hidden PC reveals it: one more label, and netmap lists it.
        play.Type("access SERVER-X", "leave");
        Assert.Contains("SERVER-X", play.Type("netmap"));
        // The reveal adds exactly one label: 5 becomes 6, and the netmap run just above adds no
        // second label for the same device.
        Assert.Equal(6, Object.FindObjectsOfType<BlueprintLabel>().Length);
    }

    [Fact]
    public void FileCommandsBrowseReadCopyAndDelete()
    {
        Play play = Mission();
        SandboxScene sandbox = SandboxScene.Current;
        // This is set before the PC is accessed so that the observer watches rota. The cp and rm
        // below then set its m_FileCopied and m_FileDeleted flags.
        sandbox.Observer.m_FileToBeObserved = "rota";
        play.Type("connect CafeWifi", "!wait 1", "access RECEPTION-PC");

        // The prompt shows the PC name followed by the current folders, separated by backslashes;
        // dir lists folders marked [DIR].
        Assert.Contains("RECEPTION-PC>dir\n[DIR]  documents\n[DIR]  mail\n[DIR]  programs", play.Type("dir"));
        Assert.Contains("RECEPTION-PC\\documents>ls\n       readme\n       rota", play.Type("cd documents", "ls"));
        OS_FileSystem files = sandbox.ReceptionPC.GetComponent<OS_FileSystem>();
        // The file browser window follows the console's cd and shows the current folder as ">
        // documents".
        Assert.Equal("> documents", SceneKit.Get<TextMeshProUGUI>(files.m_BrowserAppRef, "m_FolderPath").text);
        Assert.Contains("Staff laptops are on CorpNet", play.Type("cat readme"));
        Assert.Contains("nothing couldn't be found", play.Type("cat nothing"));

        // "cd.." with no space goes up one level, and so does "cd .." with a space, as used below.
        Assert.Contains("RECEPTION-PC>cd mail\nRECEPTION-PC\\mail>cat welcome\nSubject: Welcome aboard",
            play.Type("cd..", "cd mail", "cat welcome"));
        // The mail program's folder, added by Client_Program, is browsable like the shipped ones.
        Assert.Contains("RECEPTION-PC\\programs\\mailbox>cat invoice\nSubject: Invoice 2291",
            play.Type("cd ..", "cd programs", "cd mailbox", "cat invoice"));
        // Two levels up from programs\mailbox reaches the root. An unknown folder is reported and
        // leaves the prompt at RECEPTION-PC>.
        Assert.Contains("RECEPTION-PC>cd nothing\nnothing couldn't be found", play.Type("cd..", "cd..", "cd nothing"));
        // From the root, moving into an unknown folder returns the root folder itself.
        Assert.Same(files.RootFolder, files.MoveIntoFolder("nothing"));

        // cp copies from the PC's current folder into the player's local files, and the next line
        // checks that the file arrived there.
        Assert.Contains("rota copied to your local machine", play.Type("cd documents", "cp rota"));
        Assert.True(play.Terminal.LocalFiles.ContainsFile("rota"));
        Assert.True(SceneKit.Get<bool>(sandbox.Observer, "m_FileCopied"));
        // A second copy of the same name is refused instead of overwriting the file.
        Assert.Contains("rota already exists on your local machine", play.Type("cp rota"));

        // rm deletes from the PC's current folder, which is still documents. The second rm below
        // then finds nothing.
        Assert.Contains("rota deleted", play.Type("rm rota"));
        Assert.False(files.CurrentFolder.ContainsFile("rota"));
        Assert.True(SceneKit.Get<bool>(sandbox.Observer, "m_FileDeleted"));
        Assert.Contains("rota couldn't be found", play.Type("rm rota"));
        // cp of an unknown name fails with the same message as cat and rm.
        Assert.Contains("nothing couldn't be found", play.Type("cp nothing"));

        // The default file system gives a Windows PC its base folders.
        files.GenerateDefaultFileSystem();
        // After generation the listing holds only these three folders, so the earlier mail folder
        // is gone.
        Assert.Equal(new[] { "documents", "programs", "system" }, files.ListFolderContents());
    }

    [Fact]
    public void PhreakOpensThePhoneOnce()
    {
        Play play = Mission();
        Phone phone = SandboxScene.Current.PhoneA;
        Assert.Contains("Connecting to 5550101", play.Type("phreak 5550101", "!wait 1"));
        // The phone is matched by its number and gets one window linked to it; it is also recorded
        // in connectedPhones.
        Assert.Equal(1, Windows(play, w => w.LinkedAccessPoint == phone));
        Assert.Contains(phone, play.Terminal.Console.connectedPhones);

        play.Type("phreak 5550101");
        // A second phreak to the same number leaves the count at one window.
        Assert.Equal(1, Windows(play, w => w.LinkedAccessPoint == phone));
        Assert.Contains("5550000 couldn't be found. Please check the number and try again", play.Type("phreak 5550000"));
    }

    [Fact]
    public void LaunchOpensOneWindowPerApp()
    {
        Play play = Play.Boot();
        // The app name matches regardless of case. Launching twice still leaves a single Messenger
        // window, as the next line counts.
        Assert.Contains("Launching messenger", play.Type("launch messenger", "!wait 1", "launch Messenger", "!wait 1"));
        Assert.Equal(1, Windows(play, w => w.AppID == DesktopAppName.Messenger));
        play.Type("launch jobboard", "!wait 1", "launch jobboard", "!wait 1");
        Assert.Equal(1, Windows(play, w => w.AppID == DesktopAppName.JobBoard));
        Assert.Contains("The 'foo' app doesn't exist", play.Type("launch foo"));
    }

    [Fact]
    public void BadInputAndHelpBeforeAMission()
    {
        Play play = Play.Boot();
        // Each row pairs a typed line with text its output must contain. They run on the bare
        // desktop, with no mission, network or PC, and cover both wrong argument counts and /?
        // help.
        string[,] cases =
        {
            { "scan", "Currently not connected to an active mission" },
            { "phreak 5550101", "Currently not connected to an active mission" },
            { "netmap", "Not currently connected to a network. Please CONNECT to a network first" },
            { "scan x", "The syntax of the command is incorrect\nType /? to get get more help" },
            { "netmap x", "The syntax of the command is incorrect\nType /? to get get more help" },
            { "phreak", "Please supply a telephone number to connect to" },
            { "launch", "Please supply an app name to launch" },
            { "cd", "Please supply a file or folder name" },
            { "dir", "System is not currently connected to any client operating systems" },
            { "scan /?", "Scans the available mission area for publicly available networks" },
            { "netmap /?", "Scans the currently connected network for visible devices" },
            { "phreak /?", "Connects directly to an available phone specified by a telephone number" },
            { "launch /?", "LAUNCH [app name]" },
            { "ls /?", "DIR - Lists the contents" },
            { "cd.. /?", "CD [folder name]" },
            { "cat /?", "CAT [filename]" },
            { "cp /?", "CP [filename]" },
            { "rm /?", "RM [filename]" },
        };
        // GetLength(0) is the number of rows, which is 18 here.
        for (int i = 0; i < cases.GetLength(0); i++)
            Assert.Contains(cases[i, 1], play.Type(cases[i, 0]));
    }
}
