/*
 * Plays a sound the first time the player enters this trigger, and never again.
 */
using UnityEngine;

[System.Serializable]
public class TriggerSound : MonoBehaviour {

public AudioSource Sound;
private bool hasPlayed;

	void OnTriggerEnter(Collider other)
	{
			if(other.gameObject.tag=="Player" && !hasPlayed)
			{
			Sound.Play();
			hasPlayed = true;
			}
	}
}
