/*
 * When the player walks in, shows the localized dialogue stored under Key_Name and then turns its
 * own box collider off, so it fires only once.
 */
using UnityEngine;

public class Dialogue_Trigger : MonoBehaviour
{

    public string Key_Name;

    public GameObject LocationLoader;

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            Dialogue_Panel.Instance.SetText(MonoSingleton<LocalizationService>.Instance.GetTextByKey(Key_Name));
            GetComponent<BoxCollider>().enabled = false;
        }

    }
}
