/*
 * Three seconds after Start, disables DowDoTweenVisualManager and re-enables it within the same
 * call, so the component goes through a disable and an enable in turn.
 */
using UnityEngine;
using DG.Tweening;

public class WindsheildWiper : MonoBehaviour {


    public DOTweenVisualManager DowDoTweenVisualManager;
    // Use this for initialization
    void Start()
    {
        Invoke("unenable", 3f);
        

    }
    void unenable()
    {
        DowDoTweenVisualManager.enabled = false;
        enable();
    }
    void enable()
    {
        DowDoTweenVisualManager.enabled = true;
    }

}
