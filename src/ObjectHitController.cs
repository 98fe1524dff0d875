/*
 * Turns its collider into a trigger and, on the first entry by an object tagged Player, reports a
 * hit of the configured type to ImpactHitsManager. The value sent depends on the type: enemy
 * index, cash prize, bomb damage, traffic penalty, or sibling index. Treasure and DestroyObject
 * also explode AncestorObject, which falls back to this GameObject when unset. Treasure
 * additionally updates TreasureManager and shows reward and count feedback. CheckPoint only calls
 * the linked Checkpoint. AlreadyEntered limits each instance to one response.
 */
using System;
using Exploder.Utils;
using UnityEngine;

public class ObjectHitController : MonoBehaviour
{
    public Collider _collider;

    public ObjectHitType CurrentHitType;

    public int CashPrize;

    public int TrafficHitPenalty;

    public int EnemyHitIndex;

    public float ExplosionRadius;

    public float ExplosionPower;

    public int ExplosionDamage;

    public GameObject AncestorObject;
    public Checkpoint CheckpointScript;

    private int ObjectIndex;
    private bool AlreadyEntered;

    public enum ObjectHitType
    {
        Enemy,
        Cash,
        Bomb,
        Traffic,
        Treasure,
        CheckPoint,
        DestroyObject
    }

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        _collider = GetComponent<Collider>();

        // A collider that is already a trigger returns here, before the AncestorObject fallback
        // below.
        if (_collider.isTrigger)
            return;

        _collider.isTrigger = true;

        if (AncestorObject == null)
        {
            AncestorObject = gameObject;
        }

    }

    void OnTriggerEnter(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            // Each instance reacts only to the first Player entry; the flag is set after the
            // switch completes.
            if (AlreadyEntered)
            {
                return;
            }

            // Repeated here because Start skips its own fallback when the collider was already a
            // trigger.
            if (AncestorObject == null)
            {
                AncestorObject = gameObject;
            }

            switch (CurrentHitType)
            {
                case ObjectHitType.Enemy:
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, EnemyHitIndex);
                    break;

                case ObjectHitType.Cash:
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, CashPrize);
                    break;

                case ObjectHitType.Bomb:
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, ExplosionDamage);
                    break;

                case ObjectHitType.Traffic:
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, TrafficHitPenalty);
                    break;

                case ObjectHitType.Treasure:
                    // Treasure pays its prize through ImpactHitsManager, explodes the ancestor and
                    // updates the treasure count directly.
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, CashPrize);
                    ExploderSingleton.ExploderInstance.ExplodeObject(AncestorObject);

                    TreasureManager.Instance.GotHit(AncestorObject, false);

                    FeedbackManager.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Reward,
                        "Found Treasure + " + CashPrize);

                    FeedbackManager.Instance.SmallTextFeedback(FeedbackManager.FeedbackType.Normal,
                        PlayerPrefsManager.GetHitTreasureCount() + " / " + (PlayerPrefsManager.GetTotalTreasure()));
                    break;
                case ObjectHitType.CheckPoint:
                    // Checkpoints only call the linked Checkpoint and report nothing to
                    // ImpactHitsManager.
                    CheckpointScript.ChangeCheckpoint();
                    break;
                case ObjectHitType.DestroyObject:
                    ExploderSingleton.ExploderInstance.ExplodeObject(AncestorObject);
                    // The value passed for this type is the object's position among its siblings,
                    // not a configured field.
                    ImpactHitsManager.Instance.ObjectHitManager(CurrentHitType, transform.GetSiblingIndex());
                    SoundManager.instance.PlaySingle(SoundManager.instance.DestructionObjectSounds);
                    break;
                default:
                    // Unhandled enum values throw before AlreadyEntered is set, so the flag stays
                    // false for them.
                    throw new ArgumentOutOfRangeException();

            }

            AlreadyEntered = true;
        }
    }
}
