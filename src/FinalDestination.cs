using UnityEngine;

/// <summary>
/// A mission's destination: reached at once with justReach, otherwise after the player has
/// stayed inside for stayTime seconds.
/// </summary>
public class FinalDestination : MonoBehaviour
{
    public bool justReach;
    public float stayTime;
    public float timer;

    private bool _playerInside;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (justReach)
            {
                GameManager.instance.DestinationManager();
                return;
            }
            _playerInside = true;
        }
    }

    void Update()
    {
        if (!_playerInside)
            return;

        timer += Time.deltaTime;
        // Reported once; timing stops until the player enters again.
        if (timer >= stayTime)
        {
            _playerInside = false;
            GameManager.instance.DestinationManager();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            _playerInside = false;
            timer = 0;
        }
    }
}
