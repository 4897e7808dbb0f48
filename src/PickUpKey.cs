/*
 * Lets the player pick up a key by pressing E inside its trigger. This disables the locked
 * collider, enables the unlocked one and removes the key. A prompt shows while the player is in
 * range.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PickUpKey : MonoBehaviour{
	
public bool message;
public Collider LockedTrigger;
public Collider UnlockedTrigger;

		void Awake ()
	{		
		LockedTrigger.enabled = true;
		UnlockedTrigger.enabled = false;
	}
	
	void OnTriggerStay(Collider other)
	{
		if(Input.GetButton("e") && other.gameObject.tag=="Player")
		{
		LockedTrigger.enabled = false;
		UnlockedTrigger.enabled = true;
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
	
	/// <summary>
	/// The prompt box is 300 by 30, placed 75 pixels left of screen centre and 100 above the
	/// bottom.
	/// </summary>
	void OnGUI ()
	{
		if(message)
			GUI.Label(new Rect(Screen.width/2 - 75, Screen.height - 100, 300, 30), "Press E to pick up the key");
	}	
}
