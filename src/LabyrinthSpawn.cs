/*
 * Saves this object's position in PlayerPrefs and restores it on the next Awake. Only the X key is
 * checked to decide whether a saved position exists, so all three keys are written together.
 */
using UnityEngine;

public class LabyrinthSpawn : MonoBehaviour
{
    private void Awake()
    {
        if (PlayerPrefs.HasKey("LabSpawnX"))
        {
            transform.position = new Vector3(PlayerPrefs.GetFloat("LabSpawnX"), PlayerPrefs.GetFloat("LabSpawnY"), PlayerPrefs.GetFloat("LabSpawnZ"));
        }
    }
    public void SaveSpawnLab()
    {
        PlayerPrefs.SetFloat("LabSpawnX", transform.position.x);
        PlayerPrefs.SetFloat("LabSpawnY", transform.position.y);
        PlayerPrefs.SetFloat("LabSpawnZ", transform.position.z);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
