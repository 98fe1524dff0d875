/*
 * Applies the attached Slider's value according to CurrentSlider: either as Unity's quality level,
 * rounded to the nearest integer, or directly as RCC button sensitivity.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsSlider : MonoBehaviour
{
    public enum SliderType
    {
        Graphics,
        Sensitivity
    }

    public SliderType CurrentSlider;

    // Adjusts to the Amount of Graphincs
    public void ChangeSettings()
    {
        switch (CurrentSlider)
        {
            case SliderType.Graphics:
                // Mathf.RoundToInt rounds halves to even, so a value of 2.5 selects level 2.
                QualitySettings.SetQualityLevel(Mathf.RoundToInt(GetComponent<Slider>().value));

                Debug.Log(QualitySettings.GetQualityLevel() + "Is the Sensitivity");

                break;

            case SliderType.Sensitivity:
                RCC_Settings.instance.UIButtonSensitivity = GetComponent<Slider>().value;

                Debug.Log(RCC_Settings.instance.UIButtonSensitivity + "Is the Sensitivity");
                break;
        }
    }

}
