/*
 * Checks localized text display: a dialogue trigger that pages through a key's text, an info panel
 * that types its pages and closes on exit or after a time-out, and cutscene plates and random
 * tips. Text is registered per language through play.Texts as key=page|page entries. Each test
 * then drives the panels with trigger entries, Activate taps and timed runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Texts by key in the chosen language, pages, typing and closing.</summary>
public class TextTests
{
    [Fact]
    public void ADialogueShowsItsKeysTextPageByPageAndTheLastPressGivesInputBack()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            play.Texts("English", "hello=Page one|Page two");
            // Pages are split on '|', and the Russian entry has three of them. Localization is
            // switched to Russian, which is why the panel shows Page A and not Page one.
            play.Texts("Russian", "hello=Page A|Page B|Page C");
            MonoSingleton<LocalizationService>.Instance.Localization = "Russian";
            GameObject trigger = play.Zone<Dialogue_Trigger>("Talker");
            trigger.GetComponent<Dialogue_Trigger>().Key_Name = "hello";
            Dialogue_Panel panel = Dialogue_Panel.Instance;
            Text text = panel.GetComponentInChildren<Text>();

            // Entering the trigger opens the panel at full alpha, takes input away from the player
            // and disables the trigger's collider.
            play.Host.Enter(Play.Robot, trigger);
            Assert.Equal(1f, panel.GetComponent<CanvasGroup>().alpha);
            Assert.Equal("Page A", text.text);
            Assert.False(Player_Movement.UserInput);
            Assert.False(trigger.GetComponent<BoxCollider>().enabled);

            play.Host.Tap("Activate");
            play.Host.Frame();
            Assert.Equal("Page B", text.text);
            play.Host.Tap("Activate");
            play.Host.Frame();
            // The third tap moves past the last page, so the panel hides and input comes back.
            play.Host.Tap("Activate");
            play.Host.Frame();
            Assert.Equal(0f, panel.GetComponent<CanvasGroup>().alpha);
            Assert.True(Player_Movement.UserInput);
            play.Host.Exit(Play.Robot, trigger);
            // The collider was disabled, so entering again does not reopen the dialogue.
            play.Host.Enter(Play.Robot, trigger);
            Assert.Equal(0f, panel.GetComponent<CanvasGroup>().alpha);

            // An unknown key comes back as the key text itself.
            panel.SetText(MonoSingleton<LocalizationService>.Instance.GetTextByKey("missing_key"));
            Assert.Equal("missing_key", text.text);
        }
    }

    [Fact]
    public void TheInfoPanelTypesItsPagesAndClosesOnExitOrAfterAMinute()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            play.Texts("English", "info=Abcde|Fg");
            GameObject sign = play.Zone<InfoAboutObject>("Sign");
            sign.GetComponent<InfoAboutObject>().LocalizationID = "info";
            InfoAboutPanel panel = InfoAboutPanel.instance;
            Text text = panel.GetComponentInChildren<Text>();

            play.Host.Enter(Play.Robot, sign);
            Assert.True(panel.GetComponent<Animator>().GetBool("Open"));
            Assert.True(panel.TipNextObj.activeSelf);
            // The page is typed out. After 0.05 seconds only 1 to 4 of the five letters of Abcde
            // are shown; after 0.25 seconds the whole page is.
            play.Host.Run(0.05f);
            Assert.InRange(text.text.Length, 1, 4);
            play.Host.Run(0.2f);
            Assert.Equal("Abcde", text.text);

            play.Host.Tap("Activate");
            play.Host.Run(0.1f);
            Assert.Equal("Fg", text.text);
            // Tapping past the last page sets NoDialogues instead of closing the panel.
            play.Host.Tap("Activate");
            play.Host.Frame();
            Assert.True(panel.GetComponent<Animator>().GetBool("NoDialogues"));

            // Leaving the zone clears Open. After 0.2 seconds the panel's alpha is 0 and the text
            // reads F.
            play.Host.Exit(Play.Robot, sign);
            Assert.False(panel.GetComponent<Animator>().GetBool("Open"));
            play.Host.Run(0.2f);
            Assert.Equal("F", text.text);
            Assert.Equal(0f, panel.GetComponent<CanvasGroup>().alpha);

            play.Host.Enter(Play.Robot, sign);
            // Staying inside for 60.1 seconds, stepped 0.1 seconds at a time, closes the panel on
            // its own.
            play.Host.Run(60.1f, 0.1f);
            Assert.False(panel.GetComponent<Animator>().GetBool("Open"));
        }
    }

    [Fact]
    public void CutsceneTextPlatesTypeAndFadeAndTipsPickATip()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            play.Texts("English", "plate=Hi|there", "tip0=First tip", "tip1=Second tip");
            Cutscene_Text_plates plate = null;
            RandomTips tips = null;
            play.Host.Build(() =>
            {
                GameObject holder = Scenes.Make("Plate Holder");
                holder.AddComponent<AudioSource>();
                GameObject child = Scenes.Make("Plate", holder.transform);
                child.AddComponent<Text>();
                child.AddComponent<CanvasGroup>();
                child.AddComponent<CanvasGroup_Manager>();
                plate = child.AddComponent<Cutscene_Text_plates>();
                plate.LocalizationID = "plate";
                plate.Delay = 1f;
                tips = Scenes.Make("Tips").AddComponent<Text>().gameObject.AddComponent<RandomTips>();
                tips.PossibleIDs = new[] { "tip0", "tip1" };
            });
            play.Host.Frame();
            // After the first frame, RandomTips already shows the text of one of its two keys.
            Assert.Contains(tips.GetComponent<Text>().text, new[] { "First tip", "Second tip" });

            AudioSource voice = plate.GetComponentInParent<AudioSource>();
            Assert.True(voice.isPlaying);
            play.Host.Run(0.5f);
            // The pages are joined by a newline, so Hi\nthere is 8 characters, and half a second
            // in only 3 to 6 of them are shown. The voice on the parent plays while the text types
            // and stops once typing finishes.
            Assert.InRange(plate.GetComponent<Text>().text.Length, 3, 6);
            Assert.True(play.Host.RunUntil(() => plate.GetComponent<Text>().text == "Hi\nthere", 1f));
            play.Host.Frame();
            Assert.False(voice.isPlaying);
            // After 1.5 more seconds the plate's alpha has started to drop below 1.
            play.Host.Run(1.5f);
            Assert.True(plate.GetComponent<CanvasGroup>().alpha < 1f);
        }
    }
}
