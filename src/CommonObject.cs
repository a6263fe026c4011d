/*
 * A carryable item that keeps its position, hand string, placed flag and location name in one
 * PlayerPrefs string under ID + Unique_NUM. SavePrefs and SaveDefaultPrefs write that string, and
 * LoadPrefs reads it back at start or through CheckObject. Picked, Placed and Lose move the item
 * between hand, spot and floor, and switch its colliders, rigidbody and lens flare to match.
 * ActivateObject hands the item to a nearby player whose hands are empty. Subclasses hook in
 * through the empty virtual methods.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;

public class CommonObject : Activatable_Object
{
    public string ID;
    public string Unique_NUM; // Так же если есть индитификатор - то предмет данный уже является плодом Клонированного префаба
    public string CurrentLocationName;
    public Vector3 Offset;
    public Vector3 RotationOffset;
    public AudioFX PlacedSound;
    public bool PlacedInSpot; // Если объект уже установлен в указанное место
    public bool EnableOnlyInHands;
    public bool ActivatableObject;

    /// <summary>
    /// "_" means not held. Any other value is the string passed to Picked, and LoadPrefs hands it
    /// back to Player_Movement.PlaceObject.
    /// </summary>
    private string Hand_Literal = "_";

    private Rigidbody ThisRigid;
    /// <summary>
    /// Set by OnLocationChange. The next Lose then keeps the hand string instead of resetting it to
    /// "_", and clears this flag.
    /// </summary>
    private bool LoseForLocaSwap;

    [Header("STANDART SPEC")]
    public Vector3 DefaultPos;
    public string DefaultLocation;
    /// <summary>
    /// When true, Start skips loading saved state.
    /// </summary>
    public bool TestObject;
    private void Awake()
    {
        ThisRigid = GetComponent<Rigidbody>();
    }
    void Start()
    {
        if (TestObject == false)
        {
            StartLoad();
        }
    }

    public void DisableRigidbody()
    {
        // The rigidbody is only changed while the object itself is active.
        if (gameObject.activeSelf == true)
        {
            ThisRigid.isKinematic = true;
            ThisRigid.useGravity = false;
        }
    }
    public void EnableRigidbody()
    {
        if (gameObject.activeSelf == true)
        {
            ThisRigid.isKinematic = false;
            ThisRigid.useGravity = true;
            // Velocity is zeroed so leftover motion is not carried into re-enabled physics.
            ThisRigid.velocity = Vector3.zero;
        }
    }

    private void EnableRigidbodyIfPossible()
    {
        // Physics comes back only for an item that is neither placed in a spot nor held. A missing
        // rigidbody is looked up again, except on Beetle_CommonObject.
        if (PlacedInSpot == false && Hand_Literal == "_")
        {
            if (ThisRigid == null)
            {
                if (!(this is Beetle_CommonObject))
                {
                    ThisRigid = GetComponent<Rigidbody>();
                }
            }
            if (ThisRigid != null)
            {
                ThisRigid.isKinematic = false;
                ThisRigid.useGravity = true;
            }
        }
    }

    public void OnLocationChange(string NewLocationName) // Выполняется из Location_Director
    {
        CurrentLocationName = NewLocationName;
        LoseForLocaSwap = true; // Ставим лок , дабы не менять значения - захвата
        SavePrefs();
        
        if(this is AntiFlegma_Bomb)
        {
            BombCheck();
        }
    }

    public virtual void BombCheck()
    {

    }

    // Этот метод проверяет - установлен ли объект до сброса - если нет - то возращаем его в стандартное положение и удаляем все данные 
    public void CheckSpec()
    {
        if (PlacedInSpot == false)
        {
            if (transform.position != DefaultPos)
            {
                transform.position = DefaultPos;
            }
            if (CurrentLocationName != DefaultLocation)
            {
                CurrentLocationName = DefaultLocation;
            }

            SavePrefs();
        }
    }

    public void CheckObject()
    {
        LoadPrefs();

        // Location names are compared with scene names. An item saved in another scene is hidden
        // here.
        if (CurrentLocationName != SceneManager.GetActiveScene().name)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if (GameObject.FindGameObjectWithTag("DeadZone") != null)
            {
                // For example, with the DeadZone at y = -10, an item loaded at y = -12 is put back
                // at DefaultPos.
                if (transform.position.y < GameObject.FindGameObjectWithTag("DeadZone").transform.position.y)
                {
                    transform.position = DefaultPos;
                }
            }
        }

       
    }

    public void StartLoad()
    {
        LoadPrefs();
    }

    public void SavePrefs()
    {
        if (this is AntiFlegma_Bomb)
        {
           BombCheck();
        }

        // Record layout is position|placed|hand|location. Vector3.ToString gives the bracketed
        // "(x, y, z)" form that LoadPrefs strips and splits.
        PlayerPrefs.SetString(ID + Unique_NUM, transform.position.ToString() + "|" + PlacedInSpot.ToString() + "|" + Hand_Literal + "|" + CurrentLocationName);
    }

    public void SaveDefaultPrefs()
    {
        print("Called");
        PlacedInSpot = false;
        Activated = false;
        if (this is AntiFlegma_Bomb)
        {
            BombCheck();
        }
        // Writes the default record but does not move the object or change its hand string or
        // location in memory. The defaults take effect on the next LoadPrefs.
        PlayerPrefs.SetString(ID + Unique_NUM, DefaultPos.ToString() + "|" + false + "|_|" + DefaultLocation);
        print(gameObject.name + " " + PlayerPrefs.GetString(ID + Unique_NUM));
    }
    public void LoadPrefs()
    {
        if (PlayerPrefs.HasKey(ID + Unique_NUM) == true)
        {
            string PositionData = PlayerPrefs.GetString(ID + Unique_NUM);
            string[] PosArray = PositionData.Split('|');

            // Fields are read by position: 0 is position, 1 the placed flag, 2 the hand, 3 the
            // location. A record with fewer than four fields throws here.
            CurrentLocationName = PosArray[3];

            Hand_Literal = PosArray[2];

            // A held item is given back to the player's hand, and its saved position and placed
            // flag are not read.
            if (Hand_Literal != "_")
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Movement>().PlaceObject(this.transform, PosArray[2]);
                DisableEffects();
            }
            else
            {
                // bool.ToString writes "True", so any other text reads as not placed.
                PlacedInSpot = PosArray[1].Contains("True");

                PosArray[0] = PosArray[0].Replace("(", string.Empty);
                PosArray[0] = PosArray[0].Replace(")", string.Empty);

                // After the brackets are removed, "x, y, z" splits on commas. The numbers are
                // written with a dot whatever the device's language, and read back the same way.
                string[] TempVector = PosArray[0].Split(',');
                transform.position = new Vector3(float.Parse(TempVector[0], CultureInfo.InvariantCulture), float.Parse(TempVector[1], CultureInfo.InvariantCulture), float.Parse(TempVector[2], CultureInfo.InvariantCulture));
                EnableRigidbodyIfPossible();
            }
        }
        else
        {
            // With no record yet, the current state is saved so the key exists on the next load.
            SavePrefs();
        }
    }

    public void DisableEffects()
    {
        if (ThisRigid != null)
        {
            ThisRigid.isKinematic = true;
        }

        // Expects a LensFlare in a child and both a SphereCollider and a BoxCollider on this
        // object.
        GetComponentInChildren<LensFlare>().enabled = false;
        GetComponent<SphereCollider>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        ActivateAutomaticEvent();

    }

    public override void ActivateObject()
    {

        // Only a nearby player with empty hands can take the item. Otherwise the player's deny
        // animation plays.
        if (PlayerNearby != null)
        {
            if (PlayerNearby.GetComponent<Player_Movement>().AreHandsEmpty() == true)
            {
                if (ThisRigid != null)
                {
                    ThisRigid.isKinematic = true;
                }

                GetComponentInChildren<LensFlare>().enabled = false;
                GetComponent<SphereCollider>().enabled = false;
                GetComponent<BoxCollider>().enabled = false;
                if (PlayerNearby != null)
                {
                    PlayerNearby.GetComponent<Player_Movement>().PlaceObject(transform);
                }
                ActivateAutomaticEvent();
                base.ActivateObject();
            }
            else if (PlayerNearby != null)
            {
                PlayerNearby.GetComponent<Player_Movement>().DenyAnimation();
            }
        }
    }

    // Метод ActivateObject не сработает если Activated_Object со включенным AutoActivate - в таком случае будет вызыван этот метод
    public void AdditionalCheckForPileOfObjects()
    {
        // No Player_Movement above it in the hierarchy means it is not being carried, so it is
        // armed again: Activated is cleared and the colliders and flare are turned back on.
        if (GetComponentInParent<Player_Movement>() == null)
        {
            Activated = false;
            GetComponentInChildren<LensFlare>().enabled = true;
            GetComponent<SphereCollider>().enabled = true;
            GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void Picked(string R_Or_L)
    {
        Hand_Literal = R_Or_L;

        if (Canvas_Director.instance != null)
        {
            Canvas_Director.instance.ShowHandsTip();
        }

        // Offset and RotationOffset are local values, so they apply relative to whatever parent
        // the item has at this point.
        transform.localPosition = Offset;
        transform.localEulerAngles = RotationOffset;
    }

    public void Placed()
    {
        Hand_Literal = "_";
        // The hook runs before PlacedInSpot is set, so subclasses still see the earlier value.
        ActivateAdvancedObj();
        PlacedInSpot = true;
        if (PlacedSound != null)
        {
            PlacedSound.Play(GetComponent<AudioSource>());
        }

        PlayerNearby = null;
        // The item snaps to its parent's origin. With PlacedInSpot true, CheckSpec leaves it alone
        // and EnableRigidbodyIfPossible keeps physics off.
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        GetComponent<SphereCollider>().enabled = false;
        GetComponentInChildren<LensFlare>().enabled = false;
        GetComponent<BoxCollider>().enabled = true; // Обмен реагдолл колайдерами
        if (ThisRigid != null)
        {
            DisableRigidbody();
        }
    }

    public void Lose()
    {
        // Right after OnLocationChange the hand string survives this one call. Otherwise the item
        // is marked as not held.
        if (LoseForLocaSwap == false)
        {
            Hand_Literal = "_";

        }
        else
        {
            LoseForLocaSwap = false;
        }

        // Beetle_CommonObject items go to the scene root. Others go under the Objects_Database
        // instance, which is kept across scene loads.
        if (!(this is Beetle_CommonObject))
        {
            transform.SetParent(Objects_Database.Instance.transform);
        }
        else
        {
            transform.SetParent(null);
        }


        if (ThisRigid != null)
        {
            ThisRigid.isKinematic = false;
            ThisRigid.useGravity = true;
        }

        Activated = false;
        PlacedInSpot = false;

        Nearby = false;
        GetComponent<SphereCollider>().enabled = true;
        GetComponent<BoxCollider>().enabled = true; // Обмен реагдолл колайдерами
        GetComponentInChildren<LensFlare>().enabled = true;

        // Items marked EnableOnlyInHands get DisableObject once dropped. Umbrella_Shield closes
        // itself there.
        if (EnableOnlyInHands == true)
        {
            DisableObject();
        }
        ActivateAutomaticEvent();
    }

    // ВКЛЮЧЕНИЕ ОПРЕДЕЛЁННЫХ КОМПОНЕНТОВ ПРИ ЗАГРУЗКЕ ЛОКАЦИИ_ Written in Objects_Database Class
    public void TurnOnSphereColliderOnStart()
    {
        if (GetComponent<MeshRenderer>() != null)
        {
            GetComponent<MeshRenderer>().enabled = true;
        }
        GetComponent<SphereCollider>().enabled = true;

        GetComponent<BoxCollider>().enabled = true; // Обмен реагдолл колайдерами

        // The true argument lets the lookup also find a LensFlare on an inactive child.
        GetComponentInChildren<LensFlare>(true).enabled = true;


    }

    private void DisableCollisionWithPlayer()
    {
        Physics.IgnoreCollision(GetComponent<BoxCollider>(), Player_Movement.instance.GetComponent<CapsuleCollider>(), true);
    }
    private void EnableCollisionWithPlayer()
    {
        Physics.IgnoreCollision(GetComponent<BoxCollider>(), Player_Movement.instance.GetComponent<CapsuleCollider>(), false);
    }

    /// <summary>
    /// Empty hooks for subclasses. ActivateAdvancedObj runs on placement. ActivateAutomaticEvent
    /// runs after a pickup, a load into a hand, or a drop. DisableObject runs after a drop when
    /// EnableOnlyInHands is set.
    /// </summary>
    public virtual void ActivateAdvancedObj()
    {

    }

    public virtual void ActivateAutomaticEvent()
    {

    }
    public virtual void DisableObject()
    {
    }

    /// <summary>
    /// Editor menu action that copies the current position into DefaultPos.
    /// </summary>
    [ContextMenu("Записать стандартную позицию")]
    public void RecordThisPositionAsDefault()
    {
        DefaultPos = transform.position;
    }

    /// <summary>
    /// Editor menu action that writes the current state through SavePrefs.
    /// </summary>
    [ContextMenu("Сохранить инфо")]
    public void SaveDefaultData()
    {
        SavePrefs();
    }

    public void SendThisObjectToBuffer() // Будет использоватся при выпадении персонажа в DeadZone
    {
        Lose();
        // The item lands 2 units above the MasterPlatform. Integer Random.Range excludes its
        // maximum, so the x and z offsets are each -2, -1, 0 or 1.
        transform.position = GameObject.FindGameObjectWithTag("MasterPlatform").transform.position + new Vector3(UnityEngine.Random.Range(-2, 2), 2, UnityEngine.Random.Range(-2, 2));
    }

    public void ActivateObjAnimator()
    {
    }
    protected void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);

        if (other.CompareTag("DeadZone"))
        {
            // Entering a DeadZone stops the item's motion and returns it to DefaultPos, after the
            // base trigger handling has run.
            ThisRigid.velocity = Vector3.zero;
            transform.position = DefaultPos;
        }
    }
}
