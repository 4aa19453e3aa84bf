/*
 * Holds a settable table name, column headers and values, with one method per table operation that
 * each returns its formatted text as a string.
 */
using System.Collections.Generic;

public interface IFormater
{
	string _tableName { get; set; }

	List<string> _columnHeaders { get; set; }

	List<string> _values { get; set; }

	string FormatSelect();

	string FormatInsert();

	string FormatUpdate();

	string FormatDelete();

	string FormatDrop();

	string FormatCreateTable();

	string FormatAlterTableName(string newTableName);

	string FormatPragma();
}
