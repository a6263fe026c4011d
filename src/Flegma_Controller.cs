/*
 * Tracks the flegm level, a float stored in the saved progress, and shows it as active blobs taken
 * from ListOfFlegm in list order. The parameterless AddFlegm adds one unit behind a skin-based
 * chance and a one-second cooldown, and the float overload adds any amount. MinusFlegm removes one
 * unit. Each change runs DetermineRobot_Condition, which sets player speed, empties hands and
 * refreshes the UI. At 10 the player goes into ragdoll, or out of the labyrinth when in that
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Flegma_Controller : MonoBehaviour
{
    bool CanAddFlegm = true;
    bool FirstLoad = true;
    public List<GameObject> ListOfFlegm = new List<GameObject>();
    Player_Movement PlayerCode;
    bool SuperGlitch;
    public static Flegma_Controller instance;
    bool HandsTremble;
    Coroutine Cora;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        PlayerCode = GetComponentInParent<Player_Movement>();
        // The saved level is turned into blobs 0.2 seconds after Start; FirstLoad stays true until
        // then, so that first condition pass leaves the hands alone.
        Invoke("AddFlegmOnLoad", 0.2f);
    }
    public void AddSomething()
    {


    }
    public void AddFlegm()// динамическая
    {
        if (CanAddFlegm)
        {
            int Choice = UnityEngine.Random.Range( 0, 10);
            // Choice runs from 0 to 9, so each owned skin blocks one more tenth: with ClothLevel
            // 3, rolls 0 to 3 return, and 6 in 10 calls go on.
            if (Choice <= GameData_Saver.Instance.ClothLevel())
                return;

            if (UnityEngine.Random.Range( 0, 2) == 1)
            {
                    Canvas_Director.instance.ShowInfoTip();
             

              
            }
           
            // Allowed again a second later, whether or not a blob is left to activate.
            CanAddFlegm = false;
            StartCoroutine(CanAddFlegmAgain());
            if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm < 10)
            {
                // Only the first inactive blob is switched on and counted, so the level rises by
                // exactly one; if every blob is already active, nothing is added.
                for (int i = 0; i < ListOfFlegm.Count; i++)
                {
                    if (!ListOfFlegm[i].activeInHierarchy)
                    {
                        GameData_Saver.Instance.LocalProgressData.Robot_Flegm++;
                    ListOfFlegm[i].SetActive(true);
                    Camera_Follow.Glitch();
                    StartCoroutine(DiactivateGlitch());
                    DetermineRobot_Condition();

                    break;
                    }
                }
            }
            if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm >= 10)
            {
                PlayerCode.GoRagdollNow();
            }
        }
        
        
    }
    public void AddFlegm(float flegmamount)
    {
        // This overload checks CanAddFlegm but never clears it, so repeated calls are not spaced
        // out.
        if (CanAddFlegm)
        {
            Enemies_Director.Instance.SetAwareCreatures(gameObject);
            if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm < 10)
            {

                GameData_Saver.Instance.LocalProgressData.Robot_Flegm+=flegmamount;
                // As on load, one blob shows for each started unit: 3.5 shows 4 blobs.
                for (int i = 0; i < ListOfFlegm.Count; i++)
                {
                    if (ListOfFlegm.FindAll(f => f.activeInHierarchy).Count < GameData_Saver.Instance.LocalProgressData.Robot_Flegm)
                        ListOfFlegm[i].SetActive(true);
                }
                DetermineRobot_Condition();
            }
            if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm >= 10)
            {
                // At 10 or more, the Labirinth scene sends the player out of the labyrinth instead
                // of into ragdoll.
                if(CheckIfInLabyrinth() == false)
                    PlayerCode.GoRagdollNow();
                else
                    Player_Movement.instance.SpawnOutOfLabyrinth();
            }
        }
    }
    public bool CheckIfInLabyrinth()
    {
        if (SceneManager.GetActiveScene().name == "Labirinth")
        {
            return true;
        }
        return false;
    }
    public void MinusFlegm()
    {
        // Removes one whole unit along with the first active blob in list order; if no blob is
        // active, the level stays as it is.
        if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm > 0)
        {
            Camera_Follow.NoGlitch();
    
            foreach (GameObject FlegmObject in ListOfFlegm)
        {
            if (FlegmObject.activeInHierarchy)
            {
                    GameData_Saver.Instance.LocalProgressData.Robot_Flegm--;
                    FlegmObject.SetActive(false);
                DetermineRobot_Condition();

                break;
            }
        }
        }
        
    }
    IEnumerator CanAddFlegmAgain()
    {
        yield return new WaitForSeconds(1);
        CanAddFlegm = true;
    }
    public void AddFlegmOnLoad()
    {
        // A fractional level rounds up here: i runs while it is below 3.5, so blobs 0 to 3 turn
        // on.
        for (int i = 0; i < GameData_Saver.Instance.LocalProgressData.Robot_Flegm; i++)
        {
              {
                    ListOfFlegm[i].SetActive(true);

                }
        }
        DetermineRobot_Condition();
        FirstLoad = false;
    }
    public void DetermineRobot_Condition()
    {
        if (!FirstLoad)
        {
            PlayerCode.EmptyHand(1, true);
            PlayerCode.EmptyHand(2, true);

        }
        // The thresholds run in order, and later ones override earlier ones: a level of 7 sets 6,
        // then 5.2, so speed ends at 5.2; at 4 or less, speed is left as it was.
        if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm > 4)
        {
            PlayerCode.speed = 6f;
        
            
        }
        if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm > 6)
        {
            PlayerCode.speed = 5.2f;
          
        }
        else
        {
            if (Cora != null)
            {
                StopCoroutine(Cora);
                Cora = null;
            }
        }
        if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm > 8)
        {
            // Above 8, the achievement unlock is requested on every condition pass.
            GetComponent<UnlockAchievement>().Unlock();
            PlayerCode.speed = 4.8f;
         
        }
        else
        {
            
        }
        if (!SuperGlitch)
        {
            if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm != 0)
            {
                Canvas_Director.instance.ShowFlegmaHazard();
                // One tremble loop at a time; it clears HandsTremble when it ends.
                if (!HandsTremble)
                {
                    StartCoroutine(EmptyHand());
                }
            }
        }
        Canvas_Director.instance.ShowFlegmaHazard();
        InfoPanel.Instance.UpdateInfo();
       }

    IEnumerator GoInLabyrinth()
    {
        while (true)
        {
            yield return new WaitForSeconds(5);
            int Choice = UnityEngine.Random.Range(0, 10);
            if (Choice > 5)
            {
                Player_Movement.instance.LoadingLabyrinthNow();
                Spawn_Position.instance.LoadLabyrinth();
            }
        }
    }
   IEnumerator EmptyHand()
    {
        HandsTremble = true;
        // The wait scales with speed, so at speed 6 it falls between 12 and 30 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(PlayerCode.speed*2,PlayerCode.speed*5));
        int Choice = UnityEngine.Random.Range(0, 2);
            
        if (Choice == 0)
        {
            // Random.Range with int bounds excludes the upper bound, so this picks hand 1 or 2.
            PlayerCode.EmptyHand(UnityEngine.Random.Range(1,3), true);
            Canvas_Director.instance.ShowFlegmaHands();
        }
        // The routine keeps rescheduling itself while the level stays above 1, so a level of 1 or
        // less ends the trembling.
        if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm > 1)
        {
            StartCoroutine(EmptyHand());
        }
        else
        {
            HandsTremble = false;
        }
    }
    IEnumerator DiactivateGlitch()
    {
        yield return new WaitForSeconds(1);
        Camera_Follow.NoGlitch();

    }
}
