// Jobs T1-T3: boot, the console line and help, through the host as a user types them.
using System;
using TMPro;
using Xunit;

public class ConsoleTests
{
    [Fact]
    public void BootShowsLogLogoDesktopCallThenConsoleBanner()
    {
        Play play = Play.Boot();
        string output = play.Output;
        string[] order = { "BIOS v2.11", "Starting desktop", "[ LOGO ]", "[desktop]", "Incoming call...",
            "[window opened: CONSOLE]", "Space Solutions [Version 8.5.6134]X", "If you need help" };
        int at = 0;
        foreach (string step in order)
        {
            int next = output.IndexOf(step, at, StringComparison.Ordinal);
            Assert.True(next >= at, "missing or out of order: " + step);
            at = next;
        }
        Assert.Equal(1f, UnityEngine.Object.FindObjectOfType<OS>().GetComponent<UnityEngine.CanvasGroup>().alpha);

        // The log's reveal ends without an error once boot no longer listens to it (Wait checks).
        IntroConsoleReveal reveal = SceneKit.Get<IntroConsoleReveal>(play.Terminal.Boot, "LogText");
        reveal.gameObject.SetActive(true);
        reveal.beginReveal();
        play.Wait(1f);

        // The call's reveal clears a legacy Text alone as well.
        UnityEngine.GameObject legacy = World.Asleep("LegacyCallText");
        legacy.AddComponent<UnityEngine.UI.Text>().text = "old";
        SceneKit.Add<TextReveal>(legacy, "m_AutoClear", true);
        World.Wake(legacy);
        Assert.Equal("", legacy.GetComponent<UnityEngine.UI.Text>().text);
        Assert.Empty(UnityEngine.Engine.s_Exceptions);
    }

    [Fact]
    public void LineEditingHistoryAndClear()
    {
        Play play = Play.Boot();
        TextMeshProUGUI entry = SceneKit.Get<TextMeshProUGUI>(play.Terminal.Console, "EntryInput");
        TextMeshProUGUI history = SceneKit.Get<TextMeshProUGUI>(play.Terminal.Console, "HistoryText");

        // Backspace removes the last character; Enter runs the line with the prompt echoed.
        string typed = play.Type("!type helx", "!key Backspace", "!type p #scan", "!key Enter");
        Assert.Contains(">help #scan", typed);
        Assert.Contains("Help file for command \"scan\"", typed);

        // An empty Enter is ignored.
        int lines = history.text.Split('\n').Length;
        play.Type("!key Enter");
        Assert.Equal(lines, history.text.Split('\n').Length);

        // Up walks to older commands, Down back to newer ones, past the newest clears the line.
        play.Type("foo", "bar", "!key UpArrow");
        Assert.Equal("bar", entry.text);
        play.Type("!key UpArrow", "!key UpArrow", "!key UpArrow", "!key UpArrow");
        Assert.Equal("help #scan", entry.text);
        play.Type("!key DownArrow", "!key DownArrow");
        Assert.Equal("bar", entry.text);
        play.Type("!key DownArrow");
        Assert.Equal("", entry.text);
        Assert.Contains("ERROR: Unknown command \"baz\"", play.Type("BAZ"));

        Assert.Contains("Command \"cls\" invalid format. Expected:\nclear", play.Type("cls now"));
        play.Type("clear");
        Assert.Equal("", history.text);
    }

    [Fact]
    public void HelpListsCommandsAndTopics()
    {
        Play play = Play.Boot();
        string list = play.Type("help");
        Assert.Contains("Available commands:", list);
        Assert.Contains("scan - Scans mission area for publicly available networks", list);
        Assert.Contains("dir - Lists the contents of the current folder", list);

        Assert.Contains("CONNECT [network name] - Connect to named network in the area", play.Type("? connect"));
        Assert.Contains("cls: Clears the screen", play.Type("h cls"));
        Assert.Contains("Help file for command \"phreak\"\nPHREAK [telephone no]", play.Type("help phreak"));
        Assert.Contains("No help topics match 'bogus'", play.Type("help bogus"));
    }
}
