/*
 * Keeps a pool of 50 sound-wave objects, made from one prefab at Awake and parked inactive under
 * this transform. LaunchSoundWave reuses the first inactive one; a wave deactivates itself when it
 * finishes, which frees it again. If all 50 are active, the call launches nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Object_Pool : MonoBehaviour
{
    public GameObject SoundWavePrefab;
    public static Object_Pool instance;

    List<GameObject> Waves = new List<GameObject>();
    int AmountOfSoundWaves=50;


    private void Awake()
    {

        InstantiateObject(SoundWavePrefab,Waves, AmountOfSoundWaves);
    }

    public void InstantiateObject(GameObject Obj, List<GameObject> list, int MaxAmount)
    {

        for (int i = 0; i < MaxAmount; i++)
        {
            GameObject tmp = Instantiate(Obj, transform.position, Obj.transform.rotation);
            tmp.transform.SetParent(transform);
            tmp.SetActive(false);
            list.Add(tmp);
        }
    }


    public void LaunchSoundWave(WaveType Type, Vector3 Position)
    {
        for(int i = 0; i < Waves.Count; i++)
        {
            if(Waves[i].activeInHierarchy==false)
            {
                Waves[i].transform.localScale = Vector3.zero;
                Waves[i].SetActive(true);
                Waves[i].GetComponent<SoundWave>().CurrentType = Type;
                // The type must be set before DetermineMaxColliderSize, which reads it to pick the
                // wave's power step, and before LaunchWave starts the growth.
                Waves[i].GetComponent<SoundWave>().DetermineMaxColliderSize();
                Waves[i].GetComponent<SoundWave>().LaunchWave(Position);
                break;
            }
        }
    }

    
    void Update()
    {
        
    }
}
