/*
 * Makes its collider a trigger. Each time an object tagged Player enters, this reports a Treasure
 * hit worth 10000 to ImpactHitsManager, registers AncestorObject as a special treasure with
 * TreasureManager, and shows a reward message and the special treasure count.
 */
using Exploder.Utils;
using UnityEngine;

public class SpecialTreasureHit : MonoBehaviour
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
        // Nothing records earlier entries, so every Player entry repeats all four calls.
        if (other.CompareTag("Player"))
        {
            ImpactHitsManager.Instance.ObjectHitManager(ObjectHitController.ObjectHitType.Treasure, 10000);

            TreasureManager.Instance.GotSPHit(AncestorObject, true);

            FeedbackManager.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward,
                "Found Hidden Reward, Congrates + 10000 coins!!");

            FeedbackManager.Instance.SmallTextFeedback(FeedbackManager.FeedbackType.Normal,
                PlayerPrefsManager.GetHitSPTreasureCount() + " / " + (PlayerPrefsManager.GetTotalSPTreasure()));
        }
    }
}
