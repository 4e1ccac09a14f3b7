/*
 * Fills the first tutorial page's two texts from the language bundle, alongside the title set by
 * HowToPlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay1 : HowToPlay {
	public Text howToPlay1;
	public Text howToPlay2;

	// Use this for initialization
	void Start () {
		howToPlay1.text = getValueFromDB ("howToPlay1");
		howToPlay2.text = getValueFromDB ("howToPlay2");
	}
}
