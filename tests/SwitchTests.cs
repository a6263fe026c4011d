/*
 * Exercises switchable props in five scenarios, each built on a fresh game: button-driven and
 * directly used doors, an alarm clock and a carousel that add karma, lifts, doors gated by a quest
 * or by power, the monorail train, and the bus, portal, transition and loot objects. Each test
 * creates its parts inside play.Host.Build and runs one frame. It then drives the parts through
 * play.Use, trigger enter and exit calls, and timed runs. Finally it checks animator flags,
 * positions, player prefs and saved data.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Switches and machines.</summary>
public class SwitchTests
{
    [Fact]
    public void SwitchesToggleDoorsButtonsPassOnAndKarmaCountsOncePerID()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // Each part is declared null here and assigned inside the Build delegate, so the
            // assertions after the delegate can reach the parts it creates.
            SwitcherDoor door = null;
            ButtonObject button = null;
            AlarmClock clock = null;
            Carousel_SwitcherEvent carousel = null;
            ButtonObject clockButton = null;
            ElectroIndicator indicator = null;
            play.Host.Build(() =>
            {
                door = Play.Part<SwitcherDoor>("Door");
                button = Play.Part<ButtonObject>("Button");
                // The button passes its use on to the connected door; the assertions expect the
                // door's Open flag to be set while the button itself never becomes Activated.
                button.ConnectedObject = door;
                clock = Play.Part<AlarmClock>("Clock");
                // Karma is keyed on the Carma_Police ID. The clock and the carousel get different
                // IDs, so each can add one point.
                clock.gameObject.AddComponent<Carma_Police>().ID = "Clock1";
                clockButton = Play.Part<ButtonObject>("Clock Button");
                clockButton.ConnectedObject = clock;
                carousel = Play.Part<Carousel_SwitcherEvent>("Carousel");
                carousel.gameObject.AddComponent<Carma_Police>().ID = "Carousel1";
                indicator = Play.Part<ElectroIndicator>("Indicator");
                indicator.gameObject.AddComponent<ChangeEmissionColor>();
            });
            // One frame runs before any use, so every part has been through a frame of updates
            // before the test drives it.
            play.Host.Frame();

            play.Use(button.gameObject);
            Assert.True(door.GetComponent<Animator>().GetBool("Open"));
            Assert.False(button.Activated);
            // Using the door directly toggles its Open flag. The button opens it, this use closes
            // it, and the next use opens it again.
            play.Use(door.gameObject);
            Assert.False(door.GetComponent<Animator>().GetBool("Open"));
            play.Use(door.gameObject);
            Assert.True(door.GetComponent<Animator>().GetBool("Open"));

            // The clock is reached only through its own button. It becomes Activated, but its
            // AudioSource stays silent.
            play.Use(clockButton.gameObject);
            Assert.True(clock.Activated);
            Assert.False(clock.GetComponent<AudioSource>().isPlaying);
            // The first use of the carousel puts animator layer 0 into the Circle state.
            play.Use(carousel.gameObject);
            Assert.Equal("Circle", carousel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).state);
            // Two more uses of the same Carousel1 ID add no karma. One point from Clock1 plus one
            // from Carousel1 gives the expected total of 2, not 4.
            play.Use(carousel.gameObject);
            play.Use(carousel.gameObject);
            Assert.Equal(2, PlayerPrefs.GetInt("Carma"));
            // Gaining karma also fires the Carma trigger on the robot's child animator.
            Assert.Contains("Carma", Play.Robot.GetComponentInChildren<Animator>().triggers);

            // Using the indicator writes its emission through a MaterialPropertyBlock, so the
            // colour is read back from the renderer's block. The expected value is cyan doubled.
            play.Use(indicator.gameObject);
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            indicator.GetComponent<Renderer>().GetPropertyBlock(block);
            Assert.Equal(Color.cyan * 2f, block.values["_EmissionColor"]);
        }
    }

    [Fact]
    public void TheLiftRisesOnEntryOrSwitchAndComesBackDownWhenItsQuestAllows()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            LiftEvent lift = null, gated = null;
            play.Host.Build(() =>
            {
                lift = Play.Part<LiftEvent>("Lift");
                // The top sits 5 units above the bottom. Each 1.2 second run below is expected to
                // cover a full trip at Speed 5.
                lift.Speed = 5f;
                lift.BotPos = Scenes.Make("Bottom").transform;
                lift.TopPos = Scenes.Make("Top").transform;
                lift.TopPos.position = new Vector3(0f, 5f, 0f);
                // Lift_Switcher gives a second way to move this lift: each ActivateObject call
                // sends it to the other end, as the pair of calls below checks.
                lift.gameObject.AddComponent<Lift_Switcher>();
                gated = Play.Part<LiftEvent>("Gated Lift");
                gated.Speed = 5f;
                // The gated lift shares both end points but is tied to the Gear Place quest. This
                // test never completes that quest, so entering the gated lift must leave it at
                // height 0.
                gated.TopPos = lift.TopPos;
                gated.BotPos = lift.BotPos;
                gated.Node_Object = GameObject.Find("Gear Place").GetComponent<Quest_Object>();
            });
            play.Host.Frame();

            // Entering the lift raises it to the top, and exiting sends it back down to 0 or
            // below.
            play.Host.Enter(Play.Robot, lift.gameObject);
            play.Host.Run(1.2f);
            Assert.True(lift.transform.position.y >= 5f);
            play.Host.Exit(Play.Robot, lift.gameObject);
            play.Host.Run(1.2f);
            Assert.True(lift.transform.position.y <= 0f);

            lift.GetComponent<Lift_Switcher>().ActivateObject();
            play.Host.Run(1.2f);
            Assert.True(lift.transform.position.y >= 5f);
            lift.GetComponent<Lift_Switcher>().ActivateObject();
            play.Host.Run(1.2f);
            Assert.True(lift.transform.position.y <= 0f);

            play.Host.Enter(Play.Robot, gated.gameObject);
            play.Host.Run(1.2f);
            Assert.Equal(0f, gated.transform.position.y);
        }
    }

    [Fact]
    public void DoorsOpenForAFinishedQuestOrAChargedAggregatorOrBothWhenAsked()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // Gear Place is the quest that both questDoor and bothDoor depend on. It is completed
            // further down.
            Quest_Object quest = GameObject.Find("Gear Place").GetComponent<Quest_Object>();
            Electro_Aggregator aggregator = null;
            Door_Event questDoor = null, chargeDoor = null, bothDoor = null;
            ChangeEmissionColor cablePart = null;
            play.Host.Build(() =>
            {
                aggregator = Play.Part<Electro_Aggregator>("Aggregator");
                aggregator.Indicator = Play.Part<ElectroIndicator>("Aggregator Light");
                aggregator.Indicator.gameObject.AddComponent<ChangeEmissionColor>();
                aggregator.CableContainer = Scenes.Make("Cable").AddComponent<PowerCable>();
                cablePart = Scenes.Make("Cable Part", aggregator.CableContainer.transform).AddComponent<ChangeEmissionColor>();
                cablePart.gameObject.AddComponent<MeshRenderer>();
                questDoor = Play.Part<Door_Event>("Quest Door");
                questDoor.Node_Object = quest;
                chargeDoor = Play.Part<Door_Event>("Charge Door");
                chargeDoor.ElectroSource = new[] { aggregator };
                bothDoor = Play.Part<Door_Event>("Both Door");
                bothDoor.Node_Object = quest;
                bothDoor.ElectroSource = new[] { aggregator };
                // QuestAndElectro makes bothDoor need the finished quest and the charged
                // aggregator together. Each of the other two doors needs only its one source.
                bothDoor.QuestAndElectro = true;
            });
            play.Host.Frame();
            // opens walks the robot into a door and reads Open after 0.05 seconds. It then walks
            // the robot out and asserts the door has closed, so every probe leaves the door shut
            // for the next one.
            System.Func<Door_Event, bool> opens = door =>
            {
                play.Host.Enter(Play.Robot, door.gameObject);
                play.Host.Run(0.05f);
                bool open = door.GetComponent<Animator>().GetBool("Open");
                play.Host.Exit(Play.Robot, door.gameObject);
                Assert.False(door.GetComponent<Animator>().GetBool("Open"));
                return open;
            };

            Assert.False(opens(chargeDoor));
            // Charging turns on the aggregator's Enable flag and its indicator, and sets the
            // emission power of the cable part under CableContainer to 2.5.
            play.Charge(aggregator.gameObject);
            Assert.True(aggregator.Charged);
            Assert.True(aggregator.GetComponent<Animator>().GetBool("Enable"));
            Assert.True(aggregator.Indicator.Activated);
            Assert.Equal(2.5f, cablePart.EmissionPower);
            Assert.True(opens(chargeDoor));
            // The charge alone opens only chargeDoor: questDoor still waits for its quest, and
            // bothDoor waits for both conditions.
            Assert.False(opens(questDoor));
            Assert.False(opens(bothDoor));

            // With Coins_Amount set to 2 and the small gear carried, using the quest object
            // completes it. After that, both quest-dependent doors open; bothDoor opens because
            // the aggregator is still charged.
            GameData_Saver.Instance.LocalProgressData.Coins_Amount = 2;
            play.PickUp(GameObject.Find("small_gear"));
            play.Use(quest.gameObject);
            Assert.True(opens(questDoor));
            Assert.True(opens(bothDoor));
        }
    }

    [Fact]
    public void TheLeverCallsTheTrainAndItsButtonsMoveItAlongTheLine()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Train train = null;
            Monorail_Lever lever = null;
            TrainButton left = null, right = null;
            // There are three stops on z 100, at x 0, 10 and 20. The train starts at the middle
            // one, stops[1].
            Transform[] stops = new Transform[3];
            play.Host.Build(() =>
            {
                Monorail_Systems line = Scenes.Make("Monorail").AddComponent<Monorail_Systems>();
                for (int i = 0; i < 3; i++)
                {
                    stops[i] = Scenes.Make("Stop" + (char)('A' + i), line.transform).transform;
                    stops[i].position = new Vector3(i * 10f, 0f, 100f);
                }
                line.AllPathPoints = stops;
                GameObject car = Scenes.Make("Train");
                car.transform.position = stops[1].position;
                // Each hop between neighbouring stops is 10 units, and each RunUntil below allows
                // up to 3 seconds for the agent to cover it.
                car.AddComponent<NavMeshAgent>().speed = 20f;
                car.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
                car.AddComponent<AudioSource>();
                train = car.AddComponent<Train>();
                train.CurrentTarget = stops[1];
                train.TrainItself = Scenes.Make("Car", car.transform).transform;
                // Both buttons are parented to the car. Left marks the button that steps the train
                // toward lower stop indices, and each button's OtherSign is the other button's
                // Sign.
                left = Play.Part<TrainButton>("Left Button", stops[1].position);
                left.transform.SetParent(car.transform);
                left.Left = true;
                right = Play.Part<TrainButton>("Right Button", stops[1].position);
                right.transform.SetParent(car.transform);
                left.Sign = right.OtherSign = Scenes.Make("Left Sign").AddComponent<ChangeEmissionColor>();
                right.Sign = left.OtherSign = Scenes.Make("Right Sign").AddComponent<ChangeEmissionColor>();
                lever = Play.Part<Monorail_Lever>("Lever");
                lever.Train = train;
                // The lever stands at stops[2], so using it sends the train there.
                lever.ThisPoint = stops[2];
            });
            play.Host.Frame();

            play.Use(lever.gameObject);
            play.Host.Frame();
            // Calling the train elsewhere while it is heading to the lever leaves its target at
            // stops[2].
            train.CallTrain(stops[0]);
            Assert.Equal(stops[2], train.CurrentTarget);
            Assert.True(play.Host.RunUntil(() => train.transform.position == stops[2].position, 3f));

            // Left steps the train one stop toward stops[0] and lights its own sign at an emission
            // power of 2.5.
            play.Use(left.gameObject);
            Assert.Equal(stops[1], train.CurrentTarget);
            Assert.Equal(2.5f, left.Sign.EmissionPower);
            Assert.True(play.Host.RunUntil(() => train.transform.position == stops[1].position, 3f));
            play.Use(left.gameObject);
            Assert.True(play.Host.RunUntil(() => train.transform.position == stops[0].position, 3f));
            // At stops[0] there is no stop further left, so the target stays put. Right then steps
            // the train back to stops[1].
            play.Use(left.gameObject);
            Assert.Equal(stops[0], train.CurrentTarget);
            play.Use(right.gameObject);
            Assert.Equal(stops[1], train.CurrentTarget);
        }
    }

    [Fact]
    public void TheBusRisesAndPortalsTransitionsAndLootOpenAsCoded()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Bus bus = null;
            Flegmaportal_Activation portal = null;
            TransitionActivator transition = null;
            Lootable_Object loot = null;
            play.Host.Build(() =>
            {
                bus = Play.Part<Bus>("Bus");
                bus.gameObject.AddComponent<Particles_Director>().ParticlesContainer = bus.transform;
                bus.TopPos = Scenes.Make("Bus Top").transform;
                bus.TopPos.position = new Vector3(0f, 3f, 0f);
                bus.Speed = 5f;
                // The bus is built inactive, so the runs below are measured from the SetActive
                // call that enables it.
                bus.gameObject.SetActive(false);
                portal = Play.Part<Flegmaportal_Activation>("Portal");
                portal.SceneLoaderCollider = Scenes.Make("Portal Loader").AddComponent<BoxCollider>();
                transition = Play.Part<TransitionActivator>("Transition Door");
                transition.Transition = Scenes.Make("Transition");
                loot = Play.Part<Lootable_Object>("Dead Robot");
                loot.ID = "DeadRobot1";
                loot.gameObject.AddComponent<SphereCollider>();
                loot.gameObject.AddComponent<LensFlare>();
                loot.LootInside = Scenes.Make("Dead Robot Nuts");
                // LootInside starts hidden. Using the body shows it, and saving then writes 1
                // under the loot's ID key.
                loot.LootInside.SetActive(false);
            });
            play.Host.Frame();
            // After the first frame the portal's loader collider is off and the transition object
            // is inactive. Each one is switched on only by using its part.
            Assert.False(portal.SceneLoaderCollider.enabled);
            Assert.False(transition.Transition.activeSelf);

            bus.gameObject.SetActive(true);
            // For the first 1.4 seconds the bus stays at height 0. One more second brings it up to
            // the top at 3 or higher, with its Activated flag set.
            play.Host.Run(1.4f);
            Assert.Equal(0f, bus.transform.position.y);
            play.Host.Run(1f);
            Assert.True(bus.transform.position.y >= 3f);
            Assert.True(bus.GetComponent<Animator>().GetBool("Activated"));

            play.Use(portal.gameObject);
            Assert.True(portal.SceneLoaderCollider.enabled);
            play.Use(transition.gameObject);
            Assert.True(transition.Transition.activeSelf);
            play.Use(loot.gameObject);
            Assert.True(loot.LootInside.activeSelf);
            // The loot state reaches PlayerPrefs only when Data_PersistenceChecker saves.
            Data_PersistenceChecker.instance.SaveData();
            Assert.Equal(1, PlayerPrefs.GetInt("DeadRobot1"));
        }
    }
}
