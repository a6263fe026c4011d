using Steamworks;
using UnityEngine;
using Xunit;

/// <summary>Achievements reach Steam.</summary>
public class AchievementTests
{
    [Fact]
    public void AnUnlockReachesSteamOnceAfterTheStatsArrive()
    {
        using (Play play = new Play())
        {
            UnlockAchievement unlock = new GameObject("Lony").AddComponent<UnlockAchievement>();
            unlock.CurrentAchievment = Achievement.ACH_LONY;

            unlock.Unlock();
            Assert.Equal(1, Achievments.instance.Lony);
            play.Host.Frame();
            Assert.Contains("ACH_LONY", SteamUserStats.achieved);
            Assert.Contains(play.Host.Log, line => line.StartsWith("Received stats and achievements from Steam"));
            play.Host.Frame();
            Assert.Contains("StoreStats - success", play.Host.Log);

            unlock.Unlock();
            play.Host.Run(0.5f);
            // A repeated Unlock must still leave exactly one ACH_LONY entry, which Assert.Single
            // checks over the half second that follows.
            Assert.Single(SteamUserStats.achieved, a => a == "ACH_LONY");

            // After Restart, the flag is set by hand with no Unlock call, and no StoreStats
            // success may then appear in the log.
            play.Restart();
            Achievments.instance.Lony = 1;
            play.Host.Run(0.5f);
            Assert.DoesNotContain("StoreStats - success", play.Host.Log);
        }
    }

    [Fact]
    public void UnlocksComeByTriggerAndByEnableToo()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            UnlockAchievement byTrigger = null, byEnable = null, notByTrigger = null;
            play.Host.Build(() =>
            {
                byTrigger = Scenes.Make("Labyrinth Door").AddComponent<UnlockAchievement>();
                byTrigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                byTrigger.CurrentAchievment = Achievement.ACH_LABYRINTH;
                byTrigger.UnlockByTrigger = true;
                notByTrigger = Scenes.Make("Finale Door").AddComponent<UnlockAchievement>();
                notByTrigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                notByTrigger.CurrentAchievment = Achievement.ACH_FINALLE;
                byEnable = Scenes.Make("Dead World").AddComponent<UnlockAchievement>();
                byEnable.CurrentAchievment = Achievement.ACH_DEADWORLD;
                byEnable.UnlockByOnEnable = true;
                byEnable.gameObject.SetActive(false);
            });
            // Both doors carry trigger colliders, but only the one with UnlockByTrigger set may
            // raise its flag when the robot enters.
            play.Host.Enter(Play.Robot, byTrigger.gameObject);
            play.Host.Enter(Play.Robot, notByTrigger.gameObject);
            Assert.Equal(1, Achievments.instance.Labyrinth);
            Assert.Equal(0, Achievments.instance.Finalle);

            // Reactivating the object brings OnEnable, yet the flag is still 0 after 0.9 s and is
            // 1 after 0.9 + 0.2 = 1.1 s, so the unlock lands between those two times.
            byEnable.gameObject.SetActive(true);
            play.Host.Run(0.9f);
            Assert.Equal(0, Achievments.instance.DeadWorld);
            play.Host.Run(0.2f);
            Assert.Equal(1, Achievments.instance.DeadWorld);
            Assert.Contains("ACH_DEADWORLD", SteamUserStats.achieved);
        }
    }

    [Fact]
    public void ACounterUnlocksAtExactlyItsAmount()
    {
        using (Play play = new Play())
        {
            GameObject bombs = new GameObject("Bombs");
            UniversalACH_Counter counter = bombs.AddComponent<UniversalACH_Counter>();
            counter.PlayerPrefsID = "Bombs";
            counter.TriggerAmount = 2;
            bombs.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_BOMB;
            bombs.SetActive(false);
            bombs.SetActive(true);
            // After the object is switched off and on again, the Bombs key must already exist in
            // PlayerPrefs.
            Assert.True(PlayerPrefs.HasKey("Bombs"));

            counter.AddProgress();
            Assert.Equal(0, Achievments.instance.AntiBomb);
            counter.AddProgress();
            Assert.Equal(1, Achievments.instance.AntiBomb);
            // With TriggerAmount 2, the second AddProgress unlocks. Clearing the flag then shows
            // that a third call raises the stored count to 3 without unlocking again, so the
            // unlock happens only at the exact amount.
            Achievments.instance.AntiBomb = 0;
            counter.AddProgress();
            Assert.Equal(3, PlayerPrefs.GetInt("Bombs"));
            Assert.Equal(0, Achievments.instance.AntiBomb);
        }
    }
}
