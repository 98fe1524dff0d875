using UnityEngine;
using DG.Tweening;

public class rotThis : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Plays this object's DOTween animation whenever the spawn event fires.
		EventsAndDelegates.onUnitSpawn += rotateThis;
	}

	/// <summary>
	/// What these methods does is that instead of using complex evaluations
	/// like "If the player or this happens, calls that method" so,
	/// Jus Call some EventsAndDelegated that will do the check and call the others
	/// this is done so that the code doest Filter thorough other crap and stuff
	/// for example in a game, the Enemey A can be destroyed by the player and the Enemey B
	/// both adn Lots Reseorces are used to track the destroy event. instead, one returns
	/// an event called destroy enemy then the player checks it.
	///  </summary>
	/// <param name="on"></param>
	public void EventCaller(bool on){
		// True raises the spawn event and false raises the destroy event.
		if (on)
		{
			EventsAndDelegates.UnitSpawn ();
			Debug.Log ("WORKING");
		}

		else
		{
			EventsAndDelegates.DestroySpawn();
			Debug.Log("WORKING");
		}


	}

	void OnDestroy () {
		EventsAndDelegates.onUnitSpawn -= rotateThis;
	}

	private void rotateThis()
	{
		// Needs a DOTweenAnimation on the same object.
		GetComponent<DOTweenAnimation> ().DOPlay ();
	}

}
