using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//Данный скрипт отвечает за изменение провождающегося текста, на основе изменения ползунка выбора разрешения в настройках
public class Resolutions_Menu : MonoBehaviour
{
    Resolution[] Resolutions; //Разрешения, вычисляемые системой
    public Slider slide;
    public Text ResolutionText;
    List<string> ListOfOptions = new List<string>();

    private void Awake()
    {
        // Overwrites any Inspector value with the Slider on this same object.
        slide = GetComponent<Slider>();
    }

    private void OnEnable()
    {
        
    }
    void Start()
    {
        Resolutions = Screen.resolutions; //Вычисление вариантов разрешения
        AssignResolutions();
        slide.maxValue = Resolutions.Length - 1;//Настройка длины ползунка
        // IndexOf gives -1 when the current resolution is not in the list. The slider then clamps
        // to its minimum.
        slide.value = System.Array.IndexOf(Resolutions, Screen.currentResolution);
        UpdateResolutionText();
    }
    public void UpdateResolutionText()
    {
        ResolutionText.text = ListOfOptions[(int)slide.value];
    }

    [ContextMenu ("Вычислить разрешения")] //Кнопка с инет формы для вычисления доступных разрешений.
    public void AssignResolutions()
    {
        // Entries are appended without clearing. ListOfOptions indices match Resolutions only
        // after a single call.
        foreach (Resolution item in Resolutions)
        {
            ListOfOptions.Add(item.width + " x " + item.height);
        }
    }

    public void ApplyResolution()
    {
        // Always applies the chosen size in fullscreen.
        Screen.SetResolution(Resolutions[(int)slide.value].width,Resolutions[(int)slide.value].height, true); 
    }
    void Update()
    {
      
    }
}
