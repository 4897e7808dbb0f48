/*
 * Main waits 37 seconds, then loads the Menu scene.
 */
using UnityEngine;
using System.Collections;

public class CreditsSection : MonoBehaviour 
{
	public IEnumerator Main() 
	{
		yield return new WaitForSeconds(37);
		Application.LoadLevel("Menu");
	}
}
