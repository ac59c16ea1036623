/*
 * Clicking this object's collider quits the running application.
 */
using UnityEngine;

public class MenuExit : MonoBehaviour
{

	void OnMouseDown() 
	{
		Debug.Log ("QUIT");
		Application.Quit ();
	}
}
