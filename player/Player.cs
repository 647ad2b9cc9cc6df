// The start: build settings, each scene built in code as its scene file would, the level configuration, and the typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the scene builders registered as build settings, the level configuration and the command
/// interpreter; all state lives in static Engine and MadLevel members, so Start must run before any
/// command.
/// </summary>
public static class Player
{
	/// <summary>
	/// Reads commands from standard input until input ends or Application.Quit sets Engine.quit; a
	/// failing command prints one error line and the loop goes on with the next one.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// Methods called through reflection by click and set wrap their exceptions in
				// TargetInvocationException, so the inner message is printed when there is one.
				Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void Start()
	{
		// Reset destroys every object, kept ones included, and clears prefs and any pending load,
		// which lets Start run again in the same process, as each test does.
		Engine.Reset();
		// The list index is the build index that Application.LoadLevel(int) uses; "MadLevel" and
		// "LevelScreen" both build the same select screen, and names are matched ignoring case.
		Engine.scenes = new List<(string, Action)> { ("mainmenu", MainMenu), ("MadLevel", SelectScreen), ("Delivery", Delivery), ("MainLevel", MainLevel), ("LevelScreen", SelectScreen) };
		MadLevel.activeConfiguration = new MadLevelConfiguration();
		// Each group's select level points at its own scene: Delivery levels return to "MadLevel",
		// Parking levels to "LevelScreen".
		AddGroup(0, "Delivery", "MadLevel", "Delivery", 10, "P");
		AddGroup(1, "Parking", "LevelScreen", "MainLevel", 18, "C");
		// These statics outlive Start, so without this a previous run's level name and arguments
		// would carry into the new menu.
		MadLevel.currentLevelName = MadLevel.arguments = null;
		// LoadLevel only records index 0 as pending; the Frame call performs the load and builds
		// the main menu, so the scene exists before the first command.
		Application.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>
	/// Adds a group with one "&lt;name&gt; Select" level of type Other and then count playable
	/// levels numbered from 1; AddGroup(1, "Parking", "LevelScreen", "MainLevel", 18, "C") yields
	/// "Parking Select" plus "Parking 1" to "Parking 18" on scene MainLevel, with arguments "C1" to
	/// "C18" and order 1 to 18.
	/// </summary>
	static void AddGroup(int id, string name, string selectScene, string scene, int count, string argument)
	{
		MadLevelConfiguration config = MadLevel.activeConfiguration;
		config.groups.Add(new MadLevelConfiguration.Group { id = id, name = name });
		config.levels.Add(new MadLevelConfiguration.Level { name = name + " Select", sceneName = selectScene, type = MadLevel.Type.Other, groupId = id });
		for (int i = 1; i <= count; i++)
		{
			config.levels.Add(new MadLevelConfiguration.Level { name = name + " " + i, sceneName = scene, arguments = argument + i, type = MadLevel.Type.Level, order = i, groupId = id });
		}
	}

	/// <summary>
	/// The GameObject constructor registers the object in Engine.objects, so whatever is built here
	/// belongs to the current scene and is destroyed at the next load unless kept.
	/// </summary>
	static GameObject Obj(string name, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Creates an object named after the component and returns the component, so commands such as
	/// show, and the tests, can reach it by that name.
	/// </summary>
	static T Add<T>(string name) where T : Component, new()
	{
		return Obj(name).AddComponent<T>();
	}

	/// <summary>
	/// Objects are named name[i] and spaced 10 apart along x at the given z: Row("parkings", 10, 0,
	/// 50) puts parkings[0] at (0, 0, 50) and parkings[9] at (90, 0, 50).
	/// </summary>
	static GameObject[] Row(string name, int count, float x, float z)
	{
		return Enumerable.Range(0, count).Select(i => Obj(name + "[" + i + "]", x + 10f * i, 0f, z)).ToArray();
	}

	static AudioClip Clip(string name)
	{
		// A clip is only a named object with no sound data; Show and the tests identify clips by
		// name alone.
		return new AudioClip { name = name };
	}

	/// <summary>
	/// The looping source is started at once, so the scene's music is playing from the moment the
	/// scene is built.
	/// </summary>
	static void Music(GameObject g, string clip)
	{
		AudioSource music = g.AddComponent<AudioSource>();
		music.clip = Clip(clip);
		music.loop = true;
		music.Play();
	}

	static void Loading()
	{
		Add<LoadingScreen>("loading").texture = new Texture2D { name = "loading" };
	}

	static void MainMenu()
	{
		GameObject menu = Obj("menu");
		Music(menu, "mainmenu");
		mainmenu m = menu.AddComponent<mainmenu>();
		m.exitwind = Add<Canvas>("exitwind");
		m.ratewind = Add<Canvas>("ratewind");
		m.settingwind = Add<Canvas>("settingwind");
		m.playbtn = Add<Button>("playbtn");
		m.morebtn = Add<Button>("morebtn");
		m.ratebtn = Add<Button>("ratebtn");
		m.settingbtn = Add<Button>("settingbtn");
		m.shareBtn = Add<Button>("shareBtn");
		m.volumeBtn = Add<Button>("volumeBtn");
		m.volumeBtn.gameObject.AddComponent<Image>();
		m.sound_touch = Clip("touch");
		Loading();
	}

	/// <summary>
	/// Both level select scenes contain nothing but the back button component.
	/// </summary>
	static void SelectScreen()
	{
		Add<backBtn>("backBtn");
	}

	static void Delivery()
	{
		GameObject bike = Obj("bike");
		bike.layer = 9;
		bike.AddComponent<Rigidbody>();
		bike.AddComponent<Collider>();
		Music(bike, "delivery");
		gameplay g = bike.AddComponent<gameplay>();
		bike.AddComponent<fall>();
		g.bike = bike;
		g.success = Add<Canvas>("success");
		g.delivered = Add<Canvas>("delivered");
		g.failed = Add<Canvas>("failed");
		g.paused = Add<Canvas>("paused");
		g.settings = Add<Canvas>("settings");
		g.BellButton = Add<Canvas>("BellButton");
		g.txtscore = Add<Text>("txtscore");
		g.Txttime = Add<Text>("Txttime");
		g.rotatecamera = Obj("rotatecamera", 0f, 10f, -10f);
		g.maincamera = Obj("maincamera", 0f, 5f, -10f);
		g.doller = Obj("doller");
		g.doller.SetActive(false);
		g.dollerParticle = Obj("dollerParticle");
		g.otherClip = Clip("bell");
		g.successClip = Clip("success");
		g.levelUpClip = Clip("levelup");
		g.failClip = Clip("fail");
		g.sound_touch = Clip("touch");
		// Each civilian stands 6 east of its parking spot and walks to a target beside it, where the bike parks.
		g.parkings = Row("parkings", 10, 0f, 50f);
		g.civilians = Row("civilians", 10, 6f, 50f);
		GameObject[] targets = Row("targets", 10, 1f, 50f);
		for (int i = 0; i < 10; i++)
		{
			g.parkings[i].layer = 13;
			g.parkings[i].AddComponent<Collider>();
			g.civilians[i].AddComponent<Animator>();
			g.civilians[i].AddComponent<Collider>();
			animateCharacter c = g.civilians[i].AddComponent<animateCharacter>();
			c.target = targets[i].transform;
			c.other = bike.transform;
			c.speed = 2f;
		}
		g.arrow = Obj("arrow");
		PickAndDrop marker = g.arrow.AddComponent<PickAndDrop>();
		marker.arrow = g.arrow;
		marker.pos = Row("pos", 23, 0f, 100f);
		g.Arrowprefb = Obj("Arrowprefb", 0f, 5f, 0f);
		// The pointer gets every parking spot's transform, in the same order as g.parkings.
		g.Arrowprefb.AddComponent<LookAt>().target = g.parkings.Select(p => p.transform).ToArray();
		g.maincamera.AddComponent<SepiaToneEffect>().shader = new Shader { name = "Sepia" };
		g.maincamera.AddComponent<TwirlEffect>().shader = new Shader { name = "Twirl" };
		g.maincamera.AddComponent<VortexEffect>().shader = new Shader { name = "Vortex" };
		GameObject box = Obj("box", 20f, 0f, 20f);
		box.AddComponent<Collider>();
		box.AddComponent<level>();
		GameObject crate = Obj("crate", -20f, 0f, 20f);
		crate.AddComponent<Collider>();
		crate.AddComponent<destroy>();
		GameObject grass = Obj("Grass", 0f, 0f, -30f);
		grass.tag = "Grass";
		grass.AddComponent<Collider>();
		GameObject car = Obj("TrafficCar", 30f, 0f, 0f);
		car.tag = "TrafficCar";
		car.layer = 10;
		car.AddComponent<Collider>();
		Loading();
	}

	static void MainLevel()
	{
		GameObject car = Obj("car");
		SetCarLocation location = car.AddComponent<SetCarLocation>();
		location.PlayerCar = car.transform;
		// Eighteen locations, target objects and cone sets, the same count as the Parking group's
		// levels.
		location.Location = Row("Location", 18, 0f, -50f).Select(l => l.transform).ToArray();
		location.targetObject = Row("targetObject", 18, 0f, -60f);
		location.conesObject = Row("conesObject", 18, 0f, -70f);
		Add<Gui>("menu");
	}

	/// <summary>
	/// Destroyed objects are skipped through the implicit bool conversion; with no match First
	/// throws, which Main reports as an error line.
	/// </summary>
	public static GameObject Find(string name)
	{
		return Engine.objects.First(g => g && g.name == name);
	}

	/// <summary>
	/// The first word picks the command, and the remainder is kept both whole (rest) and split on
	/// spaces (args): "set TwirlEffect.angle 90" gives rest "TwirlEffect.angle 90" and args
	/// ["TwirlEffect.angle", "90"]. Only gui, key and wait run frames; level merely queues a load
	/// that the next frame performs.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "click":
				Type type = ScriptType(args[0], out string method);
				MethodInfo m = type.GetMethod(method);
				// Instance methods run on the first matching component of an active object; no
				// frame runs, so effects that need frames appear only after a following wait.
				m.Invoke(m.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type), null);
				break;
			case "set":
				Type script = ScriptType(args[0], out string member);
				FieldInfo f = script.GetField(member);
				// The text is converted to the field's type, so "true" sets a bool and "90" a
				// number; the invariant culture makes "0.5" parse the same everywhere.
				f.SetValue(UnityEngine.Object.FindObjectOfType(script), Convert.ChangeType(args[1], f.FieldType, CultureInfo.InvariantCulture));
				break;
			case "gui":
				// The whole rest is the label, so labels with spaces such as "Level Select" work.
				Engine.Click(rest);
				break;
			case "key":
				Engine.Key(Enum.Parse<KeyCode>(rest, true));
				break;
			case "wait":
				Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "level":
				// Level names contain spaces, as in "Delivery 3", so rest is used rather than
				// args.
				MadLevel.LoadLevelByName(rest);
				break;
			case "hit":
				Engine.Collide(Find(args[0]), Find(args[1]));
				break;
			case "enter":
				Engine.Trigger(Find(args[0]), Find(args[1]));
				break;
			case "move":
				Find(args[0]).transform.position = new Vector3(float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture), float.Parse(args[3], CultureInfo.InvariantCulture));
				break;
			case "show":
				Show(rest);
				break;
			case "":
				break;
			default:
				Console.WriteLine("Unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>
	/// Splits "mainmenu.play" into type mainmenu and member play, looking the type up in the game's
	/// assembly; a missing dot or an unknown type throws, which Main reports.
	/// </summary>
	static Type ScriptType(string name, out string member)
	{
		string[] parts = name.Split('.');
		member = parts[1];
		return typeof(gameplay).Assembly.GetType(parts[0], true);
	}

	static void Show(string name)
	{
		// The pending scene is read only while a load waits, because pending is -1 otherwise and
		// would be an invalid index.
		Console.WriteLine("scene: " + Engine.scenes[Application.loadedLevel].name + (Application.isLoadingLevel ? ", loading " + Engine.scenes[Engine.pending].name : ""));
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "timeScale: {0}, volume: {1}, arguments: {2}, last clip: {3}", Time.timeScale, AudioListener.volume, MadLevel.arguments, Engine.lastClip?.name));
		Console.WriteLine("prefs: " + string.Join(", ", Engine.prefs.Select(p => p.Key + "=" + p.Value)));
		foreach ((string label, Rect r) in Engine.controls)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "gui \"{0}\" at {1}, {2} size {3} x {4}", label, r.x, r.y, r.width, r.height));
		}
		// lastFrame is the last effect's output and each texture links back to its source, ending
		// at the screen texture, which has no material; pushing onto a stack and then enumerating
		// it lists the effects in the order they were applied.
		Stack<Material> effects = new Stack<Material>();
		for (RenderTexture t = Engine.lastFrame; t?.material != null; t = t.source)
		{
			effects.Push(t.material);
		}
		foreach (Material mat in effects)
		{
			Console.WriteLine("drawn through " + mat.shader.name + " " + string.Join(", ", mat.values.Select(v => v.Key + "=" + string.Format(CultureInfo.InvariantCulture, "{0}", v.Value))));
		}
		// An empty name lists every active object; a given name lists the matching objects even
		// when they are inactive.
		foreach (GameObject g in Engine.objects.Where(g => g && (name == "" ? g.activeSelf : g.name == name)))
		{
			Console.WriteLine(g.name + " at " + g.transform.position + " facing " + g.transform.forward + (g.activeSelf ? "" : " (inactive)"));
			// The first component is always the Transform added by the GameObject constructor,
			// whose position and facing the line above already prints.
			foreach (Component c in g.components.Skip(1))
			{
				Console.WriteLine("  " + Describe(c));
			}
		}
	}

	static string Describe(Component c)
	{
		// Behaviours report their enabled flag; Animator values come from a sorted dictionary, so
		// they print in the same order on every run.
		string s = c.GetType().Name + (c is Behaviour b ? (b.enabled ? " enabled" : " disabled") : "");
		switch (c)
		{
			case Text t:
				return s + ", text \"" + t.text + "\"";
			case Image i:
				return s + ", sprite " + i.sprite?.name;
			case Rigidbody r:
				return s + ", constraints " + r.constraints;
			case Animator a:
				return s + ", " + string.Join(", ", a.values.Select(v => v.Key + "=" + v.Value));
			case AudioSource a:
				return s + ", clip " + a.clip?.name + (a.isPlaying ? ", playing" : ", stopped");
			default:
				return s;
		}
	}
}
