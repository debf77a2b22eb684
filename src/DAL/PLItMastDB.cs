/*
 * Saves and reads items of Type 6, checking against the ItMast table and listing from PLItAll.
 * post rejects the first ItMast row if its item code, and then its name, is held by another Type
 * 6, R = 0 item. Otherwise it hands the table to TrackUpdate, UpdateDataset and UpdateDataForHO
 * within one ReadCommitted transaction and commits. Both duplicate lookups run on their own
 * connections, outside that transaction. The other public methods are single-query readers that
 * open, use and dispose a connection each, returning a DataSet or a scalar converted to a string.
 */
using System;
using System.Data;

using Inventory.DS;
namespace Loan.DAL
{
	internal class PLItMastDB	
	{
		public bool post(ItMastItemDS ds,Common.EntryEnum entry)
		{
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			IDbTransaction tran = null;
			try
			{
				dataBase.prepareDsForUpdation(ds,"ItMast",entry);
				using(IDbConnection conn = dataBase.GetConnection() )
				{
					tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
					// Only the first row is validated. It must exist, or the index throws before
					// any write.
					DataRow itMastRow = ds.Tables["ItMast"].Rows[0];
					
					// The code is checked before the name, so a row clashing on both reports
					// DUPLICATE ITEM CODE.
					if(!validateCitCode(itMastRow,entry,tran,dataBase))
						throw new Exception("DUPLICATE ITEM CODE");

					if(!validateItName(itMastRow,entry,tran,dataBase))
						throw new Exception("DUPLICATE ITEM NAME");

					dataBase.TrackUpdate(ds,entry,tran,"ItMast","ItMastId");

					// Needs a LogMast row. The item name is set after tracking and before
					// UpdateDataset writes the dataset.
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
				// Disposes the transaction whether or not Commit ran. After a thrown duplicate,
				// nothing of this call is committed.
				if (tran != null) tran.Dispose();
			}
		}
		
		/// <summary>
		/// Loads the typed dataset for one ITMASTID through FillDatasetByID.
		/// </summary>
		public void fillByID(ItMastItemDS ds,string itmastID)
		{
			DataAccess.DataBase dataBase = new DataAccess.DataBase();
			using(IDbConnection conn = dataBase.GetConnection() )
			{
				dataBase.FillDatasetByID(ds ,conn, "ITMASTID",itmastID);
			}
		}

		private static string sqlValue(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}

		/// <summary>
		/// An empty CitCode skips the check. On Add, any match on the cleaned code fails. On other
		/// entries, only a match under a different ItMastId fails, so an item keeping its own code
		/// passes.
		/// </summary>
		private bool validateCitCode(DataRow myItMastRow,Common.EntryEnum entry,IDbTransaction tran, DataAccess.DataBase dataBase)
		{
			bool status = true;
			if(myItMastRow["CitCode"].ToString() != string.Empty)
			{
                string itMastId = this.getItMastIdByCitCode(Common.Utility.CleanString(myItMastRow["CitCode"].ToString()));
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
		/// <summary>
		/// Applies the same rule as validateCitCode to ItName, through a separate query.
		/// </summary>
		private bool validateItName(DataRow myItMastRow,Common.EntryEnum entry,IDbTransaction tran, DataAccess.DataBase dataBase)
		{
			bool status = true;
            if (myItMastRow["ItName"].ToString() != string.Empty)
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
			string sqlCmd = " SELECT ItMast.ItMastID FROM ItMast " 
				+ Common.Settings.dbNoLockString 
				+ " WHERE Itmast.Type = 6 AND (Itmast.R = 0)  and Itmast.ItName = '" + itName + "'";
			IDbConnection conn = dataBase.GetConnection();
			object o;
			try {
				o = dataBase.ExecuteScalar(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}
			// The first matching row's id, or an empty string when no row or a NULL comes back.
			return o == null ? string.Empty : o.ToString();
		}

		private string getItMastIdByCitCode(string citCode)
		{
			string sqlCmd = "SELECT ItMastID FROM ItMast " 
				+ Common.Settings.dbNoLockString 
				+ " WHERE Type = 6 AND R = 0 AND Citcode = '" + citCode  + "'";
			DataAccess.DataBase dataBase = new DataAccess.DataBase();			
			IDbConnection conn = dataBase.GetConnection();
			object o;
			try {
				o = dataBase.ExecuteScalar(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}
			return o == null ? string.Empty : o.ToString();
		}


        ///	<summary>
        ///	Get Items Of Type 6 Only
        ///	</summary>
        public DataSet getPLItemList(string filterConditions)
        {
            // filterConditions is spliced in raw after TYPE = 6 AND. T is returned but not
            // filtered here.
            string sqlCmd = "SELECT ItMastID, ItName, CitCode, PLItemGrpName, ItParentId,T " 
                    + " FROM PLItAll " + Common.Settings.dbNoLockString 
                    + " WHERE PLItAll.TYPE = 6 AND " + filterConditions + " ORDER BY ItName";
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            IDbConnection conn = dataBase.GetConnection();
            DataSet itemDS;
            try
            {
                itemDS = dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return itemDS;
        }
        public System.Data.DataSet getPLItems()
        {
            // Every Type 6 row with no R or T filter, sorted by ItName.
            string sqlCmd = "SELECT ItMastID, ItName, CitCode FROM PLItAll " 
                + Common.Settings.dbNoLockString 
                + " WHERE (Type = 6) ORDER BY ItName";
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            System.Data.DataSet itemDS;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                itemDS = dataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            return itemDS;
        }
		///	<summary>
		///	GET UNIT FOR SINGLE UNIT ITEMS
		///	</summary>
		public string getPLItSingleUnit(string itMastID)
		{
			// If several PLItAll rows share the ItMastID, ExecuteScalar takes UnitId from the
			// first row returned.
			string sqlCmd = "SELECT UnitId FROM PLItAll "  + Common.Settings.dbNoLockString 
				+ " WHERE ItMastID = '" + sqlValue(itMastID) + "'";
		
			DataAccess.DataBase dataBase = new DataAccess.DataBase();			
			IDbConnection conn = dataBase.GetConnection();
			object o;
			try {
				o = dataBase.ExecuteScalar(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}
			// A missing row and a NULL UnitId both give an empty string, so callers cannot tell
			// them apart.
			if(o == null || o == System.DBNull.Value)
				return string.Empty;
			else
				return o.ToString();
		}

		///	<summary>
		///	GET RACK FOR SINGLE UNIT ITEMS
		///	</summary>
		public string getPLRack(string itMastID)
		{
            // Same lookup pattern as getPLItSingleUnit, reading rackid. Returns an empty string
            // for no row or NULL.
            string sqlCmd = "SELECT rackid FROM PLItAll " + Common.Settings.dbNoLockString 
				+ " WHERE ItMastID = '" + sqlValue(itMastID) + "'";
		
			DataAccess.DataBase dataBase = new DataAccess.DataBase();			
			IDbConnection conn = dataBase.GetConnection();
			object o;
			try {
				o = dataBase.ExecuteScalar(conn,CommandType.Text,sqlCmd);
			}
			finally
			{
				if(conn != null)conn.Dispose();
			}
			if(o == null || o == System.DBNull.Value)
				return string.Empty;
			else
				return o.ToString();
		}

	}
}
