/*
 * Shows a prompt while the player is inside the trigger. Holding the "e" button there hides Woods,
 * plays the sound and destroys this object 3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class CrowbarRemoved : MonoBehaviour
{
	public bool message = false;
	
	public GameObject Woods;
	
	public AudioSource sound;

	public void Start()
	{
		Woods.SetActive(true);
	}
	
	public IEnumerator OnTriggerStay(Collider other) 
	{
		// The Woods.activeSelf check stops the removal from repeating, because later stay
		// callbacks see Woods already inactive.
		if (Woods.activeSelf && other.gameObject.tag == "Player" && Input.GetButton("e"))
		{
			Woods.SetActive(false);
			sound.Play();
			yield return new WaitForSeconds(3f);
			Destroy(this.gameObject);
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			message = true;
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			message = false;
		}
	}
	
	public void OnGUI()
	{
		if (message == true)
		{
			GUI.Label(new Rect(Screen.width/2-75, Screen.height-100, 300, 30), "Press E to remove the woods");
		}
	}
}
