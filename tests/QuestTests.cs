/*
 * Exercises quest places, both those in the Intro scene and places built on the fly. It covers
 * handing items and nuts in, the state the photo booth records, the robot's charge undoing a
 * place, and the effect each Quest_Object subclass shows. It also covers linked places, prisma
 * buttons that depend on a quest, and the mechanism artifact returning items. Each test starts a
 * fresh Play and calls NewGame. Extra objects are built inside Host.Build, and a frame is run
 * before they are used.
 */
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Quest places.</summary>
public class QuestTests
{
    static Player_Movement Robot { get { return Player_Movement.instance; } }


    /// <summary>A quest place as a scene holds one, with a ghost slot for each required item.</summary>
    static T Place<T>(string id, params string[] needs) where T : Quest_Object
    {
        // Components are added in the order a scene place carries them, with T added last, so the
        // trigger, sound, animator and renderer already exist when T is added.
        GameObject place = Scenes.Make(id);
        place.AddComponent<SphereCollider>().isTrigger = true;
        place.AddComponent<AudioSource>();
        place.AddComponent<Animator>();
        place.AddComponent<MeshRenderer>();
        T quest = place.AddComponent<T>();
        quest.ID = id;
        // Objects_Need keeps the order of needs, so Objects_Need[i] and its ghost child belong to
        // needs[i]. With no needs the array is empty, as it is for most places in
        // EachKindOfQuestPlaceShowsItsOwnEffect.
        quest.Objects_Need = needs.Select(need =>
        {
            GameObject ghost = Scenes.Make(need + " Ghost", place.transform);
            // Each ghost gets its own renderer, which the tests read to see whether the slot is
            // shown.
            ghost.AddComponent<MeshRenderer>();
            return new Quest_Object.Requered_Object { Id = need, GhostOfObject = ghost.transform };
        }).ToArray();
        return quest;
    }

    [Fact]
    public void HandingInTheItemAndNutsActivatesThePlaceWhichIsRestoredAfterAReload()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject gear = GameObject.Find("small_gear");
            GameObject place = GameObject.Find("Gear Place");
            Quest_Object quest = place.GetComponent<Quest_Object>();
            Transform ghost = quest.Objects_Need[0].GhostOfObject;
            // Three nuts before handing in; the count expected afterwards is 1, so the place takes
            // two (3 − 2 = 1).
            GameData_Saver.Instance.LocalProgressData.Coins_Amount = 3;
            play.PickUp(gear);

            play.Use(place);

            Assert.True(quest.Activated);
            Assert.Equal(ghost, gear.transform.parent);
            Assert.False(ghost.GetComponent<MeshRenderer>().enabled);
            Assert.Equal(1, GameData_Saver.Instance.LocalProgressData.Coins_Amount);
            // The place's camera is expected at 11 right after activation, and back at 1 once 4.1
            // seconds have run.
            Assert.Equal(11, quest.Cam.Priority);
            Assert.Equal(1, Achievments.instance.Mechanism);
            Assert.True(place.GetComponentInChildren<Req_ObjectsCanvas>().AquiredImage[0].enabled);
            play.Host.Run(4.1f);
            Assert.Equal(1, quest.Cam.Priority);
            place.SetActive(false);
            place.SetActive(true);

            // Activating the photo booth is what records the place; the test expects
            // GearPlace_coin at 1 afterwards.
            play.Host.Enter(Robot.gameObject, GameObject.Find("Photo Booth"));
            play.Host.Tap("Activate");
            play.Host.Frame();
            Assert.Equal(1, PlayerPrefs.GetInt("GearPlace_coin"));

            // After the restart the place starts inactive. Yet the gear merely touching its
            // trigger activates it and parents the gear to the ghost, with no pickup and no
            // payment.
            play.Restart();
            play.NewGame();
            gear = GameObject.Find("small_gear");
            quest = GameObject.Find("Gear Place").GetComponent<Quest_Object>();
            Assert.False(quest.Activated);
            play.Host.Enter(gear, quest.gameObject);
            Assert.True(quest.Activated);
            Assert.Equal(quest.Objects_Need[0].GhostOfObject, gear.transform.parent);

            Quest_Object pair = null;
            // Pair needs the gear, which already sits in Gear Place, and the umbrella. Carrying
            // only the umbrella still places it in ghost 1, and the robot's animator gets no Deny
            // trigger.
            play.Host.Build(() => pair = Place<Quest_Object>("Pair", "small_gear", "Umbrella"));
            play.PickUp(GameObject.Find("Umbrella"));
            play.Use(pair.gameObject);
            Assert.Equal(pair.Objects_Need[1].GhostOfObject, GameObject.Find("Umbrella").transform.parent);
            Assert.DoesNotContain("Deny", Robot.GetComponentInChildren<Animator>().triggers);
        }
    }

    [Fact]
    public void AChargeHitGivesTheItemBackAndOnlyTheFirstSecondsSnapItemsIn()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject gear = GameObject.Find("small_gear");
            Quest_Object quest = GameObject.Find("Gear Place").GetComponent<Quest_Object>();
            // Setting the key and calling LoadPrefs gives the place the recorded state the photo
            // booth writes in the previous test, without a restart.
            PlayerPrefs.SetInt("GearPlace_coin", 1);
            quest.LoadPrefs();

            play.Host.Enter(gear, quest.gameObject);
            Assert.True(quest.Activated);

            // The charge hitting the place undoes it: the place is no longer activated, the gear
            // returns under Objects_Database, and the ghost is visible again.
            play.Charge(quest.gameObject);
            Assert.False(quest.Activated);
            Assert.Equal(Objects_Database.Instance.transform, gear.transform.parent);
            Assert.True(quest.Objects_Need[0].GhostOfObject.GetComponent<MeshRenderer>().enabled);

            // After 3.1 seconds the same touch no longer activates the place, so snapping in by
            // touch only works in the first seconds after loading.
            play.Host.Run(3.1f);
            play.Host.Enter(gear, quest.gameObject);
            Assert.False(quest.Activated);
        }
    }

    [Fact]
    public void EachKindOfQuestPlaceShowsItsOwnEffect()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Chest_Object chest = null;
            Beetle_Plate plate = null;
            Door_Sensor sensor = null;
            // refused needs one nut and uses cardLock's right particle for both of its sides.
            ID_CardLock cardLock = null, refused = null;
            Valve_Gates gates = null;
            Buildable_Stuff build = null;
            GRX_QuestPlace grx = null;
            play.Host.Build(() =>
            {
                chest = Place<Chest_Object>("Chest");
                Scenes.Make("Sparks", chest.transform).AddComponent<ParticleSystem>();
                GameObject lid = Scenes.Make("Lid", chest.transform);
                lid.AddComponent<Rigidbody>().isKinematic = true;
                lid.AddComponent<AudioSource>();
                chest.LootInside = Scenes.Make("Loot", chest.transform);
                chest.LootInside.SetActive(false);
                plate = Place<Beetle_Plate>("Plate");
                plate.gameObject.AddComponent<UniversalACH_Counter>().PlayerPrefsID = "Snails";
                plate.gameObject.AddComponent<UnlockAchievement>().CurrentAchievment = Achievement.ACH_SNAIL;
                plate.GetComponent<UniversalACH_Counter>().TriggerAmount = 1;
                plate.Snail = Scenes.Make("Snail").AddComponent<Animator>();
                plate.Exit = Scenes.Make("Plate Exit");
                plate.Exit.SetActive(false);
                sensor = Place<Door_Sensor>("Sensor");
                sensor.SwitcherDoor = Scenes.Make("Door").AddComponent<SwitcherDoor>();
                sensor.SwitcherDoor.gameObject.AddComponent<Animator>();
                sensor.SwitcherDoor.gameObject.AddComponent<AudioSource>();
                cardLock = Place<ID_CardLock>("Card Lock");
                cardLock.PowerField = Scenes.Make("Power Field");
                cardLock.LParticle = Scenes.Make("L Particle").AddComponent<ParticleSystem>();
                cardLock.RParticle = Scenes.Make("R Particle").AddComponent<ParticleSystem>();
                refused = Place<ID_CardLock>("Refused Card Lock");
                refused.Requered_Nuts_Amount = 1;
                refused.PowerField = Scenes.Make("Refused Power Field");
                refused.LParticle = refused.RParticle = cardLock.RParticle;
                gates = Place<Valve_Gates>("Gates");
                gates.ObjectOfActivation = Scenes.Make("Valve").AddComponent<Animator>();
                build = Place<Buildable_Stuff>("Build", "lever");
                // Lever Guide is made last under the ghost, so it is the last MeshRenderer in
                // build's children and the one the final assertion reads.
                Scenes.Make("Lever Guide", build.Objects_Need[0].GhostOfObject).AddComponent<MeshRenderer>();
                build.RefToObjectItself = Scenes.Make("Built Bridge");
                build.RefToObjectItself.SetActive(false);
                grx = Place<GRX_QuestPlace>("GRX");
            });
            play.Host.Frame();
            // Counts OnActivate calls on the refused lock; the count must stay 0 and its power
            // field must stay on.
            int opened = 0;
            refused.OnActivate.AddListener(() => opened++);
            play.Use(refused.gameObject);
            Assert.Equal(0, opened);
            Assert.True(refused.PowerField.activeSelf);
            // Each remaining kind is used in turn and must end activated; the place's name labels
            // a failing assertion.
            foreach (Quest_Object place in new Quest_Object[] { chest, plate, sensor, cardLock, gates, build, grx })
            {
                play.Use(place.gameObject);
                Assert.True(place.Activated, place.name);
            }

            Assert.True(chest.GetComponent<Animator>().GetBool("Activate"));
            // LiftUpperPlate is called directly; afterwards the loot shows, the lid's rigidbody is
            // no longer kinematic and the sparks emit.
            chest.LiftUpperPlate();
            Assert.True(chest.LootInside.activeSelf);
            Assert.False(chest.GetComponentInChildren<Rigidbody>().isKinematic);
            Assert.True(chest.GetComponentInChildren<ParticleSystem>().emission.enabled);
            Assert.Contains("Disappear", plate.Snail.triggers);
            // With the counter's TriggerAmount at 1, this single plate activation is expected to
            // bring Snails to 1.
            Assert.Equal(1, Achievments.instance.Snails);
            // The plate's exit is only checked after 2.1 seconds have run.
            play.Host.Run(2.1f);
            Assert.True(plate.Exit.activeSelf);
            Assert.True(sensor.SwitcherDoor.GetComponent<Animator>().GetBool("Open"));
            Assert.Equal(Color.green, sensor.GetComponent<Renderer>().material.values["_EmissionColor"]);
            Assert.False(cardLock.PowerField.activeSelf);
            Assert.False(cardLock.LParticle.emission.enabled);
            Assert.True(gates.ObjectOfActivation.GetBool("Activate"));
            Assert.True(Canvas_Director.instance.Consequences_Panel.GetComponent<CanvasGroup>().alpha > 0f);
            Assert.True(build.RefToObjectItself.activeSelf);
            Assert.False(build.GetComponentsInChildren<MeshRenderer>().Last().enabled);
        }
    }

    [Fact]
    public void LinkedPlacesAndPrismaButtonsCheckTheirQuest()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // Both linked and button depend on Gear Place, which is not activated at this point.
            Quest_Object quest = GameObject.Find("Gear Place").GetComponent<Quest_Object>();
            Linked_QuestObj linked = null;
            Prisma_Button button = null;
            int refused = 0;
            play.Host.Build(() =>
            {
                linked = Scenes.Make("Linked").AddComponent<Linked_QuestObj>();
                linked.Object = quest;
                linked.Cam = Scenes.Make("Linked Camera").AddComponent<CinemachineVirtualCamera>();
                button = Scenes.Make("Prisma Button").AddComponent<Prisma_Button>();
                button.gameObject.AddComponent<SphereCollider>().isTrigger = true;
                button.QuestObjectToCheck = quest;
                button.EventForNotActive.AddListener(() => refused++);
            });
            play.Host.Frame();

            // Before the quest is done, the link reports false and its camera keeps priority 10.
            // Using the button fires EventForNotActive once instead of activating it.
            Assert.False(linked.CheckQuest());
            Assert.Equal(10, linked.Cam.Priority);
            play.Use(button.gameObject);
            Assert.Equal(1, refused);
            Assert.False(button.Activated);

            // Two nuts are what Gear Place takes, as the drop from three to one in the first test
            // shows.
            GameData_Saver.Instance.LocalProgressData.Coins_Amount = 2;
            play.PickUp(GameObject.Find("small_gear"));
            play.Use(quest.gameObject);
            Assert.True(linked.CheckQuest());
            play.Use(button.gameObject);
            Assert.True(button.Activated);
            // After 5.1 seconds the button is no longer activated, and the linked camera has
            // dropped to priority 1.
            play.Host.Run(5.1f);
            Assert.False(button.Activated);
            Assert.Equal(1, linked.Cam.Priority);
        }
    }

    [Fact]
    public void TheMechanismArtifactReturnsTheLocationsItems()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject gear = GameObject.Find("small_gear");
            play.PickUp(gear);
            Mechanism_Artifact artifact = null;
            play.Host.Build(() =>
            {
                artifact = Scenes.Make("Artifact").AddComponent<Mechanism_Artifact>();
                artifact.gameObject.AddComponent<SphereCollider>().isTrigger = true;
                artifact.SceneReloaderTrigger = Scenes.Make("Reloader").transform;
            });
            play.Host.Frame();
            // The robot is moved first because the reloader trigger is expected to appear at the
            // robot's position.
            Robot.transform.position = new Vector3(7f, 1f, 7f);

            play.Use(artifact.gameObject);

            Assert.True(Robot.AreHandsEmpty());
            // Using the artifact empties the robot's hands and puts the gear back at (3, 0.5, 3).
            Assert.Equal(new Vector3(3f, 0.5f, 3f), gear.transform.position);
            Assert.True(artifact.SceneReloaderTrigger.gameObject.activeSelf);
            Assert.Equal(new Vector3(7f, 1f, 7f), artifact.SceneReloaderTrigger.position);
        }
    }
}
