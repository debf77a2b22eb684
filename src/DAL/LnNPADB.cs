/*
 * Runs three separate report queries, each on its own connection that is disposed in finally. They
 * return loan accounts with a nonzero closing balance, the latest acactivestate rows per account
 * for codes N, U or L, and the item lines of one RepItemMast. Caller filter strings enter as raw
 * SQL predicates.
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
	internal class LnNPADB
	{
		#region Public Function
		public DataSet getLoanNPAMastStatusByCondi(string filterCondiString, string statusDate, string orderString, string yrStartDt)
		{				
				if(orderString == null ||  orderString == string.Empty || orderString== "" || orderString == "1=1")
				{
					orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
				}

				// Both dates are embedded as literals in two calls of the balance function, so
				// null becomes an empty string and apostrophes are doubled.
				statusDate = (statusDate ?? string.Empty).Replace("'", "''");
				yrStartDt = (yrStartDt ?? string.Empty).Replace("'", "''");

				// BAL is the SubAcClBal result with NULL taken as 0 and the sign flipped, so -2500
				// reads 2500. The WHERE repeats the full call because SQL Server cannot use the
				// BAL alias there, and rows whose balance is 0 are dropped.
				string sqlCmd =	"SELECT LoanViewAll.*, " +
					" ISNULL("+Settings.dbFuncPfix +"SubAcClBal(LoanViewAll.AcmastId," +
					" LoanViewAll.AcParentId, '"+statusDate+"', '" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL, "+
					" AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK "+
					" FROM LoanViewAll " +
					Settings.dbNoLockString +
					" LEFT OUTER JOIN AcSubK " +
					Settings.dbNoLockString +
					" ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
					" AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "'" +
					" AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')"+
					" WHERE " +  filterCondiString +
					" AND " +
					" ISNULL("+ Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId, LoanViewAll.AcParentId, '"+statusDate+
					"', '" + yrStartDt + "','#ALL','#ALL'),0) <>0 ORDER BY "+
					orderString;

				DataSet myDataSet;
				DataBase dataBase = new DataBase();
				IDbConnection connection = dataBase.GetConnection();
				try {
					myDataSet =dataBase.ExecuteDataset(connection, CommandType.Text, sqlCmd);
				}
				finally {
					if  (connection!=null)
						connection.Dispose();
				}
				return myDataSet; 
		}

		public DataSet getLastLnRecoveryCodeList(string filterString)
		{ 
			// The subquery builds one key per account from its acsubid, its latest dt (formatted
			// with style 21) and its highest tno. Only rows with R and T of 0, one of the listed
			// codes and a match on filterString count toward that key. Outer rows whose
			// concatenation equals a key are returned, with no further R, T or code test.
			string sqlCmd = "SELECT * FROM " +
				" acactivestate " +
				" WHERE acsubid + convert(varchar(20),dt,21) + tno " +
				" IN (select acactivestate.acsubid " +
				"+convert(varchar(20),max(acactivestate.dt),21)+ MAX(acactivestate.tno) " + 
				" FROM " +
				" acactivestate" +
				" INNER JOIN LoanViewAll "+
				" ON acactivestate.AcSubId = LoanViewAll.AcmastId " +
				" where acactivestate.r= 0" +
				" and acactivestate.t = 0"+
				" and acactivestate.LnRecoveryCode IN('N','U','L') "+
				" AND "+filterString+
				" group by acactivestate.acsubid)";

			DataSet myDataSet;
			DataBase dataBase = new DataBase();
			IDbConnection connection = dataBase.GetConnection();
			try {
				myDataSet =dataBase.ExecuteDataset(connection, CommandType.Text, sqlCmd);
			}
			finally {
				if  (connection!=null)
					connection.Dispose();
			}
			return myDataSet; 
		}

		public DataSet getRepItemDetList(string repItemMastID)
		{
			string sqlCmd =	"SELECT RepItemDet.* " +
				"FROM RepItemDet " +
				" WHERE RepItemDet.R = 0 AND RepItemDet.T = 0 " +
				" AND RepItemDet.RepItemMastID ='"+ (repItemMastID ?? string.Empty).Replace("'", "''") + "'";

				DataSet myDataSet;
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
