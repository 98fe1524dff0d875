/*
 * CallDestroyer plays the assigned DOTween fade and deactivates every object in ObjectsToRemove.
 */
using UnityEngine;
using DG.Tweening;

public class ExtraObjRemover : MonoBehaviour
{
    public GameObject[] ObjectsToRemove;

    public DOTweenAnimation theFade;
        
    public void CallDestroyer()
    {
        theFade.DOPlay();

        foreach (GameObject g in ObjectsToRemove)
        {
            g.SetActive(false);
        }
    }
}
