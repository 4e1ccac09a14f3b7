/*
 * Runs one 9x9 puzzle screen. Start loads the solution string and the saved progress from SQLite,
 * splits both into per-cell arrays and builds a grid of buttons. Each click cycles a cell through
 * white, brown and yellow, writes the change into userBoard and compares the result with the
 * solution, where yellow counts as white. A match shows the win popup with the elapsed time,
 * clears the saved game and records the best time. Any other click saves the progress string.
 * Update advances the timer every frame, and static fields of Home and Levels choose the board and
 * return the player to the same page of levels.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Board : MonoBehaviour {
	/// <summary>
	/// Player's progress in the same layout as board: a colour letter at even indexes and a label
	/// at odd ones.
	/// </summary>
	private string userBoard = string.Empty;
	/// <summary>
	/// Set by validateBoard to userBoard with yellow turned to white, so it can be compared with
	/// board.
	/// </summary>
	private string compareBoard = string.Empty;
	/// <summary>
	/// Static so the elapsed time survives the scene reload that popupOkClick triggers; Start takes
	/// the value once and then zeroes it.
	/// </summary>
	private static float totalTimeSecondsReload = 0;
	public Button button;
	public GameObject panel;
	public Sprite brownImage;
	public Sprite brownImageFull;
	public Sprite yellowImage;
	public Sprite whiteImage;
	public Text time;
	public Text labelText;
	/// <summary>
	/// Text colour used on white and yellow cells.
	/// </summary>
	Color brown = new Color (0.396f,0.275f,0.196f,1.0f);
	public Animator popupRestart;
	public Animator popupWinMsg;
	public Text popupMessage;
	public Text popupOkText;
	public Text popupCancelText;
	public Text winText;
	/// <summary>
	/// Solution string read from the matrix column; parseBoard expects at most 81 colour-and-label
	/// pairs.
	/// </summary>
	private string board;
	private string gameSaved;
	private float totalTimeSeconds;
	private string[] fieldLabel;
	private string[] fieldBackgroundColor;
	private string[] fieldUserBackgroundColor;
	/// <summary>
	/// Best completion time from time_completed, where 0 means none has been recorded; the
	/// four-argument updateGameDB uses it to decide whether to overwrite.
	/// </summary>
	private float bestRecordedTime;

	// Use this for initialization
	void Start () {
		// Non-zero only after popupOkClick has restarted the board.
		if (totalTimeSecondsReload > 0) {
			totalTimeSeconds = totalTimeSecondsReload;
			totalTimeSecondsReload = 0;
		}

		labelText.text = Home.difficulty + " " + Levels.boardID;
		// The board is read only for a chosen id above zero; parseBoard below needs board to be
		// set.
		if(Levels.boardID > 0) {
			getBoardDB();
		}

		// Order matters: initiateVariables fills userBoard, parseBoard reads it beside board, and
		// mountScreenBoard needs the arrays that parseBoard builds.
		initiateVariables ();
		parseBoard ();
		mountScreenBoard ();
		popupRestart.SetBool("isHidden", true);
		getPopupTextsDB ();
	}
	
	void Update () {
		gameTimer ();
		//Detect when Back is pressed
		if(Input.GetKeyDown(KeyCode.Escape)) {
			backClick();
		}
	}

	//======================FUNCTION==============================
	/*
	 * This function parses the string "board" getted from .sqlite3 that it has BCKGROUND COLOUR+FIELD (Alternately) Ex: bw4b5y6... 
	 * Where b = black, y = yellow and w = white
	 */ 
	private void parseBoard() {
		fieldLabel = new string[81];
		fieldBackgroundColor = new string[81];
		fieldUserBackgroundColor = new string[81];

		int j = 0;
		int k = 0;
		// Even index i holds the colour of cell i/2 and the odd index after it holds the label, so
		// "b3w5" gives cell 0 colour b with label 3 and cell 1 colour w with label 5.
		for (int i=0; i <board.Length; i++) {
			if(i%2 == 0) {
				fieldBackgroundColor[k] = board.Substring(i,1);
				// userBoard is read at the same index, so it must be at least as long as board.
				fieldUserBackgroundColor[k++] = userBoard.Substring(i,1);
			} else {
				fieldLabel[j++] = board.Substring(i,1);
			}
		}
	}

	/*
	 * This function creates the board screen based on "fieldBackgroundColor" which was parsed from the string "board"
	 */ 
	private void mountScreenBoard () {
		// The grid starts at (-279, 279) and steps 70 units right per column and 70 down per row,
		// so cell 80 sits at (281, -281).
		int y = 279;
		int cont = 0;
		for (int i=0; i < 9; i++) {
			int x = -279;
			for (int j=0; j < 9; j++) {
				Button btn = Instantiate (button);
				btn.transform.SetParent (panel.transform, false);
				btn.transform.localPosition = new Vector3 (x, y, 0);
				btn.GetComponentsInChildren<Text> () [0].text = fieldLabel[cont];

				// Cell colour comes from the player's progress, not the solution; any letter other
				// than w or y is drawn as brown.
				if(fieldUserBackgroundColor[cont].Equals("w")) {
					btn.GetComponentsInChildren<Text> () [0].color = brown;
					btn.GetComponent<Image>().sprite = whiteImage;
				} else if (fieldUserBackgroundColor[cont].Equals("y")) {
					btn.GetComponentsInChildren<Text> () [0].color = brown;
					btn.GetComponent<Image>().sprite = yellowImage;
				} else {
					btn.GetComponentsInChildren<Text> () [0].color = Color.white;
					btn.GetComponent<Image>().sprite = brownImage;
				}
				// The cell's index is used as its name, which is how buttonClicked and
				// redrawWinnerBoard find it with GameObject.Find.
				btn.name = cont.ToString ();
				btn.onClick.AddListener (() => buttonClicked (btn.name));
				x += 70;
				cont++;
			}
			y -= 70;
		}

	}

	/*
	 * This function initiates the boardries "userBoard" (creates a new one if it is empty) and "compareBoard"
	 * userBoard will be used to modify the user screen
	 * compareBoard will be used to compare with the original board "board"
	 */ 
	private void initiateVariables() {
		getGameDB ();
		//Caso seja o primeiro jogo
		if (userBoard.Equals(string.Empty)) {
			// Fresh game: the solution with every brown cell shown as white, so the player starts
			// with nothing shaded.
			userBoard = board.Replace ("b", "w");
			compareBoard = userBoard;
			// Saved at once so the next visit finds a non-empty game_saved.
			updateGameDB(userBoard);
		} 
	}

	/*
	 * This function executes when any of the buttons is clicked on the board
	 * The fieldName is taken and verify it in what position in the string "board" is
	 * After that the sprite image is changed plus the value of the correspondent position in "userBoard"
	 */
	public void buttonClicked(string fieldName) {
		// The colour letter of cell n sits at index 2n, so cell 10 maps to index 20.
		int pos = int.Parse(fieldName) * 2;
		// A solved board ignores further clicks.
		if(validateBoard()) {
			return;
		}
		if(!validateBoard()) {
			// The current sprite decides the next state: white goes to brown, brown to yellow, and
			// anything else back to white.
			if(GameObject.Find (fieldName).GetComponent<UnityEngine.UI.Image>().sprite == whiteImage) { //So, the next click will be the brown one
				GameObject.Find (fieldName).GetComponentsInChildren<Text> () [0].color = Color.white;
				GameObject.Find (fieldName).GetComponent<Image>().sprite = brownImage;
				// Only the colour letter at pos is replaced, so the labels stay untouched.
				userBoard = userBoard.Substring(0, pos) + "b" + userBoard.Substring(pos+1);
			} else if (GameObject.Find (fieldName).GetComponent<UnityEngine.UI.Image>().sprite == brownImage) { //So, the next click will be the yellow one
				GameObject.Find (fieldName).GetComponentsInChildren<Text> () [0].color = brown;
				GameObject.Find (fieldName).GetComponent<Image>().sprite = yellowImage;
				userBoard = userBoard.Substring(0, pos) + "y" + userBoard.Substring(pos+1);
			} else { //So, the next click will be the white one
				GameObject.Find (fieldName).GetComponentsInChildren<Text> () [0].color = brown;
				GameObject.Find (fieldName).GetComponent<Image>().sprite = whiteImage;
				userBoard = userBoard.Substring(0, pos) + "w" + userBoard.Substring(pos+1);
			}
		}

		if(validateBoard()) {
			TimeSpan t = TimeSpan.FromSeconds( totalTimeSeconds );
			string answer = string.Format("{0:00}:{1:00}:{2:00}", 
				t.Hours, 
				t.Minutes, 
				t.Seconds);
			winText.text = winText.text + " " + answer;
			popupWinMsg.SetBool("isHidden", false);
			// An empty game_saved and zero elapsed time make a later visit start fresh; the
			// completion time goes through the best-time check in this overload.
			updateGameDB(string.Empty, 0, totalTimeSeconds, 1);
			redrawWinnerBoard();
		} else {
			updateGameDB (userBoard);
		}
	}

	public void redrawWinnerBoard() {
		// Only cells shaded in the solution switch to the full brown sprite.
		for(int i=0; i < 81; i++) {
			if(fieldBackgroundColor[i].Equals("b")) {
				GameObject.Find (i + string.Empty).GetComponent<Image>().sprite = brownImageFull;
				GameObject.Find (i + string.Empty).GetComponentsInChildren<Text>() [0].color = Color.white;
			}
		}
	}
	
	public void transitionToLevelsAfterGameCompleted() {
		AppRater.incrementPlayedGames ();
		Debug.Log ("AppRater.appRaterShouldAppear () = " + AppRater.appRaterShouldAppear ());
		if (!AppRater.appRaterShouldAppear ()) {
			Debug.Log("pq diabos nao esta entrando aqui?");
			// The interstitial is flagged only when the rating prompt is not due; Levels.Update
			// shows it once it has loaded.
			Levels.showInterstitialAd = true;
		}
		// Levels.mountScreenBoard leaves count 20 past the first board of its page, so subtracting
		// 20 redraws the same page: a page starting at 21 leaves count at 41, and 41 - 20 = 21.
		Levels.count = Levels.count - 20;
		AutoFade.LoadLevel ("levels");
	}

	private bool validateBoard() {
		// Yellow cells count as unshaded, so they are turned to white before the comparison with
		// board; compareBoard is updated as a side effect.
		compareBoard = userBoard.Replace ("y", "w");
		return compareBoard.Equals (board);
	}

	public void gameTimer() {
		// Adds the seconds since the last frame and shows hours, minutes and seconds, so 3725
		// seconds displays as 01:02:05.
		totalTimeSeconds += Time.deltaTime;
		TimeSpan t = TimeSpan.FromSeconds( totalTimeSeconds );
		time.text = string.Format("{0:00}:{1:00}:{2:00}", 
			t.Hours, 
			t.Minutes, 
			t.Seconds);
	}

	//=================DB FUNCTIONS========================
	public void backClick() {
		// Same page arithmetic as in transitionToLevelsAfterGameCompleted.
		Levels.count = Levels.count - 20;
		// A solved board was saved cleared by the win, so leaving it saves nothing more.
		if(!validateBoard()) {
			updateGameDB (userBoard);
		}
		AutoFade.LoadLevel("levels");
	}

	public void popupOkClick() {
		// Kept in the static field so the reloaded scene keeps counting from this time.
		totalTimeSecondsReload = totalTimeSeconds;
		// An empty saved board makes initiateVariables build a fresh all-white grid after the
		// reload.
		updateGameDB (string.Empty);
		Application.LoadLevel ("board");
	}

	public void popupCancelClick() {
		// Toggling again hides the popup that restartClick opened.
		restartClick ();
	}

	public void restartClick() {
		// Flips visibility, so the same call both opens and closes the confirmation popup.
		popupRestart.SetBool("isHidden", !popupRestart.GetBool("isHidden"));
	}

	private static string escapeSql(string value) {
		// Doubles single quotes so a value can sit inside a quoted SQL literal; null is returned
		// as null.
		return value == null ? null : value.Replace ("'", "''");
	}

	private void getBoardDB() {
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori.sqlite3");
		// The table is chosen by difficulty, for example hitori_easy for "easy", and the first
		// matching row's matrix becomes board; with no row, rows[0] throws.
		string query = "SELECT * FROM hitori_" + Home.difficultyEng + " WHERE id = '" + Levels.boardID + "'";
		DataTable dataTable = sqlDB.ExecuteQuery (query);
		DataRow[] rows = dataTable.Rows.ToArray ();
		board = (string)rows [0] ["matrix"];
	}
	
	private void getGameDB() {
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori_game.sqlite3", false);
		// A row for this id and difficulty must already exist, otherwise rows[0] throws.
		string query = "SELECT * FROM hitori_game WHERE id = '" + Levels.boardID + "' AND GAME_TYPE = '" + escapeSql(Home.difficultyEng) + "'";
		DataTable dataTable = sqlDB.ExecuteQuery (query);
		DataRow[] rows = dataTable.Rows.ToArray ();
		gameSaved = (string)rows [0] ["game_saved"];
		// The time columns arrive as double and are narrowed to float.
		totalTimeSeconds = (float)(double)rows [0] ["time_elapsed"];
		bestRecordedTime = (float)(double)rows [0] ["time_completed"];
		userBoard = gameSaved;
	}
	
	private void updateGameDB(string currentBoard) {
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori_game.sqlite3", false);
		// InvariantCulture keeps a dot as the decimal separator whatever the device locale, so
		// SQLite reads the number correctly.
		string query = "UPDATE hitori_game SET game_saved = '" + escapeSql(currentBoard) + "', time_elapsed = " + totalTimeSeconds.ToString (CultureInfo.InvariantCulture) + " WHERE id = '" + Levels.boardID + "' AND GAME_TYPE = '" + escapeSql(Home.difficultyEng) + "'";
		sqlDB.ExecuteNonQuery (query);
	}
	
	private void updateGameDB(string currentBoard, float timeElapsed, float timeCompleted, int finished) {
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori_game.sqlite3", false);
		string query;
		// time_completed is written only when no best exists (0) or the new time is faster: with a
		// best of 120, a time of 95 replaces it and 130 leaves it.
		if (bestRecordedTime == 0) {
			query = "UPDATE hitori_game SET game_saved = '" + escapeSql(currentBoard) + "', time_elapsed = " + timeElapsed.ToString (CultureInfo.InvariantCulture) + ", time_completed = '" + timeCompleted.ToString (CultureInfo.InvariantCulture) + "', finished = '" + (finished) + "' WHERE id = '" + Levels.boardID + "' AND GAME_TYPE = '" + escapeSql(Home.difficultyEng) + "'";
		} else if(bestRecordedTime > 0 && timeCompleted < bestRecordedTime) {
			query = "UPDATE hitori_game SET game_saved = '" + escapeSql(currentBoard) + "', time_elapsed = " + timeElapsed.ToString (CultureInfo.InvariantCulture) + ", time_completed = '" + timeCompleted.ToString (CultureInfo.InvariantCulture) + "', finished = '" + (finished) + "' WHERE id = '" + Levels.boardID + "' AND GAME_TYPE = '" + escapeSql(Home.difficultyEng) + "'";
		} else {
			// Slower time: the progress and finished flag are still written, but the best time is
			// kept.
			query = "UPDATE hitori_game SET game_saved = '" + escapeSql(currentBoard) + "', time_elapsed = " + timeElapsed.ToString (CultureInfo.InvariantCulture) + ", finished = '" + (finished) + "' WHERE id = '" + Levels.boardID + "' AND GAME_TYPE = '" + escapeSql(Home.difficultyEng) + "'";
		}
		sqlDB.ExecuteNonQuery (query);
	}

	private void getPopupTextsDB() {
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori_languages.sqlite3");
		// Four lookups, one per popup text, in the language chosen on the home screen; winText
		// later gets the time appended on a win.
		string query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(Home.storedLanguageDB) + "' and key = 'popupRestart'";
		DataTable dataTable = sqlDB.ExecuteQuery (query);
		DataRow[] rows = dataTable.Rows.ToArray ();
		popupMessage.text = (string)rows [0] ["value"];

		query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(Home.storedLanguageDB) + "' and key = 'popupBtnOk'";
		dataTable = sqlDB.ExecuteQuery (query);
		rows = dataTable.Rows.ToArray ();
		popupOkText.text = (string)rows [0] ["value"];

		query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(Home.storedLanguageDB) + "' and key = 'popupBtnCancel'";
		dataTable = sqlDB.ExecuteQuery (query);
		rows = dataTable.Rows.ToArray ();
		popupCancelText.text = (string)rows [0] ["value"];

		query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(Home.storedLanguageDB) + "' and key = 'winMsg'";
		dataTable = sqlDB.ExecuteQuery (query);
		rows = dataTable.Rows.ToArray ();
		winText.text = (string)rows [0] ["value"];
	}
}
