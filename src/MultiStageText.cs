using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles a Text component through stringList, optionally starting from an index saved in
/// PlayerPrefs.
/// </summary>
public class MultiStageText : MonoBehaviour
{
    public bool isUsingPlayerPrefs;
    public string playerPrefsKey;

    // Sets the Current Array Number
    public int curStringNumber;

    // Puts Any Amount of strings in their Respective
    public string[] stringList;


    private void Awake()
    {

        // If Dealing with PlayerPrefs
        if (isUsingPlayerPrefs)
        {
            if (playerPrefsKey != null)
            {
                // Sets Position on Start via PlayerPrefs
                curStringNumber = PlayerPrefs.GetInt(playerPrefsKey);
                // The saved index is used as it is, so it must lie within stringList's bounds.
                GetComponent<Text>().text = stringList[curStringNumber];
            }
            else
            {
                Debug.Log("DUDE, add the playerPrefs Key");
            }
        }

        else
        {
            // Sets the default starting string which is the first string in your list
            curStringNumber = 0;
            GetComponent<Text>().text = stringList[curStringNumber];
        }
    }

    /// <summary>
    ///  Swaps the Texts
    /// </summary>
    public virtual void SpriteSwap()
    {
        // Wraps after the last entry: with three strings the index goes 0, 1, 2, 0.
        if (curStringNumber < stringList.Length - 1)
        {
            curStringNumber++;
        }
        else
        {
            curStringNumber = 0;
        }

        GetComponent<Text>().text = stringList[curStringNumber];
    }
}
