/*
 * Sets the renderer's _EmissionColor to a color multiplied by a power factor. It goes through a
 * material property block, so the shared material is left unchanged. It also runs in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ChangeEmissionColor : MonoBehaviour
{
    public Color ColorOfEmission;
    public float EmissionPower;
    MaterialPropertyBlock props;
    public bool OnUpdate;
    void Start()
    {
        props = new MaterialPropertyBlock();
        GetComponent<Renderer>().GetPropertyBlock(props);
        props.SetColor("_EmissionColor", ColorOfEmission * EmissionPower);
        GetComponent<Renderer>().SetPropertyBlock(props);
    }
    public void ChangeColor(Color newcolor, float Power)
    {
        props = new MaterialPropertyBlock();
        GetComponent<Renderer>().GetPropertyBlock(props);
        props.SetColor("_EmissionColor", newcolor * Power);
        GetComponent<Renderer>().SetPropertyBlock(props);
    }
    
    // Update is called once per frame
    void LateUpdate()
    {
        // While OnUpdate is on, this overwrites every frame any color passed to ChangeColor.
        if (OnUpdate)
        {
            props = new MaterialPropertyBlock();
            GetComponent<Renderer>().GetPropertyBlock(props);
            props.SetColor("_EmissionColor", ColorOfEmission * EmissionPower);
            GetComponent<Renderer>().SetPropertyBlock(props);
        }
    }
}
