using System;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs, driven through the example's scenes and commands as a user types them.
public class JobTests {

	public JobTests ()
	{
		Application.quitRequested = false;
		Program.Begin();
		Play("release 0; release 1; wait 1");
	}

	static string Play (string commands)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Program.Run(new StringReader(commands.Replace("; ", "\n")));
		return output.ToString();
	}

	static GameObject Find (string name) { return GameObject.all.Find(o => o.name == name); }

	static float Speed () { return Find("Player").GetComponent<Animator>().GetFloat("Speed"); }

	static void AssertFrontAlpha (float low, float high)
	{
		foreach (Transform sprite in Find("House front").transform)
			Assert.InRange(sprite.GetComponent<SpriteRenderer>().material.color.a, low, high);
	}

	static void Click (int x, int y, int button) { Play("mouse " + x + " " + y + "; press " + button + "; wait 1; release " + button + "; wait 1"); }

	static void Town () { Click(400, 400, 0); }

	// Walks to the door, at screen x 400, and holds the right button there for a frame.
	static void RightClickAtTheDoor ()
	{
		Town();
		Play("mouse 400 300; press 0; wait 100; release 0; press 1; wait 1");
	}

	// Clicks him, clicks him again while he talks, moves off him, then clicks elsewhere.
	static void Visit (string respond, string thought)
	{
		Click(700, 400, 0);
		Assert.Equal(new[] { respond }, GUI.boxes);
		Click(700, 400, 0);
		Assert.Equal(new[] { respond }, GUI.boxes);
		Play("mouse 100 500; wait 1");
		Assert.Equal(new[] { thought }, GUI.boxes);
		Click(100, 500, 0);
		Assert.Empty(GUI.boxes);
	}

	[Fact]
	public void StartLoadsTheTown ()
	{
		Town();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Find("Shopkeeper"));
	}

	[Fact]
	public void QuitLogsAndEndsTheCommands ()
	{
		string output = Play("mouse 400 200; press 0; wait 1; show");
		Assert.True(Application.quitRequested);
		Assert.Equal("QUIT", output.Trim());
	}

	[Fact]
	public void PlayerWalksToTheHeldColumnAndTurns ()
	{
		Town();
		Play("mouse 600 300; press 0; wait 10");
		Assert.Equal(1, Speed());
		Play("wait 200");
		Assert.Equal(new Vector3(2, -1.5f, 0), Find("Player").transform.position);
		Assert.Equal(0, Speed());
		Play("mouse 200 300; wait 5");
		Assert.True(Find("Player").transform.position.x < 2);
		Assert.Equal(-1, Find("Player").transform.localScale.x);
	}

	[Fact]
	public void EnteringFadesTheFrontAndZoomsIn ()
	{
		RightClickAtTheDoor();
		Assert.False(Find("Ambience").GetComponent<AudioSource>().enabled);
		// Half a second in, the front is still fading, however long the game has run.
		Play("release 1; wait 29");
		AssertFrontAlpha(0.1f, 0.9f);
		Play("wait 100");
		AssertFrontAlpha(0, 0);
		Assert.Equal(2, Camera.main.orthographicSize);
		Assert.True(Camera.main.transform.position.y < -1);
		Assert.False(Find("Door").GetComponent<EnterRoom>().enabled);
		Assert.True(Find("Exit").GetComponent<ExitRoom>().enabled);
	}

	[Fact]
	public void LeavingFadesTheFrontBackAndZoomsOut ()
	{
		RightClickAtTheDoor();
		Play("release 1; wait 100");
		// Inside, the camera shows 150 pixels a unit, so the exit at x 2 is at screen x 700.
		Play("mouse 700 300; press 0; wait 100; release 0; press 1; wait 1");
		Assert.True(Find("Ambience").GetComponent<AudioSource>().enabled);
		Play("release 1; wait 29");
		AssertFrontAlpha(0.1f, 0.9f);
		Play("wait 100");
		AssertFrontAlpha(1, 1);
		Assert.Equal(3, Camera.main.orthographicSize);
		Assert.True(Find("Door").GetComponent<EnterRoom>().enabled);
		Assert.False(Find("Exit").GetComponent<ExitRoom>().enabled);
	}

	// The visit count is shared and kept across loads, so every click on him stays in this one test;
	// the second click of each visit, on him while he talks, must keep the box and the count.
	[Fact]
	public void ShopkeeperAnswersEachVisitAndThinksOffHim ()
	{
		Town();
		// He starts with an empty box, which the first click dismisses.
		Click(100, 500, 0);
		Assert.Empty(GUI.boxes);
		Visit("Welcome! Nothing to sell yet.", "A customer at last.");
		Visit("Still nothing, sorry.", "Soon...");
		Visit("Come back when the game is done.", "...");
		Visit("Come back when the game is done.", "...");
	}

	[Fact]
	public void RightClickOutsideTheDoorDoesNothing ()
	{
		Town();
		Click(100, 300, 1);
		Play("wait 100");
		Assert.True(Find("Ambience").GetComponent<AudioSource>().enabled);
		AssertFrontAlpha(1, 1);
		Assert.Equal(3, Camera.main.orthographicSize);
		Assert.True(Find("Door").GetComponent<EnterRoom>().enabled);
	}
}
