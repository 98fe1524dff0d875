using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the name of the chosen language on its label.
/// </summary>
public class ChangeLanguage : MonoBehaviour
{
    public string[] languages;
    public Text languageText;

    public void ChangeCurrentLanguage(int index)
    {
        languageText.text = languages[index];
    }
}
