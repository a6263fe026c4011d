/*
 * Holds a character's sound effects and plays them from public methods on the object that carries
 * its Animator and AudioSources. It also sets Player_Movement's double-jump flag and its
 * user-input switch, and keeps the current footstep sound, which AudioSurface swaps through
 * SetSteps and ExitSpecialSteps.
 */
using UnityEngine;

public class FX_Anim_Sync : MonoBehaviour
{
    [Header("Audio")]
    public AudioFX DefaultStepsSound;
    AudioFX CurrentStepsSound;
    public AudioFX Jump;
    public AudioFX Deny;

    [Header("Flegma Robot")]
    public AudioFX DeathBlast;

    /// <summary>
    /// Sources are used by fixed slot: 0 and 1 for left and right steps, 2 for the run loop, 3 for
    /// stealth, 4 for jump and 5 for deny, so at least six must be attached.
    /// </summary>
    AudioSource[] Audio;
    // Use this for initialization
    void Awake()
    {
        // Steps use the default sound until a surface replaces it.
        CurrentStepsSound = DefaultStepsSound;
        Audio = GetComponents<AudioSource>();
    }

    public void CanMakeDoubleJump()
    {
        print("DADADDA");
        GetComponentInParent<Player_Movement>().CanMakeDoubleJump = true;
    }

    public void CannotMakeDoubleJump()
    {
        GetComponentInParent<Player_Movement>().CanMakeDoubleJump = false;
    }

    public void Landed()
    {
        GetComponent<Animator>().SetBool("JumpB", false);
        GetComponentInParent<Player_Movement>().CanMakeDoubleJump = false;
    }

    public void PlayStepL()
    {
        CurrentStepsSound.Play(Audio[0]);
    }
    public void PlayStepR()
    {
        CurrentStepsSound.Play(Audio[1]);
    }
    public void StartRun()
    {
        if (!Audio[2].isPlaying)
            Audio[2].Play();
    }

    public void EndRun()
    {
        if (Audio[2].isPlaying)
            Audio[2].Stop();
    }

    public void EnterStealth()
    {
        Audio[3].Play();
    }

    public void PlayJump()
    {
        Jump.Play(Audio[4]);
    }

    public void SetSteps(AudioFX NewSteps)
    {
        if (NewSteps != CurrentStepsSound)
            CurrentStepsSound = NewSteps;
    }
    public void ExitSpecialSteps()
    {
        CurrentStepsSound = DefaultStepsSound;
    }
    public void PlayDeny()
    {
        Deny.Play(Audio[5]);
    }

    public void AllowLoadLabyrinth()
    {
        Player_Movement.instance.AllowLoadLabyrinth();
    }

    public void EnableInputPlayer()
    {
        Player_Movement.UserInput = true;
    }

    public void PlayBlastDeath()
    {
        // This shares slot 0 with the left step, so it cuts off any step sound playing there.
        DeathBlast.Play(Audio[0]);
    }
}
