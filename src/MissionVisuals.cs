/*
 * Shows a mission's stars and name on a world marker. The parent Mission is found in Start. Each
 * time a player enters the trigger in free roam, the stars and name are re-read, the marker object
 * is switched on, and its star and text are turned to the entering collider's rotation.
 */
using TMPro;
using UnityEngine;

public class MissionVisuals : MonoBehaviour
{

    public Mission _Mission;
    public Sprite[] StarSprites;
    public SpriteRenderer StarSpriteRenderer;
    public TextMeshPro _textMesh;
    public GameObject VisualsGameObject;
    // Use this for initialization
    void Start()
    {
        _Mission = GetComponentInParent<Mission>();
        UpdateStarsInfo();
    }
    private void UpdateStarsInfo()
    {
        // StarsEarned is used directly as the index, so StarSprites needs an entry for every
        // possible star count.
        StarSpriteRenderer.sprite = StarSprites[_Mission.StarsEarned];
        _textMesh.text = _Mission.MissionName;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
            {
                UpdateStarsInfo();
                ShowVisuals(other.transform);

            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
            {
            }
        }
    }

    void ShowVisuals(Transform _transform)
    {
        Debug.Log("GoT Called");
        VisualsGameObject.SetActive(true);
        StarSpriteRenderer.transform.rotation = _transform.rotation;
        _textMesh.transform.rotation = _transform.rotation;
    }
    private void HideVisuals()
    {
        VisualsGameObject.SetActive(false);
    }
}
