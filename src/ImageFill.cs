using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empties images one after the other, each over a second, as a countdown.
/// </summary>
public class ImageFill : MonoBehaviour
{
    public static ImageFill instance;

    public Image[] array;

    void Awake()
    {
        instance = this;
    }

    public void CountDownImages(int count)
    {
        StartCoroutine(CountDown(count));
    }

    private IEnumerator CountDown(int count)
    {
        for (int i = 0; i < count && i < array.Length; i++)
        {
            float fill = 1f;
            array[i].fillAmount = fill;
            while (fill > 0)
            {
                yield return null;
                fill -= Time.deltaTime;
                array[i].fillAmount = Mathf.Max(fill, 0);
            }
        }
    }
}
