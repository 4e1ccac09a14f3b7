using System;
using UnityEngine;
using Xunit;

/// <summary>The rules that play rests on.</summary>
public class RuleTests : Play {
	[Fact]
	public void theGameDatabaseKeepsProgressAndTheShippedOnesAreRefreshed () {
		new SqliteDatabase ("hitori_game.sqlite3", false).ExecuteNonQuery ("DELETE FROM hitori_setup");
		Assert.Empty (new SqliteDatabase ("hitori_game.sqlite3", false).ExecuteQuery ("SELECT * FROM hitori_setup").Rows);
		new SqliteDatabase ("hitori_languages.sqlite3").ExecuteNonQuery ("DELETE FROM languages_bundle");
		Assert.Equal (4 * 29, new SqliteDatabase ("hitori_languages.sqlite3").ExecuteQuery ("SELECT * FROM languages_bundle").Rows.Count);
	}

	[Fact]
	public void queriesReturnTypedValuesAndFailingStatementsThrow () {
		DataTable table = new SqliteDatabase ("hitori_game.sqlite3", false).ExecuteQuery ("SELECT *, NULL AS empty FROM hitori_game");
		Assert.Equal (new[] { "id", "GAME_TYPE", "game_saved", "time_elapsed", "time_completed", "finished", "empty" }, table.Columns);
		Assert.Equal (1L, table[0]["id"]);
		Assert.Equal (string.Empty, table[0]["game_saved"]);
		Assert.Equal (0.0, table[0]["time_elapsed"]);
		Assert.Null (table[0]["empty"]);
		SqliteException failure = Assert.Throws<SqliteException> (() => new SqliteDatabase ("hitori.sqlite3").ExecuteNonQuery ("UPDATE hitori_none SET id = 1"));
		Assert.Contains ("no such table", failure.Message);
	}

	[Fact]
	public void aRowMustFillEveryColumn () {
		DataTable table = new DataTable ();
		table.Columns.Add ("value");
		Assert.Throws<IndexOutOfRangeException> (() => table.AddRow (new object[] { "a", "b" }));
	}

	[Fact]
	public void onlyAFasterFinishReplacesTheBestTime () {
		play ("EasyClick", "1");
		Player.run (5);
		solve (1);
		double slow = (double)game ("time_completed", 1);
		play ("transitionToLevelsAfterGameCompleted", "1");
		solve (1);
		double fast = (double)game ("time_completed", 1);
		Assert.True (fast < slow);
		play ("transitionToLevelsAfterGameCompleted", "1");
		Player.run (30);
		solve (1);
		Assert.Equal (fast, (double)game ("time_completed", 1));
	}

	[Fact]
	public void aNewAppVersionResetsTheRatingCount () {
		play ("EasyClick", "backClick");
		query (Application.persistentDataPath, "hitori_game.sqlite3", "UPDATE hitori_setup SET value = @p0 WHERE key = @p1", "3", "appRaterCount");
		Assert.Contains ("popupText", play ("EasyClick"));
		Assert.DoesNotContain ("popupText", play ("cancelClick"));
		Assert.Equal ("4", setup ("appRaterCount"));
		try {
			Home.appVersion = "1.3";
			play ("backClick", "EasyClick");
			Assert.Equal ("0", setup ("appRaterCount"));
			Assert.Equal ("1.3", setup ("version"));
		} finally {
			Home.appVersion = "1.2";
		}
	}

	private static object setup (string key) {
		return query (Application.persistentDataPath, "hitori_game.sqlite3", "SELECT value FROM hitori_setup WHERE key = @p0", key);
	}
}
