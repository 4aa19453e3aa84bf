/*
 * Replaces a table's contents with CSV data. ParseAndInsert creates a fresh table beside the old
 * one, inserts every CSV row into it, drops the old table and renames the new one to the old name.
 * It returns 0 on success or a negative code naming the failed step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadCsvToDB : MonoBehaviour {


	public static int ParseAndInsert (string csvText, string tableName, bool withHeaders = true)
	{
		
		IEnumerator<List<string>> row_reader = CSVReader.CsvEnumerat (csvText);
		
		row_reader.MoveNext();
		
		if (row_reader == null || row_reader.Current == null)
			return -1;
		
		
		
		IFormater tableData = new SQLFormater (tableName);
		
		
		
		
		// Without a header row, the column names are read from the existing table.
		if (!withHeaders) {
			tableData._columnHeaders = DAL.GetTableHeaders (tableData);
		}
		else
		{
			tableData._columnHeaders = row_reader.Current;
			if (!row_reader.MoveNext())
				return -1;
		}
		
		
		
		// For example, the table Promos at 457 ms gets the name Promos_457; if that name already
		// exists, CreateTable fails and the call returns -2.
		IFormater new_tableData = GenerateNewTable (tableData);
		if (new_tableData == null) {
			return -2;
		}
		
		
		do 
		{
			// Stops at the first empty row, such as the one produced by a trailing newline.
			if (row_reader.Current.Count <= 0)
				break;
			
			new_tableData._values = row_reader.Current;
			if (!DAL.Insert (new_tableData)) {
				return -4;
			}
			
		}while (row_reader.MoveNext());
		
		
		
		
		if(DAL.DropTable(tableData))
		{
			if(!DAL.AlterTableName(new_tableData, tableData._tableName))
			{
				// The old table is gone and the new rows stay under the temporary name.
				return -5;
			}
		}
		else
		{
			// Also reached when no table of the original name exists, which leaves the rows under
			// the temporary name.
			return -3;
		}
		
		
		return 0;
		
		
	}
	
	private static IFormater GenerateNewTable(IFormater tableData)
	{
		
		
		System.DateTime cur = System.DateTime.UtcNow;
		
		string tableName = string.Format ("{0}_{1}", tableData._tableName, cur.Millisecond);
		
		IFormater new_tableData = new SQLFormater(tableName);
		new_tableData._columnHeaders = tableData._columnHeaders;
		
		if (DAL.CreateTable (new_tableData)) {
			
			return new_tableData;
		}
		
		return null;
		
		
	}


}
