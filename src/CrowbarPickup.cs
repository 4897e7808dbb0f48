/*
 * Every frame, casts a ray up to rayLength along this object's forward. While it hits something
 * tagged Crowbar, a prompt is shown. Pressing E then destroys the crowbar object and swaps the two
 * colliders, enabling WoodRemove and disabling FindSomething. Start sets the opposite state.
 */
using UnityEngine;

public class CrowbarPickup : MonoBehaviour 
{
	private bool guiShow;

	public GameObject crowbar;
	
	public int rayLength = 10;
	
	public Collider WoodRemove;
	public Collider FindSomething;
	
	public void Start() 
	{
		WoodRemove.enabled = false;
		FindSomething.enabled = true;
	}

	public void OnGUI() 
	{
		if (guiShow == true)
		{
			GUI.Box(new Rect(Screen.width / 2.3f, Screen.height/2, 200, 25), "Press E to pick up crowbar");
		}
	}

	public void Update() 
	{
		RaycastHit hit = new RaycastHit();
		Vector3 fwd = transform.TransformDirection(Vector3.forward);

        if (Physics.Raycast(transform.position, fwd, out hit, rayLength))
        {
			if (hit.collider.gameObject.tag == "Crowbar")
			{
				guiShow = true;
				if (Input.GetKeyDown("e"))
				{
					WoodRemove.enabled = true;
					FindSomething.enabled = false;
					Destroy(crowbar);
					guiShow = false;
				}
			}
			else
				guiShow = false;
        }
        else
        {
			guiShow = false;
		}
		
	}
}
