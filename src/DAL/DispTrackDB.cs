/*
 * Reads disbursement tracking data: one method lists DispMastId and Amount for a given
 * FactAcmastId, the other sums FulfillAmount from DispTrackView under a caller-built filter. Each
 * call opens its own connection through DataBase and closes it when the query returns.
 */
using System;
using System.Data;
using DataAccess;

namespace Loan.DAL
{
	/// <summary>
	/// Summary description for DispTrackDB.
	/// </summary>
	public partial class DispTrackDB
	{
		/// <summary>
		/// Doubles each single quote so the value stays inside one quoted SQL literal, e.g. a'b
		/// becomes a''b; null stays null.
		/// </summary>
		private static string SqlValue(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}
		public DataSet getDispTrackByFactAcmastID(string acmastID)
		{
	
			string strSql= "SELECT DispMastId, Amount FROM DispTrack "+ Common.Settings.dbNoLockString +" WHERE R = 0 AND T = 0 AND FactAcmastId ='" + SqlValue(acmastID) + "'";

			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		public decimal getTotFulFillAmount(string filterCondiString)
		{
				
				string strSql;

				strSql = "SELECT SUM(FulfillAmount) AS TotFulfillAmount " + 
						" FROM DispTrackView "+ Common.Settings.dbNoLockString +" WHERE " + filterCondiString;
				object ms;
				DataBase db = new DataBase();
				using (IDbConnection conn = db.GetConnection())
				{
					ms = db.ExecuteScalar(conn,CommandType.Text,strSql);
				}
				// A NULL sum, as when no row matches the filter, becomes 0.
				return (ms == System.DBNull.Value) ? 0:decimal.Parse(ms.ToString());
		}
	}
}
