// The host: does Unity's part for the game's scripts. It makes the first scene (the main camera with
// its Camera and the game's LoadingScene, and GlobalScene), gives the game scene the objects its scene
// file would hold, and runs the player loop, reading one command a line: wait SECONDS, frame, tap PATH,
// type PATH TEXT, show PATH, send PATH METHOD [ARG], drag PATH X1 Y1 X2 Y2 [X3 Y3 ...] [SECONDS], hold PATH SECONDS,
// pinch SCALE, turn DEGREES, back, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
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
		EngineLoop.SceneLoaded = AddSceneObjects;
		EngineLoop.PrefabLoaded = AddPrefabObjects;
		EngineLoop.RunTimeOnly.Add(typeof(DogAI));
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
		GameObject target = words.Length > 1 ? Find(words[1], false) : null;
		switch (words[0])
		{
		case "send":
			Send(words.Length > 1 ? words[1].Split(' ') : new string[0]);
			break;
		case "drag":
		case "hold":
			Gesture(words[0], words.Length > 1 ? words[1].Split(' ') : new string[0]);
			break;
		case "pinch":
			// Apart from 200 px, or together to 200 px from SCALE times farther.
			float scale = float.Parse(words[1], CultureInfo.InvariantCulture);
			float from = scale < 1f ? 100f / scale : 100f;
			EngineLoop.Touch(null, Around(from, 0f), Around(from * scale, 0f), 0.5f);
			break;
		case "turn":
			double angle = double.Parse(words[1], CultureInfo.InvariantCulture) * Math.PI / 180;
			EngineLoop.Touch(null, Around(100f, 0f), Around((float)(100 * Math.Cos(angle)), (float)(100 * Math.Sin(angle))), 0.5f);
			break;
		case "back":
			EngineLoop.Back();
			break;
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

	// When the game scene loads, the objects that its code finds by name, blank, as the scene file
	// holds them, with GameScene's dialogs in the dialog container, each in a holder named after it.
	private static void AddSceneObjects(GameObject root)
	{
		if (root.name != "GameScene")
		{
			return;
		}
		GameObject uiRoot = new GameObject("UI Root (2D)");
		GameObject camera = Child(uiRoot, "Camera");
		camera.AddComponent<Camera>();
		GameObject container = Child(Child(camera, "UI Panel"), "Dialog Container");
		Child(uiRoot, "ScreenLayer").AddComponent<ScreenController>();
		// The HUD's buttons that carry a script of the game's own.
		GameScene scene = root.GetComponent<GameScene>();
		scene.questsBtn.AddComponent<QuestButton>();
		scene.newDogBtn.AddComponent<NewDogIconScript>();
		// The menu's friends and almanac buttons, with their badges.
		scene.menuDialogScript.friendsBtn.gameObject.AddComponent<menuNotifications.FriendNotification>();
		scene.menuDialogScript.almanacBtn.gameObject.AddComponent<menuNotifications.AlmanacNotification>();
		// The room's navigation mesh is its 6x6 floor about the origin.
		EngineLoop.Walkable = new Bounds(Vector3.zero, new Vector3(6f, 0f, 6f));
		// The nest stands on the room's floor, not on the camera.
		scene.nest.transform.SetParent(null);
		scene.nest.transform.position = new Vector3(-2f, 0f, -2f);
		// The prize carousel's frame, and the rate dialog's five stars: each a button with its lit star's sprite.
		Child(scene.carouselDialog.carousel.gameObject, "GoldenFrame");
		RateDialog rate = scene.rateDialogScript;
		rate.starBtns = new UIButton[5];
		rate.starBtnSprites = new UISprite[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject star = Child(rate.gameObject, "star" + (i + 1));
			rate.starBtns[i] = star.AddComponent<UIButton>();
			star.AddComponent<BoxCollider>();
			rate.starBtnSprites[i] = Child(star, "starSprite").AddComponent<UISprite>();
		}
		// The toggles of one row are one group, as the scene sets them: the almanac's dog categories and the shop's tabs.
		AlmanacDialog almanac = scene.almanacDialog;
		ShopDialog shop = scene.ShopDialogScript;
		UIToggle[][] rows = { new[] { almanac.dogAllBtn, almanac.dogSportingBtn, almanac.dogHerdingBtn, almanac.dogHoundBtn, almanac.dogTerriersBtn, almanac.dogToyBtn },
			new[] { shop.dogAllBtn, shop.dogSportingBtn, shop.dogHerdingBtn, shop.dogHoundBtn, shop.dogTerriersBtn, shop.dogWorkingBtn, shop.dogToyBtn, shop.dogNonSportingBtn },
			new[] { shop.decorFloorBtn, shop.decorWallBtn, shop.decorCarpetBtn, shop.decorSofaBtn, shop.decorArmchairBtn, shop.decorLampBtn, shop.decorBedBtn, shop.decorShelfBtn, shop.decorPictureBtn, shop.decorTableBtn, shop.decorMiscBtn },
			new[] { shop.themeFloorBtn, shop.themeWallBtn, shop.themeRoofBtn, shop.themeModelBtn },
			new[] { shop.inventoryFloorBtn, shop.inventoryWallBtn, shop.inventoryRoofBtn, shop.inventoryModelBtn },
			new[] { shop.birdToggle, shop.itemToggle } };
		for (int i = 0; i < rows.Length; i++)
		{
			foreach (UIToggle toggle in rows[i])
			{
				toggle.group = i + 1;
			}
		}
		foreach (Dialog dialog in root.GetComponentsInChildren<Dialog>(true))
		{
			if (dialog.transform.parent == root.transform)
			{
				dialog.transform.SetParent(Child(container, dialog.GetType().Name).transform, false);
			}
		}
	}

	// What a prefab holds beyond its filled fields: the flying coin has its script, the almanac's
	// stars item its four stars.
	private static void AddPrefabObjects(string path, GameObject prefab)
	{
		if (path == "Prefabs/AnimateCoinPrefab")
		{
			prefab.AddComponent<AnimateCoinPrefab>();
		}
		if (path == "Prefabs/SelectStarsItem")
		{
			Transform stars = prefab.AddComponent<AlmanacStarsItem>().starsContainer;
			for (int i = 1; i <= 4; i++)
			{
				Child(stars.gameObject, "star" + i).AddComponent<UISprite>();
			}
		}
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	// send PATH METHOD [ARG]: what a button wired in Unity's inspector calls, a public method on the
	// components of the object at PATH (also inactive), then one frame. PATH may hold spaces.
	private static void Send(string[] words)
	{
		for (int end = words.Length - 1; end >= 1; end--)
		{
			GameObject target = Find(string.Join(" ", words, 0, end), true);
			if (target == null)
			{
				continue;
			}
			string arg = end + 1 < words.Length ? string.Join(" ", words, end + 1, words.Length - end - 1) : null;
			foreach (Component component in target.GetComponents<Component>())
			{
				MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == words[end] && m.GetParameters().Length >= (arg == null ? 0 : 1) && m.GetParameters().Skip(arg == null ? 0 : 1).All(p => p.IsOptional));
				if (method != null)
				{
					ParameterInfo[] parameters = method.GetParameters();
					object[] values = parameters.Select(p => p.HasDefaultValue ? p.DefaultValue : null).ToArray();
					if (arg != null)
					{
						Type type = parameters[0].ParameterType;
						values[0] = type == typeof(string) ? arg : type == typeof(bool) ? bool.Parse(arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
					}
					try
					{
						method.Invoke(component, values);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogException(e.InnerException);
					}
					EngineLoop.Frame();
					return;
				}
			}
			Console.WriteLine("no method " + words[end] + " on " + target.name);
			return;
		}
		Console.WriteLine("not found: " + string.Join(" ", words));
	}

	// drag PATH X1 Y1 X2 Y2 [X3 Y3 ...] [SECONDS] and hold PATH SECONDS: the finger on the object at PATH
	// ("-" for none) at screen points, moving through them or held still. PATH may hold spaces; the
	// numbers end the line (an odd count ends with SECONDS).
	private static void Gesture(string command, string[] words)
	{
		int numbers = command == "hold" ? 1 : Math.Min(words.Length - 1, words.Reverse().TakeWhile(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out _)).Count());
		if (words.Length <= numbers || command == "drag" && numbers < 4)
		{
			Console.WriteLine("usage: drag PATH X1 Y1 X2 Y2 [X3 Y3 ...] [SECONDS], hold PATH SECONDS");
			return;
		}
		float[] n = words.Skip(words.Length - numbers).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		string path = string.Join(" ", words, 0, words.Length - numbers);
		GameObject target = path == "-" ? null : GameObject.Find(path);
		if (path != "-" && !Found(target, new[] { command, path }))
		{
			return;
		}
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		if (command == "hold")
		{
			EngineLoop.Touch(target, new[] { centre }, new[] { centre }, n[0]);
		}
		else
		{
			EngineLoop.Touch(target, Enumerable.Range(0, numbers / 2).Select(i => new[] { new Vector2(n[2 * i], n[2 * i + 1]) }).ToArray(), numbers % 2 == 1 ? n[^1] : 0.5f);
		}
	}

	// Two fingers at the screen's centre, each the given offset away from it, on opposite sides.
	private static Vector2[] Around(float x, float y)
	{
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		return new[] { centre - new Vector2(x, y), centre + new Vector2(x, y) };
	}

	// GameObject.Find's path (with inactive for send), where a step NAME#N is the Nth (from 1) of the
	// children named NAME, as in grid/item(Clone)#2/buyBtn.
	private static GameObject Find(string path, bool inactive)
	{
		string[] steps = path.Split('/');
		int k = Array.FindIndex(steps, s => s.Contains('#'));
		if (k < 1)
		{
			return inactive ? EngineLoop.Find(path) : GameObject.Find(path);
		}
		GameObject found = Find(string.Join("/", steps, 0, k), inactive);
		for (; found != null && k < steps.Length; k++)
		{
			string[] step = steps[k].Split('#');
			Transform parent = found.transform;
			found = Enumerable.Range(0, parent.childCount).Select(parent.GetChild).Where(c => c.name == step[0] && (inactive || c.gameObject.activeInHierarchy)).Skip(step.Length > 1 ? int.Parse(step[1]) - 1 : 0).FirstOrDefault()?.gameObject;
		}
		return found;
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
		UISprite[] sprites = transform.GetComponents<UISprite>();
		Console.WriteLine(indent + transform.name + (transform.gameObject.activeSelf ? "" : " (inactive)") + (labels.Length > 0 ? " \"" + labels[0].text + "\"" : "") + (sprites.Length > 0 && !string.IsNullOrEmpty(sprites[0].spriteName) ? " [" + sprites[0].spriteName + "]" : ""));
		for (int i = 0; i < transform.childCount; i++)
		{
			Show(transform.GetChild(i), indent + "  ");
		}
	}
}
