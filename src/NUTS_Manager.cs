/*
 * Tracks the scene's Gaika_Coin children and the loot pack objects. It resolves a loot name to its
 * pack and has each coin reload its state after a level load. instance is assigned in Start, not
 * in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NUTS_Manager : MonoBehaviour
{
    public Gaika_Coin[] ArrayOfGaika;

    public GameObject[] Packs;
    public GameObject[] ChestPacks;

    public static NUTS_Manager instance;
    private void Start()
    {
        instance = this;
    }

    public GameObject ReturnLootableObject(string ObjToLootName)
    {
        // Names containing "Chest" are searched among ChestPacks and names containing "Dead" among
        // Packs, by exact object name. Any other name, or no match, returns null.
        if (ObjToLootName.Contains("Chest"))
        {
            foreach (var item in ChestPacks)
            {
                if (item.gameObject.name == ObjToLootName)
                {
                    return item.gameObject;
                }
            }
        }
        else if (ObjToLootName.Contains("Dead"))
        {
            foreach (var item in Packs)
            {
                if (item.gameObject.name == ObjToLootName)
                {
                    return item.gameObject;
                }
            }
        }

        return null;
    }

    private void OnLevelWasLoaded()
    {
        for (int i = 0; i < ArrayOfGaika.Length; i++)
        {
            ArrayOfGaika[i].LoadState();
        }
    }

    /// <summary>
    /// Editor context-menu tool: in child order it renames the coins NUT_0, NUT_1, … and sets their
    /// IDs to Nut0, Nut1, …. It then sets the UniversalACH_Counter's TriggerAmount to the coin
    /// count.
    /// </summary>
    [ContextMenu("Присвоить новые ID")]
    public void AssignNewID()
    {
        ArrayOfGaika = GetComponentsInChildren<Gaika_Coin>();
        for (int i = 0; i < ArrayOfGaika.Length; i++)
        {
            ArrayOfGaika[i].gameObject.name = "NUT_"+ i.ToString();
            ArrayOfGaika[i].ID = "Nut" + i.ToString();
        }
        GetComponent<UniversalACH_Counter>().TriggerAmount = ArrayOfGaika.Length;
    }

    [ContextMenu("Сохранить префы всех объектов")]
    public void SaveAllPrefs()
    {

    }

    
}
