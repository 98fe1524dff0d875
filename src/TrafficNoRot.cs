/*
 * While a Player-tagged collider is inside this trigger, the traffic car's AI object is switched
 * off, and it comes back on when the player leaves. Entry also sounds the horn, at most once every
 * three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RAIN.Movement;

public class TrafficNoRot : MonoBehaviour
{

    public Transform AI;
    public Transform raycastPoint;

	public AudioClip crash;
	public AudioClip horn;
	
	private Vector3 position;

	/// <summary>
	/// Public flag that is true only while the player is inside the trigger.
	/// </summary>
	[HideInInspector]
	public bool isSomethingFront = false;

	AudioSource audSource;
	bool hornDelay = false;
	bool isCarMoving = true;

	void Start()
	{
       
        position = transform.position;
        audSource = GetComponent<AudioSource>();

    }
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			isSomethingFront = true;
			AI.gameObject.SetActive(false);

			isCarMoving=false;
			

				if(!hornDelay)
				{
					audSource.PlayOneShot(horn, 1f);
					hornDelay = true;
					// hornDelay stays true until Horn's three-second wait ends, so entries within
					// that window make no sound.
					StartCoroutine(Horn());
				}
			
		}
  }
		void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			isSomethingFront = false;
			isCarMoving=true;
			AI.gameObject.SetActive(true);
			
		}
  }

  IEnumerator Horn()
  {
	  yield return new WaitForSeconds(3f);
				hornDelay = false;
  }
 
		
}
