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

    /// <summary>Clicks New Game and lets Intro start and the object base check its items.</summary>
    public void NewGame()
    {
        Host.Click("New Game");
        Host.Run(0.6f);
    }

    /// <summary>Saves the location, restarts and continues into it.</summary>
    public void ContinueIn(string location)
    {
        GameData_Saver.Instance.LocalProgressData.Location = location;
        GameData_Saver.Instance.Save();
        Restart();
        Host.Click("Continue");
        Host.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == location, 3f);
        Host.Run(0.1f);
    }

    public static GameObject Robot { get { return Player_Movement.instance.gameObject; } }

    /// <summary>Walks up to the item, presses Activate, waits for the hand and walks away.</summary>
    public void PickUp(GameObject item)
    {
        Host.Enter(Robot, item);
        Host.Tap("Activate");
        Host.Run(0.6f);
        Host.Exit(Robot, item);
    }

    /// <summary>Stands in the place's trigger, presses Activate and walks away.</summary>
    public void Use(GameObject place)
    {
        Host.Enter(Robot, place);
        Host.Run(0.05f);
        Host.Tap("Activate");
        Host.Frame();
        Host.Exit(Robot, place);
    }

    /// <summary>Launches the robot's charge, as its ability does, and touches the target with it.</summary>
    public void Charge(GameObject target)
    {
        Player_Movement.instance.UseActiveAbility();
        Host.Enter(Player_Movement.instance.Electro_Charge.gameObject, target);
    }

    /// <summary>A scripted part as a scene holds one: trigger, sound, animator, renderer.</summary>
    public static T Part<T>(string name, Vector3 position = default(Vector3)) where T : Component
    {
        GameObject part = Scenes.Make(name);
        part.transform.position = position;
        part.AddComponent<BoxCollider>().isTrigger = true;
        part.AddComponent<AudioSource>();
        part.AddComponent<Animator>();
        part.AddComponent<MeshRenderer>();
        return part.AddComponent<T>();
    }

    /// <summary>A trigger zone with the given script, as a scene holds one, with a child at index 0.</summary>
    public GameObject Zone<T>(string name, string tag = "Untagged") where T : Component
    {
        GameObject zone = null;
        Host.Build(() =>
        {
            zone = Scenes.Make(name, null, tag);
            zone.AddComponent<BoxCollider>().isTrigger = true;
            zone.AddComponent<T>();
            Scenes.Make("Tip", zone.transform);
        });
        Host.Frame();
        return zone;
    }

    /// <summary>Writes a text resource for a language, as the game's texts are laid out.</summary>
    public void Texts(string language, params string[] lines)
    {
        string folder = Path.Combine(Data, "texts", "Localization");
        Directory.CreateDirectory(folder);
        File.WriteAllLines(Path.Combine(folder, language + ".txt"), lines);
        Host.ResourceRoot = Path.Combine(Data, "texts");
    }

    public string SaveFile { get { return Path.Combine(Data, "MechanismProgressJSON"); } }

    public void Dispose()
    {
        Host.Close();
        Directory.Delete(Data, true);
    }
}
