using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton that holds every CommonObject as a child, so the items outlive scene loads.
/// </summary>
public class Objects_Database : MonoBehaviour
{
    public CommonObject[] AllObjectInTheGame; // Лучше сделать массив, а не List , для нормального Count
    public static Objects_Database Instance;

    public void DestroyThisBase()
    {
        Destroy(gameObject);
    }

    private void Awake()
    {
        // Делаем его синглтоном
        if (Instance != null)
        {
            // A duplicate about to go checks none of its items.
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // Collected once in Awake. Children added later are not included.
        AllObjectInTheGame = GetComponentsInChildren<CommonObject>();

        Check();
    }

    public void Check()
    { 
        foreach (CommonObject CO in AllObjectInTheGame)
        {
            CO.gameObject.SetActive(true);
            CO.CheckObject();
        }
    }

    public void SaveDefaultPrefs()
    {
        foreach (CommonObject CO in AllObjectInTheGame)
        {
            CO.SaveDefaultPrefs();
        }
     }

    public void ReturnParent()
    {
        foreach (CommonObject CO in AllObjectInTheGame)
        {
            // The rigidbody is off during the reparent so the object keeps its position.
            CO.DisableRigidbody(); // Выключаем риджибоди, дабы не сбилась позиция 
            CO.transform.SetParent(transform);
            CO.EnableRigidbody();
        }
    }

    public void DisableRigidbodyBeforeLoadLevel()
    {
        foreach (CommonObject CO in AllObjectInTheGame)
        {
            // Inactive objects belong to other locations and keep their stored record.
            if(CO.gameObject.activeInHierarchy == true)
            {
                CO.DisableRigidbody(); // Выключаем риджибоди, дабы не сбилась позиция и не было столкновений объектов
            }
        }
    }

    public void SaveAllPrefers()
    {
        foreach (CommonObject CO in AllObjectInTheGame)
        {
            if (CO.gameObject.activeInHierarchy == true)
            {
                CO.DisableRigidbody(); // Выключаем риджибоди и записываем инфо для каждого объекта
                CO.SavePrefs();
            }
        }
    }

    public void PhotoBudkaSave()
    {
        foreach (CommonObject CO in AllObjectInTheGame)
        {
            if (CO.gameObject.activeInHierarchy == true)
            {
                CO.SavePrefs();
            }
        }
    }

    public void ActivateBuildedObj(string o_ID,string Num,Vector3 Position) //Используется в Beetle_Plate
    {
        foreach (CommonObject CO in AllObjectInTheGame)
        {
            if (CO.ID == o_ID && CO.Unique_NUM == Num)
            {
                CO.transform.position = Position;
            }
        }
    }

    public void EnableSphereCollider()
    {
        foreach (CommonObject CO in AllObjectInTheGame)
        {
            CO.TurnOnSphereColliderOnStart();
        }
    }

    //Скрипт исправления не найденных объектов
    public void ReturnAllObjectsFromThisLocation(Mechanism_Artifact reference) // Используется в Location_Director
    {

        // Hands are emptied first so held items become loose and CheckSpec resets them.
        if(Player_Movement.instance.AreHandsEmpty() == false)
        {
            Player_Movement.instance.EmptyHand(1);
            Player_Movement.instance.EmptyHand(2);
        }
        foreach (CommonObject CO in AllObjectInTheGame)
        {
            CO.CheckSpec();
           
        }
        reference.StartReload();
    }

    private void OnLevelWasLoaded() // Вызывается при загрузке локации - включает Коллайдеры обьектов , после проверяет положения объектов
    {
        if (SceneManager.GetActiveScene().name != "InterloadingScene")
        {
            if(AllObjectInTheGame.Length > 0)
            {
                EnableSphereCollider();
                Invoke("Check", 0.5f); // Задержка нужна из-за того , что в Awake запись CommonObjects.Length бывает равна 0
            }
        }
    }
}
