/*
 * Fills the fourth tutorial page's three texts from the language bundle, alongside the inherited
 * title text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay4 : HowToPlay {
	public Text howToPlay8;
	public Text howToPlay9;
	public Text howToPlay10;

	// Use this for initialization
	void Start () {
		howToPlay8.text = getValueFromDB ("howToPlay8");
		howToPlay9.text = getValueFromDB ("howToPlay9");
		howToPlay10.text = getValueFromDB ("howToPlay10");
	}
}
