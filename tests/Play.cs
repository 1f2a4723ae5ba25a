// Test helper: starts the host as the README's start command does and drives it with typed lines.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
    public readonly GameHost Host;
    readonly StringWriter m_Output = new StringWriter();
    int m_Mark;

    Play()
    {
        Host = new GameHost(m_Output);
    }

    /// <summary>A fresh game, stepped until the console window shows its banner.</summary>
    public static Play Boot()
    {
        Play play = new Play();
        play.Host.Start();
        float end = play.Host.Time + 60f;
        while (!play.Output.Contains("If you need help") && play.Host.Time < end)
            play.Host.Step();
        Assert.Contains("If you need help", play.Output);
        play.m_Mark = play.Output.Length;
        return play;
    }

    public string Output { get { return m_Output.ToString(); } }

    public TerminalScene Terminal { get { return TerminalScene.Current; } }

    public SandboxScene Sandbox { get { return SandboxScene.Current; } }

    /// <summary>A booted game with the tutorial mission accepted from the job board and loaded.</summary>
    public static Play Mission()
    {
        Play play = Boot();
        string output = play.Type("launch jobboard", "!wait 1", "!click " + TerminalScene.TutorialTitle, "!wait 1", "!click Accept", "!wait 10");
        Assert.Contains("Mission loaded", output);
        return play;
    }

    /// <summary>Types the lines (or host commands) and returns what was printed meanwhile.</summary>
    public string Type(params string[] lines)
    {
        Host.Enqueue(lines);
        Host.RunUntilIdle();
        return Since();
    }

    /// <summary>Runs the frames of the given seconds and returns what was printed meanwhile.</summary>
    public string Wait(float seconds)
    {
        Host.Run(seconds);
        return Since();
    }

    string Since()
    {
        string text = Output.Substring(m_Mark);
        m_Mark = Output.Length;
        Assert.Empty(Engine.s_Exceptions);
        return text;
    }
}
