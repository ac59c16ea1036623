/*
 * Moves the player sideways toward the point last held with the left mouse button. Each frame it
 * steps toward that destination, turns the sprite to face it, and sets the Animator's Speed to 1
 * while walking or 0 once snapped in place.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour {

	public GameObject player;
	private Animator anim;
	public float snapTo= 0.1f;
	public float walkSpeed= 2f;
	private Vector3 destination = Vector3.zero;
	private bool facingRight = true;
		// Use this for initialization
	void Start () {
		anim = player.gameObject.GetComponent<Animator>();
		destination = player.transform.position;
		}

	void Update () {
		if ( Input.GetMouseButton ( 0 ) ) 
		{
			Ray ray = camera.ScreenPointToRay (new Vector3( Input.mousePosition.x, 0f, 0f ) );	
			destination = new Vector3 ( ray.origin.x, player.transform.position.y, player.transform.position.z );	
		}	
		// Within snapTo of the target, the position is set exactly and walking stops, so a tiny
		// remaining gap can't keep Speed at 1.
		if ( Vector3.Distance ( player.transform.position, destination ) < snapTo) 
		{
			player.transform.position = destination;
			anim.SetFloat ("Speed", 0f);
		} 
		else								
		{
			if (destination.x > player.transform.position.x && !facingRight) 
			{
				Flip ();
			} 
			else if (destination.x < player.transform.position.x && facingRight) 
			{
				Flip ();
			}
			player.transform.position = Vector3.MoveTowards(player.transform.position, destination, Time.deltaTime * walkSpeed );
			anim.SetFloat("Speed", 1f);
		}		
	}

	private void Flip ()
	{
		facingRight = !facingRight;
		Vector3 theScale = player.transform.localScale;
		theScale.x *= -1;
		player.transform.localScale = theScale;
	}
}
