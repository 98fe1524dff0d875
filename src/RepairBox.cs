/*
 * Makes its collider a trigger. When an object tagged Player enters, this repairs the VehicleSpecs
 * found on or above that collider, reports AncestorObject to TreasureManager with true, explodes
 * AncestorObject, and shows a repair message and the treasure count.
 */
using Exploder.Utils;
using UnityEngine;

public class RepairBox : MonoBehaviour
{
    private Collider _collider;
    public GameObject AncestorObject;
    void Start()
    {
        _collider = GetComponent<Collider>();

        if (_collider.isTrigger)
            return;

        _collider.isTrigger = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // Nothing records earlier entries, so every Player entry repeats the repair and all the
        // calls that follow.
        if (other.CompareTag("Player"))
        {
            // GetComponentInParent searches the entering collider's own object first, then its
            // ancestors.
            other.GetComponentInParent<VehicleSpecs>().RepairCar();
            TreasureManager.Instance.GotHit(AncestorObject, true);
            FeedbackManager.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward,
                "Car Repaired");
            ExploderSingleton.ExploderInstance.ExplodeObject(AncestorObject);

            FeedbackManager.Instance.SmallTextFeedback(FeedbackManager.FeedbackType.Normal,
                PlayerPrefsManager.GetHitTreasureCount() + " / " + (PlayerPrefsManager.GetTotalTreasure()));
        }
    }
}
