/*
 * Builds a two-digit safe by hand and drives it with the Vertical and Horizontal axes. It checks
 * that the right code opens the safe and moves the prize inside, and that the opening is kept in
 * player prefs. It also checks that digits and block selection wrap, and that Escape or Ability
 * leaves the safe and stops the dial.
 */
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using Xunit;

/// <summary>The safe.</summary>
public class SafeTests
{
    static Safe Build(Play play)
    {
        Safe safe = null;
        play.Host.Build(() =>
        {
            // The blocks, the gears and both digit lists each have two entries, so index i means
            // one slot throughout. The dial starts at 1,1 and the code is 3,2.
            GameObject box = Scenes.Make("Safe");
            box.AddComponent<SphereCollider>().isTrigger = true;
            box.AddComponent<Animator>();
            box.AddComponent<AudioSource>();
            box.AddComponent<AudioSource>();
            safe = box.AddComponent<Safe>();
            safe.Safe_ID = "Safe1";
            safe.Cam = Scenes.Make("Safe Camera", box.transform).AddComponent<CinemachineVirtualCamera>();
            safe.ButtonsContainer = Scenes.Make("Blocks", box.transform).transform;
            safe.GearContainer = Scenes.Make("Gears", box.transform).transform;
            for (int i = 0; i < 2; i++)
            {
                GameObject block = Scenes.Make("Block " + i, safe.ButtonsContainer);
                block.AddComponent<MeshRenderer>();
                block.AddComponent<ChangeEmissionColor>();
                Scenes.Make("Gear " + i, safe.GearContainer);
            }
            safe.ListOfDigits = new List<int> { 1, 1 };
            safe.CorrectDigits = new List<int> { 3, 2 };
            safe.TargetInside = Scenes.Make("Inside", box.transform).transform;
            safe.TargetInside.position = new Vector3(0f, 1f, 9f);
            // An object named Prize is made to match NameOfAnObjectInside; after opening it is
            // expected at TargetInside's position (0, 1, 9).
            safe.NameOfAnObjectInside = "Prize";
            Scenes.Make("Prize");
        });
        play.Host.Frame();
        return safe;
    }

    /// <summary>
    /// Holds an axis for the given time, releases it, then runs one more frame so the release is
    /// seen before the next hold.
    /// </summary>
    static void Hold(Play play, string axis, float value, float seconds)
    {
        play.Host.SetAxis(axis, value);
        play.Host.Run(seconds);
        play.Host.SetAxis(axis, 0f);
        play.Host.Frame();
    }

    [Fact]
    public void TheRightCodeDialledWithTheAxesUnlocksTheSafeAndIsSaved()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Safe safe = Build(play);

            play.Use(safe.gameObject);
            Assert.True(safe.Activated);
            Assert.False(Player_Movement.UserInput);
            Assert.Equal(15, safe.Cam.m_Priority);
            Assert.Equal(1.2f, safe.ButtonsContainer.GetChild(0).GetComponent<ChangeEmissionColor>().EmissionPower);

            // Holding up for 0.25 s takes digit 0 from 1 to 3. Moving right gives block 1 emission
            // power 1.2. A short up then takes digit 1 from 1 to 2, matching 3,2, and only then
            // does the safe open.
            Hold(play, "Vertical", 1f, 0.25f);
            Assert.Equal(3, safe.ListOfDigits[0]);
            Hold(play, "Horizontal", 1f, 0.05f);
            Assert.Equal(1.2f, safe.ButtonsContainer.GetChild(1).GetComponent<ChangeEmissionColor>().EmissionPower);
            Assert.False(safe.GetComponent<Animator>().GetBool("Open"));
            Hold(play, "Vertical", 1f, 0.05f);

            Assert.True(safe.GetComponent<Animator>().GetBool("Open"));
            Assert.Equal(new Vector3(0f, 1f, 9f), GameObject.Find("Prize").transform.position);
            Assert.True(Player_Movement.UserInput);
            Assert.False(safe.Cam.gameObject.activeSelf);
            // Rebuilding an unopened safe with the same ID and saving again still leaves Safe1 at
            // 1.
            Data_PersistenceChecker.instance.SaveData();
            Assert.Equal(1, PlayerPrefs.GetInt("Safe1"));
            Build(play);
            Data_PersistenceChecker.instance.SaveData();
            Assert.Equal(1, PlayerPrefs.GetInt("Safe1"));
        }
    }

    [Fact]
    public void DigitsWrapAndEscapeOrAbilityLeavesTheSafe()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Safe safe = Build(play);
            play.Use(safe.gameObject);

            // From 1, a short downward hold gives 9, and moving left from block 0 selects block 1,
            // so both the digit and the block selection wrap.
            Hold(play, "Vertical", -1f, 0.05f);
            Assert.Equal(9, safe.ListOfDigits[0]);
            Hold(play, "Horizontal", -1f, 0.05f);
            Assert.Equal(1.2f, safe.ButtonsContainer.GetChild(1).GetComponent<ChangeEmissionColor>().EmissionPower);

            play.Host.Tap(KeyCode.Escape);
            play.Host.Frame();
            Assert.False(safe.Activated);
            Assert.True(Player_Movement.UserInput);

            play.Use(safe.gameObject);
            // Vertical is still held when Ability leaves the safe, and digit 1 must not change
            // over the next half second.
            play.Host.SetAxis("Vertical", 1f);
            play.Host.Frame();
            play.Host.Tap("Ability");
            play.Host.Frame();
            Assert.False(safe.Activated);
            int digit = safe.ListOfDigits[1];
            play.Host.Run(0.5f);
            Assert.Equal(digit, safe.ListOfDigits[1]);
        }
    }
}
