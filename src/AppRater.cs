/*
 * Shows a localized rate-the-app popup driven by a counter in a local SQLite setup table. On start
 * it seeds the setup table, or resets it for a new app version, then loads the popup labels for
 * the current language. The panel appears only when the counter reads exactly "3". Either button
 * hides it and adds one to the counter, and OK also opens the store page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AppRater : MonoBehaviour {

	public Text popupText;
	public Text popupOk;
	public Text popupCancel;
	public GameObject panel;
	
	private string url;
	// Use this for initialization
	void Start () {
		//initialitzation with database
		prepareDB();
		//when start the scene, bring the rater down
		panel.SetActive(false);
		
		url = "market://details?id=com.meldedor.realhitorifree";
		
		popupText.text = getValueFromDB("reviewText");
		popupOk.text = getValueFromDB("reviewOk");
		popupCancel.text = getValueFromDB("reviewCancel");
		 
		if (appRaterShouldAppear()) {
			panel.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void openURL()
	{
		Application.OpenURL(url);
	}
	public void okClick()
	{
		openURL();
		// Reusing cancelClick means OK also hides the panel and bumps the counter.
		cancelClick();
	}

	public void cancelClick(){
		panel.SetActive(false);
		incrementPlayedGames();
	}
	 
	 public string getValueFromDB(string key){
		SqliteDatabase sqlDB =  new SqliteDatabase("hitori_languages.sqlite3");
		string query = "SELECT * FROM languages_bundle WHERE idiom = '" + escapeSql(Home.storedLanguageDB) + "' and key = '" + escapeSql(key) +"'";
		DataTable dt = sqlDB.ExecuteQuery( query);
		DataRow[] rows = dt.Rows.ToArray();
		// Takes the first matching row; with no match the array is empty and indexing throws.
		return (string)rows[0]["value"];

	}
	
	private void prepareDB(){
 		SqliteDatabase sqlDB =  new SqliteDatabase("hitori_game.sqlite3", false);
		string query = "SELECT * FROM hitori_setup";
		DataTable dt = sqlDB.ExecuteQuery( query);
		DataRow[] rows = dt.Rows.ToArray();
		
		//fill the first values
		if(rows.Length == 2){
			sqlDB.ExecuteNonQuery("INSERT INTO hitori_setup (key, value) values ('version', '"+escapeSql(Home.appVersion)+"')" );
			sqlDB.ExecuteNonQuery("INSERT INTO hitori_setup (key, value) values ('appRaterCount', '0')" );

		}
		else if(rows.Length > 2 && !Home.appVersion.Equals((string) rows[2]["value"])){
 			 sqlDB.ExecuteNonQuery("UPDATE hitori_setup set value = '0' where key = 'appRaterCount'" );
			 sqlDB.ExecuteNonQuery("UPDATE hitori_setup set value = '"+escapeSql(Home.appVersion)+"' where key = 'version'" );
		}
	}
	
	public static bool appRaterShouldAppear(){
		SqliteDatabase sqlDB =  new SqliteDatabase("hitori_game.sqlite3", false);
		string query = "SELECT value FROM hitori_setup where key = 'appRaterCount'";
		DataTable dt = sqlDB.ExecuteQuery( query);
		DataRow[] rows = dt.Rows.ToArray();
		string count = (string)rows[0]["value"];
		Debug.Log("count = " + count);
		// A text comparison, so the popup shows at 3 but not at 4 or more.
		if(count.Equals("3")){
			return true;

		}
		return false ;

	}
	
	public static void incrementPlayedGames(){
		SqliteDatabase sqlDB =  new SqliteDatabase("hitori_game.sqlite3", false);
		string query = "UPDATE hitori_setup set value = value + 1 where key = 'appRaterCount'";
		sqlDB.ExecuteNonQuery(query);
		
	}

	private static string escapeSql(object value){
		if(value == null){
			return "";
		}
		// Doubles single quotes so they stay inside the SQL literal, e.g. O'Neil becomes O''Neil.
		return value.ToString().Replace("'", "''");
	}
	
}
