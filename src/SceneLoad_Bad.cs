/*
 * When the main camera enters this trigger, saves NextSceneName as the current location and then
 * loads the "Himinn" scene, not the named one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoad_Bad : MonoBehaviour
{
    public string NextSceneName;
    AsyncOperation Async;

    void Start()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            GameData_Saver.Instance.LocalProgressData.Location = NextSceneName;
            GameData_Saver.Instance.Save();
            SceneManager.LoadScene("Himinn");
        }
    }
}
