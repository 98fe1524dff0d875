/*
 * Cycles an Image through a list of sprites, one step per call, optionally starting from an index
 * stored under a PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiStageButton : MonoBehaviour {

    Sprite  normalSprite;
    public bool isUsingPlayerPrefs;
    public string playerPrefsKey;
    int curSpriteNumber;
    public Sprite[] spriteList;

    void Awake()
    {
        

        if (isUsingPlayerPrefs)
        {
            if (playerPrefsKey != null)
            {
                // GetInt returns 0 when the key is absent, so a first run starts on the first
                // sprite.
                curSpriteNumber = PlayerPrefs.GetInt(playerPrefsKey);
                GetComponent<Image>().sprite = spriteList[curSpriteNumber];
            }
            else
            {
                Debug.Log("DUDE, add the playerPrefs Key");

            }
            
        }
        else
        {
            curSpriteNumber = 0;
            GetComponent<Image>().sprite = spriteList[curSpriteNumber];
        }

           
    }

    /// <summary>
    /// Wraps after the last sprite: with three sprites the index goes 0, 1, 2, 0. Only the
    /// in-memory index changes here.
    /// </summary>
    public void SpriteSwap()
    {
        if (curSpriteNumber < spriteList.Length - 1)
        {
            curSpriteNumber++;
        }
        else
        {
            curSpriteNumber = 0;
        }
        GetComponent<Image>().sprite = spriteList[curSpriteNumber];
    }
}
