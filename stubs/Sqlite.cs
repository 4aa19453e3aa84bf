// SQLite wrapper asset (SqliteDatabase, DataTable, DataRow, SqliteException), handing on to Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
    readonly string connectionString;

    public SqliteDatabase(string dbName)
    {
        string path = Path.Combine(Application.persistentDataPath, dbName);
        if (!File.Exists(path))
        {
            string source = Path.Combine(Application.streamingAssetsPath, dbName);
            Directory.CreateDirectory(Application.persistentDataPath);
            if (File.Exists(source))
                File.Copy(source, path);
        }
        connectionString = new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
    }

    public DataTable ExecuteQuery(string query)
    {
        return Run(query, command =>
        {
            DataTable table = new DataTable();
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i));
                while (reader.Read())
                {
                    DataRow row = new DataRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    table.Rows.Add(row);
                }
            }
            return table;
        });
    }

    public void ExecuteNonQuery(string query)
    {
        Run(query, command => command.ExecuteNonQuery());
    }

    T Run<T>(string query, Func<SqliteCommand, T> run)
    {
        try
        {
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = query;
                    return run(command);
                }
            }
        }
        catch (Microsoft.Data.Sqlite.SqliteException e)
        {
            throw new SqliteException(e.Message, e);
        }
    }
}

public class DataTable
{
    public List<string> Columns { get; } = new List<string>();

    public List<DataRow> Rows { get; } = new List<DataRow>();

    public DataRow this[int row]
    {
        get { return Rows[row]; }
    }

    public bool IsEmpty()
    {
        return Rows.Count == 0;
    }
}

public class DataRow : Dictionary<string, object>
{
}

public class SqliteException : Exception
{
    public SqliteException(string message, Exception inner) : base(message, inner)
    {
    }
}
