/*
 * Each time a non-chapter object is enabled, it hides itself three seconds later; chapter objects
 * stay visible.
 */
using UnityEngine;

public class Chapter_Part_Setter : MonoBehaviour
{



    public bool Chapter;


    void OnEnable()
    {
        if (Chapter == false)
        {
            Invoke("DiactivateText", 3);
        }
        else
        {
        }
    }

    void DiactivateText()
    {
        gameObject.SetActive(false);

    }
}
