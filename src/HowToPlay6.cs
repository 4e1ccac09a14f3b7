/*
 * Fills the last tutorial page's two texts from the language bundle, alongside the inherited
 * title.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay6 : HowToPlay {
	public Text howToPlay14;
	public Text howToPlay15;

	// Use this for initialization
	void Start () {
		howToPlay14.text = getValueFromDB ("howToPlay14");
		howToPlay15.text = getValueFromDB ("howToPlay15");
	}
}
