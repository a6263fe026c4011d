/*
 * Tests for flegm building up on the robot, read from LocalProgressData.Robot_Flegm, and for the
 * robot's deaths by flegm, hazards, spikes and falls. Three static accessors read the robot, the
 * flegm value and the count of active flegm blobs. Most checks compare these after driving
 * Flegma_Controller directly or through trigger zones made by Play.Zone. Tests that need several
 * fresh games call Restart and then NewGame between sections.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

/// <summary>Flegm and death.</summary>
public class FlegmTests
{
    static Player_Movement Robot { get { return Player_Movement.instance; } }

    static float Flegm { get { return GameData_Saver.Instance.LocalProgressData.Robot_Flegm; } }

    /// <summary>
    /// Counts the active objects in ListOfFlegm; in the puddle and healer checks, this count must
    /// equal the whole part of Flegm.
    /// </summary>
    static int Blobs { get { return Flegma_Controller.instance.ListOfFlegm.Count(b => b.activeSelf); } }

    [Fact]
    public void PuddlesAddFlegmWithItsEffectsHealingTakesItAwayAndAtTenTheRobotDiesAndTheSceneReloads()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject puddle = play.Zone<Flegma_Puddle>("Puddle");
            GameObject healer = play.Zone<HealingDevice>("Healing Device");

            // Standing in the puddle for 4.6 must add at least 2 flegm. The slider in the robot's
            // InfoPanel mirrors the exact value.
            play.Host.Enter(Robot.gameObject, puddle);
            play.Host.Run(4.6f);
            play.Host.Exit(Robot.gameObject, puddle);
            Assert.True(Flegm >= 2f);
            Assert.Equal((int)Flegm, Blobs);
            Assert.Equal(Flegm, Robot.GetComponentInChildren<InfoPanel>().GetComponentInChildren<Slider>().value);

            float before = Flegm;
            // Entering the healer twice must not double its effect: after 1.05, flegm has dropped
            // by exactly 1. Five more bring it to 0.
            play.Host.Enter(Robot.gameObject, healer);
            play.Host.Enter(Robot.gameObject, healer);
            play.Host.Run(1.05f);
            Assert.Equal(before - 1f, Flegm);
            Assert.Equal((int)Flegm, Blobs);
            play.Host.Run(5f);
            play.Host.Exit(Robot.gameObject, healer);
            Assert.Equal(0f, Flegm);
            // A particle hit from a spray object adds exactly 1.
            play.Host.ParticlesHit(Scenes.Make("Flegm Spray"), Robot.gameObject);
            Assert.Equal(1f, Flegm);
            play.Host.Run(1.05f);
            // After a 1.05 pause, four additions of 0.25 follow; the expected 2 blobs match 1 + 4
            // × 0.25 = 2.
            for (int i = 0; i < 4; i++)
            {
                Flegma_Controller.instance.AddFlegm(0.25f);
            }
            Assert.Equal(2, Blobs);

            // A direct write to the saved value only takes effect through
            // DetermineRobot_Condition. At 7 the speed is 5.2; adding 2 to reach 9 drops it to 4.8
            // and sets HazardRobot to 1.
            GameData_Saver.Instance.LocalProgressData.Robot_Flegm = 7f;
            Flegma_Controller.instance.DetermineRobot_Condition();
            Assert.Equal(5.2f, Robot.speed);
            Assert.Equal(0, Achievments.instance.HazardRobot);
            Flegma_Controller.instance.AddFlegm(2f);
            Assert.Equal(4.8f, Robot.speed);
            Assert.Equal(1, Achievments.instance.HazardRobot);
            // At 9.5 all 10 blobs are shown.
            Flegma_Controller.instance.AddFlegm(0.5f);
            Assert.Equal(10, Blobs);
            Flegma_Controller.instance.AddFlegm();
            play.Host.Run(1.05f);

            // The next full flegm is lethal: flegm resets to 0, the 5 coins are lost, input is
            // disabled, the death screen gets "Dead" and FirstDeath becomes 1.
            GameData_Saver.Instance.LocalProgressData.Coins_Amount = 5;
            Flegma_Controller.instance.AddFlegm(1f);
            Assert.Equal(0f, Flegm);
            Assert.Equal(0, GameData_Saver.Instance.LocalProgressData.Coins_Amount);
            Assert.False(Player_Movement.UserInput);
            Assert.Contains("Dead", Canvas_Director.instance.DeathScreen.triggers);
            Assert.Equal(1, Achievments.instance.FirstDeath);
            // Reload timing: still Intro at 6.9, InterloadingScene by 7.1, and Intro again within
            // 3 more.
            play.Host.Run(6.9f);
            Assert.Equal("Intro", SceneManager.GetActiveScene().name);
            play.Host.Run(0.2f);
            Assert.Equal("InterloadingScene", SceneManager.GetActiveScene().name);
            Assert.True(play.Host.RunUntil(() => SceneManager.GetActiveScene().name == "Intro", 3f));
        }
    }

    /// <summary>
    /// Counts in how many of 30 tries a plain AddFlegm leaves flegm above 0, with the first skins
    /// entries of Skin set to 1. Random.InitState(3) fixes the random sequence, so both calls start
    /// from the same seed. Flegm is reset to 0 after each try, and 1.05 passes between tries.
    /// </summary>
    static int TimesFlegmIsAdded(Play play, int skins)
    {
        GameData_Saver.Instance.LocalProgressData.Skin = new System.Collections.Generic.List<int> { 0, 0, 0 };
        for (int i = 0; i < skins; i++)
        {
            GameData_Saver.Instance.LocalProgressData.Skin[i] = 1;
        }
        Random.InitState(3);
        int added = 0;
        for (int i = 0; i < 30; i++)
        {
            Flegma_Controller.instance.AddFlegm();
            added += Flegm > 0f ? 1 : 0;
            GameData_Saver.Instance.LocalProgressData.Robot_Flegm = 0f;
            play.Host.Run(1.05f);
        }
        return added;
    }

    [Fact]
    public void OutfitsBlockFlegmByRoll()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            int bare = TimesFlegmIsAdded(play, 0);
            int dressed = TimesFlegmIsAdded(play, 3);
            // Wearing all three skins must block at least 4 more additions than wearing none.
            Assert.True(dressed < bare - 3, dressed + " of 30 dressed, " + bare + " bare");
        }
    }

    [Fact]
    public void ContaminatedHandsTrembleAndDropWhatTheyHold()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject gear = GameObject.Find("small_gear");
            GameObject umbrella = GameObject.Find("Umbrella");
            play.PickUp(umbrella);
            play.PickUp(gear);
            // The umbrella went to the left holder and the gear to the right. At 3 flegm, the gear
            // is dropped to Objects_Database at once, while the umbrella stays held.
            Flegma_Controller.instance.AddFlegm(3f);
            Assert.Equal(Objects_Database.Instance.transform, gear.transform.parent);
            play.PickUp(gear);

            // The regained gear must be dropped again within 300. By then the condition tips are
            // fully shown, the hands icon is on and the umbrella is still in the left holder.
            Assert.True(play.Host.RunUntil(() => gear.transform.parent == Objects_Database.Instance.transform, 300f, 0.1f));
            Assert.Equal(1f, Canvas_Director.instance.ConditionTips.alpha);
            Assert.True(Canvas_Director.instance.Hands.gameObject.activeSelf);
            Assert.Equal(Robot.HandHolderLeft, umbrella.transform.parent);
            // After two MinusFlegm calls and 51 idle, adding 2 must bring the tips back to full
            // alpha.
            Flegma_Controller.instance.MinusFlegm();
            Flegma_Controller.instance.MinusFlegm();
            play.Host.Run(51f);
            Flegma_Controller.instance.AddFlegm(2f);
            Assert.True(play.Host.RunUntil(() => Canvas_Director.instance.ConditionTips.alpha == 1f, 300f, 0.1f));
        }
    }

    [Fact]
    public void HazardsSpikesAndLongFallsKill()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // Entering a Hazard zone kills outright: input is off and the robot's rigidbody turns
            // kinematic. The small gear's rigidbody is non-kinematic.
            GameObject hazard = play.Zone<Hazard>("Hazard");
            play.Host.Enter(Robot.gameObject, hazard);
            Assert.False(Player_Movement.UserInput);
            Assert.True(Robot.GetComponent<Rigidbody>().isKinematic);
            Assert.False(GameObject.Find("small_gear").GetComponent<Rigidbody>().isKinematic);

            play.Restart();
            play.NewGame();
            // Spike death differs: the free-look camera stops and the robot keeps physics at
            // first, then turns kinematic with the death screen after 1.05.
            GameObject spike = play.Zone<Rigidbody>("Spike", "Spike");
            play.Host.Enter(Robot.gameObject, spike);
            Assert.False(Player_Movement.UserInput);
            Assert.False(GameObject.FindGameObjectWithTag("Camera").GetComponent<FreeLookCam>().enabled);
            Assert.False(Robot.GetComponent<Rigidbody>().isKinematic);
            play.Host.Run(1.05f);
            Assert.True(Robot.GetComponent<Rigidbody>().isKinematic);
            Assert.Contains("Dead", Canvas_Director.instance.DeathScreen.triggers);

            play.Restart();
            play.NewGame();
            // Falls are judged by height: a move from 15 down to 1 keeps input, while one from 30
            // down to 1 removes it.
            play.Host.Run(2f);
            Robot.transform.position = new Vector3(0f, 15f, 0f);
            play.Host.Run(0.1f);
            Robot.transform.position = new Vector3(0f, 1f, 0f);
            play.Host.Run(0.1f);
            Assert.True(Player_Movement.UserInput);
            Robot.transform.position = new Vector3(0f, 30f, 0f);
            play.Host.Run(0.1f);
            Robot.transform.position = new Vector3(0f, 1f, 0f);
            play.Host.Run(0.1f);
            Assert.False(Player_Movement.UserInput);
        }
    }

    [Fact]
    public void ContagionAndHologramFollowTheLevels()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Contagion_Getter contagion = null;
            HologramMaterialApplier hologram = null;
            // Three condition materials; only the renderer's second slot is compared against them.
            Material[] conditions = { new Material(), new Material(), new Material() };
            play.Host.Build(() =>
            {
                contagion = Scenes.Make("Contagion").AddComponent<Contagion_Getter>();
                Scenes.Make("Percent", contagion.transform).AddComponent<Text>();
                contagion.gameObject.SetActive(false);
                hologram = Scenes.Make("Hologram").AddComponent<HologramMaterialApplier>();
                hologram.gameObject.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
                hologram.MaterialsOfCondition = conditions;
                hologram.gameObject.SetActive(false);
            });

            // The percent is checked after the object is enabled, so it is toggled after each
            // level change. Level 2 shows 70%, and level -1 shows 0%.
            GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel = 2;
            contagion.gameObject.SetActive(true);
            Assert.Equal("70%", contagion.GetComponentInChildren<Text>().text);
            GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel = -1;
            contagion.gameObject.SetActive(false);
            contagion.gameObject.SetActive(true);
            Assert.Equal("0%", contagion.GetComponentInChildren<Text>().text);

            // Flegm 5 selects conditions[1] on enable, and flegm 7 selects conditions[2] once
            // DetectMaterial runs again.
            GameData_Saver.Instance.LocalProgressData.Robot_Flegm = 5f;
            hologram.gameObject.SetActive(true);
            Assert.Same(conditions[1], hologram.GetComponent<Renderer>().materials[1]);
            GameData_Saver.Instance.LocalProgressData.Robot_Flegm = 7f;
            hologram.DetectMaterial();
            Assert.Same(conditions[2], hologram.GetComponent<Renderer>().materials[1]);
        }
    }
}
