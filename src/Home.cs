/*
 * Runs the title screen. It reads the saved language from hitori_game.sqlite3, fills the
 * difficulty and how-to-play labels from the language bundle and shows the matching flag. Each
 * difficulty button stores both the translated label for display and an English key that Board and
 * Levels use in table names and GAME_TYPE filters, then opens the levels screen. The flag menu
 * slides in and out through an animator and writes the chosen language back to the setup table.
 * Static fields carry this state to the other screens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Home : MonoBehaviour {
	/// <summary>
	/// Number of boards per difficulty; Levels hides its next button once count reaches this value.
	/// </summary>
	public static int qtdBoardsPerLevel = 80;
	public Text easyLabel;
	public Text mediumLabel;
	public Text hardLabel;
	public Text challengingLabel;
	public Text extremeLabel;
	public Text howToPlayeLabel;
	public static string appVersion = "1.2";
	public Button btnCountry;
	public Sprite imageBr;
	public Sprite imageEs;
	public Sprite imageDe;
	public Sprite imageUs;
	/// <summary>
	/// Translated name, shown as the title on the levels and board screens.
	/// </summary>
	public static string difficulty;
	/// <summary>
	/// Untranslated key used in table names and GAME_TYPE filters.
	/// </summary>
	public static string difficultyEng;
	/// <summary>
	/// Language key that other screens read for their own text lookups.
	/// </summary>
	public static string storedLanguageDB;
	public Animator contentPanel;
	private static Dictionary<string, int> ad;
	// Use this for initialization
	void Start () {
		// Restarts level paging at board 1 each time the home screen loads.
		Levels.count = 1;
		var rt = contentPanel.gameObject.transform as RectTransform;
		var pos = rt.anchoredPosition;
		// Moves the menu panel down by its own height so it starts out of view.
		pos.y -= rt.rect.height;
		rt.anchoredPosition = pos;
		storedLanguageDB = getStoredLanguageDB ();
		getLanguage (storedLanguageDB);
		// An unknown language key falls back to English text and the US flag; a known key reloads
		// the texts already set above and picks its flag.
		switch (storedLanguageDB) {
			case "english":
				getLanguage ("english");
				btnCountry.GetComponent<Image>().sprite = imageUs;
				break;
			case "german":
				getLanguage ("german");
				btnCountry.GetComponent<Image>().sprite = imageDe;
				break;
			case "portuguese":
				getLanguage ("portuguese");
				btnCountry.GetComponent<Image>().sprite = imageBr;
				break;
			case "spanish":
				getLanguage ("spanish");
				btnCountry.GetComponent<Image>().sprite = imageEs;
				break;
			default:
				getLanguage ("english");
				btnCountry.GetComponent<Image>().sprite = imageUs;
				break;
		} 
	}
	
	// Update is called once per frame
	void Update () {
		//Detect when Back is pressed
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	//==========================Levels=============================
	public void EasyClick() {
		// Each difficulty handler stores the translated label and the English key before loading
		// the levels screen.
		difficulty = easyLabel.text;
		difficultyEng = "easy";
		AutoFade.LoadLevel("levels");
	}

	public void MediumClick() {
		difficulty = mediumLabel.text;
		difficultyEng = "medium";
		AutoFade.LoadLevel("levels");
	}
	
	public void HardClick() {
		difficulty = hardLabel.text;
		difficultyEng = "hard";
		AutoFade.LoadLevel("levels");
	}
	
	public void ChallengingClick() {
		difficulty = challengingLabel.text;
		difficultyEng = "challenging";
		AutoFade.LoadLevel("levels");
	}
	
	public void ExtremeClick() {
		difficulty = extremeLabel.text;
		difficultyEng = "extreme";
		AutoFade.LoadLevel("levels");
	}

	//==========================How To Play=============================
	public void HowToPlayClick() {
		AutoFade.LoadLevel("how_to_play1");
	}

	//==========================Others=============================
	public void ToggleMenu() {
		// Enables the animator first, then flips isHidden to slide the menu in or out.
		contentPanel.enabled = true;
		bool isHidden = contentPanel.GetBool("isHidden");
		contentPanel.SetBool("isHidden", !isHidden);
	}

	//========================Language Functions=======================
	public void btn_br() {
		// Each flag handler follows the same pattern: relabel, close the menu, show the flag, then
		// save the choice.
		getLanguage ("portuguese");
		ToggleMenu ();
		btnCountry.GetComponent<Image>().sprite = imageBr;
		updLanguageDB("portuguese");
	}

	public void btn_us() {
		getLanguage ("english");
		ToggleMenu ();
		btnCountry.GetComponent<Image>().sprite = imageUs;
		updLanguageDB("english");
	}

	public void btn_de() {
		getLanguage ("german");
		ToggleMenu ();
		btnCountry.GetComponent<Image>().sprite = imageDe;
		updLanguageDB("german");
	}

	public void btn_es() {
		getLanguage ("spanish");
		ToggleMenu ();
		btnCountry.GetComponent<Image>().sprite = imageEs;
		updLanguageDB("spanish");
	}

	private static string escapeSql(string value) {
		return value == null ? null : value.Replace ("'", "''");
	}
	
	private void getLanguage(string language) {
		// Each of the six labels takes the first row for its key; a language missing a key makes
		// rows[0] throw.
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori_languages.sqlite3");
		string query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(language) + "' and key = 'Easy'";
		DataTable dataTable = sqlDB.ExecuteQuery (query);
		DataRow[] rows = dataTable.Rows.ToArray ();
		easyLabel.text = (string)rows [0] ["value"];
		query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(language) + "' and key = 'Medium'";
		dataTable = sqlDB.ExecuteQuery (query);
		rows = dataTable.Rows.ToArray ();
		mediumLabel.text = (string)rows [0] ["value"];
		query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(language) + "' and key = 'Hard'";
		dataTable = sqlDB.ExecuteQuery (query);
		rows = dataTable.Rows.ToArray ();
		hardLabel.text = (string)rows [0] ["value"];
		query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(language) + "' and key = 'Challenging'";
		dataTable = sqlDB.ExecuteQuery (query);
		rows = dataTable.Rows.ToArray ();
		challengingLabel.text = (string)rows [0] ["value"];
		query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(language) + "' and key = 'Extreme'";
		dataTable = sqlDB.ExecuteQuery (query);
		rows = dataTable.Rows.ToArray ();
		extremeLabel.text = (string)rows [0] ["value"];
		query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(language) + "' and key = 'HowToPlay'";
		dataTable = sqlDB.ExecuteQuery (query);
		rows = dataTable.Rows.ToArray ();
		howToPlayeLabel.text = (string)rows [0] ["value"];
		
	}
	
	private string getStoredLanguageDB() {
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori_game.sqlite3", false);
		// Only the first row of hitori_setup is read.
		string query = "SELECT * FROM hitori_setup";
		DataTable dataTable = sqlDB.ExecuteQuery (query);
		DataRow[] rows = dataTable.Rows.ToArray ();
		return (string)rows [0] ["value"];
	}
	
	private void updLanguageDB(string language) {
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori_game.sqlite3", false);
		// Writes row id 1, and also updates the static so screens opened later use the new
		// language without reading it again.
		string query = "UPDATE hitori_setup SET value = '" + escapeSql(language) + "' WHERE id = 1";
		sqlDB.ExecuteNonQuery (query);
		storedLanguageDB = language;
	}
}
