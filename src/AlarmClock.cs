using UnityEngine;

public class AlarmClock : Switcher_Event
{
    // Start is called before the first frame update
    void Start()
    {
        // If this clock's karma was gained in an earlier session, start activated. ActivateCarma
        // adds nothing then, because Gained is already true.
        if (GetComponent<Carma_Police>()!=null)
        {
            if (GetComponent<Carma_Police>().Gained)
            {
                ActivateObject();
            }
        }
    }
    private void OnEnable()
    {
        
    }
    public override void ActivateObject()
    {
        if (GetComponent<Carma_Police>() != null)
        {
            GetComponent<Carma_Police>().ActivateCarma();
        }

        base.ActivateObject();
        // The first AudioSource is silenced once the clock is switched.
        GetComponents<AudioSource>()[0].Stop();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
