using UnityEngine;

/// <summary> Данный скрипт используется при взаимодействии с дверью в game over зуме для открытия портала. Для срабатывания ее требуется убрать предмет с головы
/// </summary>
public class TransitionActivator : Activatable_Object
{
    public bool NeedEmptyHands;
    public GameObject Transition;
    void Start()
    {
        // The portal stays hidden until a successful activation.
        Transition.SetActive(false);
    }

    public override void ActivateObject()
    {
        // With a held item, neither the base activation nor the portal runs, and the call does
        // nothing.
        if (Player_Movement.instance.AreHandsEmpty())
        {
            base.ActivateObject();
            Transition.SetActive(true);
        }
    }
}
