using System;
using System.Data;
using Common;
using DataAccess;

namespace BusinessRules
{
	/// <summary>
	/// Helpers of the business classes: error logging, delete flags, links, new ids, columns of
	/// report tables, the entry date and IN lists.
	/// </summary>
	public class BusinessHelper
	{
		private const int deletedRecord = 5;

		#region errors

		/// <summary>Logs an error (a message id, a text or both) and returns false, so callers can write valid &amp;= logerror(...).</summary>
		public static bool logerror(string errorID, string message, ErrorData errorData)
		{
			errorData.addError(errorID, message);
			return false;
		}

		/// <summary>Logs the error of a configured message id, without text of its own.</summary>
		public static bool logerror(string errorID, ErrorData errorData)
		{
			return logerror(errorID, string.Empty, errorData);
		}

		/// <summary>Logs the error of a message id; with appendMessage the text is logged with it (such as the account number).</summary>
		public static bool logerror(string errorID, ErrorData errorData, bool appendMessage, string message)
		{
			return logerror(errorID, appendMessage ? message : string.Empty, errorData);
		}

		#endregion

		#region rows and columns

		/// <summary>
		/// Marks an entry deleted before it is posted: the rows of masterTable, and the rows of
		/// the other tables whose keyColumn holds a master row's key, get R = 5 where the table
		/// has R. Rows already removed from the DataSet are left as they are.
		/// </summary>
		public static void FillDeleteFlag(DataSet ds, string masterTable, string keyColumn)
		{
			DataTable master = ds.Tables[masterTable];
			foreach (DataTable table in ds.Tables)
			{
				if (!table.Columns.Contains("R") || (table != master && !table.Columns.Contains(keyColumn)))
					continue;
				foreach (DataRow row in table.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
						continue;
					if (table == master || master.Select(keyColumn + " = '" + row[keyColumn].ToString().Replace("'", "''") + "'").Length > 0)
						row["R"] = deletedRecord;
				}
			}
		}

		/// <summary>Links a detail row to its master row, as Utility.FillLink does.</summary>
		public static void FillLink(DataRow row, DataRow masterRow, string linkColumn, string linkValue, int slNo)
		{
			Utility.FillLink(row, masterRow, linkColumn, linkValue, slNo);
		}

		/// <summary>A new key for a row of the table: a GUID, unique in every table.</summary>
		public static string NewPrimaryID(string tableName)
		{
			return Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Adds a column to a report table: dataType is "STRING", "DECIMAL", "INTEGER" or
		/// "DATETIME". Numbers start at 0 and text at empty, in the rows already there as well;
		/// a date starts null.
		/// </summary>
		public static void createColumn(DataTable table, string columnName, string dataType)
		{
			DataColumn column = new DataColumn(columnName);
			switch (dataType.ToUpper())
			{
				case "DECIMAL":
					column.DataType = typeof(decimal);
					column.DefaultValue = 0m;
					break;
				case "INTEGER":
					column.DataType = typeof(int);
					column.DefaultValue = 0;
					break;
				case "DATETIME":
					column.DataType = typeof(DateTime);
					break;
				default:
					column.DataType = typeof(string);
					column.DefaultValue = string.Empty;
					break;
			}
			table.Columns.Add(column);
		}

		/// <summary>Adds the column to the first table of the DataSet.</summary>
		public static void createColumn(DataSet ds, string columnName, string dataType)
		{
			createColumn(ds.Tables[0], columnName, dataType);
		}

		/// <summary>The values of a column as a list for SQL IN: 'A','B'. '' when there are no rows, a list that matches nothing.</summary>
		public static string getInListString(DataRow[] rows, string columnName)
		{
			string[] values = new string[rows.Length];
			for (int i = 0; i < rows.Length; i++)
				values[i] = "'" + rows[i][columnName].ToString().Replace("'", "''") + "'";
			return rows.Length == 0 ? "''" : string.Join(",", values);
		}

		public static string getInListString(DataTable table, string columnName)
		{
			return getInListString(table.Select(), columnName);
		}

		#endregion

		#region entry date

		/// <summary>The entry date: the database server's current date and time.</summary>
		public static DateTime getEntryDt()
		{
			return new DataBase().GetEntrydt();
		}

		/// <summary>The entry date without its time, as Utility.CleanDate writes dates.</summary>
		public static string getCleanedEntryDt()
		{
			return Utility.CleanDate(getEntryDt());
		}

		/// <summary>False when the date of a master entry is later than the entry date.</summary>
		public bool validateFutureDateMasterEntry(string date)
		{
			return DateTime.Parse(date).Date <= getEntryDt().Date;
		}

		#endregion

		/// <summary>The rows of one statement, values as name, value pairs, on a connection of its own.</summary>
		internal static DataSet readDataSet(string sql, params object[] parameters)
		{
			DataBase dataBase = new DataBase();
			using (IDbConnection conn = dataBase.GetConnection())
				return dataBase.ExecuteDataset(conn, ParameterQuery.command(conn, null, sql, parameters));
		}
	}
}
