/*
 * Main waits 38 seconds, then loads Scene1.
 */
using UnityEngine;
using System.Collections;
	
public class IntroSection : MonoBehaviour
{
	public IEnumerator Main() 
	{
		yield return new WaitForSeconds(38);
		Application.LoadLevel("Scene1");
	}
}
