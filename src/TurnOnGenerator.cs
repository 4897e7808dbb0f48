/*
 * Pressing E in the trigger starts the generator and screaming sounds, stops the knocking and
 * lights the factory. Three seconds later it enables the door collider and removes itself; a
 * prompt shows while the player is in range.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TurnOnGenerator : MonoBehaviour {

public bool message;
public AudioSource Screaming;
public AudioSource Knocking;
public AudioSource GeneratorSound;
public Collider interactDoor;
public GameObject LightsFactory;

void Start ()
{
	LightsFactory.SetActive(false);
}

/// <summary>
/// The lights are switched on before the wait, so the activeSelf check turns away further
/// trigger-stay calls during those three seconds.
/// </summary>
IEnumerator OnTriggerStay(Collider other){
		if(!LightsFactory.activeSelf && Input.GetButton("e") && other.gameObject.tag=="Player"){
		GeneratorSound.Play();
		Knocking.Stop();
		Screaming.Play();
		LightsFactory.SetActive(true);
		yield return new WaitForSeconds (3);
		interactDoor.enabled= true;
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
			GUI.Label(new Rect(Screen.width/2 - 75, Screen.height - 100, 300, 30), "Press E to turn on the power");
	}			
}
