/*
 * Each time the object is enabled, picks a material for the saved Robot_Flegm level and puts it in
 * the renderer's second slot. Below 3 uses entry 0, 3 up to below 7 uses entry 1, and 7 or more
 * uses entry 2.
 */
using UnityEngine;

public class HologramMaterialApplier : MonoBehaviour
{
    public Material[] MaterialsOfCondition;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnEnable()
    {
      
            DetectMaterial();
    }
    public void DetectMaterial()
    {
        if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm < 3)
        {
            SetConditionMaterial(MaterialsOfCondition[0]);
            print("First");
        }
        else if (GameData_Saver.Instance.LocalProgressData.Robot_Flegm < 7)
        {
            print("Second");
            SetConditionMaterial(MaterialsOfCondition[1]);
        }
        else
        {
            print("Third");
            SetConditionMaterial(MaterialsOfCondition[2]);
        }
    }
    void SetConditionMaterial(Material material)
    {
        // Renderer.materials returns a copy, so the edited array has to be assigned back.
        Material[] mats = GetComponent<Renderer>().materials;
        mats[1] = material;
        GetComponent<Renderer>().materials = mats;
    }
}
