// The engine's part, played by a console program (Unity itself is not here; see stubs/ and the README):
// it builds the game's three scenes with the objects that the scripts look up, runs frames of a fixed
// length, and turns the commands typed on standard input into clicks, keys and trigger hits.
using System;
using System.Reflection;
using UnityEngine;
using UnitySampleAssets.SceneUtils;

public static class Program {
	public const float Step = 0.02f;

	public static void Main() {
		Start();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start() {
		Engine.Scenes[0] = Menu;
		Engine.Scenes[1] = Selection;
		Engine.Scenes[2] = Ride;
		Application.LoadLevel(0);
		Engine.Frame(Step);
	}

	public static void Command(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Object names may hold spaces ("Main Camera"): the name is what stands between the command and its last words.
		string Name(int last) => string.Join(" ", words[1..^last]);
		switch (words[0]) {
			case "wait":
				for (int frames = (int)Math.Round(float.Parse(words[1]) / Step); frames > 0; frames--) Engine.Frame(Step);
				break;
			case "click":
				Active(Name(1))?.SendMessage(words[^1]);
				break;
			case "key":
				Engine.Keys.Add(Enum.Parse<KeyCode>(words[1]));
				break;
			case "release":
				Engine.Keys.Remove(Enum.Parse<KeyCode>(words[1]));
				break;
			case "enter":
				var entered = Active(Name(1));
				if (entered == null) break;
				var body = new GameObject(words[^1]);
				entered.SendMessage("OnTriggerEnter", body.AddComponent(typeof(Collider)));
				UnityEngine.Object.Destroy(body);
				break;
			case "move":
				Any(Name(3))?.At(float.Parse(words[^3]), float.Parse(words[^2]), float.Parse(words[^1]));
				break;
			case "show":
				Show(Any(Name(0)));
				break;
			case "render":
				Engine.Render();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static GameObject Active(string name) => Found(GameObject.Find(name), name);
	static GameObject Any(string name) => Found(Engine.Objects.Find(o => o.name == name), name);

	static GameObject Found(GameObject found, string name) {
		if (found == null) Console.WriteLine(name + ": not found");
		return found;
	}

	static void Show(GameObject o) {
		if (o == null) return;
		var t = o.transform;
		var line = $"{o.name}: {(o.activeSelf ? "active" : "inactive")}, position {t.position}, rotation {t.rotation.eulerAngles}, scale {t.localScale}";
		if (o.GetComponent<tk2dTextMesh>() is tk2dTextMesh mesh) line += $", text \"{mesh.text}\"";
		if (o.GetComponent<ParticleSystem>() is ParticleSystem system) line += $", particles {system.particles.Count}";
		if (o.GetComponent<Animation>() is Animation animation) line += $", playing \"{animation.clip}\"";
		Console.WriteLine(line);
	}

	static GameObject Make(string name, params Type[] scripts) {
		var o = new GameObject(name);
		foreach (var script in scripts) o.AddComponent(script);
		return o;
	}

	static GameObject At(this GameObject o, float x, float y, float z) {
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	// Scene 0: the main menu; the panels wait above the screen, at y 3.
	static void Menu() {
		Make("Menu", typeof(MainMenu), typeof(LockInApps));
		Make("Mode").At(0, 3, 0);
		Make("ExitDialog").At(0, 3, 0);
		Make("sound");
	}

	// Scene 1: the level selection; the track buttons drop in from above into two rows.
	static void Selection() {
		Make("Selection", typeof(SelectioScript));
		Make("Waite");
		for (int i = 1; i < 9; i++) {
			Make("Track" + i).At((i - 1) % 4 * 0.5f - 0.75f, 2, 0);
			Make("lock" + i);
		}
	}

	// Scene 2: the ride, with the dialog and the stories off screen to the right.
	static void Ride() {
		Make("Game", typeof(MainObject));
		foreach (var name in new[] { "GUI", "pizzatab", "pizzatab1", "Pizza Box", "Nextbtn", "Resumebtn", "Restartbtn", "GameOverText", "wintext", "Pausetext", "Arrow", "BikeMap" })
			Make(name);
		Make("Timer", typeof(tk2dTextMesh));
		Make("PizzaBoy", typeof(Animation));
		Make("PizzaCam").At(-20.28613f, .5701141f, .2011719f).transform.rotation = Quaternion.Euler(0, 90, 0);
		Make("Dilogbox").At(15.55f, 0, 0);
		for (int i = 1; i < 9; i++) {
			Make("Story" + i).At(10, 0, 0);
			Make("Track" + i, typeof(CollisionTrigger), typeof(LevelScript)).At(i * 100, 0, i * 50);
		}
		var car = Make("Car_01");

		var main = Make("Main Camera", typeof(Camera), typeof(GrayscaleEffect), typeof(ColorCorrectionEffect)).At(0, 2, -5);
		var grayscale = main.GetComponent<GrayscaleEffect>();
		grayscale.shader = new Shader { name = "Hidden/Grayscale Effect" };
		grayscale.textureRamp = new Texture { name = "Grayscale Ramp" };
		grayscale.rampOffset = 0.1f;
		var correction = main.GetComponent<ColorCorrectionEffect>();
		correction.shader = new Shader { name = "Hidden/Color Correction Effect" };
		correction.textureRamp = new Texture { name = "Color Correction Ramp" };

		var rear = Make("RearCamera", typeof(Camera), typeof(RearLookAt)).At(0, 1.5f, -3).GetComponent<RearLookAt>();
		rear.target = car.transform;
		rear.position = new Vector3(0, 0.5f, 0);

		var clouds = Make("Clouds", typeof(BoxCollider), typeof(ParticleSystem), typeof(Clouds)).At(0, 600, 0);
		clouds.GetComponent<BoxCollider>().size = new Vector3(4000, 400, 4000);
		// A serialized private field, as the engine would load it from the scene.
		typeof(Clouds).GetField("density", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(clouds.GetComponent<Clouds>(), 0.5f);

		var gizmo = Make("Gizmo", typeof(GizmoObject)).At(5, 0, 5).GetComponent<GizmoObject>();
		gizmo.transform.rotation = Quaternion.Euler(0, 45, 0);
		gizmo.GSize = 2;
		gizmo.GColor = new Color(0, 1, 0, 0.5f);
	}
}
