using UnityEngine;

/*
 * A simple interactive shopkeeper who lets the player know that he cannot buy items yet
 * and anymore till after the game is complete.
 * Demonstrates a few uses for events, OnMouseOver(), OnMouseEnter(), OnMouseExit() and the like.
 * This class also demonstrates the use of a static variable appearing in more than one
 * instance of the same class, keeping the current value across all instances.
 */

public class Shopkeeper : MonoBehaviour {

    //Responds to when the keeper is clicked on
	public string[] responds;
    //Responds to when mouse hovers over keeper
    public string[] thoughts;
    //Message boxes custom skin
	public GUISkin tboxskin = null;
	/// <summary>
	/// Starting true shows a bubble at once, with both texts still null.
	/// </summary>
	public bool talking = true;
    //Message appearing when keeper are clicked on
	private string currentRespond = null;
    //Message appearing when mouse hovers over keeper
	private string currentThought = null;
	private bool mouseUp = false;
	private bool hasLeft = false;
	
	/// <summary>
	/// True while the mouse is outside the keeper, which shows the thought text instead of the
	/// response.
	/// </summary>
	private bool thinkMode = false;
    //Keeps record of how many times the keeper interacted with
	private static int timesTalkedTo = 0;

	// Use this for initialization
	void Start () 
	{	
	}

    //Renders the message boxes
    void OnGUI()
	{
		GUI.skin = tboxskin;

		if( talking )
		{
            string speech = (thinkMode ? currentThought : currentRespond);

            Vector3 worldPos = transform.position;                  //Keeper's world position
            Vector3 guiPos = Camera.main.WorldToScreenPoint(worldPos); //Convert the keeper's position to the GUI window
            // The box is 200 wide and centred on the keeper; screen y grows upward while GUI y
            // grows downward, so y is flipped before the box is lifted.
            Rect position = new Rect(guiPos.x - 100f, Screen.height - guiPos.y - 360, 200f, 200f); //Sets the message box relative to the keeper

            // Make a background box
            GUI.Box(position, speech);
		}
	}

    //Dismisses the message boxes on a fresh click
	void Update () 
	{
        //This section of code sets mouseUp == true to prevet instant dismmissal of the messageboxes
		if( Input.GetMouseButtonUp( 0 ) )
			mouseUp = true;

        //If the message boxes are clicked, it will dismiss.
		if( talking && mouseUp && Input.GetMouseButtonDown( 0 ) )
		{
			// mouseUp must be set again by a release, so the click that opened the bubble cannot
			// also close it.
			mouseUp = false;
			talking = false;
		}
	}

    #region Mouse Events
    //Sets thinkMode to false once the mouse has entered the keeper position, and to true once it leaves
    void OnMouseEnter()
    {
        thinkMode = false;
    }

    void OnMouseExit()
    {
        thinkMode = true;
    }

    void OnMouseOver() //Once the mouse hovers over keeper AND clicks the view, it will trigger a message box
    {
        if (Input.GetMouseButtonDown(0)) //Left click
        {
            // Clearing mouseUp makes this same click fail the dismissal check in Update.
            mouseUp = false;
            hasLeft = false;

            if (!talking) //If not talking, triggers engauging interaction
            {
                triggerTalk();
                talking = true;
            }
        }
    }
    #endregion

    //Sets the values of the two different string arrays in 
    // accord to which phase of interaction the keeper is in.
    private void triggerTalk()
    {
        // Past the last response the final entry repeats: with 3 responses, the fourth and later
        // visits show index 2.
        int maxIndex = (timesTalkedTo >= responds.Length ? responds.Length - 1 : timesTalkedTo);

        currentRespond = responds[maxIndex];
        // Thoughts may be shorter than responses; missing ones fall back to "...".
        if (maxIndex >= thoughts.Length)
            currentThought = "..."; 
        else
            currentThought = thoughts[maxIndex];

        if (currentThought == string.Empty)
            currentThought = "Soon...";

        // The count is static, so every shopkeeper instance advances the same visit counter.
        timesTalkedTo++;
    }
}
