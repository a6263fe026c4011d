/*
 * Keeps one progress object alive across scenes and stores it as JSON in a file under
 * Application.persistentDataPath. Awake either resets to DefaultProgressData or loads. Loading
 * pads the list fields up to the default lengths, and a missing file is replaced by the defaults
 * before it is read again. Other scripts read and change LocalProgressData through the static
 * Instance, and Save writes it back.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;
using UnityEngine.SceneManagement;

[System.Serializable]
[DataContract]
public class Progress 
{
    /// <summary>
    /// JsonUtility ignores DataMember and serializes only public fields here, so the private
    /// SomePosition is never saved, while the public fields without the attribute are.
    /// </summary>
    [DataMember]
    Vector3 SomePosition;
    [DataMember]
    public float Robot_Flegm;     
    public string Location;
    public int LocationSpawnSpot;
    public int Coins_Amount;
    public int FlegmaWorldLevel;
    [DataMember]
    public List<int> RobotUpgrade;
    [DataMember]
    public List<int> GameProgress;
    [DataMember]
    public string ReturnLocationFromLabyrinth;
    [DataMember]
    public List<int> Skin;
    [DataMember]
    public bool SSAO;
    [DataMember]
    public bool MotionBlur;

    }


public class GameData_Saver : MonoBehaviour
{
    public Progress LocalProgressData;
    public Progress DefaultProgressData;
    bool SSAO_Default = true;
    bool MotionBlur_Default = true;
    public static bool SSAO_Local;
    public static bool MotionBlur_Local;
    public static  GameData_Saver Instance;
    public bool Default;
    public bool ReturnedFromLabyrinth;
    private void Awake()
    {
        Application.targetFrameRate = 60;
        // DontDestroyOnLoad keeps this object and its loaded data across scene loads; Instance
        // points to whichever copy ran Awake last.
        DontDestroyOnLoad(this.gameObject);
        Instance = this;
        if (Default)
        { SaveDefault(); }
        else
        Load();

    }
    public int ClothLevel()
    {
        int result = 0;
        // Counts the skin slots equal to 1, so Skin [1, 0, 1] gives 2.
        for (int i = 0; i < LocalProgressData.Skin.Count; i++)
        {
            if (LocalProgressData.Skin[i] == 1)
            {
                result++;
            
            }
        }
        return result;
    }
    public void SynchronizeData()
    {
        // A save with shorter lists gains zero entries up to the default lengths (default 5, local
        // 3 adds two zeros); longer lists are left as they are.
        if (LocalProgressData.GameProgress.Count < DefaultProgressData.GameProgress.Count)
        {
            int howmuchtoadd = DefaultProgressData.GameProgress.Count - LocalProgressData.GameProgress.Count;
            for (int i = 0; i < howmuchtoadd; i++)
            {
                LocalProgressData.GameProgress.Add(0);
            }
        }
        if (LocalProgressData.Skin.Count < DefaultProgressData.Skin.Count)
        {
            int howmuchtoadd = DefaultProgressData.Skin.Count - LocalProgressData.Skin.Count;
            for (int i = 0; i < howmuchtoadd; i++)
            {
                LocalProgressData.Skin.Add(0);
            }
        }
        if (LocalProgressData.RobotUpgrade.Count < DefaultProgressData.RobotUpgrade.Count)
        {
            int howmuchtoadd = DefaultProgressData.RobotUpgrade.Count - LocalProgressData.RobotUpgrade.Count;
            for (int i = 0; i < howmuchtoadd; i++)
            {
                LocalProgressData.RobotUpgrade.Add(0);
            }
        }
    }
    public void Load()
    {
        if (Objects_Database.Instance != null)
        {
            Objects_Database.Instance.Check();
        }

        string path = Path.Combine(Application.persistentDataPath, "MechanismProgressJSON");
        if (File.Exists(path))
        {
            string progressJSON = File.ReadAllText(path);
            // FromJson builds a new Progress, so LocalProgressData never shares its lists with
            // DefaultProgressData.
            LocalProgressData = JsonUtility.FromJson<Progress>(progressJSON);
            SynchronizeData();
          
          
          
        }
        else
        {
            // SaveDefault writes the file and already calls Load, so the file exists by now and
            // the recursion ends.
            SaveDefault();
            Load();
        }
    }
    public void Save()
    {
        
            // Writes the whole local state over the same file that Load reads.
            string progressJSON = JsonUtility.ToJson(LocalProgressData);
            string path = Path.Combine(Application.persistentDataPath, "MechanismProgressJSON");
            File.WriteAllText(path, progressJSON);
      
        
    }
    /// <summary>
    /// Clears all PlayerPrefs and, when there is an object base, rebuilds it before writing the
    /// defaults. This needs Data_PersistenceChecker.instance to be set.
    /// </summary>
    public void SaveDefault()
    {
        PlayerPrefs.DeleteAll();
        if (Objects_Database.Instance != null)
        {
            Objects_Database.Instance.SaveDefaultPrefs();
            Objects_Database.Instance.DestroyThisBase();
        }
        Data_PersistenceChecker.instance.SpawnBase();
        // Writing DefaultProgressData replaces any saved progress in the file.
        string progressJSON = JsonUtility.ToJson(DefaultProgressData);
        string path = Path.Combine(Application.persistentDataPath, "MechanismProgressJSON");
        File.WriteAllText(path, progressJSON);


        Load();
    }
    private void OnApplicationQuit()
    {
    }
    private void Update()
    {
      
    }
 
}

    public class Animations_Reflector : MonoBehaviour
{
    public Animations_Reflector instance;
    private void Awake()
    {
        instance = this;
    }
    public void FlegmaRobotGrab()
    {

    }
    }
