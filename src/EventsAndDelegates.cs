using UnityEngine;

/// <summary>
/// Abstract the Event Process so Ppl can just listen
/// </summary>

public class EventsAndDelegates : MonoBehaviour
{
    // Delegates
    public delegate void UnitEventHandler();

    // Events
    public static event UnitEventHandler onUnitSpawn;
    /// <summary>
    /// The events are static, so subscribers stay registered across instances until they remove
    /// themselves.
    /// </summary>
    public static event UnitEventHandler onUnitDestroy;

    public static void UnitSpawn()
    {
        // The null check skips raising the event when nobody has subscribed.
        if (onUnitSpawn != null)
        {
            onUnitSpawn();
        }

    }

    public static void DestroySpawn()
    {
        if (onUnitDestroy != null)
        {
            onUnitDestroy();
        }
    }

    void Start()
    {
        // Raises the spawn event 5 seconds after start.
        Invoke("UnitSpawn", 5f);
    }
}
