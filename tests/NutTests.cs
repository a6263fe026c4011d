/*
 * Checks the nut coins through the Play harness. A touched nut adds one coin, shows on the robot's
 * InfoPanel, flies toward the robot and then hides. Its hidden state, the per-location keys and
 * the NUT_COUNTER total carry across restarts through Data_PersistenceChecker.SaveData. Other
 * tests cover nuts of another location, the achievement at the seventieth nut, and a quest place
 * that refuses a player with too few nuts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Nuts.</summary>
public class NutTests
{
    /// <summary>
    /// The robot's GameObject from the Player_Movement singleton, looked up on each use so it
    /// follows restarts.
    /// </summary>
    static GameObject Robot { get { return Player_Movement.instance.gameObject; } }

    /// <summary>
    /// Enters the nut's trigger, runs 0.05 seconds and leaves again.
    /// </summary>
    static void Touch(Play play, GameObject nut)
    {
        play.Host.Enter(Robot, nut);
        play.Host.Run(0.05f);
        play.Host.Exit(Robot, nut);
    }

    [Fact]
    public void ATouchedNutIsCountedShownFlownToTheRobotAndHiddenForGood()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject nut = GameObject.Find("NUT_0");
            Vector3 start = nut.transform.position;

            Touch(play, nut);
            // A second touch adds nothing, so the coin count stays 1.
            Touch(play, nut);
            Assert.Equal(1, GameData_Saver.Instance.LocalProgressData.Coins_Amount);
            Assert.Equal("1", Robot.GetComponentInChildren<InfoPanel>().CoindsCounter.text);
            // Half a second in, the nut is nearer the robot than where it started and still
            // visible. By 1.6 seconds its renderer is off.
            play.Host.Run(0.5f);
            Assert.True(Vector3.Distance(nut.transform.position, Robot.transform.position) < Vector3.Distance(start, Robot.transform.position));
            Assert.True(nut.GetComponent<Renderer>().enabled);
            play.Host.Run(1.1f);
            Assert.False(nut.GetComponent<Renderer>().enabled);

            Data_PersistenceChecker.instance.SaveData();
            // Each Intro nut has its own key: IntroNut0 is 1 for the taken NUT_0, and IntroNut1 is
            // 0.
            Assert.Equal(1, PlayerPrefs.GetInt("IntroNut0"));
            Assert.Equal(0, PlayerPrefs.GetInt("IntroNut1"));

            // Across two restarts the taken nut stays hidden, and saving again leaves NUT_COUNTER
            // at 1, so loading and saving do not count it twice.
            for (int i = 0; i < 2; i++)
            {
                play.Restart();
                play.NewGame();
                Assert.False(GameObject.Find("NUT_0").GetComponent<Renderer>().enabled);
                Assert.True(GameObject.Find("NUT_1").GetComponent<Renderer>().enabled);
                Data_PersistenceChecker.instance.SaveData();
                Assert.Equal(1, PlayerPrefs.GetInt("NUT_COUNTER"));
            }
            Touch(play, GameObject.Find("NUT_1"));
            Data_PersistenceChecker.instance.SaveData();
            // Two saves after taking NUT_1 raise the counter only to 2.
            Data_PersistenceChecker.instance.SaveData();
            Assert.Equal(1, PlayerPrefs.GetInt("IntroNut1"));
            Assert.Equal(2, PlayerPrefs.GetInt("NUT_COUNTER"));
        }
    }

    [Fact]
    public void NutsOfAnotherLocationStayHidden()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Gaika_Coin nut = GameObject.Find("NUT_1").GetComponent<Gaika_Coin>();
            // With the nut given Himinn as its location in an Intro session, LoadState hides its
            // renderer and disables its collider.
            nut.LocationName = "Himinn";
            nut.LoadState();
            Assert.False(nut.GetComponent<Renderer>().enabled);
            Assert.False(nut.GetComponent<SphereCollider>().enabled);
        }
    }

    [Fact]
    public void TheSeventiethNutUnlocksTheAchievement()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // Starting from 68, one nut brings the counter to 69, still short, so Nuts stays 0.
            // The next nut after a restart makes 70 and Nuts becomes 1.
            PlayerPrefs.SetInt("NUT_COUNTER", 68);
            Touch(play, GameObject.Find("NUT_0"));
            Data_PersistenceChecker.instance.SaveData();
            Assert.Equal(69, PlayerPrefs.GetInt("NUT_COUNTER"));
            Assert.Equal(0, Achievments.instance.Nuts);

            play.Restart();
            play.NewGame();
            Touch(play, GameObject.Find("NUT_1"));
            Data_PersistenceChecker.instance.SaveData();
            Assert.Equal(70, PlayerPrefs.GetInt("NUT_COUNTER"));
            Assert.Equal(1, Achievments.instance.Nuts);
        }
    }

    [Fact]
    public void TooFewNutsAtAQuestShowTheDenyPanel()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject place = GameObject.Find("Gear Place");
            play.Host.Enter(Robot, place);
            play.Host.Run(0.05f);
            // Standing at the gear place shows the nut cost panel fully opaque with a price of 2,
            // while the new game has 0 coins.
            Assert.Equal(1f, place.GetComponent<Quest_Object>().NutCoin.alpha);
            Assert.Equal("2", place.GetComponent<Quest_Object>().NutCoin.GetComponentInChildren<Text>().text);

            play.Host.Tap("Activate");
            play.Host.Frame();

            // Activating without enough nuts fires Deny on the coins panel, leaves the quest
            // inactive and spends no coins.
            Assert.Contains("Deny", Canvas_Director.instance.CoinsPanel.GetComponent<Animator>().triggers);
            Assert.False(place.GetComponent<Quest_Object>().Activated);
            Assert.Equal(0, GameData_Saver.Instance.LocalProgressData.Coins_Amount);
        }
    }
}
