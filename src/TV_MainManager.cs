/*
 * At start, shows or hides the whole TV creature group depending on whether GameProgress[0] equals
 * 1. It also offers calls to toggle that group or to deactivate each listed TvGuy one by one.
 */
using UnityEngine;

public class TV_MainManager : MonoBehaviour
{
    public GameObject[] TvGuys;
    public static TV_MainManager instance;
    public GameObject TV_Objects_Holder;
    
    void Start()
    {
        instance = this;
        if(GameData_Saver.Instance.LocalProgressData.GameProgress[0]==1)
        {
            EnableTV_Guys();
        }
        else
        {
            DisableTV_Guys();
        }
    }
    public void EnableTV_Guys()
    {
        TV_Objects_Holder.SetActive(true);
    }

    public void DisableTV_Guys()
    {
        TV_Objects_Holder.SetActive(false);
    }
    public void DisableAllTvGuys()
    {
        foreach(GameObject TvGuy in TvGuys)
        {
            TvGuy.SetActive(false); 
        }
    }



}
