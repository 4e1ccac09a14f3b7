using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// Runs queries on a database in Application.persistentDataPath, copied there from
/// Application.streamingAssetsPath
/// </summary>
public class SqliteDatabase
{
	private string path;

	/// <summary>
	/// Copies the shipped database every time, so a new build's data reaches the player
	/// </summary>
	public SqliteDatabase(string dbName) : this(dbName, true)
	{ }

	/// <summary>
	/// With copyDB false, the shipped database is copied only when the player has none yet
	/// </summary>
	public SqliteDatabase(string dbName, bool copyDB)
	{
		path = Path.Combine(Application.persistentDataPath, dbName);
		if (copyDB || !File.Exists(path))
			File.Copy(Path.Combine(Application.streamingAssetsPath, dbName), path, true);
	}

	/// <summary>
	/// Runs a query and returns its rows, each value as SQLite stored it
	/// </summary>
	public DataTable ExecuteQuery(string query)
	{
		var dataTable = new DataTable();
		execute(query, command =>
		{
			using (var reader = command.ExecuteReader())
			{
				for (var i = 0; i < reader.FieldCount; ++i)
					dataTable.Columns.Add(reader.GetName(i));

				while (reader.Read())
				{
					var values = new object[reader.FieldCount];
					for (var i = 0; i < values.Length; ++i)
						values[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
					dataTable.AddRow(values);
				}
			}
		});
		return dataTable;
	}

	public void ExecuteNonQuery(string query)
	{
		execute(query, command => command.ExecuteNonQuery());
	}

	/// <summary>
	/// Runs one statement on its own connection, not pooled since the one-argument form copies
	/// over the file
	/// </summary>
	private void execute(string query, Action<SqliteCommand> run)
	{
		try
		{
			using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString()))
			{
				connection.Open();
				var command = connection.CreateCommand();
				command.CommandText = query;
				run(command);
			}
		}
		catch (Microsoft.Data.Sqlite.SqliteException e)
		{
			throw new SqliteException(e.Message);
		}
	}
}
