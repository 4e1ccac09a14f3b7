// Stand-in for the Unity engine's UI, Events and SceneManagement, which are not rebuilt.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color color;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent : UnityEvent {
		}

		// A copy gets its own listeners, as an instantiated button does.
		internal override Component copy () {
			Button button = (Button)base.copy ();
			button.onClick = new ButtonClickedEvent ();
			return button;
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	public class UnityEvent {
		private UnityAction calls;

		public void AddListener (UnityAction call) {
			calls += call;
		}

		public void Invoke () {
			if (calls != null) {
				calls ();
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>Not Unity's: the host builds the named scene's objects.</summary>
		public static Action<string> sceneBuilder;

		public static void LoadScene (string sceneName) {
			foreach (GameObject gameObject in GameObject.sceneObjects.ToArray ()) {
				if (!gameObject.kept) {
					Object.Destroy (gameObject);
				}
			}
			sceneBuilder (sceneName);
		}
	}
}
