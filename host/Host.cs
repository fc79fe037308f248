// The start: plays the Unity player's part. It builds the Launch scene, registers a builder for each
// scene the game loads, runs frames, and reads what the player does from standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	// Each builder creates its scene's root components; placeholders fill the rest.
	public static void RegisterScenes(string testScene)
	{
		PlayerLoop.Unset.UnionWith(new[] { "GlobalManager.mCardManager", "CardView.mMain" });
		PlayerLoop.Scenes["Launch"] = () =>
		{
			Launch launch = new GameObject("Launch").AddComponent<Launch>();
			// IsTest is true only when --scene was given, and only then is mLoadScene overwritten;
			// otherwise Launch keeps its own value.
			launch.IsTest = testScene != null;
			if (testScene != null) launch.mLoadScene = testScene;
		};
		PlayerLoop.Scenes["Global"] = () =>
		{
			new GameObject("GlobalManager").AddComponent<GlobalManager>();
			new GameObject("SystemManager").AddComponent<SystemManager>();
		};
		PlayerLoop.Scenes["Main"] = () => new GameObject("Main").AddComponent<Main>();
		PlayerLoop.Scenes["Lobby"] = () =>
		{
			new GameObject("LobbyManager").AddComponent<LobbyManager>();
			new GameObject("RankManager").AddComponent<RankManager>();
		};
		PlayerLoop.Scenes["Ingame"] = () =>
		{
			// Set in the scene: one boss a type in BossWeapon.mBossWeaponInfo.
			new GameObject("MainLoop").AddComponent<MainLoop>().mIngameManager.mBossManager.mTotalBoss = 3;
			new GameObject("JoyStick").AddComponent<JoyStick>();
		};
		PlayerLoop.Scenes["DbTest"] = () =>
		{
			GameObject panel = new GameObject("DbTest");
			panel.AddComponent<Server>();
			panel.AddComponent<DbTest>();
		};
		PlayerLoop.Scenes["LocalizeTester"] = () => new GameObject("LocalizeTester").AddComponent<LocalizeTester>().ShowLanguageSelector = true;
	}

	/// <summary>
	/// RegisterScenes runs after Reset and before LoadScene, so the Launch builder is registered
	/// when Launch loads; two seconds of frames then pass before any input is read.
	/// </summary>
	public static void Start(string testScene)
	{
		PlayerLoop.Reset();
		RegisterScenes(testScene);
		PlayerLoop.LoadScene("Launch");
		PlayerLoop.Run(2f);
	}

	// One line of input: what the player does, then a second of game time.
	public static void Do(string line)
	{
		// Runs of spaces and leading or trailing blanks are dropped, so an empty line does
		// nothing.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// A command that reaches the end of the switch runs this many seconds of frames: one,
		// unless wait sets it (wait 0.5 runs half a second); show, quit and unknown words return
		// before that.
		float seconds = 1f;
		switch (words[0])
		{
			case "tap": Tap(words.Skip(1).ToArray()); break;
			case "key":
				// The key name must match a KeyCode member, case included; without a seconds word
				// the key is held for one frame.
				PlayerLoop.Hold((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), words.Length > 2 ? float.Parse(words[2]) : PlayerLoop.FrameTime);
				break;
			case "gui": PlayerLoop.Click(string.Join(" ", words.Skip(1))); break;
			case "wait": seconds = float.Parse(words[1]); break;
			case "show": Show(); return;
			case "quit": PlayerLoop.Quit(); return;
			default: Console.WriteLine("? " + line); return;
		}
		PlayerLoop.Run(seconds);
	}

	// tap Type.Method [int] [@ObjectName]: what a button bound to that handler does.
	static void Tap(string[] args)
	{
		string[] target = args[0].Split('.');
		string objectName = args.Where(a => a.StartsWith("@")).Select(a => a.Substring(1)).FirstOrDefault();
		// The number is the first word after the handler that doesn't start with @, so 'tap T.M
		// @Panel 3' and 'tap T.M 3 @Panel' both give 3.
		string number = args.Skip(1).FirstOrDefault(a => !a.StartsWith("@"));
		Type type = typeof(GlobalManager).Assembly.GetType(target[0]);
		MethodInfo method = type?.GetMethod(target[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method == null) { Console.WriteLine("? no handler " + args[0]); return; }
		Type parameter = method.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
		// Only an int parameter gets a value, so a missing number then makes int.Parse throw;
		// other handlers get null.
		object value = parameter == typeof(int) ? int.Parse(number) : null;
		// Every active object carrying the type gets the message, limited to the @ name when one
		// is given, so one tap can reach several objects.
		foreach (GameObject go in PlayerLoop.Objects().Where(go => go.activeInHierarchy && (objectName == null || go.name == objectName)))
		{
			if (PlayerLoop.Find(go, type) == null) continue;
			// A bool handler sees a press and then a release: true, one frame, then false.
			if (parameter == typeof(bool))
			{
				go.SendMessage(target[1], true, SendMessageOptions.DontRequireReceiver);
				PlayerLoop.Step();
				go.SendMessage(target[1], false, SendMessageOptions.DontRequireReceiver);
			}
			else go.SendMessage(target[1], value, SendMessageOptions.DontRequireReceiver);
		}
	}

	static void Show()
	{
		Console.WriteLine("scenes: " + string.Join(", ", PlayerLoop.LoadedScenes));
		foreach (GameObject go in PlayerLoop.Objects())
		{
			if (!go.activeInHierarchy) continue;
			UILabel label = (UILabel)PlayerLoop.Find(go, typeof(UILabel));
			// Prints the slash path from the root, as Root/Panel/Label, with line breaks written
			// as \n so each label stays on one line.
			if (label != null && !string.IsNullOrEmpty(label.text)) Console.WriteLine(Path(go.transform) + " = " + label.text.Replace("\n", "\\n"));
		}
	}

	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	public static void Main(string[] args)
	{
		int at = Array.IndexOf(args, "--scene");
		Start(at >= 0 ? args[at + 1] : null);
		string line;
		// Stops at end of input or once a command asks to quit; each line is echoed with '> '
		// ahead of what it prints.
		while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Do(line);
		}
		if (!PlayerLoop.QuitRequested) PlayerLoop.Quit();
	}
}
