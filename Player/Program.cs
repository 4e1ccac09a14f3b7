using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part, which is not rebuilt: sets each scene up as the editor would, takes each
/// typed line as a tap or a key, runs the frames and prints the screen.
/// </summary>
public static class Player {
	public const float step = 0.05f;
	public static string scene;
	private static KeyCode key;
	private static Dictionary<string, Type[]> scenes = new Dictionary<string, Type[]> {
		{ "home", new[] { typeof(Home), typeof(GoogleBannerAndroid) } },
		{ "levels", new[] { typeof(Levels), typeof(AppRater) } },
		{ "board", new[] { typeof(Board) } },
		{ "how_to_play1", new[] { typeof(HowToPlay1) } },
		{ "how_to_play2", new[] { typeof(HowToPlay2) } },
		{ "how_to_play3", new[] { typeof(HowToPlay3) } },
		{ "how_to_play4", new[] { typeof(HowToPlay4) } },
		{ "how_to_play5", new[] { typeof(HowToPlay5) } },
		{ "how_to_play6", new[] { typeof(HowToPlay6) } }
	};

	static void Main () {
		start ();
		Console.WriteLine (screen ());
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (play (line));
		}
	}

	/// <summary>Starts the game on its home screen.</summary>
	public static void start () {
		Application.isQuitting = false;
		SceneManager.sceneBuilder = build;
		SceneManager.LoadScene ("home");
		run (1);
	}

	/// <summary>Takes one line, runs a second of frames and returns what the screen shows.</summary>
	public static string play (string line) {
		string answer = tap (line);
		run (1);
		return (answer == null ? string.Empty : answer + "\n") + screen ();
	}

	/// <summary>
	/// A public method of a script in the scene, else a button's name, else a key held for the next
	/// frame.
	/// </summary>
	public static string tap (string line) {
		foreach (GameObject gameObject in GameObject.sceneObjects.ToArray ()) {
			MonoBehaviour script = gameObject.GetComponent<MonoBehaviour> ();
			MethodInfo method = script == null ? null : script.GetType ().GetMethod (line, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
			if (method != null && method.DeclaringType.IsSubclassOf (typeof(MonoBehaviour))) {
				method.Invoke (script, null);
				return null;
			}
		}
		GameObject named = GameObject.Find (line);
		Button button = named == null ? null : named.GetComponent<Button> ();
		if (button != null) {
			button.onClick.Invoke ();
			return null;
		}
		if (Enum.TryParse (line, out key) && Enum.IsDefined (key)) {
			return null;
		}
		key = KeyCode.None;
		return "nothing on this screen is called " + line;
	}

	public static void run (float seconds) {
		for (int frame = 0; frame < Math.Round (seconds / step); frame++) {
			MonoBehaviour.RunFrame (step, key);
			key = KeyCode.None;
		}
	}

	/// <summary>The scene's name, then a line for each active object in the order made.</summary>
	public static string screen () {
		string text = scene;
		foreach (GameObject gameObject in GameObject.sceneObjects) {
			Transform parent = gameObject.transform.parent;
			if (gameObject.activeInHierarchy && (parent == null || parent.GetComponent<Button> () == null)) {
				text += "\n" + show (gameObject);
			}
		}
		return text;
	}

	// A button shows what it and its children show: the texts, then the images.
	private static string show (GameObject gameObject) {
		List<string> parts = new List<string> ();
		List<string> marks = new List<string> ();
		Component[] components = gameObject.GetComponent<Button> () != null ? gameObject.GetComponentsInChildren<Component> () : new[] { gameObject.GetComponent<Component> () };
		foreach (Component component in components) {
			Text text = component as Text;
			Image image = component as Image;
			Animator animator = component as Animator;
			if (text != null && !string.IsNullOrEmpty (text.text)) {
				parts.Add (text.text);
			} else if (image != null && image.enabled && image.sprite != null) {
				marks.Add ("[" + image.sprite.name + "]");
			} else if (animator != null) {
				parts.Add (animator.GetBool ("isHidden") ? "hidden" : "shown");
			}
		}
		parts.AddRange (marks);
		return gameObject.name + (parts.Count > 0 ? ": " + string.Join (" ", parts) : string.Empty);
	}

	// Each script on its own object, and each of its public fields given a new object named after it.
	private static void build (string name) {
		scene = name;
		foreach (Type type in scenes[name]) {
			Component script = new GameObject (type.Name).AddComponent (type);
			FieldInfo[] fields = type.GetFields (BindingFlags.Instance | BindingFlags.Public);
			foreach (FieldInfo field in fields) {
				field.SetValue (script, make (field.Name, field.FieldType));
			}
			// A popup's texts sit on its panel, and hide with it.
			FieldInfo panel = type.GetField ("panel");
			foreach (FieldInfo field in fields) {
				if (field.FieldType == typeof(Text) && panel != null) {
					((Text)field.GetValue (script)).transform.SetParent (((GameObject)panel.GetValue (script)).transform, false);
				}
			}
		}
	}

	private static object make (string name, Type type) {
		if (type == typeof(Sprite)) {
			return new Sprite { name = name };
		}
		if (type == typeof(GameObject)) {
			return new GameObject (name);
		}
		if (type == typeof(Button)) {
			return button (name);
		}
		Component component = new GameObject (name).AddComponent (type);
		if (component is Animator) {
			((Animator)component).SetBool ("isHidden", true);
		}
		return component;
	}

	// A button's children show its number, its time and its solved mark; the prefab stays out of the scene.
	private static Button button (string name) {
		GameObject gameObject = new GameObject (name);
		gameObject.AddComponent<Image> ();
		Button button = gameObject.AddComponent<Button> ();
		new GameObject ("number").AddComponent<Text> ().transform.SetParent (gameObject.transform, false);
		new GameObject ("time").AddComponent<Text> ().transform.SetParent (gameObject.transform, false);
		Image solved = new GameObject ("solved").AddComponent<Image> ();
		solved.sprite = new Sprite { name = "solved" };
		solved.enabled = false;
		solved.transform.SetParent (gameObject.transform, false);
		if (name == "button") {
			GameObject.sceneObjects.RemoveAll (o => o == gameObject || o.transform.parent == gameObject.transform);
		}
		return button;
	}
}
