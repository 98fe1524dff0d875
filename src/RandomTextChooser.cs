/*
 * Singleton holding groups of a Text and its candidate strings. ChangeTexts gives each group's
 * Text one randomly picked option.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomTextChooser : Singleton<RandomTextChooser>
{

    [System.Serializable]
    public class RanText
    {
        public Text CurrentText;

        [TextArea]
        public string[] TextOptions;

        public void TextChanger()
        {
            // Integer Random.Range excludes the upper bound, so Number runs from 0 to Length-1.
            // With an empty array it is 0, and the bound check skips the assignment.
            var Number = Random.Range(0, TextOptions.Length);

            if (CurrentText != null && Number < TextOptions.Length)
            {
                CurrentText.text = TextOptions[Number];
            }
        }

    }

    public RanText[] AllTheTexts;

    public void ChangeTexts()
    {
        foreach (RanText t in AllTheTexts)
        {
            t.TextChanger();
        }
    }


}
