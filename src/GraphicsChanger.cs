/*
 * Shows a placeholder label, disables the parent button for two real-time seconds, then steps the
 * label backward through the inherited string list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GraphicsChanger : MultiStageText
{
    
    public override void SpriteSwap()
    {
        GetComponent<Text>().text = "Changing...";
        StartCoroutine(ChangeText());
    }


    private IEnumerator ChangeText()
    {
        GetComponentInParent<Button>().enabled = false;
        // The real-time wait ignores Time.timeScale, so the button comes back even while the game
        // is paused.
        yield return new WaitForSecondsRealtime(2);

        GetComponentInParent<Button>().enabled = true;
        changeGraphicsText();
    }


    private void changeGraphicsText()
    {
        if (curStringNumber < stringList.Length && curStringNumber > 0)
        {
            curStringNumber--;
        }
        else if (curStringNumber <= 0)
        {
            // Wraps from the first entry to the last; for example, with three strings index 0
            // becomes 2.
            curStringNumber = stringList.Length - 1;
        }
        GetComponent<Text>().text = stringList[curStringNumber];
        
    }
}
