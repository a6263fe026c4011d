/*
 * A charge receiver. When an ElectroCharge-tagged collider enters, it sets Charged, which
 * Door_Event reads, and it activates its indicator, powers an optional cable, plays a sound and
 * sets the animator's Enable flag. A player entering instead gets the F tip.
 */
using UnityEngine;

public class Electro_Aggregator : MonoBehaviour
{
    

    public EventTrigger[] Objects_To_Activate;
    public Switcher_Event Indicator;
    public PowerCable CableContainer;
    public bool Charged;
    private Animator ThisAnim;
    

    // Start is called before the first frame update
    void Start()
    {
        ThisAnim = GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("ElectroCharge"))
        {
            Charged = true;
            ChargedAnimation();
        }
        else if(other.CompareTag("Player"))
        {
            Canvas_Director.instance.ShowFTip();
        }
    }

    void ChargedAnimation()
    {
        Indicator.ActivateObject();
        if(CableContainer != null)
        {
            CableContainer.ActivatePowerCable();
        }
        GetComponent<AudioSource>().Play();
        ThisAnim.SetBool("Enable",true);
    }

}
