/*
 * Reads interest rates and interest postings for loan accounts. Every method builds one SQL
 * string, opens a connection through DataBase, runs it as a dataset or scalar query and closes the
 * connection when the using block ends; nothing is written. Most methods take a caller-built
 * predicate that is appended verbatim after WHERE or AND, so callers own its syntax and quoting.
 * The few that take plain values pass them through SqlValue. Scalar results fall back to 0 or
 * string.Empty when the query yields no value.
 */
using System;
using System.Data;

using Common;
using DataAccess;

namespace Loan.DAL
{
	/// <summary>
	/// Summary description for InterestDB.
	/// </summary>
	public class InterestDB
	{
		/// <summary>
		/// Doubles single quotes so a value stays inside its quoted literal; null stays null.
		/// </summary>
		private static string SqlValue(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}
		/// <summary>
		/// filterString is required and follows R = 0 AND. orderString, when non-empty, adds
		/// secondary sort keys after WefDt, e.g. "LocId" yields ORDER BY WefDt ,LocId.
		/// </summary>
		public DataSet getIntRateTranByCondi(string filterString,string orderString)
		{
			string strSql;
			strSql= "SELECT IntTranId, FactAcmastId, AcParentId, AcmastId, IntAmendId," +
				" WefDt, IntRate, R, T, LocId, EDT, PhId, ElementID FROM IntTran "+ Common.Settings.dbNoLockString +" WHERE  R = 0 AND " +
				filterString + " ORDER BY WefDt ";
			if(orderString != null && orderString != string.Empty)
			{
				strSql += "," + orderString;
			}
			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		/// <summary>
		/// Same pattern as getIntRateTranByCondi over VoLoanDetInt: paraCondition alone forms the
		/// WHERE clause, no R filter is added, and rows sort by effectdt before any extra keys.
		/// </summary>
		public DataSet getIntTranByCondi(string paraCondition,string paraOrderCondition)
		{
			string strSql= "SELECT VoLoanDetInt.* FROM VoLoanDetInt "+ Common.Settings.dbNoLockString +" WHERE " +  paraCondition + " ORDER BY effectdt";
			if(paraOrderCondition != null && paraOrderCondition != string.Empty)
			{
				strSql +=  "," + paraOrderCondition;
			}
			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		/// <summary>
		/// Mirror of getIntTranByCondi for the view VoLoanDetOtrInt.
		/// </summary>
		public DataSet getLoanOtherIntTranByCondi(string paraCondition,string paraOrderCondition)
		{
			string strSql= "SELECT VoLoanDetOtrInt.* FROM VoLoanDetOtrInt "+ Common.Settings.dbNoLockString +" WHERE " +  paraCondition + 
							" ORDER BY effectdt";
			if(paraOrderCondition != null && paraOrderCondition != string.Empty )
			{
				strSql += ","+paraOrderCondition;
			}

			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		/// <summary>
		/// Takes the latest TillDt among matching rows by sorting descending and keeping the first;
		/// no row or a null TillDt yields string.Empty.
		/// </summary>
		public string getLastIntUptoDate(string condiString)
		{
			string strSql= "SELECT TOP 1 TillDt FROM VoLoanDetInt "+ Common.Settings.dbNoLockString +" WHERE " + condiString + " ORDER BY TillDt DESC";

			DataBase db = new DataBase();
			object ms;
			using (IDbConnection conn = db.GetConnection())
			{
				ms = db.ExecuteScalar(conn,CommandType.Text,strSql);
			}				
			return (ms == null || ms == System.DBNull.Value) ? string.Empty:ms.ToString();
		}

		/// <summary>
		/// Nets credits against debits over matching rows, e.g. rows with Cr 100, Dr 30 and Cr 50,
		/// Dr 0 give 120; a negative total means more was debited than credited.
		/// </summary>
		public decimal getTotReceivedIntAmount(string condiString)
		{
			string strSql= "SELECT SUM(Cr - Dr) AS TotInt FROM VoLoanDetInt "+ Common.Settings.dbNoLockString +" WHERE " + condiString;
			DataBase db = new DataBase();
			object ms;
			using (IDbConnection conn = db.GetConnection())
			{
				ms = db.ExecuteScalar(conn,CommandType.Text,strSql);
			}				
			return (ms == null || ms == System.DBNull.Value) ? 0:Decimal.Parse(ms.ToString());
		}
		/// <summary>
		/// ExecuteScalar returns only the first column of the first row, so if the condition
		/// matches several rows only one VODT comes back, and none gives string.Empty.
		/// </summary>
		public string getIntRcptDate(string condiString)
		{		
			string strSql = "SELECT VODT FROM VoLoanDetInt "+ Common.Settings.dbNoLockString +" WHERE " + condiString;
			DataBase db = new DataBase();
			object ms;
			using (IDbConnection conn = db.GetConnection())
			{
				ms = db.ExecuteScalar(conn,CommandType.Text,strSql);
			}				
			return (ms == null || ms == System.DBNull.Value) ? string.Empty:ms.ToString();
		}
		/// <summary>
		/// Lists interest postings with their bill, voucher and account details. The inner joins
		/// drop postings lacking a voucher with R = 0, an interest account or a bill type. The
		/// outer joins keep postings with no AcSub, Account or Narration match. Dr and Cr read as 0
		/// when null, and rows where both are 0 are excluded.
		/// </summary>
		public DataSet getLoanInterestTransaction(string paraCondition)
		{
			string dbNoLockString = Common.Settings.dbNoLockString;
			
			string strSql;
			
			strSql = "SELECT Billmast.BillmastId, Billmast.Dt, Billmast.Tno, Billmast.BillNo, Billmast.LocId, Billmast.SecId, Billmast.UN, Billmast.mid, " +
				" ISNULL(VoLoanDetInt.Dr,0) As Dr, ISNULL(VoLoanDetInt.Cr,0) As Cr, VoLoanDetInt.TillDt, VoLoanDetInt.elementid," +
				"voucher.remark, voucher.CqLeafNo, Account.Account,AcSub.ShortAc, " +
				" VIntAccount.Account AS IntAccount, " +
				" VoucherBillType.Name AS VcSubTypeName, VoucherBillType.Pfix AS VcSubTypePfix, " +
				" Narration.Narration " +
				" FROM Billmast " + dbNoLockString +
				" INNER JOIN " +
				" VoLoanDetInt " + dbNoLockString +
				" ON Billmast.BillmastId = VoLoanDetInt.BillMastID " +
				" INNER JOIN " +
				" voucher " + dbNoLockString +
				" ON VoLoanDetInt.VoucherID = voucher.VoucherId AND Voucher.R = 0 " +
				" LEFT OUTER JOIN " +
				" AcSub " + dbNoLockString +
				" ON voucher.descAcSubId = AcSub.AcMastId " +
				" LEFT OUTER JOIN " +
				" Account " + dbNoLockString +
				" ON voucher.DescAcMastId = Account.AcMastId " +
				" INNER JOIN " +
				" Account VIntAccount " + dbNoLockString +
				" ON VoLoanDetInt.AcMastID = VIntAccount.AcMastId " +
				" INNER JOIN " +
				" VoucherBillType ON Billmast.VcTypeSubId = VoucherBillType.VoucherbilltypeId " +
				" LEFT OUTER JOIN Narration " + dbNoLockString +
				" ON Billmast.BillmastId = Narration.BillmastId " +
				" WHERE Billmast.R = 0 AND Billmast.T = 0 AND (ISNULL(VoLoanDetInt.Dr,0) <>0 OR ISNULL(VoLoanDetInt.Cr,0) <> 0) " +
				" AND " + paraCondition +
				" Order By Billmast.Dt,BillMast.Tno";

			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		/// <summary>
		/// Same query as getLoanInterestTransaction against VoLoanDetOtrInt, except that Narration
		/// comes back as an empty string instead of null when no narration row exists.
		/// </summary>
		public DataSet getLoanOtherInterestTransaction(string paraCondition)
		{
			string dbNoLockString = Common.Settings.dbNoLockString;
			
			string strSql;
			
			strSql = "SELECT Billmast.BillmastId, Billmast.Dt, Billmast.Tno, Billmast.BillNo, Billmast.LocId, Billmast.SecId, Billmast.UN, Billmast.mid, " +
				" ISNULL(VoLoanDetOtrInt.Dr,0) As Dr, ISNULL(VoLoanDetOtrInt.Cr,0) As Cr, VoLoanDetOtrInt.TillDt, VoLoanDetOtrInt.elementid," +
				"voucher.remark, voucher.CqLeafNo, Account.Account,AcSub.ShortAc, " +
				" VIntAccount.Account AS IntAccount, " +
				" VoucherBillType.Name AS VcSubTypeName, VoucherBillType.Pfix AS VcSubTypePfix, " +
				" ISNULL(Narration.Narration,'') AS Narration "+  
				" FROM Billmast " + dbNoLockString +
				" INNER JOIN " +
				" VoLoanDetOtrInt "+ dbNoLockString +
				" ON Billmast.BillmastId = VoLoanDetOtrInt.BillMastID " +
				" INNER JOIN " +
				" voucher " + dbNoLockString +
				" ON VoLoanDetOtrInt.VoucherID = voucher.VoucherId AND Voucher.R = 0 " +
				" LEFT OUTER JOIN " +
				" AcSub " + dbNoLockString +
				" ON voucher.descAcSubId = AcSub.AcMastId " +
				" LEFT OUTER JOIN " +
				" Account " + dbNoLockString +
				" ON voucher.DescAcMastId = Account.AcMastId " +
				" INNER JOIN " +
				" Account VIntAccount " + dbNoLockString +
				" ON VoLoanDetOtrInt.AcMastID = VIntAccount.AcMastId " +
				" INNER JOIN " +
				" VoucherBillType ON Billmast.VcTypeSubId = VoucherBillType.VoucherbilltypeId " +
				" LEFT OUTER JOIN Narration " + Common.Settings.dbNoLockString +
				" ON Billmast.BillmastId = Narration.BillmastId " +
				" WHERE Billmast.R = 0 AND Billmast.T = 0 AND (ISNULL(VoLoanDetOtrInt.Dr,0) <>0 OR ISNULL(VoLoanDetOtrInt.Cr,0) <> 0) " +
				" AND " + paraCondition +
				" Order By Billmast.Dt,BillMast.Tno";


			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		/// <summary>
		/// Passes the date through Utility.CleanDate before quoting, then takes the rate with the
		/// latest WefDt on or before it for this account and element, e.g. rates effective on days
		/// 1 and 20 give the day-1 rate for a day-10 query. No match returns 0, which callers
		/// cannot tell apart from a zero rate.
		/// </summary>
		public decimal getIntRate(string acmastID,string elementID,string asonDate)
		{
			asonDate = Utility.CleanDate(asonDate);
			string strSql = "SELECT TOP 1 IntRate FROM intRateTran "+ Common.Settings.dbNoLockString +" WHERE " + 
				" T=0 and AcmastId = '" + SqlValue(acmastID) + "' AND  WefDt <='" + SqlValue(asonDate) + "' AND  ElementID = '" + 
				SqlValue(elementID) + "' ORDER BY WefDt DESC "; 
				
			object obj;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				obj = db.ExecuteScalar(conn,CommandType.Text,strSql);
			}
			return (obj == null || obj == System.DBNull.Value) ? 0:decimal.Parse(obj.ToString());
		}
		/// <summary>
		/// Totals Dr and Cr per AcSubId over postings with a nonzero side; ISNULL around each SUM
		/// makes an all-null group report 0. Groups are ordered by parent account name, then Pfix,
		/// Vcno and Sfix.
		/// </summary>
		public DataSet getLoanRebateAccountWiseSummerisedIntDrCrList(string paraCondition)
		{
			string dbNoLockString = Common.Settings.dbNoLockString;
		 
			string strSql;
		 
			strSql = "SELECT ISNULL(SUM(VoLoanDetInt.Dr),0) As Dr, ISNULL(SUM(VoLoanDetInt.Cr),0) As Cr, AcSub.ShortAc," +
				"AcSub.Account,AcSub.Name,AcSub.AcparentName,AcSub.Acpfix, " +
				" AcSub.Pfix,AcSub.Vcno,AcSub.Sfix " +
				" FROM Billmast " + dbNoLockString +
				" INNER JOIN " +
				" VoLoanDetInt " + dbNoLockString +
				" ON Billmast.BillmastId = VoLoanDetInt.BillMastID " +
				" INNER JOIN " +
				" AcSub " + dbNoLockString +
				" ON VoLoanDetInt.AcSubId = AcSub.AcMastId " +
				" WHERE Billmast.R = 0 AND Billmast.T = 0 AND (ISNULL(VoLoanDetInt.Dr,0) <>0 OR ISNULL(VoLoanDetInt.Cr,0) <> 0) " +
				" AND " +  paraCondition +  
				" GROUP BY  VoLoanDetInt.AcSubId,AcSub.ShortAc,AcSub.Account,AcSub.Name,AcSub.AcparentName, AcSub.Acpfix," +
				"AcSub.Pfix,AcSub.Vcno,AcSub.Sfix " +
				" Order By AcSub.AcparentName,AcSub.Pfix,AcSub.Vcno,AcSub.Sfix";

			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		/// <summary>
		/// One row per posting rather than per account, under the same filters as the summarised
		/// list. Dr and Cr are not wrapped in ISNULL here, so one side can be null. Rows sort by
		/// bill date, then Billmast Pfix, Vcno and Sfix, then account.
		/// </summary>
		public DataSet getLoanRebateAccountWiseDetailedIntDrCrList(string paraCondition)
		{
			string dbNoLockString = Common.Settings.dbNoLockString;
		 
			string strSql;
		 
			strSql = "SELECT Billmast.Dt,Billmast.BillNo,Billmast.Ap,Billmast.Un,Billmast.Uc, VoLoanDetInt.Dr, VoLoanDetInt.Cr, AcSub.ShortAc," +
				"AcSub.Account,AcSub.Name,AcSub.AcparentName,AcSub.Acpfix, " +
				" AcSub.Pfix,AcSub.Vcno,AcSub.Sfix " +
				" FROM Billmast " + dbNoLockString +
				" INNER JOIN " +
				" VoLoanDetInt " + dbNoLockString +
				" ON Billmast.BillmastId = VoLoanDetInt.BillMastID " +
				" INNER JOIN " +
				" AcSub " + dbNoLockString +
				" ON VoLoanDetInt.AcSubId = AcSub.AcMastId " +
				" WHERE Billmast.R = 0 AND Billmast.T = 0 AND (ISNULL(VoLoanDetInt.Dr,0) <>0 OR ISNULL(VoLoanDetInt.Cr,0) <> 0) " +
				" AND " +  paraCondition +
				" Order By Billmast.Dt,Billmast.Pfix,Billmast.Vcno,Billmast.Sfix, AcSub.AcparentName,AcSub.Pfix,AcSub.Vcno,AcSub.Sfix";

			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		
		/// <summary>
		/// Sums Dr over VoLoanDetInt rows with vctypeid '#30' that also match filterstring; no
		/// matching rows give 0.
		/// </summary>
		public decimal getOpReceivableInt(string filterstring)
		{
			string sqlText = "SELECT SUM(Dr) AS DR FROM voloandetint WHERE vctypeid ='#30' AND " + filterstring; 
			DataBase db = new DataBase();
			object ms;
			using (IDbConnection conn = db.GetConnection())
			{
				ms = db.ExecuteScalar(conn,CommandType.Text,sqlText);
			}				
			return (ms == null || ms == System.DBNull.Value) ? 0:decimal.Parse(ms.ToString());
		}
		
	}
}
