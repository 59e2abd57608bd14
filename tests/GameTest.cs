using System;
using System.IO;
using UnityEngine;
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
