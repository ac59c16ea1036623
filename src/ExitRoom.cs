/*
 * Mirrors EnterRoom: a right click while something is inside this trigger switches the ambient
 * sound back on and calls Fade.FadeIn each frame until it reports completion.
 */
using UnityEngine;

public class ExitRoom : MonoBehaviour {

	public GameObject fadeObject;
	public GameObject ambientSound;
	private AudioSource ambsource;

	private bool collHasHappened = false;
	private bool fadeHappen = false;
	private bool onInside = false;
	private Fade fade;
	
	
	void Start () 
	{ 
		fade = fadeObject.gameObject.GetComponent<Fade>();		
		ambsource = ambientSound.gameObject.GetComponent<AudioSource>();
	}

	
	void Update () 
	{
		if ( Input.GetMouseButtonDown ( 1 ) && collHasHappened == true ) {
			fadeHappen = true;
			ambsource.enabled = true;
		}
		
		if ( fadeHappen  == true ) 
		{
			fade.FadeIn ();
		}
		
		// Resetting fadeComplete and i lets the next transition start from zero; this script then
		// disables itself and re-enables EnterRoom on objects tagged Enters.
		if (fade.fadeComplete == true) 
		{
			this.enabled = false;
			fade.fadeComplete = false;
			fade.i = 0;
			collHasHappened = false;
			fadeHappen = false;
			
			GameObject[] obj = GameObject.FindGameObjectsWithTag("Enters");
			foreach (GameObject o in obj) 
			{
				EnterRoom e = o.GetComponent<EnterRoom>();
				e.enabled = true;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		Debug.Log ("Enter Collision!");
		collHasHappened = true;
	}
	
	void OnTriggerExit2D(Collider2D coll){
		Debug.Log ("Exit Collision!");
		collHasHappened = false;
	}
}
