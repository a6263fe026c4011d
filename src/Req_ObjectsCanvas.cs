using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Скрипт для страницы в дневнике поиска диска: показывает отметки о найденных предметах.
public class Req_ObjectsCanvas : MonoBehaviour
{
    public Image[] AquiredImage;

    /// <summary>
    /// All markers stay hidden until UpdateUI supplies the flags.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < AquiredImage.Length; i++)
        {
            AquiredImage[i].enabled = false;
        }
    }
    public void UpdateUI(List<bool> blist)
    {
        // A list of any other length is ignored, and the markers keep their previous state.
        if (blist.Count == AquiredImage.Length)
        {
            for (int i = 0; i < blist.Count; i++)
            {
                AquiredImage[i].enabled = blist[i];
            }
        }
    }
}
