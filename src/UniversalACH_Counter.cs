/*
 * Counts events in a PlayerPrefs integer under PlayerPrefsID and unlocks this object's achievement
 * when the count equals TriggerAmount exactly, so later calls pass that count without unlocking
 * again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UniversalACH_Counter : MonoBehaviour
{
    public string PlayerPrefsID;
    public int TriggerAmount;

    

    void OnEnable()
    { 
        if (PlayerPrefs.HasKey(PlayerPrefsID) == false)
        {
            PlayerPrefs.SetInt(PlayerPrefsID, 0);
        }
    }
    public void AddProgress()
    {
        int currentPP = PlayerPrefs.GetInt(PlayerPrefsID);
        currentPP++;
        PlayerPrefs.SetInt(PlayerPrefsID, currentPP);
        if (currentPP == TriggerAmount)
        {
            GetComponent<UnlockAchievement>().Unlock();
        }
    }
}
