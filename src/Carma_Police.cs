using UnityEngine;

public class Carma_Police : MonoBehaviour
{
    public string ID;
    public bool Gained;
    private void Awake()
    {
        // An unseen ID is stored as 0 so the key exists from then on.
        if (PlayerPrefs.HasKey(ID))
        {
            if (PlayerPrefs.GetInt(ID) == 1)
            {
                Gained = true;
            }
        }
        else
        {
            PlayerPrefs.SetInt(ID, 0);
            Gained = false;
        }
    }
    public void ActivateCarma()
    {
        // The PlayerPrefs flag makes each ID add to "Carma" only once, even across sessions.
        // Objects sharing an ID share one award, also when both loaded before either was gained.
        if (!Gained && PlayerPrefs.GetInt(ID) != 1)
        {
            Gained = true;
            PlayerPrefs.SetInt(ID, 1);
            int cur;
            if (PlayerPrefs.HasKey("Carma"))
            {
                cur = PlayerPrefs.GetInt("Carma");
            }
            else
            {
                PlayerPrefs.SetInt("Carma", 0);
                cur = 0;
            }            
            cur++;
            PlayerPrefs.SetInt("Carma", cur);
            // Needs an object tagged "Player" carrying Player_Movement.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Movement>().ShowCarma();
            Gained = true;
        }        
    }
    void Update()
    {
        
    }
}
