// The example does the engine's part for the game's scripts: it registers the three scenes,
// binds GameManager's references as the scene file would, loads StartScene, then takes the
// player's presses from standard input, one a line: HANDLER [NUMBER].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	public static void Main () {
		RegisterScenes ();
		SceneManager.LoadScene ("StartScene");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Press (line);
		}
	}

	public static void RegisterScenes () {
		Engine.RegisterScene ("StartScene", () => Build<StartManager> ());
		Engine.RegisterScene ("GameScene", () => Bind (Build<GameManager> ()));
		Engine.RegisterScene ("EndScene", () => Build<EndManager> ());
	}

	// Each scene holds its manager and the click sound, Hearing3 beside an AudioSource.
	static T Build<T> () where T : MonoBehaviour, new () {
		GameObject piano = new GameObject ("piano");
		piano.AddComponent<AudioSource> ();
		piano.AddComponent<Hearing3> ().pianoSound = new AudioClip { name = "piano" };
		return new GameObject (typeof (T).Name).AddComponent<T> ();
	}

	// Each public GameObject and Sprite reference gets a new object or blank sprite named after
	// its field; arrays are sized as the code indexes them.
	static void Bind (GameManager game) {
		Dictionary<string, int> sizes = new Dictionary<string, int> {
			{ "imageWalls", GameManager.MAX_WALL + 1 },
			{ "buttonIconItems", GameManager.ITEM_MAX + 1 },
			{ "textDigits", GameManager.DIGIT_MAX },
			{ "button_tiles", GameManager.TILE_LENGTH },
			{ "image_tiles", GameManager.TILE_LENGTH },
			{ "color_tiles", GameManager.TILE_MAXVALUE },
		};
		game.value_tiles = new int [GameManager.TILE_LENGTH];
		foreach (FieldInfo field in typeof (GameManager).GetFields ()) {
			if (field.FieldType == typeof (GameObject)) {
				field.SetValue (game, NewObject (field.Name));
			} else if (field.FieldType == typeof (Sprite)) {
				field.SetValue (game, new Sprite { name = field.Name });
			} else if (field.FieldType == typeof (GameObject[])) {
				field.SetValue (game, Enumerable.Range (0, sizes [field.Name]).Select (i => NewObject (field.Name + "[" + i + "]")).ToArray ());
			} else if (field.FieldType == typeof (Sprite[])) {
				field.SetValue (game, Enumerable.Range (0, sizes [field.Name]).Select (i => new Sprite { name = field.Name + "[" + i + "]" }).ToArray ());
			}
		}
	}

	static GameObject NewObject (string name) {
		GameObject gameObject = new GameObject (name);
		if (name.StartsWith ("text")) {
			gameObject.AddComponent<Text> ();
		} else {
			gameObject.AddComponent<Image> ();
		}
		return gameObject;
	}

	// A click on the button whose OnClick calls that public method of a behaviour in the current
	// scene, with the number where the method takes one; the click is one frame.
	public static void Press (string line) {
		string[] words = line.Split ((char[]) null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		foreach (MonoBehaviour behaviour in Engine.Behaviours ()) {
			MethodInfo handler = behaviour.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)
				.FirstOrDefault (m => m.Name == words [0] && m.GetParameters ().All (p => p.ParameterType == typeof (int)));
			if (handler == null) {
				continue;
			}
			object[] args = new object [handler.GetParameters ().Length];
			int number;
			if (args.Length == 1) {
				if (words.Length < 2 || !int.TryParse (words [1], out number)) {
					Console.WriteLine (words [0] + " takes a number");
					return;
				}
				args [0] = number;
			}
			Engine.Frame (() => Engine.Call (behaviour, handler, args));
			return;
		}
		Console.WriteLine ("no button in " + Engine.sceneName + " calls " + words [0]);
	}
}
