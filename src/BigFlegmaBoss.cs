/*
 * Keeps a boss's killed flag in PlayerPrefs under CreatureID. On start a stored 1 hides the boss;
 * otherwise it joins the shared PrefsSaver event, so SavePrefs writes Killed back whenever that
 * event fires. Two AntiFlegma trigger hits kill it, which sets Killed, unlocks an achievement and
 * plays the death animation. A Player contact starts the attack animation only while Robot_Flegm
 * is below 8.
 */
using UnityEngine;

public class BigFlegmaBoss : MonoBehaviour
{
    Animator ThisAnim;
    int Killed;
    public string CreatureID;
    /// <summary>
    /// Counts down once per AntiFlegma hit, and Die runs only when it reaches exactly 0, so a third
    /// hit takes it to -1 without calling Die again.
    /// </summary>
    int HP = 2;
    // Start is called before the first frame update
    void Start()
    {
        ThisAnim = GetComponent<Animator>();
        if (PlayerPrefs.HasKey(CreatureID))
        {
            if(PlayerPrefs.GetInt(CreatureID)==1)
            {
                gameObject.SetActive(false);
                return;
            }
        }
        else
        {
            PlayerPrefs.SetInt(CreatureID, 0); 
        }
        // Subscribed every Start of a living boss and removed in OnDisable, so a hidden boss never
        // writes its state back.
        Data_PersistenceChecker.PrefsSaver += SavePrefs;
    }
    private void OnDisable()
    {
        Data_PersistenceChecker.PrefsSaver -= SavePrefs;
    }
    public void SavePrefs()
    {
        PlayerPrefs.SetInt(CreatureID, Killed);
    }
    public void Die()
    {
        Killed = 1;
        GetComponent<UnlockAchievement>().Unlock();
        ThisAnim.SetTrigger("Dead");
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("AntiFlegma"))
        {
            HP--;
            if(HP==0)
            {
                Die();
            }
        }
       else if (other.CompareTag("Player"))
        {
            if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm < 8)
            {
                ThisAnim.SetBool("Attack", true);
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ThisAnim.SetBool("Attack", false);
        }
    }
}
