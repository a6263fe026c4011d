/*
 * Covers robot upgrades: the charge upgrade pickup and the Ability input, acid damage and
 * immunity, and collectible outfits with their achievement and how they persist. Pickup builds the
 * shared pickup object. The tests drive pickups through play.Use, taps and timed runs, then read
 * progress data, robot parts and animator triggers.
 */
using Cinemachine;
using UnityEngine;
using Xunit;

/// <summary>Upgrades, the ability and outfits.</summary>
public class UpgradeTests
{
    /// <summary>
    /// Shorthand for the Player_Movement singleton, which is the robot being tested.
    /// </summary>
    static Player_Movement Robot { get { return Player_Movement.instance; } }

    /// <summary>
    /// Builds a trigger sphere with a mesh renderer, an audio source and a child icon sprite, and
    /// adds T last. Unity runs T's Awake when it is added, so these components already exist by
    /// then.
    /// </summary>
    static T Pickup<T>(string name) where T : Component
    {
        GameObject pickup = Scenes.Make(name);
        pickup.AddComponent<SphereCollider>().isTrigger = true;
        pickup.AddComponent<MeshRenderer>();
        pickup.AddComponent<AudioSource>();
        Scenes.Make(name + " Icon", pickup.transform).AddComponent<SpriteRenderer>();
        return pickup.AddComponent<T>();
    }

    [Fact]
    public void TheChargeUpgradeShowsItsPartAndAbilityLaunchesTheCharge()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Upgrade upgrade = null;
            play.Host.Build(() =>
            {
                upgrade = Pickup<Upgrade>("Charge Upgrade");
                Scenes.Make("Upgrade Camera", upgrade.transform).AddComponent<CinemachineVirtualCamera>();
            });
            play.Host.Frame();
            // Before the upgrade is picked up, Ability is refused: the robot's animator gets Deny
            // and the charge collider stays off.
            play.Host.Tap("Ability");
            play.Host.Frame();
            Assert.Contains("Deny", Robot.GetComponentInChildren<Animator>().triggers);
            Assert.False(Robot.Electro_Charge.GetComponent<SphereCollider>().enabled);

            // Using the pickup records upgrade slot 0, sets Electricity1 and shows only the first
            // upgrade part. The pickup's camera rises to priority 11 and its mesh is hidden; 3.1
            // seconds later the camera drops back to priority 0.
            play.Use(upgrade.gameObject);
            Assert.Equal(1, GameData_Saver.Instance.LocalProgressData.RobotUpgrade[0]);
            Assert.True(Robot_Determinant.Instance.Electricity1);
            Assert.True(Robot_Determinant.Instance.Upgrades[0].gameObject.activeSelf);
            Assert.False(Robot_Determinant.Instance.Upgrades[1].gameObject.activeSelf);
            Assert.Equal(11, upgrade.GetComponentInChildren<CinemachineVirtualCamera>().m_Priority);
            Assert.False(upgrade.GetComponent<MeshRenderer>().enabled);
            play.Host.Run(3.1f);
            Assert.Equal(0, upgrade.GetComponentInChildren<CinemachineVirtualCamera>().m_Priority);

            // With the gear in hand, Ability turns on the charge collider, empties the hands and
            // counts one charge in ElectroChargeCounter. The collider is off again 1.1 seconds
            // later.
            play.PickUp(GameObject.Find("small_gear"));
            play.Host.Tap("Ability");
            play.Host.Frame();
            Assert.True(Robot.Electro_Charge.GetComponent<SphereCollider>().enabled);
            Assert.True(Robot.AreHandsEmpty());
            Assert.Equal(1, PlayerPrefs.GetInt("ElectroChargeCounter"));
            play.Host.Run(1.1f);
            Assert.False(Robot.Electro_Charge.GetComponent<SphereCollider>().enabled);

            // Near a safe, Ability does not launch the charge.
            Robot.EnNearSafe();
            play.Host.Tap("Ability");
            play.Host.Frame();
            Assert.False(Robot.Electro_Charge.GetComponent<SphereCollider>().enabled);
        }
    }

    [Fact]
    public void AcidKillsAfterThreeSecondsUnlessTheRobotIsImmune()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            AcidPuddle acid = null;
            play.Host.Build(() =>
            {
                acid = Scenes.Make("Acid").AddComponent<AcidPuddle>();
                acid.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                acid.gameObject.AddComponent<AudioSource>();
                acid.gameObject.AddComponent<AudioSource>();
            });
            play.Host.Frame();

            // Standing in acid for 2.9 seconds and then leaving is survived. Below, a continuous
            // 3.1 second stay is enough to kill the robot.
            play.Host.Enter(Play.Robot, acid.gameObject);
            play.Host.Run(2.9f);
            play.Host.Exit(Play.Robot, acid.gameObject);
            play.Host.Run(0.5f);
            Assert.True(Player_Movement.UserInput);

            // With upgrade slots 1 and 2 set and applied by CheckForNewUpgrades, a 3.5 second stay
            // in acid leaves input intact.
            GameData_Saver.Instance.LocalProgressData.RobotUpgrade[1] = 1;
            GameData_Saver.Instance.LocalProgressData.RobotUpgrade[2] = 1;
            Robot_Determinant.Instance.CheckForNewUpgrades();
            play.Host.Enter(Play.Robot, acid.gameObject);
            play.Host.Run(3.5f);
            Assert.True(Player_Movement.UserInput);

            // Clearing AcidImmune and then leaving and re-entering the acid starts a fresh stay.
            // That stay kills the robot and fires Dead on the death screen.
            Robot_Determinant.Instance.AcidImmune = false;
            play.Host.Exit(Play.Robot, acid.gameObject);
            play.Host.Enter(Play.Robot, acid.gameObject);
            play.Host.Run(3.1f);
            Assert.False(Player_Movement.UserInput);
            Assert.Contains("Dead", Canvas_Director.instance.DeathScreen.triggers);
        }
    }

    [Fact]
    public void OutfitsAreKeptInSkinShownOnTheRobotAndAllOfThemUnlockTheAchievement()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            Cloth_Object[] outfits = new Cloth_Object[3];
            ClothChecker checker = null;
            play.Host.Build(() =>
            {
                // Cloth_Index ties each pickup to the Skin slot and the AllCloths entry with the
                // same index.
                for (int i = 0; i < 3; i++)
                {
                    outfits[i] = Pickup<Cloth_Object>("Outfit " + i);
                    outfits[i].Cloth_Index = i;
                }
                checker = Scenes.Make("Outfit Sign").AddComponent<ClothChecker>();
            });
            play.Host.Frame();
            // With no outfit owned yet, the sign stays active.
            Assert.True(checker.gameObject.activeSelf);

            // Using an outfit records it in Skin, makes it the only outfit shown on the robot,
            // hides the pickup and raises ClothLevel to 1. Trendy stays 0 until all three outfits
            // are owned.
            play.Use(outfits[0].gameObject);
            Assert.Equal(1, GameData_Saver.Instance.LocalProgressData.Skin[0]);
            Assert.True(Cloth_Manager.instance.AllCloths[0].gameObject.activeSelf);
            Assert.False(Cloth_Manager.instance.AllCloths[1].gameObject.activeSelf);
            Assert.False(outfits[0].gameObject.activeSelf);
            Assert.Equal(1, GameData_Saver.Instance.ClothLevel());
            Assert.Equal(0, Achievments.instance.Trendy);

            play.Use(outfits[1].gameObject);
            play.Use(outfits[2].gameObject);
            Assert.Equal(1, Achievments.instance.Trendy);

            // After saving and restarting, the last outfit used, index 2, is shown again. A new
            // ClothChecker deactivates itself now that all three outfits are owned.
            GameData_Saver.Instance.Save();
            play.Restart();
            play.NewGame();
            Assert.True(Cloth_Manager.instance.AllCloths[2].gameObject.activeSelf);
            ClothChecker owned = null;
            play.Host.Build(() => owned = Scenes.Make("Owned Outfit Sign").AddComponent<ClothChecker>());
            play.Host.Frame();
            Assert.False(owned.gameObject.activeSelf);
        }
    }
}
