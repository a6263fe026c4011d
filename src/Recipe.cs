using UnityEngine;

/// <summary>
/// Holds only an ID string for a crafting recipe.
/// </summary>
public class Recipe : MonoBehaviour
{
    
    public string ID;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
