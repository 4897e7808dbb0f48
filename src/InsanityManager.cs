/*
 * Only shows currentSanity, labelled Insanity, in each GUI pass; nothing here changes it.
 */
using UnityEngine;

public class InsanityManager : MonoBehaviour
{
	public float currentSanity;

	public void OnGUI()
	{
		GUI.Label(new Rect(10, 40, 200, 25), "Insanity: " + currentSanity);
	}
}
