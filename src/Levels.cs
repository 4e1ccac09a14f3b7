/*
 * Shows one page of 20 boards for the chosen difficulty as a 5x4 grid, labels each with its best
 * time, an unsolved mark or nothing, and opens Board with the chosen id. The static count carries
 * the page between scene loads: mountScreenBoard advances it past the page it draws, next just
 * reloads, previous steps back 40, and Board steps back 20 to redraw the same page. An
 * interstitial is requested on each visit and shown once Board sets showInterstitialAd and the ad
 * has loaded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Levels : MonoBehaviour {
	public Button button;
	public GameObject panel;
	/// <summary>
	/// Number of the next board to draw; after a page is built it is 20 past that page's first
	/// board.
	/// </summary>
	public static int count = 0;
	/// <summary>
	/// Set when a board is clicked and read by Board.Start.
	/// </summary>
	public static int boardID = 0;
	public Text textTitle;
	public Button nextButton;
	public Button previousButton;
	/// <summary>
	/// Set by Board after a completed game and cleared once the ad is shown.
	/// </summary>
	public static bool showInterstitialAd = false;
	private string unsolvedText;
	private AdRequest request;
	private InterstitialAd interstitial;
		
	private void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";
		this.interstitial = new InterstitialAd (adUnitId);
		
		// Create an empty ad request.
		this.request = new AdRequest.Builder().Build ();
		
		// Load the interstitial with the request.
		this.interstitial.LoadAd (request);
	}
	
	// Use this for initialization
	void Start () {
		RequestInterstitial(); //Requisita interstitial em background
		getUnsolvedTextDB ();
		if (count == 0) count = 1;
		mountScreenBoard ();
		textTitle.text = Home.difficulty;
		// Checked after drawing: count 21 means the first page (boards 1 to 20), and count 81 is
		// past the last of 80 boards.
		if (count <= 21) {
			previousButton.gameObject.SetActive(false);
		} else if (count >= Home.qtdBoardsPerLevel) {
			nextButton.gameObject.SetActive(false);
		}
	}

	// Releases this screen's interstitial, since each visit requests a new one.
	void OnDestroy () {
		interstitial.Destroy ();
	}

	// Update is called once per frame
	void Update () {
		// Takes down any banner left over from another screen.
		if (GoogleBannerAndroid.bannerView != null) {
			GoogleBannerAndroid.bannerView.Destroy ();
		}
		//Detect when Back is pressed
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AutoFade.LoadLevel ("home");
		} 
		Debug.Log("showInterstitialAd=" + showInterstitialAd);
		// Clearing the flag after showing stops the ad from appearing again on the next frame.
		if (showInterstitialAd && interstitial.IsLoaded ()) {
			Debug.Log("entrou 2");
			interstitial.Show ();
			showInterstitialAd = false;
		}
	}

	private void mountScreenBoard () {
		DataRow [] listGames = getListGamesDB();
		int y = 262;
		for (int i=0; i < 5; i++) {
			int x = -202;
			for (int j=0; j < 4; j++) {
				// Row count-1 is read as board count, so the rows are expected in board order.
				int cont = count - 1;
				Button btn = Instantiate (button);
				btn.transform.SetParent (panel.transform, false);
				btn.transform.localPosition = new Vector3 (x, y, 0);

				btn.GetComponentsInChildren<Text> () [0].text = count + string.Empty;
				btn.name = count + string.Empty;
				btn.onClick.AddListener (() => buttonClicked (btn.name));
				float bestRecordedTime = (float)(double) listGames[cont]["time_completed"];
				float timeElapsed = (float)(double) listGames[cont]["time_elapsed"];

				TimeSpan t = TimeSpan.FromSeconds( bestRecordedTime );
				string answer = string.Format("{0:00}:{1:00}:{2:00}", 
					t.Hours, 
					t.Minutes, 
					t.Seconds);
				// The two stored times give three states; the button's second Image is enabled
				// only for finished boards.
				if(bestRecordedTime == 0 && timeElapsed == 0) {
					//not played yet
					btn.GetComponentsInChildren<Text> () [1].text = string.Empty;
					btn.GetComponentsInChildren<Image>() [1].enabled = false;
				} else if(bestRecordedTime == 0 && timeElapsed > 0) {
					//not finished yet
					btn.GetComponentsInChildren<Text> () [1].text = unsolvedText;
					btn.GetComponentsInChildren<Image>() [1].enabled = false;
				} else if(bestRecordedTime > 0) {
					//finished
					btn.GetComponentsInChildren<Text> () [1].text = answer;
					btn.GetComponentsInChildren<Image>() [1].enabled = true;
				}

				x += 135;
				count++;
			}
			y -= 135;
		}
	}

	//=================DB FUNCTIONS========================
	private static string escapeSql(string value) {
		return value == null ? null : value.Replace ("'", "''");
	}

	private DataRow[] getListGamesDB() {
		SqliteDatabase sqlDB = new SqliteDatabase ("hitori_game.sqlite3", false);
		string query = "SELECT * FROM hitori_game WHERE GAME_TYPE = '" + escapeSql(Home.difficultyEng) + "'";
		DataTable dataTable = sqlDB.ExecuteQuery (query);
		return dataTable.Rows.ToArray ();
	}

	public void buttonClicked(string fieldName) {
		// The board number is the button's name, set in mountScreenBoard.
		boardID = int.Parse (fieldName);
		AutoFade.LoadLevel ("board");
	}
		
	public void backClick() {
		AutoFade.LoadLevel ("home");
	}

	public void nextClicked() {
		// count already points past this page, so reloading draws the next 20 boards.
		Application.LoadLevel ("levels");
	}

	public void previousClicked() {
		// For example, showing boards 21 to 40 leaves count at 41, and 41 - 40 = 1 reloads the
		// first page.
		count = count - 40;
		Application.LoadLevel ("levels");
	}

	public void tempClick() {
		AutoFade.LoadLevel ("board", 0.2f, 0.2f, Color.white);
	}

	private void getUnsolvedTextDB() {
		SqliteDatabase sqlDB = new SqliteDatabase("hitori_languages.sqlite3");
		string query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(Home.storedLanguageDB) + "' and key = 'unsolved'";
		DataTable dataTable = sqlDB.ExecuteQuery(query);
		DataRow[] rows = dataTable.Rows.ToArray();
		unsolvedText = (string)rows[0]["value"];
	}
}
