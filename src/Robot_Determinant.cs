/*
 * Applies saved robot upgrades at Start: each Upgrades entry is shown or hidden by the matching
 * RobotUpgrade save slot. Slot 0 grants Electricity1, slots 1 and 2 together grant AcidImmune, and
 * Death spawns the death particle at the robot.
 */
using UnityEngine;
public class Robot_Determinant : MonoBehaviour
{
    [Header("Particles")]
    public GameObject DeathParticle;
    [Header("Upgrades")]
    public Transform[] Upgrades;
    public bool Electricity1;
    public bool AcidImmune;
    public bool Floating;
    public static Robot_Determinant Instance;
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        CheckForNewUpgrades();
        
    }
    public void CheckForNewUpgrades()
    {
        // RobotUpgrade needs at least Upgrades.Length entries, and at least three for the checks
        // below.
        for (int i = 0; i < Upgrades.Length; i++)
        {
            if (GameData_Saver.Instance.LocalProgressData.RobotUpgrade[i] == 1)
            {
                Upgrades[i].gameObject.SetActive(true);
            }
            else
            {
                Upgrades[i].gameObject.SetActive(false);
            }
        }
        // These flags are only set to true here, never cleared when a slot is 0.
        if (GameData_Saver.Instance.LocalProgressData.RobotUpgrade[0] == 1)
        {
            Electricity1 = true;
        }
       if (GameData_Saver.Instance.LocalProgressData.RobotUpgrade[1] == 1 &&  GameData_Saver.Instance.LocalProgressData.RobotUpgrade[2] == 1)
        {
            AcidImmune = true;
        }

    }
   public void Death()
    {
        Instantiate(DeathParticle, transform.position, DeathParticle.transform.rotation);
    }
    void Update()
    {
        
    }
}
