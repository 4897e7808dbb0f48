/*
 * The first time the player enters the trigger, the knocking plays and the InteractDoor collider
 * is disabled; hasPlayed stops it repeating.
 */
using UnityEngine;

public class KnockingSound : MonoBehaviour 
{
	public AudioSource knocking;
	
	private bool hasPlayed = false;
	
	public Collider InteractDoor;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && !hasPlayed)
		{
			hasPlayed = true;
			
			InteractDoor.enabled = false;
			knocking.Play();
		}
	}
}
