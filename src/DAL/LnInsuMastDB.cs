/*
 * Reads and writes insurance records in the LnInsuMast table through the shared DataBase helper.
 * Each public method creates its own DataBase and connection and disposes that connection before
 * returning. post saves a whole LnInsuMastDS in one ReadCommitted transaction. The read methods
 * build SELECT text, quote-doubling single ID values and splicing caller filter strings in as raw
 * SQL. Several queries drop any record whose LnInsuMastId appears as another active record's
 * ParentId, so in a chain A <- B <- C only C is listed.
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
	internal class LnInsuMastDB
	{
		#region Public Function

		/// <summary>
		/// Runs the four DataBase steps in a fixed order on one transaction, all keyed on the
		/// LnInsuMast table and its LnInsuMastId column. Commit is reached only when every step
		/// returns, so an exception from any step leaves the transaction uncommitted when the
		/// finally disposes it. The method returns true or throws, never false.
		/// </summary>
		public bool post(LnInsuMastDS lnInsuMastDS, EntryEnum entry)
		{
			DataBase dataBase = new DataBase();
			IDbTransaction tran = null;								

			try
			{
				using (IDbConnection connection = dataBase.GetConnection())
				{

					tran = connection.BeginTransaction(IsolationLevel.ReadCommitted);					
					dataBase.prepareDsForUpdation(lnInsuMastDS,"LnInsuMast", entry);
					dataBase.TrackUpdate(lnInsuMastDS, entry, tran, "LnInsuMast", "LnInsuMastId");				
					dataBase.UpdateDataset(lnInsuMastDS, entry, tran , "LnInsuMast","LnInsuMastId");	
					dataBase.UpdateDataForHO(lnInsuMastDS, entry, tran, "LnInsuMast", "LnInsuMastId");

					tran.Commit();	
					return true	;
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


		/// <summary>
		/// Loads the row with the matching LnInsuMastId into the supplied dataset through
		/// FillDatasetByID instead of returning a new one.
		/// </summary>
		public void fillByID(LnInsuMastDS lnInsuMastDS,string lnInsuMastId)
		{
			DataBase dataBase = new DataBase();
			using (IDbConnection connection = dataBase.GetConnection())
			{
				dataBase.FillDatasetByID(lnInsuMastDS , connection,"LnInsuMastId", lnInsuMastId);			
			}
		}


		/// <summary>
		/// Returns the record only when R is 0. A null ID becomes an empty literal, and an embedded
		/// apostrophe is doubled so it stays inside the quoted value, so AB'C becomes AB''C.
		/// </summary>
		public DataSet getentityproperty(string lnInsuMastId)
		{
			string sqlCmd ="SELECT LnInsuMast.* FROM LnInsuMast "+
				Settings.dbNoLockString+
				" WHERE LnInsuMast.R = 0" +
				"  AND LnInsuMast.LnInsuMastId ='"+(lnInsuMastId ?? string.Empty).Replace("'", "''")+"'"; 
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
		/// filterConditions is appended after AND as raw SQL, so it must be a complete predicate
		/// such as 1=1. Rows with a FactAcmastId are excluded, and the list is sorted by descending
		/// TNO.
		/// </summary>
		public DataSet getLnInsuMastRenewalList(string filterConditions)
		{
			string sqlCmd ="SELECT LnInsuMast.LnInsuMastID,LnInsuMast.Dt, " +
				" LnInsuMast.PolicyNo, "+
				" LnInsuMast.Amount, LnInsuMast.MatDt, "+
				" AcSub.AcPfix, AcSub.Account, AcSub.AcParentName "+
				" FROM LnInsuMast "+
				Settings.dbNoLockString+
				" INNER JOIN "+
				" AcSub "+
				Settings.dbNoLockString+
				" ON LnInsuMast.AcmastId = AcSub.AcMastId "+
				" WHERE LnInsuMast.R = 0"+
				" AND LnInsuMast.FactAcmastId IS NULL "+				
				" AND "+filterConditions+
				" ORDER BY LnInsuMast.TNO DESC" ; 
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
		/// Offers only active records with T = 0 that no active record yet uses as ParentId; with
		/// B.ParentId = A, only B is offered. filterCondiString must be a complete predicate.
		/// </summary>
		public DataSet getParentRefByCondi(string filterCondiString)
		{
			string sqlCmd ="SELECT Lnins" +
				"umastid, PolicyNo " +
				"FROM LnInsuMast " +
				Settings.dbNoLockString+
				" WHERE LnInsuMast.R = 0 AND LnInsuMast.T = 0 " +
				" AND "+filterCondiString + 
				" AND LnInsuMastId NOT IN (SELECT PARENTID FROM LnInsuMast where parentid is not null AND R = 0)";
			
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


		/// <summary>
		/// Unlike getentityproperty, this query has no R filter and no dbNoLockString, so it
		/// returns the row whatever its R value.
		/// </summary>
		public DataSet getByLnInsuMastID(string lnInsuMastID)
		{
			string sqlCmd ="SELECT LnInsuMast.* FROM LnInsuMast WHERE LnInsuMastId = '"+ (lnInsuMastID ?? string.Empty).Replace("'", "''") +"'"; 

			DataSet myDataSet ;			

			DataBase dataBase = new DataBase();

			using (IDbConnection connection = dataBase.GetConnection())
			{
				myDataSet =dataBase.ExecuteDataset(connection, CommandType.Text,sqlCmd);	
			}
			return myDataSet;
		}


		public int getTotRefRec(string lnInsuMastId)
		{
			string sqlCmd ="SELECT Count(ParentId) as TotRef FROM LnInsumast WHERE ParentID ='" + (lnInsuMastId ?? string.Empty).Replace("'", "''") + "' AND R = 0";
			int totRef;

			DataBase dataBase = new DataBase();

			using (IDbConnection connection = dataBase.GetConnection())
			{
				// COUNT yields one integer row even when nothing matches, so the cast gets 0
				// rather than null for a record with no active children.
				totRef = (int)dataBase.ExecuteScalar(connection, CommandType.Text,sqlCmd);	
			}

			return totRef;
		}
		/// <summary>
		/// Joins each active record to its LoanViewAll row where IsClosed is 0, plus any AcSubK row
		/// in the configured language. The LEFT JOIN keeps accounts that have no AcSubK row,
		/// leaving the K columns null. Both filter strings go in as raw predicates, and records
		/// already named as a ParentId are dropped.
		/// </summary>
		public DataSet getLnInsuMastStatus(string filterCondiString, string dtCondiString, string orderString)
		{
			// A null, empty or 1=1 orderString is replaced by a fixed LoanViewAll column list,
			// since ORDER BY 1=1 is not valid SQL.
			if(orderString == null ||  orderString == string.Empty || orderString== "" || orderString == "1=1")
			{
				orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
			}
			string sqlCmd =	
				"SELECT LnInsuMast.LnInsuMastID, LnInsuMast.Dt, "+
				" LnInsuMast.PolicyNo, "+
				" LnInsuMast.InsValue, LnInsuMast.Amount, LnInsuMast.MatDt, LnInsuMast.RcptNo, LnInsuMast.RcptDate, LnInsuMast.Remark, "+
				" LoanViewAll.Account, LoanViewAll.Name, "+
				" LoanViewAll.Prelation, LoanViewAll.Pname,"+
				" LoanViewAll.DoorNo, LoanViewAll.Add1, LoanViewAll.Add2, LoanViewAll.Add3, LoanViewAll.Post, LoanViewAll.PinCode,"+
				" LoanViewAll.salute, LoanViewAll.MemAcPfix, LoanViewAll.AcParentName, " +
				" LoanViewAll.AcParentId, LoanViewAll.AcPfix, LoanViewAll.AcParentNameK, LoanViewAll.PartyNo, LoanViewAll.MemberNo, LoanViewAll.BrPfix, "+
				" LoanViewAll.BrName, LoanViewAll.MemAcParentName,LoanViewAll.MobileNo, " +
				" AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK "+
				" FROM "+
				" LnInsuMast INNER JOIN LoanViewAll ON LnInsuMast.AcmastId = LoanViewAll.AcMastId "+
				" LEFT OUTER JOIN AcSubK " +
				Settings.dbNoLockString +
				" ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
				" AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
				" AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')"+
				" WHERE LnInsuMast.R = 0"+
				" AND LnInsuMast.T = 0"+
				" AND LoanViewAll.IsClosed = 0 "+
				" AND "+filterCondiString+
				" AND "+dtCondiString+
				" AND LnInsuMast.LnInsuMastId NOT IN " +
				" (SELECT LnInsuMast.PARENTID FROM LnInsuMast where LnInsuMast.parentid" +
				" is not null " +
				" AND LnInsuMast.R = 0) ORDER BY "+ orderString;
				
			DataSet myDataSet;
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
		#endregion
	}
}
