/*
 * Fills the fifth tutorial page's three texts from the language bundle, alongside the inherited
 * title text.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToPlay5 : HowToPlay {
	public Text howToPlay11;
	public Text howToPlay12;
	public Text howToPlay13;

	// Use this for initialization
	void Start () {
		howToPlay11.text = getValueFromDB ("howToPlay11");
		howToPlay12.text = getValueFromDB ("howToPlay12");
		howToPlay13.text = getValueFromDB ("howToPlay13");
	}
}
