using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadCsvToDB : MonoBehaviour {


	public static int ParseAndInsert (string csvText, string tableName, bool withHeaders = true)
	{
		
		IEnumerator<List<string>> row_writer = CSVReader.CsvEnumerat (csvText);
		
		row_writer.MoveNext();
		
		if (row_writer == null || row_writer.Current == null)
			return -1;
		
		
		
		IFormater tableData = new SQLFormater (tableName);
		
		
		
		
		if (!withHeaders) {
			tableData._columnHeaders = DAL.GetTableHeaders (tableData);
		}
		else
		{
			tableData._columnHeaders = row_writer.Current;
			if (!row_writer.MoveNext())
				return -1;
		}
		
		
		
		IFormater new_tableData = GenerateNewTable (tableData);
		if (new_tableData == null) {
			return -2;
		}
		
		
		do 
		{
			if (row_writer.Current.Count <= 0)
				break;
			
			new_tableData._values = row_writer.Current;
			if (!DAL.Insert (new_tableData)) {
				return -4;
			}
			
		}while (row_writer.MoveNext());
		
		
		
		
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
