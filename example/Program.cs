// The example does the engine's part: it builds the two scenes in code, runs frames on the mouse
// commands read from standard input and prints the scene on "show".
using System;
using System.IO;
using UnityEngine;

public static class Program {

	static void Main ()
	{
		Begin();
		Run(Console.In);
	}

	public static void Begin ()
	{
		// The array indexes are build indexes: 0 builds the menu and 1 the town. Called outside a
		// frame, LoadLevel clears the objects and runs Menu before it returns.
		Application.levels = new Action[] { Menu, Town };
		Application.LoadLevel(0);
	}

	public static void Run (TextReader input)
	{
		string line;
		// Quit is checked before each read, so lines after a quitting frame are never read or
		// echoed.
		while (!Application.quitRequested && (line = input.ReadLine()) != null)
		{
			// Empty entries are dropped, so extra spaces between words are allowed.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int a, b;
			// Mouse coordinates are screen pixels. With the town camera at x 0 and size 3, each
			// pixel is 0.01 units, so mouse 600 300 points at world (2, 0).
			if (words.Length == 3 && words[0] == "mouse" && int.TryParse(words[1], out a) && int.TryParse(words[2], out b))
				Input.mousePosition = new Vector3(a, b, 0);
			else if (words.Length == 2 && (words[0] == "press" || words[0] == "release") && int.TryParse(words[1], out a) && a >= 0 && a < 3)
				Input.held[a] = words[0] == "press";
			else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out a))
				for (int frame = 0; frame < a && !Application.quitRequested; frame++)
					Application.Frame();
			else if (words.Length == 1 && words[0] == "show")
				Show();
			else
				Console.WriteLine("not a command: " + line);
		}
	}

	static void Show ()
	{
		Console.WriteLine("scene " + Application.loadedLevel);
		Console.WriteLine("camera " + Camera.main.transform.position + " size " + Camera.main.orthographicSize);
		foreach (GameObject o in GameObject.all)
		{
			string line = o.name + " " + o.transform.position;
			foreach (Component c in o.components)
			{
				// Each component adds at most one note. AudioSource and MonoBehaviour both derive
				// from Behaviour, so the cast that reads enabled holds.
				if (c is Animator)
					line += (o.transform.localScale.x > 0 ? " facing right" : " facing left") + " Speed " + ((Animator)c).GetFloat("Speed");
				else if (c is Renderer)
					line += " alpha " + ((Renderer)c).material.color.a.ToString("0.00");
				else if (c is AudioSource || c is MonoBehaviour)
					line += " " + c.GetType().Name + (((Behaviour)c).enabled ? " on" : " off");
			}
			Console.WriteLine(line);
		}
		// These are the boxes drawn by the last frame's OnGUI, since the list is cleared just
		// before that pass.
		foreach (string text in GUI.boxes)
			Console.WriteLine("speech box: " + text);
	}

	static GameObject Make (string name, float x, float y, float width, float height, bool trigger)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		if (width > 0)
		{
			Collider2D box = o.AddComponent<Collider2D>();
			box.size = new Vector3(width, height, 0);
			box.isTrigger = trigger;
		}
		return o;
	}

	static GameObject MainCamera ()
	{
		GameObject o = Make("Main Camera", 0, 0, 0, 0, false);
		// The camera sits at z -10 and carries the MainCamera tag, which Camera.main searches for.
		o.transform.position = new Vector3(0, 0, -10);
		o.tag = "MainCamera";
		o.AddComponent<Camera>();
		return o;
	}

	static void Menu ()
	{
		MainCamera();
		Make("Start", 0, 1, 2, 0.6f, false).AddComponent<MenuStart>();
		Make("Quit", 0, -1, 2, 0.6f, false).AddComponent<MenuExit>();
	}

	static void Town ()
	{
		GameObject player = Make("Player", -3, -1.5f, 0.5f, 1, false);
		player.AddComponent<Animator>();
		player.AddComponent<SpriteRenderer>();
		MainCamera().AddComponent<CharacterMovement>().player = player;

		GameObject front = Make("House front", 0, 0.5f, 0, 0, false);
		front.AddComponent<Fade>();
		foreach (string part in new[] { "Wall", "Roof" })
		{
			GameObject sprite = Make(part, 0, part == "Wall" ? 0 : 1.5f, 0, 0, false);
			sprite.AddComponent<SpriteRenderer>();
			sprite.transform.parent = front.transform;
		}
		GameObject ambience = Make("Ambience", 0, 0, 0, 0, false);
		ambience.AddComponent<AudioSource>();

		GameObject door = Make("Door", 0, -1.5f, 1, 1, true);
		door.tag = "Enters";
		EnterRoom enter = door.AddComponent<EnterRoom>();
		enter.fadeObject = front;
		enter.ambientSound = ambience;
		GameObject exit = Make("Exit", 2, -1.5f, 1, 1, true);
		exit.tag = "Exits";
		ExitRoom leave = exit.AddComponent<ExitRoom>();
		leave.fadeObject = front;
		leave.ambientSound = ambience;
		// The exit script starts disabled, so only the door's script is on when the town loads.
		leave.enabled = false;

		Shopkeeper keeper = Make("Shopkeeper", 3, 1, 1, 1, false).AddComponent<Shopkeeper>();
		keeper.responds = new[] { "Welcome! Nothing to sell yet.", "Still nothing, sorry.", "Come back when the game is done." };
		keeper.thoughts = new[] { "A customer at last.", "" };
	}
}
