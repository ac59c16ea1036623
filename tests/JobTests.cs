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

	static void Click (int x, int y, int button) { Play("mouse " + x + " " + y + "; press " + button + "; wait 1; release " + button + "; wait 1"); }

	static void Town () { Click(400, 400, 0); }

	[Fact]
	public void StartLoadsTheTown ()
	{
		Town();
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Find("Shopkeeper"));
	}
}
