/*
 * Fades the sprites of this object's direct children out or in while nudging and zooming the main
 * camera. EnterRoom and ExitRoom call FadeOut or FadeIn once per frame, and after fadeComplete
 * turns true they reset it and i themselves. The foreground list holds the children present when
 * Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fade : MonoBehaviour {

	public List<Transform> foreground;
	public float i = 0;
	public float timeToFade = 5;
	public bool fadeComplete = false;
	
	private Color colorlerpalpha;
	private Color newcolor;
	
	
	void Start () 
	{
		foreground = new List<Transform>();
		
		foreach (Transform t in this.transform) 
		{
			foreground.Add (t);
		}
	}

	void Update () 
	{
	}
	
	public void FadeOut () 
	{
		
		// newcolor holds the last child's colour from the previous call, so completion needs at
		// least a second of fade time and that colour's alpha at 0.1 or below; the loop below then
		// sets every alpha to exactly 0.
		if ( i >= 1 && newcolor.a <= 0.1) 
		{
			fadeComplete = true;
			Debug.Log ("Fade Complete!");
		}
		
		foreach (Transform t in foreground) 
		{
			SpriteRenderer nowSpriteRenderer = t.GetComponent<SpriteRenderer>();
			
			colorlerpalpha = new Color (nowSpriteRenderer.renderer.material.color.r,
				nowSpriteRenderer.renderer.material.color.g,
				nowSpriteRenderer.renderer.material.color.b, 0f);
			
			if (fadeComplete == true) 
			{
				newcolor = new Color (nowSpriteRenderer.renderer.material.color.r,
					nowSpriteRenderer.renderer.material.color.g,
					nowSpriteRenderer.renderer.material.color.b, 0f);
			} 
			else 
			{
				// i counts this fade's own time, so the colour eases to the target however long the
				// game has run.
				newcolor = Color.Lerp (nowSpriteRenderer.renderer.material.color, colorlerpalpha, i / timeToFade);
			}
			
			nowSpriteRenderer.renderer.material.color = newcolor;	
			
		}
		
		// The camera moves only while i is under 1: its position eases 0.05 lower by a factor of
		// i, and orthographicSize goes from 3 at i=0 to 2 at i=1, e.g. 2.5 at i=0.5.
		if (i < 1) 
		{
			i += Time.deltaTime;
			Camera.main.transform.position = Vector3.Lerp( Camera.main.transform.position, new Vector3( 
				Camera.main.transform.position.x, 
				Camera.main.transform.position.y - 0.05f,
				Camera.main.transform.position.z), i);
			Camera.main.orthographicSize = Mathf.Lerp (3, 2, i);
		}		
		Debug.Log ("i: " + i);
		Debug.Log ("colorlerpalpha.a: " + newcolor.a);
	}
	
	public void FadeIn () 
	{	
		if ( i >= 1 && newcolor.a >= 0.9) 
		{
			fadeComplete = true;
			Debug.Log ("Fade Complete!");
		}
		
		foreach (Transform t in foreground) 
		{
			SpriteRenderer nowSpriteRenderer = t.GetComponent<SpriteRenderer>();
			
			colorlerpalpha = new Color (nowSpriteRenderer.renderer.material.color.r,
				nowSpriteRenderer.renderer.material.color.g,
				nowSpriteRenderer.renderer.material.color.b, 1f);
			
			if (fadeComplete == true) 
			{
				newcolor = new Color (nowSpriteRenderer.renderer.material.color.r,
					nowSpriteRenderer.renderer.material.color.g,
					nowSpriteRenderer.renderer.material.color.b, 1f);
			} 
			else 
			{				
				// With timeToFade at 5 and i at 0.5, each call closes 10% of the remaining gap to
				// full alpha.
				newcolor = Color.Lerp (nowSpriteRenderer.renderer.material.color, colorlerpalpha, i / timeToFade);
			}
			
			nowSpriteRenderer.renderer.material.color = newcolor;	
			
		}
		
		if (i < 1) 
		{
			i += Time.deltaTime;
				Camera.main.transform.position = Vector3.Lerp( Camera.main.transform.position, new Vector3( 
					Camera.main.transform.position.x, 
					Camera.main.transform.position.y + 0.05f,
					Camera.main.transform.position.z), i);
			Camera.main.orthographicSize = Mathf.Lerp (2, 3, i);
		}		
		Debug.Log ("i: " + i);
		Debug.Log ("colorlerpalpha.a: " + newcolor.a);
	}
}
