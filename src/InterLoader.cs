/*
 * Loads the saved location in the background. It holds the new scene back at the ready point and
 * lets it activate half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InterLoader : MonoBehaviour
{


    AsyncOperation Async;
    bool Called;

    private void Awake()
    {
        // Invoke delays run on scaled time, and the pause menu can leave timeScale at 0.01, so
        // resetting it keeps the 1-second delay real.
        Time.timeScale = 1;
        Cursor.visible = false;
        Invoke("StartLoad", 1f);
    }

    public void StartLoad()
    {
        StartCoroutine(LoadAsync());
        // StartCoroutine runs LoadAsync up to its first yield before returning, so Async is
        // already set here.
        Async.allowSceneActivation = false;
    }

    private void Update()
    {
        // With activation held back, progress stops at 0.9. Called makes AllowLoad get scheduled
        // only once.
        if (Async != null && Async.progress == 0.9f && Called == false)
        {
            Called = true;
            Invoke("AllowLoad", 0.5f);
        }
    }

    public void AllowLoad()
    {
        Async.allowSceneActivation = true;
    }

    IEnumerator LoadAsync()
    {
        Async = SceneManager.LoadSceneAsync(GameData_Saver.Instance.LocalProgressData.Location);

        yield return Async;


    }
}
