/*
 * Lights or darkens every ChangeEmissionColor part under this object at once by setting its
 * EmissionPower to 2.5 or 0.
 */
using UnityEngine;

public class PowerCable : MonoBehaviour
{
    private ChangeEmissionColor[] ListOfCableParts;
    void Start()
    {
        // The parts are collected once here, so both public calls need Start to have run first.
        ListOfCableParts = GetComponentsInChildren<ChangeEmissionColor>();
    }
    public void ActivatePowerCable()
    {
        for(int i = 0; i < ListOfCableParts.Length; i++)
        {
            ListOfCableParts[i].EmissionPower = 2.5f;
        }
    }
    public void DeActivatePowerCable()
    {
        for (int i = 0; i < ListOfCableParts.Length; i++)
        {
            ListOfCableParts[i].EmissionPower = 0;
        }
    }

    void Update()
    {

    }
}
