/*
 * When the player enters this trigger, it saves the next location and spawn spot along with the
 * object and persistence data, fades the screen, and after a delay loads "InterLoadingScene" or,
 * at a high FlegmaWorldLevel, "Outro". Labyrinth trips are tracked both ways: going in remembers
 * the current scene, and coming back restores it and moves FlegmaWorldLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Loader : MonoBehaviour {

    public string NextLocationName;
    public int NextSpawnSpot;
    private AsyncOperation Async;
    public bool Current;

    public bool NeedEmptyHands;
    public bool ReturnFromLabyrinth;
    public bool BadReturn;

    void Start()
    {
        if (Current)
        {
            NextLocationName = SceneManager.GetActiveScene().name;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // A player holding something is ignored entirely, and nothing is saved.
            if (NeedEmptyHands)
            {
                if(Player_Movement.instance.AreHandsEmpty() == false)
                {
                    return;
                }
            }

            if (ReturnFromLabyrinth)
            {
                // BadReturn raises FlegmaWorldLevel by one, up to 4, and a good return lowers it
                // by one, down to 0; at level 3, BadReturn gives 4, which StartLoad treats as the
                // end.
                if (BadReturn)
                {
                    if(GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel < 4)
                        GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel++;
                }
                else
                {
                    if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel > 0)
                       GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel--;
                }
                GameData_Saver.Instance.ReturnedFromLabyrinth = true;
            }


            SaveNextChapterOrPart();
            other.GetComponent<Player_Movement>().GiveLocationToObjects(NextLocationName);
            Objects_Database.Instance.ReturnParent();
            Objects_Database.Instance.DisableRigidbodyBeforeLoadLevel();
            Objects_Database.Instance.SaveAllPrefers();
            Data_PersistenceChecker.instance.SaveData();
            // Invoke counts scaled time, so 3 * timeScale is about three real seconds; at
            // timeScale 0.5 the 1.5 second delay takes 3 real seconds.
            Invoke("StartLoad", 3 * Time.timeScale);
            Canvas_Director.instance.FadeInLoadNext();
        }
    }

    public void SaveNextChapterOrPart()
    {
        // Entering a scene whose name contains "Labirinth" stores the current scene so the return
        // trigger can send the player back there.
        if (NextLocationName.Contains("Labirinth") && ReturnFromLabyrinth == false)
        {
            GameData_Saver.Instance.LocalProgressData.ReturnLocationFromLabyrinth = SceneManager.GetActiveScene().name;
        }

        if (ReturnFromLabyrinth)
        {
            
            GameData_Saver.Instance.LocalProgressData.Location = GameData_Saver.Instance.LocalProgressData.ReturnLocationFromLabyrinth;
        }
        else
        {
            GameData_Saver.Instance.LocalProgressData.Location = NextLocationName;
        }

        GameData_Saver.Instance.LocalProgressData.LocationSpawnSpot = NextSpawnSpot;
        GameData_Saver.Instance.Save();
    }
    
    public void StartLoad()
    {
        // At level 4 or more, the level drops by one, from 4 to 3, and the outro loads.
        if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel >= 4)
        {
            GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel--;
            SceneManager.LoadScene("Outro");
        }
        else
        {
            SceneManager.LoadScene("InterLoadingScene");
        }

        
    }
    private IEnumerator LoadAsync()
    {
        Async = SceneManager.LoadSceneAsync(NextLocationName);
        while (!Async.isDone)
        {
            yield return null;
        }
    }
}
