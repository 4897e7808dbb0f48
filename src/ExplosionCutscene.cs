/*
 * Start hides the fire, monster and explosion and disables both cameras. The trigger then shows
 * the explosion with a sound. After 0.6 seconds the player is hidden and Camera1 is enabled. Four
 * seconds later it switches to Camera2 with the fire and monster shown, and after 7 more seconds
 * Scene4 loads.
 */
using UnityEngine;
using System.Collections;

public class ExplosionCutscene : MonoBehaviour 
{
	public GameObject Player;
	public GameObject Explosion;
	
	public Camera Camera1;
	public Camera Camera2;
	
	public GameObject Monster;
	public GameObject Fire1;
	
	public AudioClip Explosion1;
	
	public AudioSource Fire;

	public void Start() 
	{
		Fire1.SetActive(false);
		Monster.SetActive(false);
		
		Camera1.enabled = false;
		Camera2.enabled = false;
		Player.SetActive(true);
		Explosion.SetActive(false);
	}
	
	/// <summary>
	/// Any collider starts the cutscene, once.
	/// </summary>
	public void OnTriggerEnter() 
	{
		// Cutscene turns Explosion on before anything else, so its active state is what makes
		// later entries do nothing.
		if (!Explosion.activeSelf)
			StartCoroutine(Cutscene ());
	}
	
	public IEnumerator Cutscene() 
	{
		Explosion.SetActive(true);
		
		audio.PlayOneShot(Explosion1);
		
		yield return new WaitForSeconds(0.6f);
		
		Player.SetActive(false);
		
		Camera1.enabled = true;
		
		yield return new WaitForSeconds(4);
		
		Camera1.enabled = false;
		
		Camera2.enabled = true;
		
		Fire.Play();
		Fire1.SetActive(true);
		Monster.SetActive(true);
		
		yield return new WaitForSeconds(7);
		
		Application.LoadLevel("Scene4");
		
	}
}
