using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the Unity player would: registers the build list, loads scene 0 and runs
/// frames until the game quits or the time is up, clicking the menu buttons named on the command
/// line in order, a second apart. Prints the game's log and the active scene.
/// Usage: Start [--data DIR] [--texts DIR] [--seconds N] [button ...]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Path.GetTempPath(), "game-data");
        string texts = "";
        float seconds = 5f;
        System.Collections.Generic.List<string> buttons = new System.Collections.Generic.List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data")
            {
                data = args[++i];
            }
            else if (args[i] == "--texts")
            {
                texts = args[++i];
            }
            else if (args[i] == "--seconds")
            {
                seconds = float.Parse(args[++i]);
            }
            else
            {
                buttons.Add(args[i]);
            }
        }
        Host host = new Host(data);
        host.Echo = true;
        host.ResourceRoot = texts;
        new Scenes(host);
        host.LoadScene(0);
        host.Run(1f);
        foreach (string button in buttons)
        {
            Console.WriteLine("> click " + button + (host.Click(button) ? "" : " (not found)"));
            host.Run(1f);
            Console.WriteLine("> scene " + SceneManager.GetActiveScene().name);
        }
        host.RunUntil(() => host.QuitRequested, seconds);
        host.Close();
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name + (host.QuitRequested ? " (quit)" : ""));
        return 0;
    }
}
