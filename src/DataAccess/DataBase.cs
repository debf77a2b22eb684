using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DataAccess
{
	/// <summary>
	/// The generic database layer: connections, queries and the posting of DataSets. Every member
	/// runs through the provider registered as "System.Data.SqlClient" with the setting
	/// acConnectionString. A posted DataTable's name is the table's name and its columns are the
	/// table's columns; rows are written as their RowState says, values always as parameters.
	/// R is the record state: 0 live, 5 deleted. Deleted records stay in their table with R = 5,
	/// which is why the queries read R = 0 or r&lt;&gt;5.
	/// </summary>
	public class DataBase
	{
		private const string providerName = "System.Data.SqlClient";
		private const int deletedRecord = 5;

		private static DbProviderFactory factory
		{
			get { return DbProviderFactories.GetFactory(providerName); }
		}

		private static string connectionString
		{
			get { return Loan.Properties.Settings.Default.acConnectionString; }
		}

		#region connection and commands

		/// <summary>Opens a new connection; the caller disposes it.</summary>
		public IDbConnection GetConnection()
		{
			DbConnection conn = factory.CreateConnection();
			conn.ConnectionString = connectionString;
			conn.Open();
			return conn;
		}

		/// <summary>The Enterprise Library database over the same provider and connection string.</summary>
		public Database GetDatabase()
		{
			return new Database(connectionString, factory);
		}

		/// <summary>A text command with no connection yet; FillDataset and its kin run it.</summary>
		public DbCommand getSqlStringCommand(string commandText)
		{
			DbCommand cmd = factory.CreateCommand();
			cmd.CommandType = CommandType.Text;
			cmd.CommandText = commandText;
			return cmd;
		}

		/// <summary>A stored-procedure command with no connection yet; add its parameters with addInParameter.</summary>
		public DbCommand getStoredProcCommand(string procedureName)
		{
			DbCommand cmd = factory.CreateCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = procedureName;
			return cmd;
		}

		public void addInParameter(DbCommand cmd, string name, DbType dbType, object value)
		{
			DbParameter parameter = cmd.CreateParameter();
			parameter.ParameterName = name;
			parameter.DbType = dbType;
			parameter.Direction = ParameterDirection.Input;
			parameter.Value = value == null ? DBNull.Value : value;
			cmd.Parameters.Add(parameter);
		}

		/// <summary>The entry date: the database server's current date and time.</summary>
		public DateTime GetEntrydt()
		{
			using (IDbConnection conn = GetConnection())
			{
				DateTime now = Convert.ToDateTime(ExecuteScalar(conn, CommandType.Text, "SELECT CURRENT_TIMESTAMP"));
				return now.Kind == DateTimeKind.Utc ? now.ToLocalTime() : now;
			}
		}

		#endregion

		#region queries

		public DataSet ExecuteDataset(IDbConnection conn, CommandType commandType, string commandText)
		{
			DataSet ds = new DataSet();
			fill(command(conn, null, commandType, commandText), ds);
			return ds;
		}

		/// <summary>Runs a command made by getStoredProcCommand or getSqlStringCommand on the connection.</summary>
		public DataSet ExecuteDataset(IDbConnection conn, IDbCommand cmd)
		{
			DataSet ds = new DataSet();
			cmd.Connection = conn;
			fill(cmd, ds);
			return ds;
		}

		public object ExecuteScalar(IDbConnection conn, CommandType commandType, string commandText)
		{
			return command(conn, null, commandType, commandText).ExecuteScalar();
		}

		public object ExecuteScalar(IDbTransaction tran, CommandType commandType, string commandText)
		{
			return command(tran.Connection, tran, commandType, commandText).ExecuteScalar();
		}

		public int ExecuteNonQuery(IDbConnection conn, CommandType commandType, string commandText)
		{
			return command(conn, null, commandType, commandText).ExecuteNonQuery();
		}

		public int ExecuteNonQuery(IDbTransaction tran, CommandType commandType, string commandText)
		{
			return command(tran.Connection, tran, commandType, commandText).ExecuteNonQuery();
		}

		/// <summary>Fills the result sets into the named tables of the DataSet, in order.</summary>
		public void FillDataset(IDbConnection conn, CommandType commandType, string commandText, DataSet ds, string[] tableNames)
		{
			fill(command(conn, null, commandType, commandText), ds, tableNames);
		}

		/// <summary>Runs a command made by getSqlStringCommand on a connection of its own and fills the table.</summary>
		public void FillDataset(IDbCommand cmd, DataSet ds, string tableName)
		{
			using (IDbConnection conn = GetConnection())
			{
				cmd.Connection = conn;
				fill(cmd, ds, tableName);
			}
		}

		/// <summary>
		/// Loads an entry for view or edit: every table of the DataSet that has the id column is
		/// filled with its rows of that id and record state r (tables without R: all rows), in SlNo
		/// order where the table has SlNo. The tables named in factTables are filled by
		/// "Fact" + idColumn instead (FactAcmastId: the rows the entry itself made, not later
		/// entries on the same account). Tables without the column are left as they are.
		/// </summary>
		public void FillDatasetByID(DataSet ds, IDbConnection conn, string idColumn, string id, int r = 0, params string[] factTables)
		{
			foreach (DataTable table in ds.Tables)
			{
				string column = Array.Exists(factTables, name => string.Equals(name, table.TableName, StringComparison.OrdinalIgnoreCase))
					? "Fact" + idColumn : idColumn;
				if (!table.Columns.Contains(column))
					continue;
				IDbCommand cmd = command(conn, null, CommandType.Text, "SELECT * FROM " + table.TableName + " WHERE " + column + " = @id"
					+ (table.Columns.Contains("R") ? " AND R = @r" : string.Empty)
					+ (table.Columns.Contains("SlNo") ? " ORDER BY SlNo" : string.Empty));
				addParameter(cmd, "@id", id);
				if (table.Columns.Contains("R"))
					addParameter(cmd, "@r", r);
				fill(cmd, ds, table.TableName);
			}
		}

		/// <summary>
		/// Refills one table: the table's rows of the id are blanked (taken out of the DataSet, not
		/// deleted), then the command's rows are filled in on a connection of its own. The table is
		/// added when the DataSet does not have it.
		/// </summary>
		public void FillDataSetByIDWithBlank(IDbCommand cmd, DataSet ds, string tableName, string idColumn, string id)
		{
			DataTable table = ds.Tables[tableName];
			if (table != null && table.Columns.Contains(idColumn))
			{
				for (int i = table.Rows.Count - 1; i >= 0; i--)
				{
					DataRow row = table.Rows[i];
					DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
					if (row[idColumn, version].ToString() == id)
						table.Rows.RemoveAt(i);
				}
			}
			FillDataset(cmd, ds, tableName);
		}

		#endregion

		#region posting

		/// <summary>
		/// Readies the rows of an entry before it is posted. A row deleted from a table that has R
		/// becomes a deleted record (R = 5, posted as an update); on EntryEnum.Delete every row of
		/// the set becomes one. Every added or changed row, and the master table's rows, get the
		/// entry date in EDT.
		/// </summary>
		public void prepareDsForUpdation(DataSet ds, string masterTable, EntryEnum entry)
		{
			prepare(ds, ds.Tables[masterTable], entry == EntryEnum.Delete, GetEntrydt());
		}

		/// <summary>Readies changed rows as prepareDsForUpdation does (deleted rows become R = 5), leaving EDT as it is.</summary>
		public void prepareDsForUpdationWithoutEDT(DataSet ds)
		{
			prepare(ds, null, false, null);
		}

		/// <summary>
		/// Records the change of the entry in the log table: a new row at Rows[0] of the DataSet's
		/// LogMast table (the caller may set its LogDesc; UpdateDataset posts it). A DataSet
		/// without a LogMast table gets its log row inserted here, in the transaction.
		/// The row: LogMastId (new), TableName, RefId (the master's key value), EntryType
		/// (1 new, 2 modify, 3 delete), EDT and the master's LocId, PhId, SecId and user columns,
		/// each where the log table has the column.
		/// </summary>
		public void TrackUpdate(DataSet ds, EntryEnum entry, IDbTransaction tran, string masterTable, string keyColumn)
		{
			DataRow master = null;
			foreach (DataRow row in ds.Tables[masterTable].Rows)
				if (row.RowState != DataRowState.Deleted) { master = row; break; }
			if (master == null)
				return;

			DataTable log = ds.Tables["LogMast"];
			bool ownTable = log == null;
			if (ownTable)
			{
				DataSet logDs = new DataSet();
				fill(command(tran.Connection, tran, CommandType.Text, "SELECT * FROM LogMast WHERE 1 = 0"), logDs, "LogMast");
				log = logDs.Tables["LogMast"];
			}
			DataRow logRow = log.NewRow();
			foreach (string column in new string[] { "LocId", "PhId", "SecId", "MID", "OID", "UID", "UN", "UCID", "UC", "AID", "AP" })
				if (master.Table.Columns.Contains(column))
					setValue(logRow, column, master[column]);
			setValue(logRow, "LogMastId", Guid.NewGuid().ToString());
			setValue(logRow, "TableName", masterTable);
			setValue(logRow, "RefId", master[keyColumn]);
			setValue(logRow, "EntryType", (int)entry);
			setValue(logRow, "EDT", master.Table.Columns.Contains("EDT") ? master["EDT"] : GetEntrydt());
			log.Rows.InsertAt(logRow, 0);
			if (ownTable)
				post(log, tran, null);
		}

		/// <summary>
		/// Posts every table of the DataSet in the caller's transaction, the master table first:
		/// added rows are inserted (an empty TNo takes the next entry number), changed rows updated
		/// and deleted rows deleted by their key (the DataTable's PrimaryKey; else keyColumn for the
		/// master and TableName + "Id" for the others). Only the columns the database table has are
		/// written. The changes are accepted once every table is posted. The entry itself is settled
		/// by prepareDsForUpdation.
		/// </summary>
		public void UpdateDataset(DataSet ds, EntryEnum entry, IDbTransaction tran, string masterTable, string keyColumn)
		{
			DataTable master = masterTable == null ? null : ds.Tables[masterTable];
			if (master != null)
				post(master, tran, keyColumn);
			foreach (DataTable table in ds.Tables)
				if (table != master)
					post(table, tran, null);
			ds.AcceptChanges();
		}

		public void UpdateDataset(DataSet ds, EntryEnum entry, IDbTransaction tran)
		{
			UpdateDataset(ds, entry, tran, null, null);
		}

		/// <summary>
		/// Posts the rows as they stand, without preparing or logging them; for sets read straight
		/// from a table (SELECT *), whose key is TableName + "Id".
		/// </summary>
		public void updateDataSetDirect(DataSet ds, EntryEnum entry, IDbTransaction tran)
		{
			UpdateDataset(ds, entry, tran, null, null);
		}

		/// <summary>
		/// The head office's copy of the posted rows. The branches and the head office work on this
		/// one database, so the rows UpdateDataset posted are already where the head office reads
		/// them and there is no separate copy to update: nothing is done here.
		/// </summary>
		public void UpdateDataForHO(DataSet ds, EntryEnum entry, IDbTransaction tran, string tableName, string keyColumn)
		{
		}

		/// <summary>
		/// Posts an entry that its business class has not validated, in a transaction of its own:
		/// prepared, logged and posted as the data classes post, with the first table of the set as
		/// the master.
		/// </summary>
		public void postanyway(DataSet ds, EntryEnum entry)
		{
			DataTable master = ds.Tables[0];
			string keyColumn = master.PrimaryKey.Length > 0 ? master.PrimaryKey[0].ColumnName : master.TableName + "Id";
			prepareDsForUpdation(ds, master.TableName, entry);
			using (IDbConnection conn = GetConnection())
			{
				IDbTransaction tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
				TrackUpdate(ds, entry, tran, master.TableName, keyColumn);
				UpdateDataset(ds, entry, tran, master.TableName, keyColumn);
				tran.Commit();
			}
		}

		#endregion

		#region helpers

		internal static IDbCommand command(IDbConnection conn, IDbTransaction tran, CommandType commandType, string commandText)
		{
			IDbCommand cmd = conn.CreateCommand();
			cmd.Transaction = tran;
			cmd.CommandType = commandType;
			cmd.CommandText = commandText;
			return cmd;
		}

		internal static void addParameter(IDbCommand cmd, string name, object value)
		{
			IDbDataParameter parameter = cmd.CreateParameter();
			parameter.ParameterName = name;
			parameter.Value = value == null ? DBNull.Value : value;
			cmd.Parameters.Add(parameter);
		}

		private static void setValue(DataRow row, string column, object value)
		{
			if (row.Table.Columns.Contains(column))
				row[column] = value == null ? DBNull.Value : value;
		}

		private static void fill(IDbCommand cmd, DataSet ds, params string[] tableNames)
		{
			using (IDataReader reader = cmd.ExecuteReader())
			{
				new ReaderAdapter().Fill(ds, reader, tableNames);
			}
		}

		private void prepare(DataSet ds, DataTable master, bool deleteAll, DateTime? entryDt)
		{
			foreach (DataTable table in ds.Tables)
			{
				bool hasR = table.Columns.Contains("R");
				foreach (DataRow row in table.Rows)
				{
					if (hasR && row.RowState == DataRowState.Deleted)
					{
						row.RejectChanges();
						row["R"] = deletedRecord;
					}
					else if (hasR && deleteAll)
						row["R"] = deletedRecord;
					if (row.RowState == DataRowState.Deleted || entryDt == null || !table.Columns.Contains("EDT"))
						continue;
					if (row.RowState != DataRowState.Unchanged || table == master)
						row["EDT"] = entryDt.Value;
				}
			}
		}

		/// <summary>Writes the added, changed and deleted rows of one table.</summary>
		private static void post(DataTable table, IDbTransaction tran, string keyColumn)
		{
			DataRow[] rows = table.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted);
			if (rows.Length == 0)
				return;

			List<DataColumn> columns = new List<DataColumn>();
			using (IDataReader reader = command(tran.Connection, tran, CommandType.Text, "SELECT * FROM " + table.TableName + " WHERE 1 = 0").ExecuteReader())
			{
				for (int i = 0; i < reader.FieldCount; i++)
					if (table.Columns.Contains(reader.GetName(i)))
						columns.Add(table.Columns[reader.GetName(i)]);
			}
			DataColumn[] key = table.PrimaryKey;
			if (key.Length == 0 && table.Columns.Contains(keyColumn ?? table.TableName + "Id"))
				key = new DataColumn[] { table.Columns[keyColumn ?? table.TableName + "Id"] };

			foreach (DataRow row in rows)
			{
				IDbCommand cmd = command(tran.Connection, tran, CommandType.Text, null);
				StringBuilder sql = new StringBuilder();
				if (row.RowState == DataRowState.Added)
				{
					StringBuilder values = new StringBuilder();
					foreach (DataColumn column in columns)
					{
						if (string.Equals(column.ColumnName, "TNo", StringComparison.OrdinalIgnoreCase) && row[column].ToString() == string.Empty)
							row[column] = entryNumber(tran);
						if (row.IsNull(column))
							continue;
						sql.Append(sql.Length == 0 ? string.Empty : ", ").Append(column.ColumnName);
						values.Append(values.Length == 0 ? "@" : ", @").Append(column.ColumnName);
						addParameter(cmd, "@" + column.ColumnName, row[column]);
					}
					cmd.CommandText = "INSERT INTO " + table.TableName + " (" + sql + ") VALUES (" + values + ")";
					cmd.ExecuteNonQuery();
					continue;
				}
				if (key.Length == 0)
					throw new InvalidOperationException("Table " + table.TableName + " has no key to post its rows by.");
				if (row.RowState == DataRowState.Modified)
				{
					foreach (DataColumn column in columns)
					{
						sql.Append(sql.Length == 0 ? "UPDATE " + table.TableName + " SET " : ", ").Append(column.ColumnName).Append(" = @").Append(column.ColumnName);
						addParameter(cmd, "@" + column.ColumnName, row[column]);
					}
				}
				else
					sql.Append("DELETE FROM " + table.TableName);
				for (int i = 0; i < key.Length; i++)
				{
					sql.Append(i == 0 ? " WHERE " : " AND ").Append(key[i].ColumnName).Append(" = @key_").Append(key[i].ColumnName);
					addParameter(cmd, "@key_" + key[i].ColumnName, row[key[i], DataRowVersion.Original]);
				}
				cmd.CommandText = sql.ToString();
				if (cmd.ExecuteNonQuery() == 0)
					throw new DBConcurrencyException("No row of " + table.TableName + " has the key of the row to " + (row.RowState == DataRowState.Deleted ? "delete." : "update."), null, new DataRow[] { row });
			}
		}

		/// <summary>The next number of the one series that numbers every entry as it is posted (TNo),
		/// padded so that a later entry's number is greater in text order too.</summary>
		private static string entryNumber(IDbTransaction tran)
		{
			return Convert.ToInt64(command(tran.Connection, tran, CommandType.Text, "SELECT NEXT VALUE FOR TNoSeq").ExecuteScalar()).ToString("D12");
		}

		/// <summary>Fills a DataSet from a reader as a data adapter does: result set i into
		/// tableNames[i], else into "Table", "Table1", ...</summary>
		private class ReaderAdapter : DataAdapter
		{
			public void Fill(DataSet ds, IDataReader reader, string[] tableNames)
			{
				for (int i = 0; i < tableNames.Length; i++)
					TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
				Fill(ds, "Table", reader, 0, 0);
			}
		}

		#endregion
	}
}
