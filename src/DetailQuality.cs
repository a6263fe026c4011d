/*
 * Keeps a quality slider, its label, the saved "UnityGraphicsQuality" value and the engine quality
 * level in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetailQuality : MonoBehaviour
{

    public Text QualityLevel;
    private Slider slider;

    void Start()
    {
        slider = GetComponent<Slider>();

        // The saved integer sets the slider's starting position; if the key was never saved,
        // GetInt gives 0.
        slider.value = PlayerPrefs.GetInt("UnityGraphicsQuality");

        QualityLevel.text = slider.value.ToString();

    }

    public void UnpdateQualityLevel()
    {
        QualityLevel.text = slider.value.ToString();

        // The slider value is cast to int, so a value of 2.7 would store and apply level 2.
        PlayerPrefs.SetInt("UnityGraphicsQuality", (int)slider.value);
        QualitySettings.SetQualityLevel((int)slider.value, false);

        PlayerPrefs.Save();
    }


    // Update is called once per frame
    void Update()
    {

    }
}
