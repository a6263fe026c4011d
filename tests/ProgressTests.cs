/*
 * Checks the JSON progress file that GameData_Saver keeps in the play's data folder. It covers the
 * defaults written on first start, values saved and read back after a restart, and short arrays
 * from an older file padded with zeros. It also covers a reset through Clear_Progress, which
 * rewrites the defaults and deletes player prefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The progress file written on first launch, saved and read back on the next start.</summary>
public class ProgressTests
{
    [Fact]
    public void FirstLaunchWritesDefaultsAndNextStartReadsBackWhatWasSaved()
    {
        using (Play play = new Play())
        {
            Assert.True(File.Exists(play.SaveFile));
            // JsonUtility reads the file straight from disk, so this checks what was written
            // rather than the copy held in memory.
            Progress first = JsonUtility.FromJson<Progress>(File.ReadAllText(play.SaveFile));
            Assert.Equal("Intro", first.Location);
            Assert.Equal(3, first.GameProgress.Count);

            GameData_Saver.Instance.LocalProgressData.Location = "Himinn";
            GameData_Saver.Instance.LocalProgressData.Coins_Amount = 7;
            GameData_Saver.Instance.Save();
            play.Restart();

            Assert.Equal("Himinn", GameData_Saver.Instance.LocalProgressData.Location);
            Assert.Equal(7, GameData_Saver.Instance.LocalProgressData.Coins_Amount);
        }
    }

    [Fact]
    public void OlderShorterSaveIsPaddedWithZeros()
    {
        using (Play play = new Play())
        {
            // Arrays of one and two entries and no GameProgress at all; after the restart each
            // array is expected at length three, with the missing tail filled with zeros.
            File.WriteAllText(play.SaveFile, "{\"Location\":\"Himinn\",\"RobotUpgrade\":[1],\"Skin\":[1,1]}");
            play.Restart();

            Progress data = GameData_Saver.Instance.LocalProgressData;
            Assert.Equal(new[] { 1, 0, 0 }, data.RobotUpgrade);
            Assert.Equal(new[] { 1, 1, 0 }, data.Skin);
            Assert.Equal(new[] { 0, 0, 0 }, data.GameProgress);
        }
    }

    [Fact]
    public void ResetWritesTheDefaultsAndClearsThePrefs()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameData_Saver.Instance.LocalProgressData.Location = "Himinn";
            GameData_Saver.Instance.Save();
            // A nut key is set after saving, to show that the reset deletes prefs as well as
            // rewriting the file.
            PlayerPrefs.SetInt("Nut3", 1);

            new GameObject("Clear").AddComponent<Clear_Progress>().ClearData();

            Assert.False(PlayerPrefs.HasKey("Nut3"));
            Assert.Equal("Intro", GameData_Saver.Instance.LocalProgressData.Location);
            Assert.Contains("\"Location\":\"Intro\"", File.ReadAllText(play.SaveFile));
        }
    }
}
