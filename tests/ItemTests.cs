/*
 * Tests for picking up, showing, using and dropping items with the robot's two hands. Pick-ups go
 * either through Host.Enter plus an Activate tap or through the Play.PickUp helper. The first item
 * lands in HandHolderLeft and the next in HandHolderRight, and the WhatObjectInHand icons follow.
 * Dropped items go back under Objects_Database with their physics restored.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>Carrying items.</summary>
public class ItemTests
{
    static Player_Movement Robot { get { return Player_Movement.instance; } }

    [Fact]
    public void ItemsArePickedUpLeftThenRightShownAndDroppedWithPhysicsBack()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject gear = GameObject.Find("small_gear");
            GameObject umbrella = GameObject.Find("Umbrella");
            WhatObjectInHand icons = WhatObjectInHand.instance;

            play.Host.Enter(Robot.gameObject, gear);
            play.Host.Tap("Activate");
            // Pick-up takes time: at 0.3 the gear's parent is not the robot itself, and by 0.6 it
            // sits in the left holder.
            play.Host.Run(0.3f);
            Assert.Null(gear.transform.parent.GetComponent<Player_Movement>());
            play.Host.Run(0.3f);
            Assert.Equal(Robot.HandHolderLeft, gear.transform.parent);
            // LR_Images[0] is the left-hand icon; its sprite becomes SmallGear and it turns
            // visible.
            Assert.Equal(icons.SmallGear, icons.LR_Images[0].sprite);
            Assert.True(icons.LR_Images[0].color.a > 0f);
            play.Host.Exit(Robot.gameObject, gear);

            play.PickUp(umbrella);
            Assert.Equal(Robot.HandHolderRight, umbrella.transform.parent);
            Assert.False(Robot.AreHandsEmpty());

            // DropLeftHand returns the gear to Objects_Database with a non-kinematic rigidbody and
            // an enabled SphereCollider, and hides the icon.
            play.Host.Tap("DropLeftHand");
            play.Host.Frame();
            Assert.Equal(Objects_Database.Instance.transform, gear.transform.parent);
            Assert.False(gear.GetComponent<Rigidbody>().isKinematic);
            Assert.True(gear.GetComponent<SphereCollider>().enabled);
            Assert.Equal(0f, icons.LR_Images[0].color.a);
            Assert.True(Robot.AreHandsEmpty());
        }
    }

    [Fact]
    public void HeldItemsAreUsedWithTheActivateHandButtons()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject umbrella = GameObject.Find("Umbrella");
            GameObject bomb = GameObject.Find("AntiBomb");
            // With EnableOnlyInHands set and its AudioSource removed, each ActivateLeftHand tap
            // flips the umbrella's Activate bool. Dropping it after a third tap leaves the bool
            // false.
            umbrella.GetComponent<Umbrella_Shield>().EnableOnlyInHands = true;
            Object.Destroy(umbrella.GetComponent<AudioSource>());
            play.PickUp(umbrella);
            play.PickUp(bomb);

            play.Host.Tap("ActivateLeftHand");
            play.Host.Frame();
            Assert.True(umbrella.GetComponent<Animator>().GetBool("Activate"));
            play.Host.Tap("ActivateLeftHand");
            play.Host.Frame();
            Assert.False(umbrella.GetComponent<Animator>().GetBool("Activate"));
            play.Host.Tap("ActivateLeftHand");
            play.Host.Frame();
            play.Host.Tap("DropLeftHand");
            play.Host.Frame();
            Assert.False(umbrella.GetComponent<Animator>().GetBool("Activate"));

            // The bomb leaves the hand after a delay: it is still in the right holder at 2.9 and
            // gone by 3.1, with its explosion trigger on and AntiBombCounter at 1. Half a unit
            // later the trigger is off and the bomb is kinematic.
            play.Host.Tap("ActivateRightHand");
            play.Host.Run(2.9f);
            Assert.Equal(Robot.HandHolderRight, bomb.transform.parent);
            play.Host.Run(0.2f);
            Assert.True(Robot.AreHandsEmpty());
            Assert.True(bomb.GetComponent<AntiFlegma_Bomb>().TriggerExplosion.enabled);
            Assert.Equal(1, PlayerPrefs.GetInt("AntiBombCounter"));
            play.Host.Run(0.5f);
            Assert.False(bomb.GetComponent<AntiFlegma_Bomb>().TriggerExplosion.enabled);
            Assert.True(bomb.GetComponent<Rigidbody>().isKinematic);
        }
    }

    [Fact]
    public void PickingUpTheBeetleStopsItsAI()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject beetle = GameObject.Find("Beetle");
            Assert.True(beetle.GetComponent<Beetle>().enabled);

            // Holding the beetle disables its Beetle and NavMeshAgent components. Activating it
            // plays its sound without re-enabling Beetle, and dropping it re-enables Beetle.
            play.PickUp(beetle);

            Assert.False(beetle.GetComponent<Beetle>().enabled);
            Assert.False(beetle.GetComponent<NavMeshAgent>().enabled);
            play.Host.Tap("ActivateLeftHand");
            play.Host.Frame();
            Assert.False(beetle.GetComponent<Beetle>().enabled);
            Assert.True(beetle.GetComponent<AudioSource>().isPlaying);

            play.Host.Tap("DropLeftHand");
            play.Host.Frame();
            Assert.True(beetle.GetComponent<Beetle>().enabled);
        }
    }

    [Fact]
    public void TheDeadZoneReturnsAnItemToItsDefaultPlace()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject gear = GameObject.Find("small_gear");
            // Moved far below the level and entered into the Dead Zone, the gear is put back at
            // (3, 0.5, 3).
            gear.transform.position = new Vector3(0f, -60f, 0f);

            play.Host.Enter(gear, GameObject.Find("Dead Zone"));

            Assert.Equal(new Vector3(3f, 0.5f, 3f), gear.transform.position);
        }
    }
}
