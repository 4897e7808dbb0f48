/*
 * The first time the player enters the trigger, JumpSound plays and Creature is hidden two seconds
 * later; hasPlayed blocks any repeat.
 */
using UnityEngine;
using System.Collections;

public class FirstJumpscare : MonoBehaviour 
{
	public AudioClip JumpSound;
	
	public GameObject Creature;
	
	private bool hasPlayed = false;	
	
	IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player"  && !hasPlayed)
		{
			audio.PlayOneShot(JumpSound);
			hasPlayed = true;
			
			yield return new WaitForSeconds(2);
			Creature.SetActive(false);
			
		}
	}
}
