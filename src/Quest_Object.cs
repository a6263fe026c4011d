/*
 * Runs a quest spot that completes when every required slot holds an item with the matching ID and
 * the nut cost is settled. Items arrive in one of two ways: the player activates the spot with
 * matching items in hand, or items fall into its trigger during the first three seconds after
 * Start. GiveObjectBack removes one item. FinalCheck recomputes Activated from slots and nuts,
 * runs the activation or deactivation effect and refreshes the requirement UI. Nut state, and
 * build state for Buildable_Stuff, are saved to PlayerPrefs under ID-based keys through the shared
 * PrefsSaver event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Quest_Object : Activatable_Quest_Object
{
    /// <summary>
    /// Id is matched against a CommonObject's ID. The slot counts as filled once GhostOfObject has
    /// any child, and the ghost's Renderer stays hidden while it is filled.
    /// </summary>
    [Serializable]
    public struct Requered_Object
    {
        [SerializeField]
        public string Id;
        [SerializeField]
        public Transform GhostOfObject;
    }

    [SerializeField]
    public Requered_Object[] Objects_Need;

    //пакуны
    public int Requered_Nuts_Amount;
    /// <summary>
    /// Set when the cost is paid, or when a load or an activation finds that the cost is zero or
    /// less.
    /// </summary>
    bool NutsGetted;
    public CanvasGroup NutCoin;

    //для сейва
    [Header("For Saving")]
    public string ID;
    int value_coins;
    protected int Builded;

    [Header("Камеры")]
    public CinemachineVirtualCamera Cam;

    public UnityEvent OnActivate;
    public UnityEvent OnDiactivate;

    public bool ActivateOnStartTest;

    public Req_ObjectsCanvas Req_Canvas_Obj;

    /// <summary>
    /// While true, OnTriggerEnter places matching items by itself; TimeToCheckClosed clears it
    /// three seconds after Start.
    /// </summary>
    protected bool CheckingOfLoadedObjects = true;
    bool Started;

    public void Start()
    {
        // The test flag runs the activation effect at once and skips loading, the save
        // subscription and the timer. Started therefore stays false, so OnEnable never subscribes,
        // and CheckingOfLoadedObjects stays true.
        if (ActivateOnStartTest)
        {
            ShowEffectOfActivation();
            return;
        }

        // LoadPrefs runs before the Req_Canvas_Obj lookup below, so its FinalCheck only refreshes
        // a canvas that was already assigned.
        LoadPrefs();

        if(Req_Canvas_Obj == null)
        {
            Req_Canvas_Obj = GetComponentInChildren<Req_ObjectsCanvas>();
        }

        Data_PersistenceChecker.PrefsSaver += SavePrefs;
        Started = true;
        Invoke("TimeToCheckClosed", 3f);
    }

    /// <summary>
    /// Start makes the first save subscription; this makes it again after an OnDisable.
    /// </summary>
    private void OnEnable()
    {
        if (Started)
        {
            Data_PersistenceChecker.PrefsSaver += SavePrefs;
        }
    }

    void TimeToCheckClosed()
    {
        CheckingOfLoadedObjects = false;
    }

    public virtual void SpecialForBus() { }

    public void SavePrefs()
    {
        // Example: an unpaid cost of 3 saves 0, while a cost of 0 saves 1 even before any
        // activation, so a later load restores NutsGetted as true.
        if (NutsGetted)
        {
            value_coins = 1;
        }
        //если еще не было найдено
        else
        {
            if(Requered_Nuts_Amount > 0)
            {
                value_coins = 0;
            }
            else
            {
                value_coins = 1;
            }            
        }
        // Only a Buildable_Stuff subclass also stores Builded under ID + "_Build". Both keys
        // depend on ID being unique for each quest object.
        if (this is Buildable_Stuff)
        {
            PlayerPrefs.SetInt(ID + "_Build", Builded);
        }
        PlayerPrefs.SetInt(ID + "_coin", value_coins);
    }
    public void LoadPrefs()
    {
        // A stored 0 still maps to paid when Requered_Nuts_Amount is zero or less. A missing key
        // instead writes the initial values and does not run FinalCheck.
        if (PlayerPrefs.HasKey(ID + "_coin"))
        {
            value_coins = PlayerPrefs.GetInt(ID + "_coin");
            if (value_coins == 1)
            {
                NutsGetted = true;
            }
            else
            {
                //если у квеста требуется хотя бы одна гайка
                if(Requered_Nuts_Amount > 0)
                {
                    NutsGetted = false;
                }
                //если у квеста вообще не требуется гаек
                else
                {
                    NutsGetted = true;
                }
            }
            FinalCheck();
        }
        else
        {
            SavePrefs();
        }
    }



    /// <summary>
    /// Removes only the first filled slot in array order, calling Lose on its item and showing the
    /// ghost again. With no filled slot nothing is removed, but FinalCheck still runs.
    /// </summary>
    public override void GiveObjectBack()
    {
        base.GiveObjectBack();

        //Обрабатываем для того, чтобы выбрать объект с тем же ID и правильно вернуть обратно
        for (int i = 0; i < Objects_Need.Length; i++)
        {
            if(Objects_Need[i].GhostOfObject.childCount > 0)
            {
                Objects_Need[i].GhostOfObject.GetChild(0).GetComponent<CommonObject>().Lose();

                Objects_Need[i].GhostOfObject.GetComponent<Renderer>().enabled = true;
                break;
            }
        }

        FinalCheck();
    }

    public override void ActivateObject()
    {
        base.ActivateObject();
        CheckForCompletetion();
    }

    public override void ShowNutCoins()
    {
        // The cost label appears only while the cost is unpaid. The UICamera-tagged camera is
        // enabled whenever either panel is shown, and CloseNutCoins disables it.
        if (!NutsGetted && NutCoin != null)
        {
            NutCoin.GetComponentInChildren<Text>().text = Requered_Nuts_Amount.ToString();
            NutCoin.alpha = 1;
            GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = true;
        }

        if (Req_Canvas_Obj != null)
        {
            Req_Canvas_Obj.GetComponent<CanvasGroup>().alpha = 1;
            GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = true;
        }
    }
    public override void CloseNutCoins()
    {
        if (NutCoin != null)
        {
            NutCoin.alpha = 0;
            GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = false;
        }
        if (Req_Canvas_Obj != null)
        {
            Req_Canvas_Obj.GetComponent<CanvasGroup>().alpha = 0;
            GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().enabled = false;
        }
    }

    public void FinalCheck()
    {
        // Example: with two slots, one filled, and nuts paid, the result is false. With an empty
        // Objects_Need, only the nut flag decides.
        bool CheckHelper = true;
        for (int i = 0; i < Objects_Need.Length; i++)
        {
            if(Objects_Need[i].GhostOfObject.childCount == 0)
            {
                CheckHelper = false;
                break;
            }
        }
        if (CheckHelper)
        {
            CheckHelper = NutsGetted;
        }

        //последняя проверка
        if (CheckHelper)
        {
                // The effect runs on every call, not only on a change, so OnActivate, the camera
                // switch and the achievement unlock repeat whenever a complete quest is checked
                // again.
                ShowEffectOfActivation();
        }
        else
        {
            ShowEffectOfDeActivation();
        }
        Activated = CheckHelper;

        if (Req_Canvas_Obj != null)
        {
            // Holds one bool per slot in Objects_Need order, true when the slot is filled.
            List<bool> helper = new List<bool>();
            foreach (var item in Objects_Need)
            {
                if(item.GhostOfObject.childCount > 0)
                {
                    helper.Add(true);
                }
                else
                {
                    helper.Add(false);
                }
            }
            Req_Canvas_Obj.UpdateUI(helper);
        }
    }

    private void CheckForCompletetion()
    {
        //если еще не было найдено
        if (!NutsGetted)
        {
            // With a positive cost the nuts are charged here, before any held item is checked, so
            // payment can happen even when nothing held fits.
            if(Requered_Nuts_Amount > 0)
            {
                if (!NutsGetted)
                {
                    CheckForNuts();
                }
            }
            else
            {
                NutsGetted = true;
            }            
        }

        //если в руках у него есть этим квестом необходимые объекты

        CommonObject Right = null;
        CommonObject Left = null;

        // A held item is the hand holder's second child, so a holder with one child or none counts
        // as empty.
        if (PlayerNearby.GetComponent<Player_Movement>().HandHolderRight.childCount > 1)
        {
            Right = PlayerNearby.GetComponent<Player_Movement>().HandHolderRight.GetChild(1).GetComponent<CommonObject>();
        }
        if (PlayerNearby.GetComponent<Player_Movement>().HandHolderLeft.childCount > 1)
        {
            Left = PlayerNearby.GetComponent<Player_Movement>().HandHolderLeft.GetChild(1).GetComponent<CommonObject>();
        }

        if(Left == null && Right == null)
        {
            PlayerNearby.GetComponent<Player_Movement>().DenyAnimation();
        }


        // Right is tried before Left for each slot. A placed item is set to null, so it fills at
        // most one slot, and the childCount check keeps the left item out of a slot the right one
        // has just filled. item is a struct copy, but GhostOfObject is a Transform reference, so
        // the reparenting changes the real slot.
        foreach (var item in Objects_Need)
        {
            if (Right != null && item.Id == Right.ID && item.GhostOfObject.childCount == 0)
            {
                PlayerNearby.GetComponent<Player_Movement>().EmptyHand(2);

                Right.transform.SetParent(item.GhostOfObject);
                Right.Placed();
                Right = null;
                item.GhostOfObject.GetComponent<Renderer>().enabled = false;
            }
            if (Left != null && item.Id == Left.ID && item.GhostOfObject.childCount == 0)
            {
                PlayerNearby.GetComponent<Player_Movement>().EmptyHand(1);

                Left.transform.SetParent(item.GhostOfObject);
                Left.Placed();
                Left = null;
                item.GhostOfObject.GetComponent<Renderer>().enabled = false;
            }
        }

        // Any item still held after every slot was tried triggers the deny animation. FinalCheck
        // below recomputes Activated anyway.
        if (Left != null || Right != null)
        {
            PlayerNearby.GetComponent<Player_Movement>().DenyAnimation();
            Activated = false;
        }

        FinalCheck();
    }

    //for override
    protected virtual void ShowEffectOfActivation()
    {
        Activated = true;
        OnActivate.Invoke();
        if (Cam != null)
        {
            Cam.Priority = 11;
            Invoke("ReturnCamPriority", 4f);
        }
        if (GetComponent<UnlockAchievement>() != null)
        {
            GetComponent<UnlockAchievement>().Unlock();
        }
    }
    void ReturnCamPriority()
    {
        Cam.Priority = 1;
    }

    protected virtual void ShowEffectOfDeActivation()
    {
        OnDiactivate.Invoke();
    }
    public void NoNeedTobeActivated()
    {
        Activated = false;
    }

    private void OnDisable()
    {
        Data_PersistenceChecker.PrefsSaver -= SavePrefs;
    }


    void CheckForNuts()
    {
        // Pays only when the saved coin total covers the full cost. For example, 5 coins against a
        // cost of 3 passes 3 to PlayerStats.MinusGaika and closes the coin UI, while 2 coins
        // leaves NutsGetted false and calls ShowGaikaDeny.
        if (!NutsGetted)
        {
            //если хватает гаек, то забирает их и закрывает требуемость
            if (GameData_Saver.Instance.LocalProgressData.Coins_Amount >= Requered_Nuts_Amount)
            {
                if(GetComponent<AudioSource>() != null)
                {
                    GetComponent<AudioSource>().Play();
                }
                
                PlayerStats.MinusGaika(Requered_Nuts_Amount);
                NutsGetted = true;

                CloseNutCoins();
            }
            //если не хватает - то показывает крестик
            else
            {
                PlayerStats.ShowGaikaDeny();
            }
        }
    }



    /// <summary>
    /// Returns true when any slot with this ID is still empty; ReturnIndexOfID then picks the first
    /// such slot.
    /// </summary>
    bool CheckForID(string ID)
    {
        bool helper = false;
        for (int i = 0; i < Objects_Need.Length; i++)
        {
            if (Objects_Need[i].Id == ID && Objects_Need[i].GhostOfObject.childCount == 0)
            {
                helper = true;
            }
        }
        return helper;
    }
    int ReturnIndexOfID(string ID)
    {
        for (int i = 0; i < Objects_Need.Length; i++)
        {
            if (Objects_Need[i].Id == ID && Objects_Need[i].GhostOfObject.childCount == 0)
            {
                return i;
            }
        }
        return 0;
    }

    private void OnTriggerEnter(Collider other)
    {
        //нужно только для тех кто не имеет RespawnHandler
        base.OnTriggerEnter(other);

        // Only items that are not Activated and arrive while CheckingOfLoadedObjects is true are
        // handled. FinalCheck runs for each such item, whether it matched or not.
        if (CheckingOfLoadedObjects && other.GetComponent<CommonObject>() != null && !other.GetComponent<CommonObject>().Activated)
        {
            CommonObject SoughtItem = other.GetComponent<CommonObject>();
            if (CheckForID(SoughtItem.ID))
            {
                int Index = ReturnIndexOfID(SoughtItem.ID);
                SoughtItem.DisableRigidbody();
                SoughtItem.transform.SetParent(Objects_Need[Index].GhostOfObject);
                SoughtItem.Placed();
                Objects_Need[Index].GhostOfObject.GetComponent<Renderer>().enabled = false;
            }
            FinalCheck();
        }
    }
}
