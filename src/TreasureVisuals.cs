/*
 * When a Player-tagged collider enters this trigger during free roam, switches VisualsGameObject
 * on. The exit handler makes the same check but changes nothing.
 */
using UnityEngine;

public class TreasureVisuals : MonoBehaviour {
    public GameObject VisualsGameObject;

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player") && GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
		{
            ShowVisuals();
		}
	}
    void OnTriggerExit(Collider other)
	{
		if(other.CompareTag("Player") && GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
		{
		}
	}
	void ShowVisuals()
	{
        VisualsGameObject.SetActive(true);
	}
	void HideVisuals()
	{
        VisualsGameObject.SetActive(false);
    }
	void Start()
	{
	}

}
