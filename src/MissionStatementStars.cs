/*
 * Shows a star count by using it as the index into StarsSprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionStatementStars : MonoBehaviour {

    public Sprite[] StarsSprites;
    public void UpdateStars(int stars)
    {
        GetComponent<Image>().sprite = StarsSprites[stars];
    }
}
