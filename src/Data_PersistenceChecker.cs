/*
 * Sets up shared objects when a scene loads and passes on save requests. Awake lowers the
 * background loading priority and spawns the progress saver unless an object tagged Progress
 * exists. It also spawns the object database unless one tagged Objects_Base exists. SaveData
 * raises the static PrefsSaver event.
 */
using UnityEngine;

public class Data_PersistenceChecker : MonoBehaviour
{
    public GameObject DataSaverObj;
    public static Data_PersistenceChecker instance;
    public GameObject ObjDatabase;
    public static int LanguageController = 0;
    public delegate void PrefsDelegate();
    public delegate void ChangingLocation(string NextName);
    public static event PrefsDelegate PrefsSaver;
    public static event ChangingLocation LoadingNextLocation;

    private void Awake()
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        instance = this;        
        if (GameObject.FindGameObjectWithTag("Progress")==null)
        {
            Instantiate(DataSaverObj, transform.position, Quaternion.identity);
        }
        if (GameObject.FindGameObjectWithTag("Objects_Base") == null && ObjDatabase!=null)
        {
            Instantiate(ObjDatabase, ObjDatabase.transform.position, Quaternion.identity);
        }
    }
    public void SpawnBase()
    {
        if (GameObject.FindGameObjectWithTag("Objects_Base") == null && ObjDatabase != null)
        {
            Instantiate(ObjDatabase, ObjDatabase.transform.position, Quaternion.identity);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnDisable()
    {
        // Clearing this static event removes every subscriber from any script, so they must
        // subscribe again after the next load.
        PrefsSaver = null;
    }
    public void SaveData()
    {
        if (PrefsSaver!=null)
        PrefsSaver();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
