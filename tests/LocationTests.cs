using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Job 5: save booth and location change.</summary>
public class LocationTests
{
    [Fact]
    public void AnExitSavesTheNextLocationAndLoadsItThroughTheLoadingScene()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            play.Host.Enter(Player_Movement.instance.gameObject, GameObject.Find("Location Exit"));
            Assert.Equal("Himinn", GameData_Saver.Instance.LocalProgressData.Location);
            Assert.Contains("\"Location\":\"Himinn\"", System.IO.File.ReadAllText(play.SaveFile));

            play.Host.Run(3.05f);
            Assert.Equal("InterloadingScene", SceneManager.GetActiveScene().name);
            Assert.True(play.Host.RunUntil(() => SceneManager.GetActiveScene().name == "Himinn", 3f));
            play.Host.Frame();
            Assert.Equal(new Vector3(0f, 1f, 0f), Player_Movement.instance.transform.position);
        }
    }
}
