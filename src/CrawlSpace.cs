/*
 * Stops the player from standing up while they are inside this trigger and allows it again on
 * exit. When NeedTip is set, it also shows the crawl button for the same span.
 */
using UnityEngine;

public class CrawlSpace : MonoBehaviour
{

    public bool NeedTip;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (NeedTip)
                Canvas_Director.instance.ShowCrawlButton();
            Player_Movement.instance.CantStandUp();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (NeedTip)
                Canvas_Director.instance.CloseCrawlButton();            
            Player_Movement.instance.CanStandUp();
        }
    }
}
