/*
 * Toggles a flashlight with the F key and plays a click on every press; the light starts off, at
 * intensity 1.
 */
using UnityEngine;

[System.Serializable]
public class TorchController : MonoBehaviour {

	public AudioClip torchClick;
	public Light flashlight;
	
	void Start () { 
		flashlight.light.enabled = false; 
		flashlight.light.intensity = 1;
	}
		
	
	void Update () 
		{
			if(Input.GetKeyDown("f"))
			{
				audio.PlayOneShot(torchClick);
			if(!flashlight.light.enabled)
				 flashlight.light.enabled = true;
			else
				flashlight.light.enabled = false;
			}
		}
}
