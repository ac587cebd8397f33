using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene in a folder of its own and plays typed commands, keeping what the
/// game printed.
/// </summary>
public sealed class Played : IDisposable
{
    private readonly StringWriter m_output = new StringWriter();
    private readonly TextWriter m_console = Console.Out;
    public readonly string m_dataPath;
    public readonly Example m_example;

    public Played(string dataPath = null)
    {
        m_dataPath = dataPath ?? Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(m_output);
        m_example = new Example(m_dataPath);
    }

    public static GameScene Scene { get { return GameScene.instance; } }
    public string Screen { get { return m_example.Screen(); } }
    public string Printed { get { return m_output.ToString(); } }

    /// <summary>
    /// Plays the lines and returns what the game printed meanwhile.
    /// </summary>
    public string Do(params string[] lines)
    {
        m_output.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            m_example.Do(line);
        }
        return Printed;
    }

    /// <summary>
    /// Plays frames until the screen shows the text; false if it doesn't within the time.
    /// </summary>
    public bool WaitFor(string text, float seconds)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            if (Screen.Contains(text))
                return true;
            Engine.Step();
        }
        return false;
    }

    public void Dispose()
    {
        Console.SetOut(m_console);
    }
}
