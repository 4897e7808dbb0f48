/*
 * Entering this trigger adds scarePerc to the InsanityManager on the player controller, then
 * removes itself so it fires only once.
 */
using UnityEngine;

[System.Serializable]
public class Scare : MonoBehaviour {
	
	private InsanityManager sanityScript;
	public float scarePerc = 20;
	
	// Use this for initialization
	void Start () {
		sanityScript = GameObject.Find("First Person Controller").GetComponent<InsanityManager>();
		
	}
	
	
	void OnTriggerEnter (Collider Col){
		if (Col.tag == "Player"){
		sanityScript.currentSanity += scarePerc;
		Destroy(gameObject);
		}
	}}
