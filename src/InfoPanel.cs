/*
 * Shows the saved Robot_Flegm value on a child slider and the coin count in a text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel : MonoBehaviour
{


    private Slider HazardSlider;
    public Text CoindsCounter;



    public static InfoPanel Instance;




    // Use this for initialization
    void Start()
    {
        Instance = this;

        HazardSlider = GetComponentInChildren<Slider>();


    }

 

    public void UpdateInfo()
    {
        // HazardSlider is assigned in Start, so UpdateInfo works only once Start has run.
        HazardSlider.value = GameData_Saver.Instance.LocalProgressData.Robot_Flegm;
        CoindsCounter.text = GameData_Saver.Instance.LocalProgressData.Coins_Amount.ToString();

    }
}
