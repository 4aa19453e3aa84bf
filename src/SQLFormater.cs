/*
 * Builds SQLite statement text for one table from its settable properties, and DAL runs that text.
 * Names, where clauses and values are pasted in verbatim, so values must already be SQL literals,
 * such as those CsvEnumerat yields. Every method returns null when the table name is empty, and
 * DAL treats null as failure.
 */
using System.Collections.Generic;

public class SQLFormater : IFormater
{
	public SQLFormater(string table)
	{
		_tableName = table;
	}

	public bool _orderAscending { get; set; }

	public string _tableName { get; set; }

	public string _whereClause { get; set; }

	public List<string> _columnHeaders { get; set; }

	public List<string> _orderByColumn { get; set; }

	public List<string> _values { get; set; }


	public string FormatSelect()
	{
		if (!HasTableName())
			return null;

		string query = "SELECT ";

		// For example, headers Name and Link, where clause Priority > 0, order column Priority and
		// _orderAscending false give SELECT Name, Link FROM T WHERE Priority > 0 ORDER BY Priority
		// DESC.
		if (_columnHeaders == null || _columnHeaders.Count < 1)
			query += "*";
		else
			query += string.Join(", ", _columnHeaders.ToArray());

		query += string.Format(" FROM {0}", _tableName);

		if (!string.IsNullOrEmpty(_whereClause))
			query += string.Format(" WHERE {0}", _whereClause);

		if (_orderByColumn != null && _orderByColumn.Count > 0)
		{
			query += " ORDER BY " + string.Join(", ", _orderByColumn.ToArray());

			if (_orderAscending)
				query += " ASC";
			else
				query += " DESC";
		}

		return query;
	}

	public string FormatInsert()
	{
		if (!HasTableName())
			return null;

		if (_values == null || _values.Count < 1)
			return null;

		string columns = string.Empty;
		string values = " VALUES (";

		// Without headers, the values fill the columns in table order.
		if (_columnHeaders == null || _columnHeaders.Count < 1)
		{
			values += string.Join(", ", _values.ConvertAll(value => value ?? "null").ToArray());
		}
		else
		{
			// A count mismatch returns null rather than a partial statement.
			if (_columnHeaders.Count != _values.Count)
				return null;

			columns = "(";

			for (int i = 0; i < _columnHeaders.Count; i++)
			{
				columns += _columnHeaders[i];
				// For example, headers A and B with values "x" and null produce INSERT INTO T(A,
				// B)  VALUES ("x", null).
				values += _values[i] ?? "null";

				if (i != _columnHeaders.Count - 1)
				{
					columns += ", ";
					values += ", ";
				}
			}

			columns += ") ";
		}

		values += ")";

		return string.Format("INSERT INTO {0}", _tableName) + columns + values;
	}

	public string FormatUpdate()
	{
		if (!HasTableName())
			return null;

		if (_columnHeaders == null || _values == null || _columnHeaders.Count != _values.Count)
			return null;

		string query = string.Format("UPDATE {0} SET ", _tableName);

		for (int i = 0; i < _columnHeaders.Count; i++)
		{
			query += string.Format("{0} = {1}", _columnHeaders[i], _values[i]);

			if (i < _columnHeaders.Count - 1)
				query += ", ";
		}

		// Without a where clause, the update touches every row.
		if (!string.IsNullOrEmpty(_whereClause))
			query += string.Format(" WHERE {0}", _whereClause);

		return query;
	}

	public string FormatDelete()
	{
		if (!HasTableName())
			return null;

		string query = string.Format("DELETE FROM {0}", _tableName);

		// Without a where clause, every row is deleted.
		if (!string.IsNullOrEmpty(_whereClause))
			query += string.Format(" WHERE {0}", _whereClause);

		return query;
	}

	public string FormatDrop()
	{
		if (!HasTableName())
			return null;

		return string.Format("DROP TABLE {0}", _tableName);
	}

	public string FormatCreateTable()
	{
		if (!HasTableName())
			return null;

		if (_columnHeaders == null || _columnHeaders.Count < 1)
			return null;

		string query = string.Format("CREATE TABLE {0} (", _tableName);

		for (int i = 0; i < _columnHeaders.Count; i++)
		{
			// Every column is TEXT with a null default, whatever the data.
			query += _columnHeaders[i] + " TEXT DEFAULT (null)";

			if (i < _columnHeaders.Count - 1)
				query += ", ";
		}

		query += ")";

		return query;
	}

	public string FormatAlterTableName(string newTableName)
	{
		if (!HasTableName())
			return null;

		if (string.IsNullOrEmpty(newTableName))
			return null;

		return string.Format("ALTER TABLE {0} RENAME TO {1}", _tableName, newTableName);
	}

	public string FormatPragma()
	{
		if (!HasTableName())
			return null;

		// DAL.IsTableExist relies on this query returning no rows for a missing table.
		return string.Format("PRAGMA table_info({0});", _tableName);
	}

	public void AddHeader(string head)
	{
		if (_columnHeaders == null)
			_columnHeaders = new List<string>();

		_columnHeaders.Add(head);
	}

	public void RemoveHeader(string head)
	{
		// Requires the headers to be set; on a null list this throws.
		_columnHeaders.Remove(head);
	}

	private bool HasTableName()
	{
		return !string.IsNullOrEmpty(_tableName);
	}
}
