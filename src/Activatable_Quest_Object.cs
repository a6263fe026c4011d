/*
 * Quest item the player activates by pressing Activate inside its trigger while it is not yet
 * activated. OnTriggerStay refreshes the tip and the nearby state on every physics step the player
 * stays inside, so both return as soon as Activated goes back to false. An ElectroCharge entering
 * the trigger calls GiveObjectBack, or fades in a child CanvasGroup_Manager when Understroyable is
 * set. Subclasses fill in the empty virtual hooks.
 */
using UnityEngine;

public class Activatable_Quest_Object : MonoBehaviour
{
    protected Transform PlayerNearby;
    private bool Nearby;
    public bool Activated;
    public bool Understroyable;

    private void OnTriggerStay(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player") && !Activated)
        {
            Canvas_Director.instance.ShowETip();
            PlayerNearby = collision.transform;
            Nearby = true;
            ShowNutCoins();
        }
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("ElectroCharge"))
        {
            if(!Understroyable)
            {
                GiveObjectBack();
            }
            else
            {
                GetComponentInChildren<CanvasGroup_Manager>().FadeIn();
            }
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Canvas_Director.instance.CloseETip();
            PlayerNearby = null;
            Nearby = false;
            CloseNutCoins();
        }
    }

    void Update()
    {
        if (Input.GetButtonDown("Activate") && Nearby && !Activated)
        {
            ActivateObject();
        }
    }

    public virtual void ShowNutCoins()
    {

    }

    public virtual void CloseNutCoins()
    {
    }

    public virtual void GiveObjectBack()
    {
       
    }

    public virtual void ActivateObject()
    {
        // Base activation only closes the tip; overrides supply the effect.
        Canvas_Director.instance.CloseETip();
    }
}
