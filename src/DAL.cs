using UnityEngine;
using System.Collections.Generic;

public class DAL : MonoBehaviour {

	private static SqliteDatabase sqlDB;

	public static string dbName = "Planktons_v1";


	void Awake()
	{
		if (dbName.CompareTo(string.Empty) != 0)
			sqlDB = new SqliteDatabase(dbName);
	}

	public static bool IsTableExist(IFormater tableData)
	{
		string pragma = tableData.FormatPragma();

		if (string.IsNullOrEmpty(pragma))
			return false;

		try
		{
			DataTable info = sqlDB.ExecuteQuery(pragma);
			return !info.IsEmpty();
		}
		catch (SqliteException)
		{
			return false;
		}
	}

	/// <summary>
	/// Column names come from the result of the formatter's SELECT, so headers already set on
	/// tableData narrow what is returned.
	/// </summary>
	public static List<string> GetTableHeaders(IFormater tableData)
	{
		if (!IsTableExist(tableData))
			return null;

		DataTable table = Select(tableData);

		if (table == null)
			return null;

		return table.Columns;
	}

	public static bool Insert(IFormater tableData)
	{
		return IsTableExist(tableData) && RunNonQuery(tableData.FormatInsert());
	}

	public static bool Update(IFormater tableData)
	{
		return IsTableExist(tableData) && RunNonQuery(tableData.FormatUpdate());
	}

	public static DataTable Select(IFormater tableData)
	{
		if (!IsTableExist(tableData))
			return null;

		string query = tableData.FormatSelect();

		if (string.IsNullOrEmpty(query))
			return null;

		try
		{
			return sqlDB.ExecuteQuery(query);
		}
		catch (SqliteException)
		{
			return null;
		}
	}

	public static bool Delete(IFormater tableData)
	{
		return IsTableExist(tableData) && RunNonQuery(tableData.FormatDelete());
	}

	public static bool DropTable(IFormater tableData)
	{
		return IsTableExist(tableData) && RunNonQuery(tableData.FormatDrop());
	}

	public static bool CreateTable(IFormater tableData)
	{
		// Succeeds only when the table is absent, the reverse of the other operations.
		return !IsTableExist(tableData) && RunNonQuery(tableData.FormatCreateTable());
	}

	public static bool AlterTableName(IFormater tableData, string newTableName)
	{
		return IsTableExist(tableData) && RunNonQuery(tableData.FormatAlterTableName(newTableName));
	}

	/// <summary>
	/// These two let exceptions from the database reach the caller.
	/// </summary>
	public static DataTable FreeSQLQuery(string sql)
	{
		return sqlDB.ExecuteQuery(sql);
	}

	public static void FreeSQLNonQuery(string sql)
	{
		sqlDB.ExecuteNonQuery(sql);
	}

	private static bool RunNonQuery(string sql)
	{
		if (string.IsNullOrEmpty(sql))
			return false;

		try
		{
			sqlDB.ExecuteNonQuery(sql);
		}
		catch (SqliteException)
		{
			return false;
		}

		return true;
	}

}
