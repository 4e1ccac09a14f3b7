/*
 * Fills the second tutorial page's two texts from the language bundle, alongside the inherited
 * title.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay2 : HowToPlay {
	public Text howToPlay3;
	public Text howToPlay4;

	// Use this for initialization
	void Start () {
		howToPlay3.text = getValueFromDB ("howToPlay3");
		howToPlay4.text = getValueFromDB ("howToPlay4");
	}
}
