/*
 * Swaps scenes when the player enters the trigger. The next scene is loaded additively, then a
 * coroutine unloads whichever scene is active and keeps the operation so Update can log once it is
 * done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Additive_Scene_Loader : MonoBehaviour
{
    public string NextScene_Name;
    public string Scene_To_Unload;
    AsyncOperation PrevScene;
    void Start()
    {
        
    }
 
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            SceneManager.LoadScene(NextScene_Name, LoadSceneMode.Additive);
            print(SceneManager.GetActiveScene().name);
            StartCoroutine(Cora());
        }
    }
    private void Update()
    {
        if (PrevScene!=null)
        {
            if (PrevScene.isDone)
            {
                print("REady to Unload");
            }
        }
    }
    IEnumerator Cora()
    {
        // GetActiveScene still names the old scene here, because an additive load does not change
        // which scene is active.
        PrevScene = SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().name);
        print(PrevScene.progress);
        yield return PrevScene;
    }
}
