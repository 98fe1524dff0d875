/*
 * Cycles CarMat's _MainTex through DiffuseText one step per ChangePaintTexture call, wrapping to
 * index 0 after the last.
 */
using UnityEngine;
using DG.Tweening;

public class PaintOverride : MonoBehaviour
{
    public Texture[] DiffuseText;

    public Material CarMat;

    private int counter;

    public void ChangePaintTexture()
    {
        // With three textures the counter shows 1, 2, 0, 1; index 0 first appears only after a
        // wrap.
        if (counter < DiffuseText.Length - 1)
        {
            counter++;
            CarMat.SetTexture("_MainTex", DiffuseText[counter]);
        }
        else
        {
            counter = 0;
            CarMat.SetTexture("_MainTex", DiffuseText[counter]);
        }
    }
}
