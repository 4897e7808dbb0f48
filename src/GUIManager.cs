/*
 * Shows health in each GUI pass; AdjustCurrentHealth clamps the new value to 0..maxHealth, so 0 +
 * 150 gives 100.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
	public int maxHealth = 100;
	public int curHealth;

	public void Start()
	{
		curHealth = maxHealth;
	}

	public void AdjustCurrentHealth(int adj)
	{
		curHealth = Mathf.Clamp(curHealth + adj, 0, maxHealth);
	}

	public void OnGUI()
	{
		GUI.Box(new Rect(10, 10, 200, 25), "Health: " + curHealth + "/" + maxHealth);
	}
}
