/*
 * Keeps SceneLoaderCollider disabled from Start until this object is activated, then enables it
 * after the base activation has run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Flegmaportal_Activation : Activatable_Object
{
    public BoxCollider SceneLoaderCollider;

    void Start()
    {
        SceneLoaderCollider.enabled = false;
    }

    public override void ActivateObject()
    {
        base.ActivateObject();
        SceneLoaderCollider.enabled = true;
    }
}
