/*
 * Shows the outfits that saved progress marks as owned. Every cloth is hidden first, then each
 * index i whose Skin entry is 1 is shown, and the clothing achievement unlocks once Skin holds no
 * 0.
 */
using UnityEngine;

public class Cloth_Manager : MonoBehaviour
{
    public Transform[] AllCloths;
    public static Cloth_Manager instance;
    public UnlockAchievement ClothAch;
    
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        DetermineCloth();
    }
    public void DetermineCloth()
    {
        foreach (Transform tr in AllCloths)
        {
            tr.gameObject.SetActive(false);            
        }
        // Skin is read by AllCloths position, so it needs at least AllCloths.Length entries.
        for (int i = 0; i < AllCloths.Length; i++)
        {
            if (GameData_Saver.Instance.LocalProgressData.Skin[i] == 1)
            {
                AllCloths[i].gameObject.SetActive(true);
            }
        }
        if (!GameData_Saver.Instance.LocalProgressData.Skin.Contains(0))
        {
            ClothAch.Unlock();
        }
    }
}
