/*
 * For any collider staying in the trigger, each stay callback takes 2 health from the
 * AdvancedPlayer's GUIManager.
 */
using UnityEngine;
	
public class Damage : MonoBehaviour
{
	public void OnTriggerStay(Collider Col) 
	{
		GUIManager guiManager = GameObject.Find("AdvancedPlayer").GetComponent<GUIManager>();
		guiManager.AdjustCurrentHealth(-2);
	}
}
