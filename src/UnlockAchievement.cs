/*
 * Marks one achievement as earned by setting its flag to 1 on the Achievments singleton, which
 * reports it to Steam in a later Update once stats have arrived. Unlock is reached from other
 * scripts, from the player entering this trigger, or one second after the object is enabled,
 * depending on the two flags.
 */
using UnityEngine;

public class UnlockAchievement : MonoBehaviour
{
    public Achievement CurrentAchievment;
    public bool UnlockByTrigger;
    public bool UnlockByOnEnable;
    void Start()
    {
        
    }
    void OnEnable()
    {
        // Each enable schedules another call; repeats only set a flag that is already 1.
        if(UnlockByOnEnable) { Invoke("Unlock", 1f); }
    }

    void OnTriggerEnter(Collider otherCollider)
    {
        if (otherCollider.CompareTag("Player") && UnlockByTrigger)
        {
            Unlock();
        }
    }


    /// <summary>
    /// Needs Achievments.instance to exist, and enum values not listed here are ignored. Each case
    /// sets the field that Achievments.Update checks for the same enum value, so adding an
    /// achievement needs a field, a case here and a case there.
    /// </summary>
    public void Unlock()
    {
        switch (CurrentAchievment)
        {
            case Achievement.ACH_ELECTRO:
                Achievments.instance.ElectroUpgrade = 1;
                break;
            case Achievement.ACH_BOMB:
                Achievments.instance.AntiBomb = 1;
                break;
            case Achievement.ACH_VAGON:
                Achievments.instance.Vagonetka = 1;
                break;
            case Achievement.ACH_CLOTH:
                Achievments.instance.Trendy = 1;
                break;
            case Achievement.ACH_TV:
                Achievments.instance.DisturbingIdeas = 1;
                break;
            case Achievement.ACH_GAIKI:
                Achievments.instance.Nuts = 1;
                break;
            case Achievement.ACH_CHARGE:
                Achievments.instance.ElectroCharge30 = 1;
                break;
            case Achievement.ACH_MECHANISM:
                Achievments.instance.Mechanism = 1;
                break;
            case Achievement.ACH_HAZARD:
                Achievments.instance.HazardRobot = 1;
                break;
            case Achievement.ACH_DEATH:
                Achievments.instance.FirstDeath = 1;
                break;
            case Achievement.ACH_SNAIL:
                Achievments.instance.Snails = 1;
                break;
            case Achievement.ACH_MONSTER:
                Achievments.instance.BaseMonster = 1;
                break;
            case Achievement.ACH_WORLDHAZARD:
                Achievments.instance.WorldHazard = 1;
                break;
            case Achievement.ACH_DEADWORLD:
                Achievments.instance.DeadWorld = 1;
                break;
            case Achievement.ACH_LABYRINTH:
                Achievments.instance.Labyrinth = 1;
                break;
            case Achievement.ACH_FINALLE:
                Achievments.instance.Finalle = 1;
                break;
            case Achievement.ACH_BADFINALLE:
                Achievments.instance.BadFinalle = 1;
                break;
            case Achievement.ACH_LONY:
                Achievments.instance.Lony = 1;
                break;
        }


    }
}
