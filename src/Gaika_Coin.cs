/*
 * A collectible nut tied to one scene. On start it shows itself only in its LocationName scene,
 * hides again if its PlayerPrefs key says it was taken, and subscribes SaveState to the shared
 * save event. Touching it plays a sound, credits the player, pulls the nut toward them and hides
 * it 1.5 seconds later. Saving writes 1 for a taken nut and raises a shared counter that can
 * unlock an achievement.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Gaika_Coin : EventTrigger
{
    public AudioFX CoinSound;
    public string ID;
    AudioSource Aud;
    public string LocationName;
    bool Lerping;
    bool Picked;

    void Start()
    {
        Aud = GetComponent<AudioSource>();
        LoadState();
        Data_PersistenceChecker.PrefsSaver += SaveState;
    }

    public void CheckGaika()
    {
    }


    protected override void ActivateEvent()
    {
        GaikaPickUp();
    }

    public void SaveState()
    {
        if (Picked == false)
        {
            // A nut stored as taken stays taken; only a pickup of this load is counted.
            if (PlayerPrefs.GetInt(ID) != 1)
            {
                PlayerPrefs.SetInt(ID, 0);
            }
        }
        else
        {
            RecordData();
            PlayerPrefs.SetInt(ID, 1);
            // Unsubscribes once its pickup is written, so the counter counts it once.
            Data_PersistenceChecker.PrefsSaver -= SaveState;
        }
    }

    public void RecordData()
    {
        // The first call creates the counter at 1. After that each call adds one, and the
        // achievement unlocks at 70 or more. For example, 69 becomes 70 and unlocks it.
        if (PlayerPrefs.HasKey("NUT_COUNTER") == true)
        {
            int c = PlayerPrefs.GetInt("NUT_COUNTER");
            c++;

            if (c >= 70)
            {
                // Needs an UnlockAchievement on this object or one of its parents.
                GetComponentInParent<UnlockAchievement>().Unlock();
            }
            PlayerPrefs.SetInt("NUT_COUNTER", c);
        }
        else
        {
            PlayerPrefs.SetInt("NUT_COUNTER", 1);
        }
    }

    public void LoadState()
    {
        if (LocationName != SceneManager.GetActiveScene().name)
        {
            DisableGaika();
        }
        else
        {
            EnableGaika();
        }

        // A stored 1 hides the nut even in its own scene. A missing key is created as 0.
        if (PlayerPrefs.HasKey(ID) == true)
        {
            if (PlayerPrefs.GetInt(ID) == 1)
            {
                DisableGaika();
            }

        }
        else
        {
            PlayerPrefs.SetInt(ID, 0);
        }
    }

    public void EnableGaika()
    {
        GetComponent<SphereCollider>().enabled = true;
        GetComponent<Renderer>().enabled = true;
    }

    void GaikaPickUp()
    {
        Picked = true;
        CoinSound.Play(Aud);

        PlayerStats.AddGaika();
        Lerping = true;
        Player_Movement.instance.AddGaikaEffect();
        InfoPanel.Instance.UpdateInfo();
        GetComponent<SphereCollider>().enabled = false;
        // DisableGaika also stops the pull toward the player.
        Invoke("DisableGaika", 1.5f);
    }

    private void Update()
    {
        if (Lerping == true)
        {
            // Each frame closes 2.5 × deltaTime of the remaining gap, about 4% at 60 fps, so the
            // nut eases toward the player.
            transform.position = Vector3.Lerp(transform.position, Player_Movement.instance.transform.position, 2.5f * Time.deltaTime);
        }
    }

    public void DisableGaika()
    {
        Lerping = false;
        GetComponent<SphereCollider>().enabled = false;
        GetComponent<Renderer>().enabled = false;

    }
}
