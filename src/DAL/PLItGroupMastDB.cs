/*
 * Saves and reads item-group records, with reads taken from the PLItemGrp table. post checks that
 * the group name is not taken, then passes the dataset's ItMast table to TrackUpdate,
 * UpdateDataset and UpdateDataForHO inside one ReadCommitted transaction, and commits only after
 * all of them return. The name lookup opens its own connection instead of joining that
 * transaction. Each reader opens a connection, runs one text query with
 * Common.Settings.dbNoLockString after the table name, and disposes the connection before
 * returning.
 */
using System;
using System.Data;

using Inventory.DS;
namespace Loan.DAL
{
	internal class PLItGroupMastDB	
	{
		public bool post(ItMastGroupDS ds,Common.EntryEnum entry)
		{
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			IDbTransaction tran = null;
			try
			{
				// The dataset is prepared before any connection exists. A failure here leaves tran
				// null, so finally has nothing to dispose.
				dataBase.prepareDsForUpdation(ds,"Itmast",entry);
				using(IDbConnection conn = dataBase.GetConnection() )
				{
					tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
					// Rows[0] needs at least one ItMast row. A duplicate throws before any write,
					// so nothing reaches Commit.
					if(!validateGroupName(ds.Tables["ItMast"].Rows[0],entry,tran,dataBase))
						throw new Exception("DUPLICATE GROUP NAME");

					dataBase.TrackUpdate(ds,entry,tran,"Itmast","ItMastID");
					
					// Needs a LogMast table with a row. The name is copied after TrackUpdate and
					// before UpdateDataset. "Itmast" and "ItMast" reach the same table, because
					// DataSet falls back to a case-insensitive match when only one table matches.
					ds.Tables["LogMast"].Rows[0]["LogDesc"] = ds.Tables["Itmast"].Rows[0]["ItName"];

					dataBase.UpdateDataset(ds,entry,tran,"ItMast","ItMastID");
					dataBase.UpdateDataForHO(ds,entry,tran,"ItMast","ItMastID");
					
					tran.Commit();
					return true;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Runs after the using block has disposed the connection. When Commit was not
				// reached, none of this call's writes are committed.
				if (tran != null) tran.Dispose();
			}
		}

		/// <summary>
		/// Fills the typed dataset by matching the ITMASTID column against the given id. The
		/// connection is disposed by the using block.
		/// </summary>
		public void fillByID(ItMastGroupDS ds,string itmastID)
		{
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			using(IDbConnection conn = dataBase.GetConnection() )
			{
				dataBase.FillDatasetByID(ds ,conn, "ITMASTID",itmastID);
			}
		}

		private static string sqlValue(string value)
		{
			// Doubles single quotes so a value can sit inside a '...' literal, e.g. a'b becomes
			// a''b. Null is returned as null and concatenates as an empty string.
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// Returns false only when another record already holds the cleaned name. On Add, any match
		/// fails. On other entries, a match fails only if its id string differs from the row's
		/// ItMastId: editing id 12 with a name found under 12 passes, under 15 fails. An empty name
		/// passes without a query.
		/// </summary>
		private bool validateGroupName(DataRow myItMastRow,Common.EntryEnum entry,IDbTransaction tran, DataAccess.DataBase dataBase)
		{
			bool status = true;
			if(myItMastRow["ItName"].ToString() != string.Empty)
			{
                string itMastId = this.getItMastIdByItName(Common.Utility.CleanString(myItMastRow["ItName"].ToString()));
				if(itMastId != null && itMastId != string.Empty)
				{
					if(entry == Common.EntryEnum.Add)
					{
						status = false;
					}
					else if(itMastId != myItMastRow["ItMastId"].ToString() )
					{
						status = false;
					}					
				}
			}
			return status;
		}

		private string getItMastIdByItName(string itName)
		{
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			string sqlCmd = "SELECT ItMastID FROM PLItemGrp " 
				+ Common.Settings.dbNoLockString 
				+ " WHERE ItName ='" + itName + "'";
			IDbConnection conn = dataBase.GetConnection();
			object o;
			try {
				o = dataBase.ExecuteScalar(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}
			// ExecuteScalar gives the first column of the first row. No row gives an empty string,
			// and DBNull.ToString is also empty, so both read as no match.
			return o == null ? string.Empty : o.ToString();
		}
        public System.Data.DataSet getPLITGroups()
        {
            DataAccess.DataBase dataBase = new DataAccess.DataBase();

            // Only rows with R = 0, sorted by ItName.
            string sqlCmd = "SELECT ItMastID, ItName FROM PLItemGrp " + Common.Settings.dbNoLockString 
                + " WHERE R = 0 ORDER BY ItName";
         
            System.Data.DataSet metalDS;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                metalDS = dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            return metalDS;

        }
		public DataSet getPLITGroupList(string filterConditions)
		{
			DataAccess.DataBase dataBase = new DataAccess.DataBase();			
			// filterConditions is spliced in raw after AND, so it must be a complete SQL boolean
			// expression, e.g. "1=1" for no extra filter.
			string sqlCmd = "SELECT ItMastID, ItName, ItParentId, CitCode FROM PLItemGrp "+ Common.Settings.dbNoLockString
				+ " WHERE T = 0 AND " + filterConditions + " ORDER BY ItName";
			IDbConnection conn = dataBase.GetConnection();
			DataSet metalDS;
			try {
				metalDS = dataBase.ExecuteDataset(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}						
			return metalDS;
		}

		public DataSet getentityproperty(string itMastID)
		{
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			// Returns every PLItemGrp column for one ItMastId among T = 0 rows, with quotes
			// doubled by sqlValue.
			string sqlCmd = "SELECT PLItemGrp.* FROM PLItemGrp "  + Common.Settings.dbNoLockString 
				+ " WHERE T = 0"
				+" AND ItmastId ='" + sqlValue(itMastID) + "'";
			IDbConnection conn = dataBase.GetConnection();
			DataSet metalDS;
			try {
				metalDS = dataBase.ExecuteDataset(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}						
			return metalDS;
		}
	}
}
