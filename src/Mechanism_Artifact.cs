/*
 * On activation, empties both of the player's hands and has Objects_Database return every object
 * from this location. StartReload moves SceneReloaderTrigger, hidden at Start, to the player and
 * shows it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mechanism_Artifact : Activatable_Object
{
    public Transform SceneReloaderTrigger;
    void Start()
    {
        SceneReloaderTrigger.gameObject.SetActive(false);
    }

    public void StartReload()
    {
        SceneReloaderTrigger.transform.position = Player_Movement.instance.transform.position; 
        SceneReloaderTrigger.gameObject.SetActive(true);
    }

    public override void ActivateObject()
    {
        base.ActivateObject();
        Player_Movement.instance.EmptyHand(1);
        Player_Movement.instance.EmptyHand(2);
        Objects_Database.Instance.ReturnAllObjectsFromThisLocation(this);

    }
}
