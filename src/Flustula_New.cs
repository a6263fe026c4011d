using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using System.Linq;
public class Flustula_New : MonoBehaviour
{
    NavMeshAgent Agent;
    int Iterator;
    public Transform Path;
    List<Transform> Targets = new List<Transform>();
    void Awake()
    {
        Agent = GetComponent<NavMeshAgent>();
        
        foreach(Transform child in Path)
        {
            Targets.Add(child);
        }
    }
    public void GoToNextPoint()
    {
        // Wraps the index to loop the path; the modulo repeats that guard, and an empty Path
        // throws on indexing.
        if (Iterator==Targets.Count)
        {
            Iterator = 0;
        }
        Agent.SetDestination(Targets[Iterator%Targets.Count].position);
        Iterator++;

    }
    void Update()
    {

        // Strict less-than: an agent exactly at stoppingDistance does not advance. A pending path
        // still reads the old distance.
        if (!Agent.pathPending && Agent.remainingDistance < Agent.stoppingDistance)
        {
            GoToNextPoint();
        }

    }

}
