/*
 * Component whose only method, Start, is empty, so it adds no behaviour.
 */
using UnityEngine;

public class Main_Clock_Mechanism : MonoBehaviour
{
    void Start()
    {

    }
}
