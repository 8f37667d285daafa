// The start: does the engine's part. It builds each scene's objects as the scenes would hold them,
// runs the frames and takes the player's taps and keys as commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Slot 0 is null so that a scene's array index is its build index; Load refuses 0 and anything
	/// past the end, leaving 1 to 5.
	/// </summary>
	public static readonly string[] Scenes = { null, "HomeScreen", "LevelScreen1", "Level1", "Level2", "Level3" };

	public static void Main(string[] args) {
		// With no argument the level screen opens; after that, each line of standard input is one
		// command for Run until input ends.
		Start(args.Length > 0 ? args[0] : "LevelScreen1");
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Start(string scene) {
		// Invariant culture makes float.TryParse in Run and the printed positions use a dot as
		// decimal mark whatever the machine's settings.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Must be set before the first frame, since Engine.Frame calls Engine.Load for a scene
		// queued by Application.LoadLevel.
		Engine.Load = Load;
		int index;
		// A numeric argument such as "3" is taken as an index, anything else as a scene name.
		Load(int.TryParse(scene, out index) ? (object)index : scene);
		Engine.Frame();
	}

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, bool active = true) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.SetActive(active);
		return o;
	}
	/// <summary>
	/// Only objects with a Collider can be hit by the stub's Physics.Raycast, so plain sprites are
	/// never tapped.
	/// </summary>
	static GameObject Sprite(string name, float x = 0, float y = 0, float z = 0, bool active = true, bool collider = false) {
		GameObject o = Obj(name, x, y, z, active);
		o.AddComponent<SpriteRenderer>();
		if (collider) o.AddComponent<Collider>();
		return o;
	}
	static GameObject Button(string name, float x, float y) { return Sprite(name, x, y, 0, true, true); }

	/// <summary>
	/// Clears Engine.objects, so all objects of the previous scene go; static fields of scripts,
	/// such as LevelScreenScript1.LastLevel, survive.
	/// </summary>
	static void Load(object scene) {
		// "Level2" maps to 4; an unknown name gives -1 and is refused, as is slot 0.
		int index = scene is int ? (int)scene : Array.IndexOf(Scenes, scene);
		if (index < 1 || index >= Scenes.Length) { Console.WriteLine("no scene " + scene); return; }
		Engine.objects.Clear();
		Application.loadedLevel = index;
		Console.WriteLine("load scene " + index + " " + Scenes[index]);
		// Built first, so in the next Begin their Awake sets instanse before the scene scripts
		// wake, which run later in creation order.
		AudioSource sfx = Obj("SoundManager").AddComponent<AudioSource>();
		sfx.gameObject.AddComponent<SoundManager>().Sfx = sfx;
		SoundClips clips = Obj("SoundClips").AddComponent<SoundClips>();
		clips.buttonClick2 = new AudioClip { name = "buttonClick2" };
		clips.buttonClick3 = new AudioClip { name = "buttonClick3" };
		clips.FindObject1 = new AudioClip { name = "FindObject1" };
		clips.FindObject3 = new AudioClip { name = "FindObject3" };
		clips.jailSound = new AudioClip { name = "jailSound" };
		// Index 1 is the home screen, 2 the level screen and 3 to 5 the levels, which share one
		// layout.
		if (index == 1) Sprite("MoreGameButton").AddComponent<MoreGameButton>();
		else if (index == 2) LevelScreen();
		else Level();
	}

	static void LevelScreen() {
		LevelScreenScript1 s = Obj("LevelScreenScript1").AddComponent<LevelScreenScript1>();
		s.LevelParent = Obj("LevelParent").transform;
		// One card per level, Scenes.Length - 3 = 3, at x 0, 8 and 16; each starts half
		// transparent with its collider off.
		s.Levels = Enumerable.Range(0, Scenes.Length - 3).Select(i => Sprite("Level" + (i + 1), 8 * i, 0, 0, true, true)).ToArray();
		foreach (GameObject card in s.Levels) {
			card.GetComponent<Collider>().enabled = false;
			card.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
		}
		s.NextButton1 = Button("NextButton1", 5, -3);
		s.PrvButton1 = Button("PrvButton1", -5, -3);
	}

	static void Level() {
		MainScript m = Obj("MainScript").AddComponent<MainScript>();
		m.ObjectToFind = new List<string> { "", "", "", "", "" };
		// Two rows of five: y is 2 for i below 5, else 0, and x is 2 * (i % 5) - 4, so Object7 (i
		// 6) sits at (-2, 0).
		m.ListOfObject = Enumerable.Range(0, 10).Select(i => Sprite("Object" + (i + 1), 2 * (i % 5) - 4, i < 5 ? 2 : 0, 0, true, true)).ToList();
		// Icons share the scene objects' names but start inactive, so tap by name, which finds
		// active objects only, reaches the scene object.
		m.panelObjects = Enumerable.Range(0, 10).Select(i => Sprite("Object" + (i + 1), 2 * (i % 5) - 4, -4, -1, false)).ToArray();
		GameObject timer = Obj("Timernew", -6, 4);
		timer.AddComponent<TextMesh>();
		timer.AddComponent<ScalingScaleOut>().enabled = false;
		Obj("Hint1", 6, 4).AddComponent<TextMesh>();
		Obj("panel", 0, -4);
		Obj("ParticleComplite").AddComponent<ParticleSystem>();
		Obj("HintPArticle").AddComponent<ParticleSystem>();
		// These overlays start hidden; their negative z puts them in front of the objects for the
		// raycast once shown.
		m.BlackBg = Sprite("BlackBg", 0, 0, -2, false);
		m.BgPanel = Sprite("BgPanel", 0, 0, -3, false);
		m.caseFailDialog = Sprite("caseFailDialog", 0, 0, -4, false);
		m.script = Obj("script", 0, 0, 0, false);
		Script1 s = m.script.AddComponent<Script1>();
		s.MainButton = Sprite("MainButton", -10, -3, -3);
		s.Panel = Sprite("Panel", 0, 0, -2.5f, false);
		s.blankObject = Sprite("blankObject", 0, -3, -4.5f, false);
		s.Box1 = Button("Box1", -8, 0).transform;
		s.Box2 = Button("Box2", 8, 0).transform;
		s.Box1.GetComponent<Collider>().enabled = s.Box2.GetComponent<Collider>().enabled = false;
		s.TextAnswer = Obj("TextAnswer", 0, 3, -3).AddComponent<TextMesh>();
		// Papers pepar_1 to pepar_5 at x -4 to 4, y -8, colliders off.
		s.dragObject = Enumerable.Range(1, 5).Select(i => Button("pepar_" + i, 2 * i - 6, -8).transform).ToArray();
		foreach (Transform t in s.dragObject) t.GetComponent<Collider>().enabled = false;
		s.posObjects = Enumerable.Range(1, 5).Select(i => Obj("place" + i, 2 * i - 6, 3, -3).transform).ToArray();
		s.SetObject = Enumerable.Range(1, 5).Select(i => Sprite("SetObject" + i, 0, -3, -4.6f, false)).ToArray();
		s.jail = Sprite("jail", 2.5f, 10, -5).transform;
		s.tranChar1 = Sprite("Character1", -2.5f, 8, -1).transform;
		s.tranChar2 = Sprite("Character2", 2.5f, 0, -1).transform;
		s.caseFailParent = Sprite("caseFailParent", 0, 0, -4, false).transform;
		s.LevelCompliteUi = Sprite("LevelCompliteUi", 0, 0, -6, false);
	}

	/// <summary>
	/// Gives null and prints a message when no active object has the name; callers then drop the
	/// command.
	/// </summary>
	static Vector3? Point(string name) {
		GameObject o = GameObject.Find(name);
		if (o == null) Console.WriteLine("no object " + name);
		return o == null ? (Vector3?)null : o.transform.position;
	}
	/// <summary>
	/// Each call is one frame; Engine.Frame clears the down and up flags at its end, so only that
	/// frame sees them.
	/// </summary>
	static void Mouse(Vector3 at, bool down, bool up) {
		Input.mousePosition = at;
		Input.mouseDown = down;
		Input.mouseUp = up;
		Engine.Frame();
	}

	public static void Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		float x = 0, y = 0;
		// Two words aim at an object's position; with three, both numbers must parse or the line
		// falls through to unknown command.
		if (w[0] == "tap" && (w.Length == 2 || w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y))) {
			Vector3? at = w.Length == 3 ? new Vector3(x, y, 0) : Point(w[1]);
			if (at == null) return;
			Mouse(at.Value, true, false);
			Mouse(at.Value, false, true);
		} else if (w[0] == "drag" && w.Length == 3) {
			Vector3? from = Point(w[1]), to = Point(w[2]);
			if (from == null || to == null) return;
			Mouse(from.Value, true, false);
			// Five moving frames at fifths of the way: from x 0 to 10 the pointer stands at 2, 4,
			// 6, 8 and 10 before release.
			for (int i = 1; i <= 5; i++) Mouse(from.Value + (to.Value - from.Value) * (i / 5f), false, false);
			Mouse(to.Value, false, true);
		} else if (w[0] == "press" && w.Length >= 2 && w[1].Contains('.')) {
			string[] p = w[1].Split('.');
			// Searches every object, hidden ones too, so a script on an inactive object can be
			// called; the first match by creation order wins.
			MonoBehaviour script = Engine.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == p[0]);
			System.Reflection.MethodInfo method = script == null ? null : script.GetType().GetMethod(p[1]);
			int n;
			// A third word counts only if it parses as an int, and then the public method must
			// take exactly one parameter, otherwise none.
			object[] arguments = w.Length > 2 && int.TryParse(w[2], out n) ? new object[] { n } : null;
			if (method == null || method.GetParameters().Length != (arguments == null ? 0 : 1)) { Console.WriteLine("no script method " + string.Join(" ", w.Skip(1))); return; }
			method.Invoke(script, arguments);
			Engine.Frame();
		} else if (w[0] == "key" && w.Length == 2) {
			KeyCode key;
			// Only names in the stub's KeyCode enum parse; the key is cleared at the end of the
			// frame.
			if (!Enum.TryParse(w[1], out key)) { Console.WriteLine("no key " + w[1]); return; }
			Input.key = key;
			Engine.Frame();
		} else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], out x)) {
			// Runs x over the frame time, rounded, as whole frames: wait 0.5 at 0.02 s is 25
			// frames.
			for (int i = 0; i < Math.Round(x / Time.deltaTime); i++) Engine.Frame();
		} else if (w[0] == "show" && w.Length == 2) {
			// Unlike tap, lists every object with the name, hidden ones included.
			List<GameObject> found = Engine.objects.Where(o => o.name == w[1]).ToList();
			if (found.Count == 0) Console.WriteLine("no object " + w[1]);
			foreach (GameObject o in found) {
				Renderer r = o.GetComponent<Renderer>();
				TextMesh t = o.GetComponent<TextMesh>();
				// A Renderer's material colour is shown first, else a TextMesh's; newlines in text
				// are escaped to keep one line per object.
				Console.WriteLine(o.name + " active " + o.activeSelf + " position " + o.transform.position + " scale " + o.transform.localScale
					+ (r != null ? " color " + r.material.color : t != null ? " color " + t.color : "")
					+ (t != null ? " text \"" + t.text.Replace("\n", "\\n") + "\"" : ""));
			}
		} else Console.WriteLine("unknown command: " + line);
	}
}
