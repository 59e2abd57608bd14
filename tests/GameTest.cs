using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the start joins it, from a fresh engine and an empty save folder,
/// with what the game prints caught in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    protected readonly string SaveFolder = Directory.CreateTempSubdirectory().FullName;
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
        Engine.Reset();
        SystemInfo.deviceModel = "PC";
        Console.SetOut(Output);
    }

    protected string SavePath => Path.Combine(SaveFolder, "SaveData.json");

    /// <summary>
    /// What the game printed, with "\n" line ends on every system.
    /// </summary>
    protected string Printed => Output.ToString().Replace("\r\n", "\n");

    /// <summary>
    /// Launches the game, waits for the roster, then plays the lines.
    /// </summary>
    protected void StartGame(params string[] lines)
    {
        Scenes.Start();
        Play("wait 3");
        Play(lines);
    }

    protected static string Text(string path)
    {
        return Player.Find(path).GetComponent<Text>().text;
    }

    protected static bool Clickable(string path)
    {
        return Player.Find(path).GetComponent<Button>().interactable;
    }

    protected void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Player.Run(line, Output);
        }
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        Directory.Delete(SaveFolder, true);
    }
}
