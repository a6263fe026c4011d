/*
 * Drives whole play sessions through a Play harness to check how the robot changes location:
 * saving at the photo booth and resuming with Continue, walking through an exit that carries held
 * items through the loading scene, the exit that leads to the outro at world level four, and an
 * exit flagged for empty hands. Each test opens a Play in a using block, so disposal ends the
 * session. It steers the robot with Host calls such as Enter, Tap, Frame and Run. Results are read
 * back from GameData_Saver, PlayerPrefs, the save file and the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Save booth and location change.</summary>
public class LocationTests
{
    /// <summary>
    /// Name of the active scene, read anew on each access so RunUntil conditions see scene switches
    /// as they happen.
    /// </summary>
    static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>
    /// The robot's GameObject through the Player_Movement singleton, fetched on every use so it
    /// follows whichever instance exists after a restart or scene load.
    /// </summary>
    static GameObject Robot { get { return Player_Movement.instance.gameObject; } }

    [Fact]
    public void TheBoothSavesTheSpotItemsAndSubscribersAndContinueComesBackToIt()
    {
        using (Play play = new Play())
        {
            // Starts from a saved game in Himinn rather than a new one, so the booth found below
            // is that location's.
            play.ContinueIn("Himinn");
            Lootable_Object box = null;
            // Marks the box as looted before it exists; the save made by the booth must leave this
            // value at 1.
            PlayerPrefs.SetInt("Box", 1);
            play.Host.Build(() =>
            {
                box = Scenes.Make("Box").AddComponent<Lootable_Object>();
                box.ID = "Box";
                box.gameObject.AddComponent<LensFlare>();
                box.gameObject.AddComponent<SphereCollider>();
            });
            GameObject booth = GameObject.Find("Photo Booth");
            play.Host.Enter(Robot, booth);
            play.Host.Tap("Activate");
            play.Host.Frame();

            Assert.Equal("Himinn", GameData_Saver.Instance.LocalProgressData.Location);
            Assert.Equal(1, GameData_Saver.Instance.LocalProgressData.LocationSpawnSpot);
            Assert.Contains("\"LocationSpawnSpot\":1", System.IO.File.ReadAllText(play.SaveFile));
            // The stored gear entry joins four fields with '|': position, a boolean, '_' and the
            // location name.
            Assert.Equal("(3.00, 0.50, 3.00)|False|_|Himinn", PlayerPrefs.GetString("big_gear1"));
            Assert.Equal(1, PlayerPrefs.GetInt("Box"));
            Assert.Contains("SaveGame", booth.GetComponent<Animator>().triggers);

            play.Restart();
            // German writes decimals with a comma, so resuming under de-DE checks that the saved
            // "3.00" and "0.50" still load as the right numbers; the culture is reset before the
            // assertions.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            Assert.True(play.Host.Click("Continue"));
            // RunUntil returns false if Himinn has not become active within the 3-second limit.
            Assert.True(play.Host.RunUntil(() => Scene == "Himinn", 3f));
            // The extra 0.6 seconds lets the loaded scene place the robot and restore the gear
            // before positions are read.
            play.Host.Run(0.6f);
            System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            // Spawn spot 1 saved by the booth puts the robot at (20, 1, 0).
            Assert.Equal(new Vector3(20f, 1f, 0f), Robot.transform.position);
            Assert.Equal(new Vector3(3f, 0.5f, 3f), GameObject.Find("big_gear").transform.position);
        }
    }

    [Fact]
    public void AnExitHandsHeldItemsOverAndLoadsTheNextLocationThroughTheLoadingScene()
    {
        using (Play play = new Play())
        {
            // NewGame starts in Intro, the location this exit leaves from.
            play.NewGame();
            GameObject gear = GameObject.Find("small_gear");
            play.Host.Enter(Robot, gear);
            play.Host.Tap("Activate");
            play.Host.Run(0.6f);
            // Picking up the gear parents it to the left hand holder.
            Assert.Equal(Player_Movement.instance.HandHolderLeft, gear.transform.parent);

            play.Host.Enter(Robot, GameObject.Find("Location Exit"));
            // Entering the exit records Himinn as the location and writes it to the save file at
            // once, before any scene change.
            Assert.Equal("Himinn", GameData_Saver.Instance.LocalProgressData.Location);
            Assert.Contains("\"Location\":\"Himinn\"", System.IO.File.ReadAllText(play.SaveFile));
            // After 3.05 seconds the loading scene is active, and Himinn follows within three more
            // seconds.
            play.Host.Run(3.05f);
            Assert.Equal("InterloadingScene", Scene);
            Assert.True(play.Host.RunUntil(() => Scene == "Himinn", 3f));
            play.Host.Run(0.6f);

            // Arriving through the exit puts the robot at (0, 1, 0), unlike the booth's spot 1 at
            // (20, 1, 0). The held gear comes along still in the left hand, and Himinn's own
            // big_gear is present while no Umbrella is.
            Assert.Equal(new Vector3(0f, 1f, 0f), Robot.transform.position);
            Assert.Equal(Player_Movement.instance.HandHolderLeft, gear.transform.parent);
            Assert.True(GameObject.Find("big_gear") != null);
            Assert.True(GameObject.Find("Umbrella") == null);

            // After a restart, Continue puts the saved small gear back in the left hand.
            play.Restart();
            Assert.True(play.Host.Click("Continue"));
            Assert.True(play.Host.RunUntil(() => Scene == "Himinn", 3f));
            play.Host.Run(0.6f);
            Assert.Equal(Player_Movement.instance.HandHolderLeft, GameObject.Find("small_gear").transform.parent);
        }
    }

    [Fact]
    public void AtWorldLevelFourTheExitLeadsToTheOutro()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // With the world level raised to 4 just before leaving, the exit loads Outro, and the
            // level read afterwards is 3.
            GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel = 4;
            play.Host.Enter(Robot, GameObject.Find("Location Exit"));
            play.Host.Run(3.05f);

            Assert.Equal("Outro", Scene);
            Assert.Equal(3, GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel);
        }
    }

    [Fact]
    public void AnExitThatNeedsEmptyHandsLetsAFullHandedRobotPass()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject exit = GameObject.Find("Location Exit");
            // NeedEmptyHands is set while both hand flags are filled. After the same 3.05 seconds
            // the robot is still in Intro, and Intro is still the recorded location.
            exit.GetComponent<Scene_Loader>().NeedEmptyHands = true;
            Player_Movement.instance.L_Hand_Filled = true;
            Player_Movement.instance.R_Hand_Filled = true;

            play.Host.Enter(Robot, exit);
            play.Host.Run(3.05f);

            Assert.Equal("Intro", Scene);
            Assert.Equal("Intro", GameData_Saver.Instance.LocalProgressData.Location);
        }
    }
}
