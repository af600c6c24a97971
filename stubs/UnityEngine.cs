// A plain stand-in for the Unity engine (UnityEngine.dll), not the engine itself: only the members that
// the game's scripts call, plus Engine, through which the example plays the engine's part (scenes,
// frames, keys, drawing). Objects of one scene, flat (no parent/child); renderer, editor and device parts
// only keep and print what they are given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SN = System.Numerics;

namespace UnityEngine {
	public static class Engine {
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		public static bool Quit;
		internal static int? pending;
		static readonly List<Routine> routines = new List<Routine>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float at;
		}

		// One frame: a pending scene load, Start once, Update, then the coroutines that are due.
		public static void Frame(float seconds) {
			if (pending is int level) {
				pending = null;
				foreach (var o in Objects.ToArray()) Object.Destroy(o);
				routines.Clear();
				Time.timeSinceLevelLoad = 0;
				Application.loadedLevel = level;
				Debug.Log("Loading scene " + level);
				Scenes[level]();
			}
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var b in Behaviours())
				if (!b.started && b.enabled) {
					b.started = true;
					// This stub never calls Awake, while Unity calls Awake before Start.
					b.Call("Start");
				}
			foreach (var b in Behaviours())
				if (b.enabled) b.Call("Update");
			foreach (var r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.activeSelf || r.at <= Time.time && !Step(r)) routines.Remove(r);
		}

		// The cameras draw through their enabled effects, then the editor draws the gizmos.
		public static void Render() {
			foreach (var b in Behaviours())
				if (b.enabled && b.GetComponent<Camera>() is Camera camera && camera.enabled)
					b.Call("OnRenderImage", new RenderTexture(), new RenderTexture());
			foreach (var b in Behaviours()) b.Call("OnDrawGizmos");
		}

		static IEnumerable<Behaviour> Behaviours() =>
			Objects.ToArray().SelectMany(o => o.components.ToArray().OfType<Behaviour>()).Where(b => b && b.gameObject.activeSelf);

		internal static void Run(MonoBehaviour owner, IEnumerator steps) {
			var r = new Routine { owner = owner, steps = steps };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r) {
			if (!r.steps.MoveNext()) return false;
			r.at = Time.time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}
	}

	public class Object {
		internal bool destroyed;
		public string name { get; set; }
		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// Unity delays destruction until after the current Update loop; this stub destroys at
		/// once, so the object leaves Engine.Objects and its components test false right away.
		/// </summary>
		public static void Destroy(Object obj) {
			if (!obj) return;
			obj.destroyed = true;
			if (obj is GameObject go) {
				Engine.Objects.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			} else if (obj is Component c) c.gameObject.components.Remove(c);
		}
		public static void DestroyImmediate(Object obj) => Destroy(obj);

		// A destroyed object compares equal to null and tests false, as in the engine.
		public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;
		public static bool operator ==(Object a, Object b) => (object)a == b || !a && !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;
	}

	public enum HideFlags { HideAndDontSave = 61 }

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public Animation animation => GetComponent<Animation>();

		public GameObject(string name) {
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.Objects.Add(this);
		}

		public static GameObject Find(string name) => Engine.Objects.Find(o => o.activeSelf && o.name == name);
		/// <summary>
		/// Only the flag changes here, while Unity also calls OnEnable or OnDisable on the object's
		/// behaviours when it is activated or deactivated.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Unlike Unity, the stub calls neither Awake nor OnEnable on the new component.
		/// </summary>
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Calls the method, whatever its access, on each behaviour; one that returns IEnumerator runs as a coroutine.
		public void SendMessage(string methodName, object value = null) {
			// A method name that no behaviour has is skipped silently here, whereas Unity's
			// SendMessage logs an error by default when there is no receiver.
			foreach (var b in components.OfType<Behaviour>().ToArray()) b.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		bool on = true;
		internal bool started;

		public bool enabled {
			get => on;
			set {
				bool was = on;
				on = value;
				// Turning a behaviour back on calls nothing here; Unity would call OnEnable.
				if (was && !value) Call("OnDisable");
			}
		}

		internal void Call(string methodName, params object[] args) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			if (method.Invoke(this, method.GetParameters().Length == 0 ? null : args) is IEnumerator routine)
				(this as MonoBehaviour)?.StartCoroutine(routine);
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		internal Vector3(SN.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal SN.Vector3 N => new SN.Vector3(x, y, z);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
		public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
	}

	public struct Quaternion {
		public float x, y, z, w;
		internal Quaternion(SN.Quaternion q) {
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}
		internal SN.Quaternion N => new SN.Quaternion(x, y, z, w);
		public static Quaternion identity => new Quaternion(SN.Quaternion.Identity);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.N * b.N);

		// Around z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(Axis(SN.Vector3.UnitY, y) * Axis(SN.Vector3.UnitX, x) * Axis(SN.Vector3.UnitZ, z));
		static SN.Quaternion Axis(SN.Vector3 axis, float degrees) => SN.Quaternion.CreateFromAxisAngle(axis, degrees * MathF.PI / 180);

		// Turns the z axis to forward, keeping y up.
		public static Quaternion LookRotation(Vector3 forward) {
			var z = forward.N;
			if (z == SN.Vector3.Zero) return identity;
			z = SN.Vector3.Normalize(z);
			var x = SN.Vector3.Cross(SN.Vector3.UnitY, z);
			x = x == SN.Vector3.Zero ? SN.Vector3.UnitX : SN.Vector3.Normalize(x);
			var y = SN.Vector3.Cross(z, x);
			return new Quaternion(SN.Quaternion.CreateFromRotationMatrix(new SN.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public Vector3 eulerAngles => new Vector3(
			Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
		static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;
	}

	public struct Matrix4x4 {
		internal SN.Matrix4x4 m;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) =>
			new Matrix4x4 { m = SN.Matrix4x4.CreateScale(s.N) * SN.Matrix4x4.CreateFromQuaternion(q.N) * SN.Matrix4x4.CreateTranslation(pos.N) };
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color white => new Color(1, 1, 1);
		public override string ToString() => FormattableString.Invariant($"RGBA({r}, {g}, {b}, {a})");
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}
		public Vector3 min => center - size * 0.5f;
		public Vector3 max => center + size * 0.5f;
	}

	public static class Mathf {
		static readonly int[] permutation = Permutation();

		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float InverseLerp(float a, float b, float value) => a == b ? 0 : Math.Clamp((value - a) / (b - a), 0, 1);

		// Gradient noise on a unit lattice, in [0, 1]; 0.5 on the lattice points.
		public static float PerlinNoise(float x, float y) {
			int xi = (int)MathF.Floor(x) & 255, yi = (int)MathF.Floor(y) & 255;
			x -= MathF.Floor(x);
			y -= MathF.Floor(y);
			float u = Fade(x), v = Fade(y);
			int a = permutation[xi] + yi, b = permutation[xi + 1] + yi;
			float n = Mix(Mix(Gradient(permutation[a], x, y), Gradient(permutation[b], x - 1, y), u),
				Mix(Gradient(permutation[a + 1], x, y - 1), Gradient(permutation[b + 1], x - 1, y - 1), u), v);
			return Math.Clamp((n + 1) / 2, 0, 1);
		}
		static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
		static float Mix(float a, float b, float t) => a + (b - a) * t;
		static float Gradient(int hash, float x, float y) => ((hash & 1) == 0 ? x : -x) + ((hash & 2) == 0 ? y : -y);
		static int[] Permutation() {
			var random = new System.Random(0);
			var p = Enumerable.Range(0, 256).OrderBy(_ => random.Next()).ToArray();
			return p.Concat(p).ToArray();
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static int seed { set => generator = new System.Random(value); }
		public static float value => (float)generator.NextDouble();
	}

	public static class Time {
		public static float timeScale = 1;
		public static float timeSinceLevelLoad { get; internal set; }
		internal static float time, deltaTime;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		// Takes effect at the start of the next frame.
		public static void LoadLevel(int index) => Engine.pending = index;
		public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
		public static void Quit() {
			Debug.Log("Application.Quit: the game quits");
			Engine.Quit = true;
		}
	}

	// Saved in a plain text file, key=value a line: PLAYERPREFS_FILE, else playerprefs.txt here.
	public static class PlayerPrefs {
		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		static Dictionary<string, string> Read() =>
			File.Exists(Path) ? File.ReadAllLines(Path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		public static bool HasKey(string key) => Read().ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;
		public static void SetInt(string key, int value) {
			var all = Read();
			all[key] = value.ToString();
			File.WriteAllLines(Path, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class Camera : Behaviour { }

	public class Animation : Component {
		public string clip;
		public void Play(string animation) => clip = animation;
	}

	public class ParticleSystem : Component {
		public readonly List<(Vector3 position, float size)> particles = new List<(Vector3, float)>();
		public void Clear() => particles.Clear();
		/// <summary>
		/// Velocity, lifetime and colour are dropped, and the stored particles never move or
		/// expire, unlike particles emitted in Unity.
		/// </summary>
		public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color color) => particles.Add((position, size));
	}

	public class Shader : Object {
		/// <summary>
		/// Settable here; in Unity isSupported is read-only and depends on the graphics device.
		/// </summary>
		public bool isSupported { get; set; } = true;
	}

	public class Texture : Object { }

	public class RenderTexture : Texture { }

	public class Material : Object {
		internal readonly Shader shader;
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Material(Shader shader) => this.shader = shader;
		public void SetTexture(string propertyName, Texture value) => values[propertyName] = value;
		public void SetFloat(string propertyName, float value) => values[propertyName] = value;
	}

	public static class Graphics {
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) =>
			Debug.Log($"Graphics.Blit: shader {mat.shader}, " + string.Join(", ", mat.values.Select(v => FormattableString.Invariant($"{v.Key} {v.Value}"))));
	}

	public static class SystemInfo {
		/// <summary>
		/// Settable here; in Unity it is read-only and reports what the device supports.
		/// </summary>
		public static bool supportsImageEffects { get; set; } = true;
	}

	public static class Gizmos {
		public static Matrix4x4 matrix;
		public static Color color;
		// Prints the cube as it stands in the world, Gizmos.matrix applied.
		public static void DrawCube(Vector3 center, Vector3 size) {
			SN.Matrix4x4.Decompose(matrix.m, out var scale, out var rotation, out _);
			Debug.Log($"Gizmos.DrawCube: colour {color}, centre {new Vector3(SN.Vector3.Transform(center.N, matrix.m))}, rotation {new Quaternion(rotation).eulerAngles}, size {new Vector3(size.N * scale)}");
		}
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>
	/// The type is ignored, while Unity adds the required component when the script is added
	/// without it.
	/// </summary>
	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) { }
	}

	public class SerializeField : Attribute { }

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}
}

namespace UnityEngine.UI {
	// Only the namespace is used (a using in MainObject).
	class Namespace { }
}
