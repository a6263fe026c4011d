/*
 * On scene start, puts the player at the saved spawn spot and, outside scenes whose name contains
 * "Lab", applies the saved FlegmaWorldLevel by enabling that many flegma objects, swapping the
 * camera post-processing profile or starting an ending. DetermineWorldCondition runs before the
 * player is placed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;
using UnityEngine.Playables;
using Cinemachine.PostFX;
using Cinemachine;

public class Spawn_Position : MonoBehaviour
{

    public Transform[] Part_According_Spawn;
    public Transform Player;
    public int IndexOfMechanismReload;
    public static Spawn_Position instance;
    AsyncOperation Async;
    int testspawnIterator;
    public Transform[] Flegma_Objects;
    public PostProcessingProfile[] Profiles;
    public PlayableDirector Full_BadEnding;
    public PlayableDirector Full_GoodEnding;
    public PlayableDirector BadEnding;



    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        DetermineWorldCondition();
        StartLoad();
    }

    public void DetermineWorldCondition()
    {
        if(SceneManager.GetActiveScene().name.Contains("Lab") == false)
        {
            if(GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel >= 3)
            {
                // Level 3 or more unlocks the achievement on GameData_Saver's UnlockAchievement
                // component at each scene start; Achievments skips achievements already achieved.
                GameData_Saver.Instance.GetComponent<UnlockAchievement>().Unlock();    
            }


            if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel > 3)
            {
                // Above level 3, GameProgress[2] equal to 1 plays the full bad ending and returns
                // to the main menu after 95 seconds; otherwise the outro loads at once.
                if (GameData_Saver.Instance.LocalProgressData.GameProgress[2] == 1)
                {
                    Full_BadEnding.gameObject.SetActive(true);
                    Full_BadEnding.Play();
                    Invoke("LoadMainMenu", 95);
                }
                else
                {
                    SceneManager.LoadScene("Outro");
                }
                
            }
            else
            {
                // Level n enables the first n Flegma_Objects; level 2 enables elements 0 and 1.
                for (int i = 0; i < GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel; i++)
                {
                    Flegma_Objects[i].gameObject.SetActive(true);
                }
                if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel > 0 && GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel < 4)
                {
                    // Profiles is indexed by level minus one, so level 1 uses Profiles[0]; this
                    // needs a "Camera"-tagged object with a CinemachinePostFX beneath it.
                    GameObject.FindGameObjectWithTag("Camera").GetComponentInChildren<CinemachinePostFX>().m_Profile = Profiles[GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel - 1];
                }
            }
            // Level -1 enables no flegma objects and plays the good ending, going to the main menu
            // after 85 seconds.
            if(GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel == -1)
            {
                Full_GoodEnding.gameObject.SetActive(true);
                Full_GoodEnding.Play();
                Invoke("LoadMainMenu", 85);
            }
        }
        
    }

    public void LoadMainMenu()
    {
        SceneManager.LoadScene("Main_Menu");
    }





    void StartLoad()
    {
        // LocationSpawnSpot indexes Part_According_Spawn directly and must be within its bounds.
        Player.position = Part_According_Spawn[GameData_Saver.Instance.LocalProgressData.LocationSpawnSpot].position;

        // Spawning at the spot numbered IndexOfMechanismReload also shows the reload awakening
        // panel.
        if(IndexOfMechanismReload == GameData_Saver.Instance.LocalProgressData.LocationSpawnSpot)
        {
            Canvas_Director.instance.ShowReloadAwakeningPanel();
        }
    }

    public void LoadLabyrinth()
    {
    }

    public void AllowLoad()
    {
    }
    IEnumerator LoadAsync()
    {
        Async = SceneManager.LoadSceneAsync("Labirinth");
        while (!Async.isDone)
        {
            yield return null;
        }
    }


    void Update()
    {
        
    }
}
