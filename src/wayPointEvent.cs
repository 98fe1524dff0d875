/*
 * Plays this object's DOTweenPath and DOTweenAnimation forward when onUnitSpawn is raised and
 * backward on onUnitDestroy. Both components must sit on the same GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class wayPointEvent : MonoBehaviour
{

    private void Start()
    {
        EventsAndDelegates.onUnitSpawn += WaypointMovement;
        EventsAndDelegates.onUnitDestroy += WaypointMovementBack;
    }

    private void OnDestroy()
    {
        // Unsubscribing stops the static events from calling into a destroyed object.
        EventsAndDelegates.onUnitSpawn -= WaypointMovement;
        EventsAndDelegates.onUnitDestroy -= WaypointMovementBack;
    }

    private void WaypointMovement()
    {
        GetComponent<DOTweenPath>().DOPlay();
        GetComponent<DOTweenAnimation>().DOPlay();
    }

    private void WaypointMovementBack()
    {
        GetComponent<DOTweenPath>().DOPlayBackwards();
        GetComponent<DOTweenAnimation>().DOPlayBackwards();
    }



}
