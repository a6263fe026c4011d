/*
 * A save point: activating it empties both hands and stores this spot's SpawnIndex and the active
 * scene's name in the progress data. It then writes that data and plays the SaveGame animation.
 */
using UnityEngine;

public class Photosaver : Activatable_Object
{

    public int SpawnIndex;


    public override void ActivateObject()
    {
        Player_Movement.instance.EmptyHand(1);
        Player_Movement.instance.EmptyHand(2);

        SaveNow();
    }

    void SaveNow()
    {
        // The progress fields are set before Save, so the write includes this spot.
        GameData_Saver.Instance.LocalProgressData.LocationSpawnSpot = SpawnIndex;
        GameData_Saver.Instance.LocalProgressData.Location = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        GameData_Saver.Instance.Save();

        base.ActivateObject();
        Activated = false;

        Objects_Database.Instance.PhotoBudkaSave();

        Data_PersistenceChecker.instance.SaveData();

        GetComponent<Animator>().SetTrigger("SaveGame");

    }
}
