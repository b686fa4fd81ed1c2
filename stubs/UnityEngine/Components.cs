// A stand-in for the Unity engine, not the engine: renderers, animators, sound and text, with no art and no speaker.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Material {
		public Color color = Color.white;

		public void SetColor (string propertyName, Color color) {
			if (propertyName == "_Color") {
				this.color = color;
			}
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		/// <summary>
		/// Each object has its own.
		/// </summary>
		public Material material = new Material();

		internal override Component Clone (GameObject owner) {
			Renderer clone = (Renderer)base.Clone(owner);
			clone.material = new Material { color = material.color };
			return clone;
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	/// <summary>
	/// A blank placeholder: a name and no art.
	/// </summary>
	public class Sprite : Object {
		public Sprite (string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// A blank placeholder: a name and no sound.
	/// </summary>
	public class AudioClip : Object {
		public AudioClip (string name) {
			this.name = name;
		}
	}

	public class Animator : Component {
		public Dictionary<string, bool> flags = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) { flags[name] = value; }
		public void SetTrigger (string name) { flags[name] = true; }
		public bool GetBool (string name) { return flags.TryGetValue(name, out bool value) && value; }

		internal override Component Clone (GameObject owner) {
			Animator clone = (Animator)base.Clone(owner);
			clone.flags = new Dictionary<string, bool>(flags);
			return clone;
		}
	}

	/// <summary>
	/// Play prints the clip's name, as the speaker's stand-in.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			if (clip) {
				Console.WriteLine("sound " + clip.name);
			}
		}
		public void Stop () {
			isPlaying = false;
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
		public Vector2 pixelOffset;
	}

	/// <summary>
	/// Counts scaled time.
	/// </summary>
	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}
