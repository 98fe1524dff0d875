/*
 * Whenever a collider tagged Player hits this object, reports a traffic hit with TrafficHitPenalty
 * to ImpactHitsManager.
 */
using UnityEngine;

public class TrafficHit : MonoBehaviour
{

    public int TrafficHitPenalty = 50;
	void OnCollisionEnter(Collision collision){

        if (collision.collider.CompareTag("Player"))
        {
            ImpactHitsManager.Instance.ObjectHitManager(ObjectHitController.ObjectHitType.Traffic, TrafficHitPenalty);
        }

	}
}
