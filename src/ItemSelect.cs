/*
 * When a dropdown item is selected, moves the scrollbar to that item's place in the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemSelect : MonoBehaviour, ISelectHandler
{
    public Scrollbar itemScrollbar;
    public Dropdown List;

    void Awake()
    {
     
    }

    public void OnSelect(BaseEventData eventData)
    {
        float ListCount = List.options.Count;

        // Only the first character after "Item " is read. Subtracting the char code of '0' (48)
        // turns "Item 3" into 3, so with 10 options the scrollbar gets 1 - 0.3 = 0.7.
        int DigitCode = gameObject.name.Replace("Item ", string.Empty)[0];
        print(DigitCode);



        itemScrollbar.value = 1f - ((DigitCode - 48) / ListCount);
    }
}
