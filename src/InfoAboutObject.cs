/*
 * Shows the info panel for LocalizationID while the player is inside the trigger and closes it on
 * exit. With NeedToBeDisabled set, leaving deactivates the object after three seconds unless the
 * player comes back first. Disabling the object also closes the panel.
 */
using UnityEngine;

public class InfoAboutObject : MonoBehaviour
{
    public string LocalizationID;
    public bool NeedToBeDisabled;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            CancelInvoke("DisableAfterTime");
            InfoAboutPanel.instance.ShowInfoPanel(LocalizationID);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (NeedToBeDisabled)
            {
                Invoke("DisableAfterTime", 3);
            }
            InfoAboutPanel.instance.CloseInfoPanel();
        }
    }
    public void DisableAfterTime()
    {
        gameObject.SetActive(false);
    }
    void OnDisable()
    {
        if (InfoAboutPanel.instance!=null)
        {
            InfoAboutPanel.instance.CloseInfoPanel();
        }
    }  
}
