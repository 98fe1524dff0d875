using UnityEngine;
using DG.Tweening;

public class ShakeCameraDoTween : MonoBehaviour {
	public Camera camera;
	// Use this for initialization
	void Start () {
		// Shakes once at start for 2 seconds at strength 2, with vibrato 5 and randomness 45.
		camera.DOShakePosition(2f,2f,5,45);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
