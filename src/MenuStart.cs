/*
 * Clicking this object's collider loads the scene at build index 1.
 */
using UnityEngine;

public class MenuStart : MonoBehaviour
{

	void OnMouseDown() 
	{
		Debug.Log ("START");
		Application.LoadLevel (1);
	}
}
