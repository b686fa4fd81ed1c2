// A stand-in for the Unity engine, not the engine: the scene, the frame loop and the messages it sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The engine's part, for a driver: scenes by name, frames, and mouse messages.
	/// </summary>
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>
		/// The live objects, in the order they were made.
		/// </summary>
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>
		/// Half the width and height of the view around the object tagged MainCamera.
		/// </summary>
		public static Vector2 viewHalfSize = new Vector2(5, 3);
		internal static bool building;
		internal static string nextLevel;
		static readonly List<GameObject> dying = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<GameObject> visible = new HashSet<GameObject>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		public static void Reset () {
			scene.Clear();
			dying.Clear();
			routines.Clear();
			visible.Clear();
			nextLevel = null;
			Time.timeScale = 1;
			Time.time = 0;
			Time.frameCount = 0;
			Input.Hold(new string[0]);
			Input.touchCount = 0;
			Input.acceleration = new Vector3(0, 0, -1);
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.hasQuit = false;
			Random.Seed();
			Physics2D.Reset();
		}

		/// <summary>
		/// Builds the named scene, then awakens its objects.
		/// </summary>
		public static void Load (string name) {
			foreach (GameObject g in scene) {
				Destroy(g);
			}
			DestroyDying();
			routines.Clear();
			visible.Clear();
			building = true;
			scenes[name]();
			building = false;
			Application.loadedLevelName = name;
			foreach (GameObject g in scene.ToArray()) {
				foreach (Component c in g.components.ToArray()) {
					Awake(c);
				}
			}
		}

		/// <summary>
		/// Keeps the object out of the scene, as a prefab to clone.
		/// </summary>
		public static GameObject Prefab (GameObject g) {
			scene.Remove(g);
			g.prefab = true;
			return g;
		}

		/// <summary>
		/// One frame: Start, physics, the input, Update, coroutines, visibility, then destroys
		/// and a scene load.
		/// </summary>
		public static void Frame (Action input = null) {
			Time.frameCount++;
			Time.time += Time.deltaTime;
			for (bool more = true; more;) {
				more = false;
				foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
					b.started = more = true;
					Call(b, "Start");
				}
			}
			Physics2D.Step();
			if (input != null) {
				input();
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) {
				Call(b, "Update");
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner || Time.time >= r.resumeAt && !Step(r)) {
					routines.Remove(r);
				}
			}
			Look();
			DestroyDying();
			Input.EndFrame();
			if (nextLevel != null) {
				string name = nextLevel;
				nextLevel = null;
				Load(name);
			}
		}

		/// <summary>
		/// Sends a message to every MonoBehaviour on the object that has a method of that name.
		/// </summary>
		public static void Send (GameObject g, string message, params object[] args) {
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) {
				Call(b, message, args);
			}
		}

		internal static void Add (GameObject g) {
			scene.Add(g);
			if (!building) {
				foreach (Component c in g.components.ToArray()) {
					Awake(c);
				}
			}
		}
		internal static void Awake (Component c) {
			if (c is MonoBehaviour b) {
				Call(b, "Awake");
			}
		}
		internal static void Destroy (GameObject g) {
			if (g != null && !g.prefab && !dying.Contains(g)) {
				dying.Add(g);
			}
		}
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) {
				routines.Add(r);
			}
		}
		internal static T[] All<T> () where T : Component {
			return scene.SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		static IEnumerable<MonoBehaviour> Behaviours () {
			return All<MonoBehaviour>().Where(b => !b.destroyed).ToArray();
		}

		/// <summary>
		/// Runs the coroutine to its next yield; false when it has ended.
		/// </summary>
		static bool Step (Routine r) {
			try {
				if (!r.body.MoveNext()) {
					return false;
				}
			} catch (Exception e) {
				Debug.LogError(e);
				return false;
			}
			r.resumeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		/// <summary>
		/// An exception in a script is logged and the frame goes on, as in Unity.
		/// </summary>
		static void Call (MonoBehaviour b, string message, params object[] args) {
			MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || method.GetParameters().Length != args.Length) {
				return;
			}
			try {
				method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			} catch (Exception e) {
				Debug.LogError(e);
			}
		}

		/// <summary>
		/// OnBecameVisible and OnBecameInvisible, as a shown renderer comes into or leaves the view.
		/// </summary>
		static void Look () {
			GameObject view = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault();
			if (view == null) {
				return;
			}
			foreach (GameObject g in scene.ToArray()) {
				Vector3 p = g.transform.position - view.transform.position;
				bool seen = g.renderer && g.renderer.enabled && Mathf.Abs(p.x) <= viewHalfSize.x && Mathf.Abs(p.y) <= viewHalfSize.y;
				if (seen ? visible.Add(g) : visible.Remove(g)) {
					Send(g, seen ? "OnBecameVisible" : "OnBecameInvisible");
				}
			}
		}

		static void DestroyDying () {
			while (dying.Count > 0) {
				GameObject g = dying[0];
				Send(g, "OnDestroy");
				dying.Remove(g);
				scene.Remove(g);
				visible.Remove(g);
				g.destroyed = true;
				foreach (Component c in g.components) {
					c.destroyed = true;
				}
			}
		}
	}
}
