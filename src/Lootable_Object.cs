using UnityEngine;

/// <summary>
/// Container that reveals LootInside once and stores 1 under ID in PlayerPrefs when looted.
/// </summary>
public class Lootable_Object : Activatable_Object
{
    public string ID;
    public string ObjectsToLoot;

    int Found;
    public GameObject LootInside;

    void Start()
    {
        Data_PersistenceChecker.PrefsSaver += SavePrefs;
        // A saved 1 disables the trigger collider and flare so it cannot be looted again, and is
        // saved again as 1. LootInside is not touched here.
        if (PlayerPrefs.HasKey(ID))
        {
            if(PlayerPrefs.GetInt(ID) == 1)
            {
                Found = 1;
                GetComponent<SphereCollider>().enabled = false;
                GetComponent<LensFlare>().enabled = false;
            }
        }
        Invoke("SearchForLoot", 1);
    }

    public void SearchForLoot()
    {
    }

    public void SavePrefs()
    {
        // Found stays 0 until activation or a stored 1, so saving before looting writes 0.
        PlayerPrefs.SetInt(ID, Found);
    }

    public override void ActivateObject()
    {
        SearchForLoot();
        LootInside.SetActive(true);
        Found = 1;
        GetComponent<AudioSource>().Play();
        GetComponent<LensFlare>().enabled = false;
        base.ActivateObject();
    }

    private void OnDisable()
    {
        // Mirrors the subscription in Start.
        Data_PersistenceChecker.PrefsSaver -= SavePrefs;
    }
}
