/*
 * Saves and reads loan opening-balance entries kept as a BillMast header with BillOp lines. post
 * validates, numbers and writes a LnOpBalDS inside one ReadCommitted transaction. Its private
 * helpers run their lookups on that same transaction. The read methods each open and dispose their
 * own connection and quote-double their ID arguments, while getlnOpBalList splices its filter in
 * as a raw predicate.
 */
using System;
using System.Data;
using System.Data.SqlClient; 
using Loan.DS; 
using DataAccess;
using Loan.SDL;
using Common; 

namespace Loan.DAL
{
	internal class LnOpBalDB
	{
		#region Public Functions

		/// <summary>
		/// Only the first BillOp row is checked and only the first BillMast row is numbered, so
		/// both tables need at least one row. A duplicate account throws before any write. A new
		/// entry gets its BillNO from createNewTransactionNumber, keyed by dt, before the dataset
		/// is prepared and written. Commit runs only after every step succeeds.
		/// </summary>
		public bool post(LnOpBalDS lnOpBalDS, EntryEnum entry)
		{
			DataBase dataBase = new DataBase();
			IDbTransaction tran=null;
			NomastDB nomastDB = new NomastDB();
			
			try
			{
				using (IDbConnection connection = dataBase.GetConnection())
				{
					tran = connection.BeginTransaction(IsolationLevel.ReadCommitted);
                    if (!validateAccountNumber(lnOpBalDS.Tables["BillOp"].Rows[0], entry, tran, dataBase))
                        throw new Exception("DUPLICATE ACCOUNT NUMBER");
                    if (entry == EntryEnum.New)
						nomastDB.createNewTransactionNumber(lnOpBalDS.Tables["BillMast"].Rows[0],"BillNO", "dt", tran, dataBase);
                    dataBase.prepareDsForUpdation(lnOpBalDS, "BillMast", entry);
                    dataBase.TrackUpdate(lnOpBalDS, entry, tran, "BillMast", "BillMastId");
                    dataBase.UpdateDataset(lnOpBalDS, entry, tran, "BillMast", "BillMastId");
                    dataBase.UpdateDataForHO(lnOpBalDS, entry, tran, "BillMast", "BillMastId");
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
				if (tran != null) tran.Dispose();
			}		
		}

		public void fillByID(LnOpBalDS lnOpBalDS,string billMastId)
		{
			DataBase dataBase = new DataBase();
			using (IDbConnection connection = dataBase.GetConnection())
			{
				dataBase.FillDatasetByID(lnOpBalDS,connection,"BillmastId",billMastId);			
			}
		}


		/// <summary>
		/// Returns false when another active BillOp already uses this AcSubID. For a new entry any
		/// match counts; for an edit, only a match with a different BillOpId fails, so re-saving
		/// BillOp X on its own account passes but finding BillOp Y fails. A null or empty AcSubID
		/// skips the check and returns true.
		/// </summary>
		private bool validateAccountNumber(DataRow myBillOpRow, EntryEnum entry, IDbTransaction tran, DataBase dataBase)
		{			
			bool isDuplicateValid = true;
			if(myBillOpRow["AcSubID"] != DBNull.Value && myBillOpRow["AcSubID"].ToString() != string.Empty)
			{
				string billOpIDOfAccount = getBillOpIDByAcSubID(myBillOpRow["AcSubId"].ToString(),tran,dataBase);
				
				if(billOpIDOfAccount != null && billOpIDOfAccount != string.Empty)
				{
					if(entry == EntryEnum.New)
					{
						isDuplicateValid = false;
					}
					else
					{ 
						if(billOpIDOfAccount != myBillOpRow["BillOpId"].ToString())
						{
							isDuplicateValid = false;
						}
					}
				}					
			}
			return isDuplicateValid;
		}

		private string getBillOpIDByAcSubID(string acSubID, IDbTransaction tran , DataBase dataBase)
		{
			string sqlCmd = "SELECT BillOp.BillOpId from BillOp "+Settings.dbNoLockString+" where BillOp.AcsubId ='" +(acSubID ?? string.Empty).Replace("'", "''")+"' AND  R = 0 AND T = 0";			

			// The scalar query runs on the caller's transaction, and the caller treats a null or
			// empty result as no matching BillOp.
			string billOpID=(string)dataBase.ExecuteScalar(tran,CommandType.Text,sqlCmd);	

			return billOpID;
		}

		public DataSet getEntityProperty(string billmastId)
		{
			string sqlCmd ="SELECT Billmast.* FROM Billmast " +Settings.dbNoLockString+" WHERE BillmastId ='"+(billmastId ?? string.Empty).Replace("'", "''")+"'"; 

			DataSet myDataSet ;			

			DataBase dataBase = new DataBase();

			IDbConnection connection = dataBase.GetConnection();
			try {
				myDataSet =dataBase.ExecuteDataset(connection, CommandType.Text,sqlCmd);
			}								
			finally {
				if  (connection!=null)
					connection.Dispose();
			}
			return myDataSet;
		}

		public string getBillMastID(string acmastId)
		{			
			string sqlCmd = "SELECT BillMastId " +
				" FROM BillOp " +
				Settings.dbNoLockString+
				" WHERE R = 0 AND T = 0 " +
				" AND AcSubId ='" + (acmastId ?? string.Empty).Replace("'", "''") + 
				"'";			
			object iBillMastID;
			DataBase dataBase = new DataBase();

			IDbConnection connection = dataBase.GetConnection();
			try		{
				iBillMastID = (object)dataBase.ExecuteScalar(connection, CommandType.Text,sqlCmd);
			}								
			finally {
				if  (connection!=null)
					connection.Dispose();
			}
			// Returns an empty string when no active BillOp row exists for the account or its
			// BillMastId is NULL.
			return iBillMastID==null||iBillMastID==DBNull.Value?string.Empty:iBillMastID.ToString();
		}

		public decimal getEmiRunBal(string acsubID)
		{
			string sqlCmd = "SELECT EmiRunBal FROM BillOp " +
				Settings.dbNoLockString+
				"WHERE R = 0 AND T = 0 " +
				"AND AcSubId ='" + (acsubID ?? string.Empty).Replace("'", "''") + "'";

				object emiRunBal;
				DataBase dataBase = new DataBase();

				IDbConnection connection = dataBase.GetConnection();
				try {
					emiRunBal =dataBase.ExecuteScalar(connection, CommandType.Text,sqlCmd);
				}								
				finally {
					if  (connection!=null)
						connection.Dispose();
				}
				// A missing row or a NULL EmiRunBal yields 0; otherwise the value is parsed back
				// from its string form.
				return emiRunBal==null||emiRunBal==DBNull.Value?0:decimal.Parse(emiRunBal.ToString());
		}

		/// <summary>
		/// Both IDs must match on the same active BillOp row. Each is quote-doubled, and a null
		/// becomes an empty literal.
		/// </summary>
		public DataSet getLoanOpStatus(string acmastID,string acSubID)
		{
			string sqlCmd ="SELECT BillOp.* FROM BillOp "+Settings.dbNoLockString+" WHERE R = 0 AND T = 0 AND AcmastId ='"+(acmastID ?? string.Empty).Replace("'", "''")+"' AND AcSubId ='"+(acSubID ?? string.Empty).Replace("'", "''")+"'"; 

			DataSet myDataSet ;			

			DataBase dataBase = new DataBase();

			IDbConnection connection = dataBase.GetConnection();
			try {
				myDataSet =dataBase.ExecuteDataset(connection, CommandType.Text,sqlCmd);
			}								
			finally {
				if  (connection!=null)
					connection.Dispose();
			}
			return myDataSet;
		}

		/// <summary>
		/// Joins BillMast headers with R and T of 0 to their BillOp lines with R of 0 and to the
		/// AcSub account, ordered by descending TNO. filterString must be a complete predicate.
		/// </summary>
		public DataSet getlnOpBalList( string filterString)
		{
			string sqlCmd = 
				"SELECT " +		
				"Billmast.BillmastId, Billmast.Dt, Billmast.BillNo,"+
				"Billmast.LocId,  Billmast.TotDr, Billmast.TotCr, Billmast.UN, Billmast.UC, " +
				"BillOp.BillOpID, BillOp.Amount, BillOp.AcSubId, "+
				"AcSub.Account, AcSub.Name, AcSub.ShortAc, AcSub.AcParentName, " +
				"AcSub.AcPfix," +
				"BillOp.IntAmt,BillOp.PintAmt,BillOP.OdAmt "+
				"FROM " +
				"Billmast " +Settings.dbNoLockString+
				" INNER JOIN " +
				"BillOp ON Billmast.BillmastId = BillOp.BillMastId "+
				"INNER JOIN " +
				"AcSub ON BillOp.AcSubId = AcSub.AcMastId " +
				"WHERE Billmast.R = 0 AND Billmast.T = 0 AND BillOp.R = 0  " +
				" AND " + filterString + 
				" ORDER BY billmast.TNO DESC "; 
			
			DataSet myDataSet ;
			DataBase dataBase = new DataBase();

			IDbConnection connection = dataBase.GetConnection();
			try		{
				myDataSet =dataBase.ExecuteDataset(connection, CommandType.Text,sqlCmd);
			}
			finally {
				if  (connection!=null)
					connection.Dispose();
			}
			return myDataSet;
		}
		#endregion 
	}
}
