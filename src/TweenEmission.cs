/*
 * Pulses ThisMaterial's emission between black and white. After each two-second tween, an Invoke
 * starts the opposite one, so a full cycle takes four seconds and keeps repeating.
 */
using UnityEngine;
using DG.Tweening;

public class TweenEmission : MonoBehaviour {

    public Material ThisMaterial;
    public Texture2D EmmisiveTexture2D;
	// Use this for initialization
	void Start () {
        ThisMaterial.DOColor(Color.black, "_EmissionColor",2f);
        Invoke("ReDOColor",2f);
	}
	
	void  ReDOColor(){
        ThisMaterial.DOColor(Color.white, "_EmissionColor",2f);
        Invoke("UnDOColor", 2f);
    }
        void UnDOColor()
        {
           ThisMaterial.DOColor(Color.black, "_EmissionColor",2f);
        Invoke("ReDOColor", 2f);
    }
}
