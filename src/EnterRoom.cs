/*
 * Starts a room transition when the right mouse button is pressed while something is inside this
 * trigger. The ambient sound is switched off, and Fade.FadeOut runs every frame until it reports
 * completion.
 */
using UnityEngine;

public class EnterRoom : MonoBehaviour {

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
			ambsource.enabled = false;
		}

		if ( fadeHappen  == true ) 
		{
			fade.FadeOut ();
		}
		
		// On completion, the shared Fade state is reset for the next transition, and control
		// passes to the ExitRoom scripts on objects tagged Exits.
		if (fade.fadeComplete == true) 
		{
			this.enabled = false;
			fade.fadeComplete = false;
			fade.i = 0;
			collHasHappened = false;
			fadeHappen = false;
			
			GameObject[] obj = GameObject.FindGameObjectsWithTag("Exits");
			foreach (GameObject o in obj) 
			{
				ExitRoom e = o.GetComponent<ExitRoom>();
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
