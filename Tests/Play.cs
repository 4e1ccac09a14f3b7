using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game on home, through the Player, with its own player data.
/// </summary>
public abstract class Play : IDisposable {
	protected StringWriter output = new StringWriter ();

	protected Play () {
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "hitori-tests", Guid.NewGuid ().ToString ());
		Console.SetOut (output);
		Console.SetError (TextWriter.Null);
		Player.start ();
	}

	public void Dispose () {
		Directory.Delete (Application.persistentDataPath, true);
	}

	protected static string play (params string[] lines) {
		string screen = null;
		foreach (string line in lines) {
			screen = Player.play (line);
		}
		return screen;
	}

	protected static object query (string folder, string db, string sql, params object[] values) {
		using (SqliteConnection connection = new SqliteConnection ("Data Source=" + Path.Combine (folder, db) + ";Pooling=False")) {
			connection.Open ();
			SqliteCommand command = connection.CreateCommand ();
			command.CommandText = sql;
			for (int i = 0; i < values.Length; i++) {
				command.Parameters.AddWithValue ("@p" + i, values[i]);
			}
			return command.ExecuteScalar ();
		}
	}

	protected static object game (string column, int id, string type = "easy") {
		return query (Application.persistentDataPath, "hitori_game.sqlite3", "SELECT " + column + " FROM hitori_game WHERE id = @p0 AND GAME_TYPE = @p1", id, type);
	}

	protected static string matrix (int id) {
		return (string)query (Application.streamingAssetsPath, "hitori.sqlite3", "SELECT matrix FROM hitori_easy WHERE id = @p0", id);
	}

	/// <summary>Taps the cells that the open board's stored matrix shades.</summary>
	protected static string solve (int id) {
		string screen = null;
		string solution = matrix (id);
		for (int cell = 0; cell < 81; cell++) {
			if (solution[2 * cell] == 'b') {
				screen = play (cell.ToString ());
			}
		}
		return screen;
	}

	protected static int seconds (string screen) {
		int at = screen.IndexOf ("time: ") + 6;
		return (int)TimeSpan.Parse (screen.Substring (at, 8)).TotalSeconds;
	}
}
