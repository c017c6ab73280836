// The host: does Unity's part for the game's scripts. It makes the first scene (the main camera with
// its Camera and the game's LoadingScene, and GlobalScene) and runs the player loop, reading one
// command a line: wait SECONDS, frame, tap PATH, type PATH TEXT, show PATH, quit.
using System;
using System.Globalization;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && Execute(line))
		{
		}
	}

	public static void Start()
	{
		EngineLoop.Reset();
		EngineLoop.CreateRoot("GlobalScene", typeof(GlobalScene));
		EngineLoop.CreateRoot("LoadingScene", typeof(Camera), typeof(LoadingScene)).tag = "MainCamera";
	}

	// Runs one command; false once the game or the command asks to end.
	public static bool Execute(string line)
	{
		// PATH is the rest of the line, but for type, whose PATH ends at the first space.
		string[] words = line.Trim().Split(' ', line.TrimStart().StartsWith("type ") ? 3 : 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		switch (words[0])
		{
		case "wait":
			EngineLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "frame":
			EngineLoop.Frame();
			break;
		case "tap":
			if (Found(target, words))
			{
				EngineLoop.Tap(target);
			}
			break;
		case "type":
			if (Found(target, words))
			{
				target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
				EngineLoop.Frame();
			}
			break;
		case "show":
			if (Found(target, words))
			{
				Show(target.transform, "");
			}
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
		return !EngineLoop.QuitRequested;
	}

	private static bool Found(GameObject target, string[] words)
	{
		if (target == null)
		{
			Console.WriteLine("not found: " + (words.Length > 1 ? words[1] : ""));
		}
		return target != null;
	}

	private static void Show(Transform transform, string indent)
	{
		// GetComponents, because a placeholder answers GetComponent by adding the component.
		UILabel[] labels = transform.GetComponents<UILabel>();
		Console.WriteLine(indent + transform.name + (transform.gameObject.activeSelf ? "" : " (inactive)") + (labels.Length > 0 ? " \"" + labels[0].text + "\"" : ""));
		for (int i = 0; i < transform.childCount; i++)
		{
			Show(transform.GetChild(i), indent + "  ");
		}
	}
}
