/*
 * Runs the labyrinth's decay. On start it sets Robot_Flegm to zero and moves the sphere to a
 * random spawn point. After one second it deals 0.1 damage per tick, waiting ClothLevel() seconds
 * between ticks, until Robot_Flegm reaches 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LabirinthWorld : MonoBehaviour
{
    public float PeriodOfDamage;
    public GameObject ReferenceToSphere;
    public Transform[] SphereSpawnPoints;
    private void Start()
    {
        GameData_Saver.Instance.LocalProgressData.Robot_Flegm = 0;
        StartCoroutine(AddFlegmLittle());
        // Integer Random.Range excludes the upper bound, so every index it returns is valid.
        ReferenceToSphere.transform.position = SphereSpawnPoints[Random.Range(0, SphereSpawnPoints.Length)].position;
    }
    IEnumerator AddFlegmLittle()
    {
        yield return new WaitForSeconds(1);
        while (GameData_Saver.Instance.LocalProgressData.Robot_Flegm<10)
        {
            Player_Movement.instance.AddDamage(0.1f);
            yield return new WaitForSeconds(GameData_Saver.Instance.ClothLevel());
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
