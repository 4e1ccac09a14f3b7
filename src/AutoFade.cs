using UnityEngine;

/// <summary>
/// Fades the screen out to a colour, loads a level and fades back in, then destroys itself.
/// </summary>
public class AutoFade : MonoBehaviour {
	private string levelName;
	private float fadeOutTime;
	private float fadeInTime;
	private Color color;
	private float alpha = 0;
	private bool fadingIn = false;

	public static void LoadLevel(string levelName) {
		LoadLevel (levelName, 0.3f, 0.3f, Color.black);
	}

	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color) {
		GameObject fade = new GameObject ("AutoFade");
		// Kept across the load, so the fade in runs on the new scene.
		DontDestroyOnLoad (fade);
		AutoFade autoFade = fade.AddComponent<AutoFade> ();
		autoFade.levelName = levelName;
		autoFade.fadeOutTime = fadeOutTime;
		autoFade.fadeInTime = fadeInTime;
		autoFade.color = color;
	}

	void Update () {
		if (!fadingIn) {
			alpha += Time.deltaTime / fadeOutTime;
			if (alpha >= 1) {
				alpha = 1;
				fadingIn = true;
				Application.LoadLevel (levelName);
			}
		} else {
			alpha -= Time.deltaTime / fadeInTime;
			if (alpha <= 0) {
				Destroy (gameObject);
			}
		}
	}

	void OnGUI () {
		GUI.color = new Color (color.r, color.g, color.b, alpha);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
	}
}
