/*
 * On player contact, plays the Close trigger and hides the object one second later.
 */
using UnityEngine;

public class FlegmaGirl : MonoBehaviour
{
    Animator ThisAnim;

    // Start is called before the first frame update
    void Start()
    {
        ThisAnim = GetComponent<Animator>();
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            ThisAnim.SetTrigger("Close");
            // Invoke finds the method by name, so renaming Dissapear would silently stop the hide.
            Invoke("Dissapear", 1f);
        }
    }

    public void Dissapear()
    {
        gameObject.SetActive(false);
    }
}
