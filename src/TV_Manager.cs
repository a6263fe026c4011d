/*
 * Turns on its connected TV when the player enters facing roughly the same way as this object,
 * with a chance that grows with Robot_Flegm.
 */
using UnityEngine;

public class TV_Manager : MonoBehaviour
{
    public GameObject TVConnected;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            float angle = Vector3.Angle(other.transform.forward, this.transform.forward);
            if (Mathf.Abs(angle) < 90 && GameData_Saver.Instance.LocalProgressData.Robot_Flegm > 2)
            {
                // Range(0, 10) returns 0 to 9, so the chance is Robot_Flegm in ten: at 3 it is
                // 30%, and from 10 up it always fires; at 2 or below nothing happens.
                int res = UnityEngine.Random.Range(0, 10);
                if (res < GameData_Saver.Instance.LocalProgressData.Robot_Flegm)
                {
                    TV_MainManager.instance.DisableAllTvGuys();
                    TVConnected.SetActive(true);
                }
                
            }
        }
            
    }
}
