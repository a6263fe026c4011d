using UnityEngine;
using Xunit;

/// <summary>Job 8: nuts.</summary>
public class NutTests
{
    [Fact]
    public void TooFewNutsAtAQuestShowTheDenyPanel()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject quest = null;
            play.Host.Build(() =>
            {
                quest = Scenes.Make("Quest");
                quest.AddComponent<SphereCollider>().isTrigger = true;
                Quest_Object place = quest.AddComponent<Quest_Object>();
                place.ID = "Quest";
                place.Requered_Nuts_Amount = 3;
                place.Objects_Need = new Quest_Object.Requered_Object[0];
            });
            play.Host.Frame();
            play.Host.Enter(Player_Movement.instance.gameObject, quest);
            play.Host.Frame();

            play.Host.Tap("Activate");
            play.Host.Frame();

            Assert.Contains("Deny", Canvas_Director.instance.CoinsPanel.GetComponent<Animator>().triggers);
            Assert.False(quest.GetComponent<Quest_Object>().Activated);
        }
    }
}
