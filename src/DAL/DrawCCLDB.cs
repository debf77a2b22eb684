/*
 * Saves and queries cash-credit draw records held in DrawCCLMast and DrawCCLDet. post writes a
 * draw dataset and, in the same transaction, copies the draw amount onto the matching loan rows.
 * The other methods are read-only lookups that each open and close their own connection. Scalar
 * lookups fall back to 0 or an empty string when nothing matches.
 */
using System;
using System.Data;

using Loan.DS;
using Common;
using DataAccess;

namespace Loan.DAL
{
	/// <summary>
	/// Summary description for DrawCCLDB.
	/// </summary>
	public class DrawCCLDB
	{
		/// <summary>
		/// Doubles single quotes, e.g. a'b becomes a''b, so a value stays in its quoted literal;
		/// null stays null.
		/// </summary>
		private static string SqlValue(string value)
		{
			return (value == null) ? null : value.Replace("'", "''");
		}
		/// <summary>
		/// Returns true once everything commits; no path returns false, so failure shows only as
		/// the exception rethrown from the catch block. Row 0 of both DrawCCLMast and DrawCCLDet is
		/// read, so each table needs at least one row.
		/// </summary>
		public bool post(DrawCCLDS drawCCLDS,EntryEnum entry)
		{
			DataBase db = new DataBase();
			IDbTransaction myTrans = null;
			try
			{
				using (IDbConnection conn = db.GetConnection())
				{
					// Every write below shares myTrans, so the single Commit applies the draw
					// update and the loan update together; an exception skips Commit.
					myTrans = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    db.prepareDsForUpdation(drawCCLDS, "DrawCCLMast", entry);
                    db.TrackUpdate(drawCCLDS, entry, myTrans, "DrawCCLMast", "DrawCCLMastId");
                    db.UpdateDataset(drawCCLDS, entry, myTrans, "DrawCCLMast", "DrawCCLMastId");
                    db.UpdateDataForHO(drawCCLDS, entry, myTrans, "DrawCCLMast", "DrawCCLMastId");
					
					if (drawCCLDS.Tables["DrawCCLDet"].Rows[0]["AcmastId"] != null)
					{
						LoanMastDB drawCCLMastDB = new LoanMastDB();
						DataSet drawCCLMastDS = drawCCLMastDB.getloanMastByAcMastID(drawCCLDS.Tables["DrawCCLDet"].Rows[0]["AcmastId"].ToString());
						// Renaming the first table lets the loop and UpdateDataForHO find it by
						// name; DataSet table lookup ignores case when only one table matches, so
						// "loan" resolves to "Loan".
						drawCCLMastDS.Tables[0].TableName = "Loan";
						foreach (DataRow dr in drawCCLMastDS.Tables["loan"].Rows)
						{
							// Only the first detail row drives this: every loan row for its
							// AcmastId gets TotSecuAmt set to that row's Amount and Edt copied
							// from the master row, e.g. a draw Amount of 5000 sets TotSecuAmt to
							// 5000 whatever it held before.
							dr["TotSecuAmt"] = drawCCLDS.Tables["DrawCCLDet"].Rows[0]["Amount"];
							dr["Edt"] = drawCCLDS.Tables["DrawCCLMast"].Rows[0]["Edt"];
						}
						db.updateDataSetDirect(drawCCLMastDS, entry, myTrans);
						db.UpdateDataForHO(drawCCLMastDS, entry, myTrans, "loan", "LoanId");
					}

					myTrans.Commit();
					return true;
				}
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (myTrans != null)
				{
					myTrans.Dispose();
				}
			}
		}
		public void fillByID(DrawCCLDS drawCCLDS,string drawCCLMastId)
		{
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				db.FillDatasetByID(drawCCLDS, conn, "DrawCCLMastId", drawCCLMastId);
			}
		}
		public DataSet getentityproperty(string drawCCLMastId)
		{
			string strSql= "SELECT DrawCCLMast.* FROM DrawCCLMast "+ Common.Settings.dbNoLockString +" WHERE DrawCCLMast.R = 0  AND DrawCCLMast.DrawCCLMastId ='" + SqlValue(drawCCLMastId) + "'";
			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		/// <summary>
		/// filterConditions is appended verbatim after AND, so it must be a non-empty SQL
		/// predicate. Results are limited to masters with no FactAcmastId and come newest TNO
		/// first.
		/// </summary>
		public DataSet getDrawCCLRenewalList(string filterConditions)
		{
			string strSql = "SELECT DrawCCLMast.DrawCCLMastID, DrawCCLMast.Dt, LoanViewAll.AcPfix, LoanViewAll.Account, " +
				"LoanViewAll.Name FROM DrawCCLMast "+ Common.Settings.dbNoLockString +" INNER JOIN  LoanViewAll " + Common.Settings.dbNoLockString +
				" ON DrawCCLMast.AcmastId = LoanViewAll.AcMastId  WHERE DrawCCLMast.R = 0 " +
				"AND DrawCCLMast.FactAcmastId IS NULL AND " + filterConditions + " ORDER BY DrawCCLMast.TNO DESC";
			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		/// <summary>
		/// Picks the most recent DrawLimit effective on or before paraDate; ties on EffectDt are
		/// broken by later Dt, then higher TNo. For example, with limits effective on days 10 and
		/// 20 and paraDate on day 15, the day-10 limit is returned. No match gives 0.
		/// </summary>
		public decimal getCCLDrawLimitAmount(string paraAcSubID,string paraDate)
		{
			string strSql= "SELECT TOP 1 DrawLimit FROM DrawCCLDet "+ Common.Settings.dbNoLockString +" WHERE R = 0 AND T = 0 AND AcmastId ='" + SqlValue(paraAcSubID) + "'" +
				" AND EffectDt <='" + SqlValue(paraDate) +"' ORDER BY EffectDt DESC,Dt DESC,TNo desc";

			object obj;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				obj = db.ExecuteScalar(conn,CommandType.Text,strSql);
			}
			return (obj == null || obj == System.DBNull.Value) ? 0:decimal.Parse(obj.ToString());
		}
		public DataSet getDrawCCLList(string paraAcSubId)
		{
			string strSql= "SELECT DrawCCLMastID, LocID, SecID, DrawCCLDetID, AcmastId, FactAcmastId, " +
				" Dt, EffectDt, SecurityType, Remark, Amount, " +
				" DrawRate, DrawLimit, LoanType, SecurityTypeName,MID " + 
				" FROM DrawCCLDetALL "+ Common.Settings.dbNoLockString +" WHERE AcmastId ='" + SqlValue(paraAcSubId) + "'" +
				" ORDER BY Dt,TNo";

			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		public DataSet getLastDrawSecurity(string acmastId,string effectDt)
		{
			string strSql= "SELECT TOP 1 SecurityType, Remark FROM DrawCCLDet "+ Common.Settings.dbNoLockString +" WHERE DrawCCLDet.R = 0 "+
							" AND DrawCCLDet.AcmastId ='" + SqlValue(acmastId) + "' AND EffectDt <'" + SqlValue(effectDt) + "'";
			DataSet ds;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				ds = db.ExecuteDataset(conn,CommandType.Text,strSql);
			}
			return ds;
		}
		/// <summary>
		/// filterCondiString is optional and, when non-empty, is appended with AND to narrow the
		/// maximum. No value gives string.Empty, otherwise the date's ToString text.
		/// </summary>
		public string getMaxEffectDt(string acmastId,string filterCondiString)
		{
			string strSql= "SELECT Max(EffectDt) AS EffectDt FROM DrawCCLDet "+ Common.Settings.dbNoLockString +" WHERE R = 0 AND AcmastId ='" + SqlValue(acmastId) + "'";
			if(filterCondiString != null && filterCondiString != string.Empty)
			{
				strSql += " AND " + filterCondiString;
			}
			object obj;
			DataBase db = new DataBase();
			using (IDbConnection conn = db.GetConnection())
			{
				obj = db.ExecuteScalar(conn,CommandType.Text,strSql);
			}
			return (obj == null || obj == System.DBNull.Value) ? string.Empty:obj.ToString();
		}
	}
}
