using System;

/// <summary>
/// SqliteException for handling unsucessful sqlite operations
/// </summary>
public class SqliteException : Exception
{
	/// <summary>
	/// Carries only a message; no SQLite error code is kept.
	/// </summary>
	public SqliteException(string message) : base(message)
	{ }
}
