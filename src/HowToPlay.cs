using UnityEngine;
using UnityEngine.UI;

public class HowToPlay : MonoBehaviour {
	/// <summary>
	/// Each tutorial page is a separate scene that uses its own subclass, and every page loads this
	/// shared title.
	/// </summary>
	public Text HowToPlay1Label; //In each subclass of howtoplay, this label is getting the value from each SPECIFIC db value, because they have the same name "HowToPlay1Label"
	// Use this for initialization
	void Awake () {
		HowToPlay1Label.text = getValueFromDB ("HowToPlay");
	}
	
	// Update is called once per frame
	void Update () {
		//Detect when Back is pressed
		if(Input.GetKeyDown(KeyCode.Escape)) {
			AutoFade.LoadLevel("home");
		}
	}

	//Funcoes em comum. Usada para se comunicar com o DB
	public void backClick() {
		AutoFade.LoadLevel("home");
	}

	public void HowToPlay1ClickForward() {
		Application.LoadLevel("how_to_play2");
	}

	public void HowToPlay2ClickForward() {
		Application.LoadLevel("how_to_play3");
	}

	public void HowToPlay2ClickBackwards() {
		Application.LoadLevel("how_to_play1");
	}

	public void HowToPlay3ClickForward() {
		Application.LoadLevel("how_to_play4");
	}

	public void HowToPlay3ClickBackwards() {
		Application.LoadLevel("how_to_play2");
	}

	public void HowToPlay4ClickForward() {
		Application.LoadLevel("how_to_play5");
	}

	public void HowToPlay4ClickBackwards() {
		Application.LoadLevel("how_to_play3");
	}

	public void HowToPlay5ClickForward() {
		Application.LoadLevel("how_to_play6");
	}

	public void HowToPlay5ClickBackwards() {
		Application.LoadLevel("how_to_play4");
	}

	public void HowToPlay6ClickBackwards() {
		Application.LoadLevel("how_to_play5");
	}

	private static string escapeSql(string value) {
		return value == null ? null : value.Replace ("'", "''");
	}

	public string getValueFromDB(string key) {
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori_languages.sqlite3");
		string query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(Home.storedLanguageDB) + "' and key = '" + escapeSql(key) + "'";
		DataTable dataTable = sqlDB.ExecuteQuery (query);
		DataRow[] rows = dataTable.Rows.ToArray ();
		// Throws if the key is missing for the current language.
		return (string)rows [0] ["value"];
	}
}
