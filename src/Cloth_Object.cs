/*
 * A clothing pickup tied to one slot of the saved Skin array. A slot holding 1 hides it at start.
 * Activation marks the slot owned, refreshes the cloth manager and hides the pickup.
 */
using UnityEngine;

public class Cloth_Object : Activatable_Object
{
    public int Cloth_Index;

    void Start()
    {
        if (GameData_Saver.Instance.LocalProgressData.Skin[Cloth_Index] == 1)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        GetComponent<AudioSource>().Play();
    }

    public override void ActivateObject()
    {
        base.ActivateObject();
        GameData_Saver.Instance.LocalProgressData.Skin[Cloth_Index] = 1;
        Cloth_Manager.instance.DetermineCloth();
        gameObject.SetActive(false);
    }

}
