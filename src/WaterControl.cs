/*
 * Pressing E in the trigger disables the lab-blocking colliders, arms the jumpscare, shows the
 * creature, and plays the valve and drain animations. Then, 2.5 seconds later, it hides and
 * silences the waterfall and removes itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaterControl : MonoBehaviour{

public bool message;

public GameObject Valve;
public GameObject Water1;
public GameObject WaterFall;
public AudioSource Squeak;
public AudioSource WaterFallSound;
public Collider BlockedLab;
public Collider BlockedLabTrigger;
public GameObject Creature;
public Collider Jumpscare;

private bool hasPlayed;

	/// <summary>
	/// Sets the state from before the valve is turned, whatever the scene had saved.
	/// </summary>
	void Start ()
	{		
		Jumpscare.enabled = false;
		Creature.SetActive(false);
		WaterFall.SetActive(true);
		BlockedLab.enabled = true;
		BlockedLabTrigger.enabled = true;
	}
	
	IEnumerator OnTriggerStay(Collider other)
	{
		if (!hasPlayed && other.gameObject.tag=="Player" && Input.GetButton("e")){
		Jumpscare.enabled = true;
		BlockedLab.enabled = false;
		BlockedLabTrigger.enabled = false;
		Creature.SetActive(true);	
		Valve.animation.Play("rotatevalve");	
		Squeak.Play();
		Water1.animation.Play("drain");
		// Set before the wait so repeated trigger-stay calls during the next 2.5 seconds cannot
		// rerun the sequence.
		hasPlayed = true;
		yield return new WaitForSeconds(2.5f);
		WaterFall.SetActive(false);
		WaterFallSound.Stop();
		Destroy(gameObject);
		}
	}      
	
	void OnTriggerEnter(Collider other)
	{
			if(other.gameObject.tag=="Player")
			message = true;
	}
	
	void OnTriggerExit(Collider other)
	{
			if(other.gameObject.tag=="Player")
			message = false;
	}
	
	void OnGUI ()
	{
		if(message)
			GUI.Label(new Rect(Screen.width/2 - 75, Screen.height - 100, 300, 30), "Press E to rotate the valve");
	}	
}
