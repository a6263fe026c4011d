using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started as the start starts it, in a temporary data folder that goes away afterwards.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    public Host Host;
    public Scenes Scenes;

    public Play()
    {
        Start();
    }

    /// <summary>Starts the program: scene 0 loads and its first frame runs.</summary>
    public void Start()
    {
        Host = new Host(Data);
        Scenes = new Scenes(Host);
        Host.LoadScene(0);
        Host.Frame();
    }

    /// <summary>Quits the program and starts it again on the same data folder.</summary>
    public void Restart()
    {
        Host.Close();
        Start();
    }

    /// <summary>Clicks New Game and lets Intro start.</summary>
    public void NewGame()
    {
        Host.Click("New Game");
        Host.Run(0.1f);
    }

    public string SaveFile { get { return Path.Combine(Data, "MechanismProgressJSON"); } }

    public void Dispose()
    {
        Host.Close();
        Directory.Delete(Data, true);
    }
}
