// A stand-in for the Unity engine, not the engine: time, input, the application, the screen and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// One frame is 1/60 s of game time, scaled.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
		public static void LogError (object message) {
			Console.WriteLine("error: " + message);
		}
	}

	public enum KeyCode { B, H, N, Q, R, S }

	/// <summary>
	/// Keys by Unity's names ("x", "escape", "left", "right"); the driver sets what is held.
	/// </summary>
	public static class Input {
		static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
		public static int touchCount;
		/// <summary>
		/// A device lying flat reads (0, 0, -1); a sideways tilt adds x.
		/// </summary>
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static Gyroscope gyro = new Gyroscope();

		/// <summary>
		/// A new press of these keys, held until the next call.
		/// </summary>
		public static void Hold (IEnumerable<string> keys) {
			held = new HashSet<string>(keys);
			heldBefore.Clear();
		}
		internal static void EndFrame () {
			heldBefore = new HashSet<string>(held);
		}

		public static bool GetKey (string name) { return held.Contains(name); }
		public static bool GetKey (KeyCode key) { return GetKey(key.ToString().ToLowerInvariant()); }
		/// <summary>
		/// True only on the first frame of a press.
		/// </summary>
		public static bool GetKeyDown (string name) { return held.Contains(name) && !heldBefore.Contains(name); }
		public static bool GetKeyDown (KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
		public static float GetAxis (string axisName) {
			return axisName == "Horizontal" ? (GetKey("right") ? 1 : 0) - (GetKey("left") ? 1 : 0) : 0;
		}
	}

	public class Gyroscope {
		public bool enabled;
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer, BlackBerryPlayer, BB10Player = BlackBerryPlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Set by Quit, for the driver.
		/// </summary>
		public static bool hasQuit;

		/// <summary>
		/// The named scene replaces this one at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) {
			Console.WriteLine("load " + name);
			if (Engine.scenes.ContainsKey(name)) {
				Engine.nextLevel = name;
			} else {
				Debug.LogError("Level '" + name + "' couldn't be loaded: there is no such scene.");
			}
		}
		public static void Quit () {
			Console.WriteLine("quit");
			hasQuit = true;
		}
	}

	public enum ScreenOrientation { Unknown, LandscapeRight }

	public static class Screen {
		public static int width = 800, height = 480;
		public static ScreenOrientation orientation;
	}
}
