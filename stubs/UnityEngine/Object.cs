// A stand-in for the Unity engine, not the engine: objects, game objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		static bool IsNull (Object o) {
			return (object)o == null || o.destroyed;
		}
		public static implicit operator bool (Object o) {
			return !IsNull(o);
		}
		public static bool operator == (Object a, Object b) {
			return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
		public override bool Equals (object o) {
			return ReferenceEquals(this, o);
		}
		public override int GetHashCode () {
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones a GameObject with its components, puts the clone in the scene and awakens it.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = ((GameObject)original).Clone();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Add(clone);
			return clone;
		}

		/// <summary>
		/// The object goes at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj) {
				// A component passed here hands null to Engine.Destroy, while Unity removes just
				// that component.
				Engine.Destroy(obj as GameObject);
			}
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool prefab;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (!prefab && !Engine.building) {
				Engine.Awake(component);
			}
			return component;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.scene.Where(g => g.tag == tag).ToArray();
		}
		public static GameObject Find (string name) {
			return Engine.scene.FirstOrDefault(g => g.name == name);
		}

		internal GameObject Clone () {
			GameObject clone = (GameObject)MemberwiseClone();
			clone.prefab = false;
			clone.components = components.Select(c => c.Clone(clone)).ToList();
			clone.transform = clone.GetComponent<Transform>();
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Clone (GameObject owner) {
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			return clone;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
		public void StartCoroutine (string methodName) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)method.Invoke(this, null));
		}
	}

	public class Transform : Component {
		/// <summary>
		/// These are plain fields, so a test can assign position.x directly; in Unity they are
		/// properties, and such an assignment does not compile.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public void Rotate (Vector3 eulerAngles) {
			rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}
		/// <summary>
		/// Moves along the object's own axes.
		/// </summary>
		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}
	}
}
