using System;
using System.Collections.Generic;

/// <summary>
/// This stores one row in the returned DataTable object
/// </summary>
public class DataRow : Dictionary<string, object>
{
	/// <summary>
	/// Hides the base indexer: a missing column reads as null instead of throwing, and writing to
	/// it adds it.
	/// </summary>
	public new object this[string column]
	{
		get
		{
			if (ContainsKey(column))
				return base[column];

			return null;
		}
		set
		{
			if (ContainsKey(column))
				base[column] = value;
			else
				Add(column, value);
		}
	}
}

/// <summary>
/// DataTable object containing results returned from the sqlite query
/// </summary>
public class DataTable
{
	public DataTable()
	{
		Columns = new List<string>();
		Rows = new List<DataRow>();
	}

	/// <summary>
	/// List of columns
	/// </summary>
	public List<string> Columns { get; set; }

	/// <summary>
	/// List of rows
	/// </summary>
	public List<DataRow> Rows { get; set; }

	/// <summary>
	/// Return a particular row
	/// </summary>
	/// <param name="row">ID for the row to return, these start at 0</param>
	/// <returns></returns>
	public DataRow this[int row]
	{
		// An out-of-range index throws from the underlying list.
		get { return Rows[row]; }
	}

	/// <summary>
	/// Add a row to the DataTable, should only be set in the callback function
	/// </summary>
	/// <param name="values"></param>
	public void AddRow(object[] values)
	{
		// Values map to Columns by position, so Columns must be filled before any row is added.
		if (values.Length != Columns.Count)
			throw new IndexOutOfRangeException("The number of values in the row must match the number of column");

		var newRow = new DataRow();

		for (var i = 0; i < values.Length; ++i)
			newRow[Columns[i]] = values[i];

		Rows.Add(newRow);
	}
}
