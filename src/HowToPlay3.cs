/*
 * Fills the third tutorial page's three texts from the language bundle, alongside the inherited
 * title.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay3 : HowToPlay {
	public Text howToPlay5;
	public Text howToPlay6;
	public Text howToPlay7;

	// Use this for initialization
	void Start () {
		howToPlay5.text = getValueFromDB ("howToPlay5");
		howToPlay6.text = getValueFromDB ("howToPlay6");
		howToPlay7.text = getValueFromDB ("howToPlay7");
	}
}
