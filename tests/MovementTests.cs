/*
 * Plays the robot through the Play harness to check walking speed, stealth, jumping, crawl spaces,
 * ledges, hiding, moving platforms and footstep surfaces. Walk holds the Vertical axis and reports
 * how far the robot moved along z. Objects made by play.Zone carry the given component and are
 * driven with Enter and Exit or Collide and Separate. Results are read from Player_Movement, its
 * Animator flags and triggers, the pooled SoundWave objects and the left footstep AudioSource.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The robot's movement.</summary>
public class MovementTests
{
    /// <summary>
    /// The current Player_Movement singleton, fetched on each use.
    /// </summary>
    static Player_Movement Robot { get { return Player_Movement.instance; } }

    /// <summary>
    /// Holds Vertical at full for the given seconds, releases it and runs one more frame before
    /// reading, so the result is the z distance of the whole walk, positive when moving forward.
    /// </summary>
    static float Walk(Play play, float seconds)
    {
        float start = Robot.transform.position.z;
        play.Host.SetAxis("Vertical", 1f);
        play.Host.Run(seconds);
        play.Host.SetAxis("Vertical", 0f);
        play.Host.Frame();
        return Robot.transform.position.z - start;
    }

    [Fact]
    public void TheAxesMoveTheRobotStealthSlowerAndMovingSendsSoundWaves()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // At speed 9, 1.2 seconds is 10.8 units, and the range allows half a unit either way.
            // After stopping, the Walk flag is off and the spawned wave is Middle.
            Assert.InRange(Walk(play, 1.2f), 10.3f, 11.3f);
            Assert.True(Robot.GetComponentInChildren<Animator>().GetBool("Walk") == false);
            GameObject wave = GameObject.Find("SoundWave(Clone)");
            Assert.Equal(WaveType.Middle, wave.GetComponent<SoundWave>().CurrentType);

            play.Host.Tap("Stealth");
            play.Host.Frame();
            Assert.Equal(1, Robot.ReturnInStealth());
            // Stealth divides the distance by 1.7: 10.8 / 1.7 ≈ 6.35, again within half a unit,
            // and some pooled wave is Low.
            Assert.InRange(Walk(play, 1.2f), 10.8f / 1.7f - 0.5f, 10.8f / 1.7f + 0.5f);
            Assert.Contains(Object.FindObjectOfType<Object_Pool>().GetComponentsInChildren<SoundWave>(), w => w.CurrentType == WaveType.Low);
            // After the robot is disabled and re-enabled, a further 2.5-second walk must still
            // leave some pooled wave ahead of the old z.
            Robot.gameObject.SetActive(false);
            Robot.gameObject.SetActive(true);
            float z = Robot.transform.position.z;
            Walk(play, 2.5f);
            Assert.Contains(Object.FindObjectOfType<Object_Pool>().GetComponentsInChildren<SoundWave>(), w => w.transform.position.z > z);
        }
    }

    [Fact]
    public void JumpNeedsGroundAndStandingUpNeedsRoom()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            play.Host.Tap("Jump");
            play.Host.Frame();
            Assert.True(Robot.GetComponentInChildren<Animator>().GetBool("JumpB"));
            Assert.True(play.Host.RunUntil(() => Robot.transform.position.y > 5f, 1f));
            Assert.True(play.Host.RunUntil(() => Robot.transform.position.y < 1.001f, 3f));
            // At x = 200 the speed is 4, the same as in the one-footed ledge test below.
            Robot.transform.position = new Vector3(200f, 1f, 0f);
            play.Host.Frame();
            Assert.Equal(4f, Robot.speed);

            // Ten units up there is no ground, so Jump gives no upward push and the body keeps
            // falling.
            Robot.transform.position = new Vector3(0f, 10f, 0f);
            play.Host.Tap("Jump");
            play.Host.Frame();
            Assert.True(Robot.GetComponent<Rigidbody>().velocity.y < 0f);
            Robot.transform.position = new Vector3(0f, 1f, 0f);

            // With NeedTip set, entering the crawl space while crouched shows the crawl button.
            GameObject crawl = play.Zone<CrawlSpace>("Crawl Space");
            crawl.GetComponent<CrawlSpace>().NeedTip = true;
            play.Host.Tap("Stealth");
            play.Host.Frame();
            play.Host.Enter(Robot.gameObject, crawl);
            Assert.True(Canvas_Director.instance.CrawlButton.gameObject.activeSelf);
            // Inside the crawl space the robot cannot stand: stealth stays 1 and Deny fires.
            play.Host.Tap("Stealth");
            play.Host.Frame();
            Assert.Equal(1, Robot.ReturnInStealth());
            Assert.Contains("Deny", Robot.GetComponentInChildren<Animator>().triggers);
            play.Host.Exit(Robot.gameObject, crawl);
            // Outside, Stealth toggles off and the capsule returns to its full height of 6.5.
            play.Host.Tap("Stealth");
            play.Host.Frame();
            Assert.Equal(0, Robot.ReturnInStealth());
            Assert.Equal(6.5f, Robot.GetComponent<CapsuleCollider>().height);
        }
    }

    [Fact]
    public void AOneFootedLedgeLowersTheSpeed()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            // At x = 200 one leg is on a ledge, so RightLeg is set and speed drops from 9 to 4.
            // Back at x = 0 it returns to 9.
            Robot.transform.position = new Vector3(200f, 1f, 0f);
            play.Host.Frame();
            Assert.Equal(4f, Robot.speed);
            Assert.True(Robot.GetComponentInChildren<Animator>().GetBool("RightLeg"));
            Robot.transform.position = new Vector3(0f, 1f, 0f);
            play.Host.Frame();
            Assert.Equal(9f, Robot.speed);
        }
    }

    [Fact]
    public void HidingRidingAndSurfacesChangeWhatTheyCover()
    {
        using (Play play = new Play())
        {
            play.NewGame();
            GameObject hide = play.Zone<Hide_Trigger>("Bush");
            play.Host.Enter(Robot.gameObject, hide);
            // Hidden needs a short run after entering, but clears on leaving with no frame in
            // between.
            play.Host.Run(0.05f);
            Assert.True(Player_Movement.Hidden);
            play.Host.Exit(Robot.gameObject, hide);
            Assert.False(Player_Movement.Hidden);

            GameObject platform = play.Zone<MagnetSurface>("Platform");
            // While on the magnet platform, shifting the platform 5 along z moves the robot from
            // (0, 1, 0) to (0, 1, 5), and leaving unparents it.
            play.Host.Enter(Robot.gameObject, platform);
            platform.transform.position += new Vector3(0f, 0f, 5f);
            Assert.Equal(new Vector3(0f, 1f, 5f), Robot.transform.position);
            play.Host.Exit(Robot.gameObject, platform);
            Assert.Null(Robot.transform.parent);

            GameObject metal = play.Zone<AudioSurface>("Metal");
            AudioFX clank = ScriptableObject.CreateInstance<AudioFX>();
            clank.Audio_clip = new[] { new AudioClip() };
            metal.GetComponent<AudioSurface>().SurfaceSteps = clank;
            FX_Anim_Sync steps = Robot.GetComponentInChildren<FX_Anim_Sync>();
            AudioSource left = steps.GetComponents<AudioSource>()[0];
            // Entering the metal trigger makes the next left step use the surface clip, and
            // leaving restores DefaultStepsSound.
            play.Host.Enter(Robot.gameObject, metal);
            steps.PlayStepL();
            Assert.Same(clank.Audio_clip[0], left.clip);
            play.Host.Exit(Robot.gameObject, metal);
            steps.PlayStepL();
            Assert.Same(steps.DefaultStepsSound.Audio_clip[0], left.clip);
            // The collision path needs a short run before the surface clip is used, while
            // separating restores the default at once.
            play.Host.Collide(Robot.gameObject, metal);
            play.Host.Run(0.05f);
            steps.PlayStepL();
            Assert.Same(clank.Audio_clip[0], left.clip);
            play.Host.Separate(Robot.gameObject, metal);
            steps.PlayStepL();
            Assert.Same(steps.DefaultStepsSound.Audio_clip[0], left.clip);
        }
    }
}
