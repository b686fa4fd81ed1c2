/*
 * Runs the stubbed engine as a text game. Main resets the engine and loads a scene through Begin,
 * then reads standard input one line at a time. Execute turns each line into held keys, touch,
 * tilt and frames, or into mouse messages, and after each line Print writes the frame, the time,
 * the scene and the visible state of every live object. The loop ends at end of input or once a
 * script has called Application.Quit. Begin must run before Execute, because it resets the
 * engine's static state and registers the scenes that Load and LoadLevel look up.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: starts a scene, then runs one command a line from standard input and
/// prints what a player would see.
/// </summary>
public static class Program {
	public static void Main (string[] args) {
		Begin(args);
		// This first Print runs before any frame, so the loaded scene shows at frame 0, time 0,
		// before any Start has run.
		Print();
		// A quit stops the loop here, and it also cuts short a multi-frame command in Execute.
		for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;) {
			Execute(line);
			Print();
		}
	}

	/// <summary>
	/// [--platform NAME] [SCENE], the menu when no scene is named.
	/// </summary>
	public static void Begin (params string[] args) {
		// Reset comes first because it sets the platform back to LinuxPlayer and re-seeds Random,
		// so a --platform given below survives and each run starts from the same numbers.
		Engine.Reset();
		Scenes.Register();
		string scene = "menu";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--platform") {
				// Enum.Parse takes a member name such as Android and throws on any other; ++i uses
				// up the name so it is not also read as a scene.
				Application.platform = Enum.Parse<RuntimePlatform>(args[++i]);
			} else {
				// Any other word is a scene name, and the last one wins; Engine.Load throws
				// KeyNotFoundException for a name that Register did not add.
				scene = args[i];
			}
		}
		Engine.Load(scene);
	}

	/// <summary>
	/// "N [key ...]" runs N frames holding the keys (touch: a finger on the screen; tilt=X: a
	/// sideways acceleration); "click NAME" and "leave NAME" send the mouse messages in one frame.
	/// </summary>
	public static void Execute (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string tilt = words.FirstOrDefault(w => w.StartsWith("tilt="));
		bool mouse = words.Length > 1 && (words[0] == "click" || words[0] == "leave");
		// The words after the first, including touch and tilt=X, become held keys, while a mouse
		// command holds none. Hold also forgets the keys held before, so each command is a fresh
		// press and GetKeyDown is true on its first frame, even when the same key is held again.
		Input.Hold(mouse ? new string[0] : words.Skip(1));
		Input.touchCount = words.Contains("touch") ? 1 : 0;
		// For example, "30 right tilt=0.5" holds right for 30 frames with acceleration (0.5, 0,
		// -1); with no tilt= the device reads flat. A value that float.Parse rejects throws out of
		// Execute.
		Input.acceleration = new Vector3(tilt == null ? 0 : float.Parse(tilt.Substring(5), CultureInfo.InvariantCulture), 0, -1);
		if (mouse) {
			// A name may contain spaces, as in "click Main Camera", so every word after the
			// command is joined back together.
			GameObject target = GameObject.Find(string.Join(" ", words.Skip(1)));
			if (target == null) {
				Console.WriteLine("no live object is named so");
			} else if (words[0] == "click") {
				// Frame calls its input action after physics and before Update, so all three
				// messages arrive within that single frame.
				Engine.Frame(() => { Engine.Send(target, "OnMouseEnter"); Engine.Send(target, "OnMouseDown"); Engine.Send(target, "OnMouseUpAsButton"); });
			} else {
				Engine.Frame(() => Engine.Send(target, "OnMouseExit"));
			}
		} else if (words.Length > 0 && int.TryParse(words[0], out int frames)) {
			for (int i = 0; i < frames && !Application.hasQuit; i++) {
				Engine.Frame();
			}
		} else if (words.Length > 0) {
			// Any other non-empty line prints the usage; an empty line does nothing, and the state
			// is printed again.
			Console.WriteLine("commands: N [key ...], click NAME, leave NAME");
		}
	}

	public static void Print () {
		Console.WriteLine("frame " + Time.frameCount + ", time " + F(Time.time) + ", timeScale " + F(Time.timeScale) + ", scene " + Application.loadedLevelName);
		// Only live scene objects are listed, in the order they were made; prefabs are kept out of
		// Engine.scene.
		foreach (GameObject g in Engine.scene) {
			Transform t = g.transform;
			string line = "  " + g.name + " " + V(t.position.x, t.position.y);
			Vector3 e = t.rotation.eulerAngles;
			string scale = V(t.localScale.x, t.localScale.y, t.localScale.z), angles = V(Signed(e.x), Signed(e.y), Signed(e.z));
			// Default scale, zero rotation, opaque white and empty animator flags are left out, so
			// each line shows only what differs from the defaults.
			line += scale == "(1, 1, 1)" ? "" : " scale " + scale;
			line += angles == "(0, 0, 0)" ? "" : " rotation " + angles;
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			if (sprite && sprite.sprite) {
				line += " sprite " + sprite.sprite.name;
			}
			if (g.renderer) {
				Color c = g.renderer.material.color;
				string colour = V(c.r, c.g, c.b, c.a);
				line += (colour == "(1, 1, 1, 1)" ? "" : " colour " + colour) + (g.renderer.enabled ? "" : " hidden");
			}
			if (g.GetComponent<GUIText>()) {
				// Line breaks become " / " so that each object stays on one printed line.
				line += " text \"" + g.GetComponent<GUIText>().text.Replace("\n", " / ") + "\"";
			}
			if (g.rigidbody2D) {
				line += " velocity " + V(g.rigidbody2D.velocity.x, g.rigidbody2D.velocity.y);
			}
			if (g.GetComponent<Animator>()) {
				// Only the flags set to true, by SetTrigger or SetBool(true), are listed.
				string flags = string.Join(" ", g.GetComponent<Animator>().flags.Where(f => f.Value).Select(f => f.Key));
				line += flags == "" ? "" : " animator " + flags;
			}
			Console.WriteLine(line);
		}
		// The output is flushed so that a program reading through a pipe sees each state as soon
		// as it is printed.
		Console.Out.Flush();
	}

	static float Signed (float degrees) {
		// eulerAngles runs from 0 to 360, so 350 prints as -10.
		return degrees > 180 ? degrees - 360 : degrees;
	}
	static string F (float f) {
		// Adding 0f turns a negative zero into 0, so F(-0.001) prints "0" rather than "-0". One
		// frame's time, 1/60 s, prints as "0.02".
		return ((float)Math.Round(f, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
	}
	static string V (params float[] values) {
		return "(" + string.Join(", ", values.Select(F)) + ")";
	}
}
