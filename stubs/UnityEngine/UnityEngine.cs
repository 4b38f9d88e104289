// A stand-in for the Unity engine, written from what the game's scripts call: objects and their
// components, the renderer (each visible change prints one line), the sound device, the mouse,
// the console, and the player loop (Engine) that builds the scenes the host registers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Component {
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component {
	}

	public class GameObject {
		public string name;
		public Transform transform;
		bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		// A new object belongs to the scene being built, as in the engine.
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public void SetActive (bool value) {
			Engine.Show (name, ref active, value, value ? "shown" : "hidden");
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
	}

	public class Transform : Component {
		Vector3 position;

		public Vector3 localPosition {
			get { return position; }
			set { Engine.Show (gameObject.name, ref position, value, "at " + value); }
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
		}
	}

	// Blank art: a name and nothing else.
	public class Sprite {
		public string name;
	}

	public class AudioClip {
		public string name;
	}

	// The sound device's stand-in: it says which clip plays.
	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine ("sound " + clip.name);
		}
	}

	public static class Input {
		internal static bool leftButtonDown;

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && leftButtonDown;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	// The player loop: the scenes the host registers, the current scene's objects, and the
	// messages (Awake, Start, Update) sent to each behaviour by name.
	public static class Engine {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();

		public static string sceneName { get; private set; }

		// build makes the scene's objects and binds their references, as a scene file would.
		public static void RegisterScene (string name, Action build) {
			scenes [name] = build;
		}

		internal static void LoadScene (string name) {
			Action build;
			if (!scenes.TryGetValue (name, out build)) {
				Console.WriteLine ("scene " + name + " can't be loaded: it is not registered");
				return;
			}
			objects.Clear ();
			started.Clear ();
			sceneName = name;
			Console.WriteLine ("scene " + name);
			build ();
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				Send (behaviour, "Awake");
			}
		}

		public static List<MonoBehaviour> Behaviours () {
			return objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}

		// One frame with the left mouse button down: the click, then every Update. Start comes
		// before a behaviour's first Update and before the next click reaches its scene.
		public static void Frame (Action click) {
			StartNew ();
			Input.leftButtonDown = true;
			click ();
			StartNew ();
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				Send (behaviour, "Update");
			}
			Input.leftButtonDown = false;
		}

		static void StartNew () {
			foreach (MonoBehaviour behaviour in Behaviours ()) {
				if (started.Add (behaviour)) {
					Send (behaviour, "Start");
				}
			}
		}

		static void Send (MonoBehaviour behaviour, string message) {
			MethodInfo method = behaviour.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				Call (behaviour, method);
			}
		}

		// A script's exception is logged and the game goes on, as in the engine.
		public static void Call (MonoBehaviour behaviour, MethodInfo method, params object[] args) {
			try {
				method.Invoke (behaviour, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}

		// The renderer's stand-in: a value that changes prints one line naming the object and
		// what it now shows; a value set again unchanged prints nothing.
		internal static void Show<T> (string name, ref T field, T value, string shows) {
			if (!Equals (field, value)) {
				field = value;
				Console.WriteLine (name + " " + shows);
			}
		}
	}
}
