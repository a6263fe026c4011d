/*
 * A quest object whose completion turns on the built object, if one is assigned, and hides each
 * required item's ghost before the base activation effect runs.
 */
using UnityEngine;

public class Buildable_Stuff : Quest_Object
{
    public string ID_ToSpawn;
    public string UniqueNum;
    public GameObject RefToObjectItself;

    private void Start()
    {
        base.Start();
        
    }
    protected override void ShowEffectOfActivation()
    {
        if(RefToObjectItself != null)
        {
            RefToObjectItself.SetActive(true);
        }
        DisableRenderersOnGhostChildren();
        base.ShowEffectOfActivation();
    }

    public void DisableRenderersOnGhostChildren()
    {
        foreach (Requered_Object a in Objects_Need)
        {
            // Ghosts without children are skipped, and only the first child's renderer is switched
            // off.
            if (a.GhostOfObject.childCount > 0)
            {
                a.GhostOfObject.GetChild(0).GetComponent<Renderer>().enabled = false;
            }
        }
    }
}
