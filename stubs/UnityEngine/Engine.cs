// Stand-in for the Unity engine, which is not rebuilt: values, input, time, the application and the
// GUI calls that the scripts use. No renderer: GUI draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color (1, 1, 1, 1); }
		}

		public static Color black {
			get { return new Color (0, 0, 0, 1); }
		}
	}

	public class Sprite : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public static readonly Texture2D whiteTexture = new Texture2D ();
	}

	public class Animator : Behaviour {
		private Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool (string name) {
			return bools.ContainsKey (name) && bools[name];
		}
	}

	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	public static class Input {
		internal static KeyCode keyDown;

		public static bool GetKeyDown (KeyCode key) {
			return key == keyDown;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Application {
		private static string dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "Hitori");

		/// <summary>Not Unity's: set by Quit, so that the host stops.</summary>
		public static bool isQuitting;

		/// <summary>Unity's is read-only; here a test may set its own folder.</summary>
		public static string persistentDataPath {
			get {
				Directory.CreateDirectory (dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static string streamingAssetsPath {
			get { return Path.Combine (AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static void LoadLevel (string name) {
			SceneManager.LoadScene (name);
		}

		public static void Quit () {
			isQuitting = true;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("[open] " + url);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class Screen {
		public static int width = 720;
		public static int height = 1280;
	}

	public static class GUI {
		public static Color color;

		public static void DrawTexture (Rect position, Texture image) {
		}
	}
}
