/*
 * Whenever the object is enabled, writes a fixed contagion percentage for the saved world level
 * into its child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Contagion_Getter : MonoBehaviour
{

    Text percents;


    void Awake()
    {

        // Awake runs before OnEnable, so the Text is found before the first percentage is written.
        percents = GetComponentInChildren<Text>();
    }



    void OnEnable()
    {

       
        // Levels -1 to 4 map to 0%, 25%, 40%, 70%, 95% and 100%; any other level leaves the text
        // as it was.
        if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel == -1)
        {
            percents.text = "0%";
        }
        else if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel == 0)
        {
            percents.text = "25%";
        }
        else if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel == 1)
        {
            percents.text = "40%";
        }
        else if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel == 2)
        {
            percents.text = "70%";
        }
        else if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel == 3)
        {
            percents.text = "95%";
        }
        else if (GameData_Saver.Instance.LocalProgressData.FlegmaWorldLevel == 4)
        {
            percents.text = "100%";
        }



    }
}
