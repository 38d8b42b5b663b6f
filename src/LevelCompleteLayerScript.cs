/*
 * Handles taps on the level-complete layer by casting a ray from HUDCamera at each left-click. A
 * collider tagged ContinueGame loads LevelSelection, and one tagged HomeButton asks the
 * GameController object to run GoToMainMenu.
 */
using UnityEngine;

public class LevelCompleteLayerScript : MonoBehaviour {
	
	public Camera HUDCamera;
	
	void Start () 
	{
	    
	}
	void Update()
	{
			if(Input.GetMouseButtonDown(0))
			{		
					RaycastHit hit;
					Ray ray = HUDCamera.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast(ray, out hit)) 
					{
							Debug.Log("button hit tag "+hit.collider.tag);
							if(hit.collider.tag == "ContinueGame")
							{
									Debug.Log("Next Button Tapped");
									Application.LoadLevel("LevelSelection");
							}

							if(hit.collider.tag == "HomeButton")
							{
									Debug.Log("Home Button Tapped");
									// By default SendMessage logs an error if no component on the
									// object named GameController has a GoToMainMenu method.
									GameObject.Find("GameController").SendMessage("GoToMainMenu");
							}
					}
			}
	}

}
