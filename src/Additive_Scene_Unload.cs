/*
 * Unloads the scene named in Scene_To_Unload when the player enters the trigger, starting the
 * asynchronous unload from a coroutine and keeping the operation in PrevScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Additive_Scene_Unload : MonoBehaviour
{
   
    public string Scene_To_Unload;
    AsyncOperation PrevScene;

    void Start()
    {
        
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(Cora());
        }
    }
    IEnumerator Cora()
    {
        PrevScene = SceneManager.UnloadSceneAsync(Scene_To_Unload);
        print(PrevScene.progress);
        yield return PrevScene;
    }
}
