/*
 * Entering this trigger advances the parent Checkpoint's sequence.
 */
using UnityEngine;

[SelectionBase]
public class CheckpointObject : MonoBehaviour
{
    
    void OnTriggerEnter(Collider other)
    {
        transform.parent.GetComponent<Checkpoint>().ChangeCheckpoint();
    }
}
