using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the example host's scene with empty PlayerPrefs and plays it with the
/// host's typed commands; what the scripts print is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly GameHost Host = new GameHost();
    private readonly StringWriter m_output = new StringWriter();
    private readonly TextWriter m_console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(m_output);
        PlayerPrefs.DeleteAll();
        Launch();
    }

    protected string Output { get { return m_output.ToString(); } }

    /// <summary>Launches again, keeping what was saved, and runs the first frames.</summary>
    protected void Launch()
    {
        Host.Launch();
        Host.Frames(2);
    }

    /// <summary>Runs the commands and returns what `show` prints after them.</summary>
    protected string Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
        return Host.Show();
    }

    /// <summary>Opens the game and waits for the walls, built one every 0.15 s.</summary>
    protected string StartRun()
    {
        return Play("click GameScene OnPlay", "frames 120");
    }

    protected void Climb(int floors)
    {
        for (int floor = 0; floor < floors; ++floor)
        {
            Play("tap BtJump", "trigger Ninja ScoreZone", "land", "frames 2");
        }
    }

    protected static Ninja Ninja
    {
        get { return GameObject.Find("Ninja").GetComponent<Ninja>(); }
    }

    protected static string Label(string screen, string path)
    {
        foreach (string line in screen.Split('\n'))
        {
            if (line.StartsWith(path + ": "))
            {
                return line.Substring(path.Length + 2).TrimEnd('\r');
            }
        }
        return null;
    }

    protected static bool IsOpen(string screen, string panel)
    {
        foreach (string name in screen.Split('\n')[0].Split(' '))
        {
            if (name.Split('(')[0] == panel)
            {
                return true;
            }
        }
        return false;
    }

    public void Dispose()
    {
        Console.SetOut(m_console);
        Assert.Empty(EngineHost.Exceptions);
    }
}
