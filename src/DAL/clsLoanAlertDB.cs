/*
 * Fetches loan accounts due for SMS or IVR alerts by building SQL text and running it as a DataSet
 * query. There are two kinds of list: repayment entries that fall inside a date window, and
 * interest due on a date matched against each account's sanction day. Each method escapes its date
 * arguments, concatenates the query, takes a connection from DataBase, runs ExecuteDataset, and
 * disposes the connection in a finally block. LoanDALHelper supplies the quote escaping and the
 * column fragments that report an account's latest legal action.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;
using BusinessRules;
using Common;

namespace Loan.DAL
{
	internal class LoanAlertDB
	{
        #region SMS Alerts ---
        /// <summary>
        /// Returns accounts flagged Issms that have a non-empty mobile number, at least one
        /// RPayDetAll row from fDate to tDate, and a non-zero closing balance at tDate counted from
        /// yrStartDt. condiString is appended raw after "AND", so it must be a complete SQL
        /// condition; an empty string leaves a dangling AND.
        /// </summary>
        public DataSet getLnSMSRepaySheduleList(string condiString, string fDate, string tDate, string yrStartDt)
        {
            // Doubling single quotes lets each value sit inside the '...' literals below;
            // condiString is not escaped.
            fDate = LoanDALHelper.escapeSqlLiteral(fDate);
            tDate = LoanDALHelper.escapeSqlLiteral(tDate);
            yrStartDt = LoanDALHelper.escapeSqlLiteral(yrStartDt);
            // The derived table takes MAX(dt) and MAX(Amount) separately for each account, so Dt
            // and Amount can come from different rows. For example, rows (day 5, 500) and (day 20,
            // 300) give Dt day 20 with Amount 500. Style 103 formats Dt as dd/mm/yyyy text, and
            // ISNULL turns a missing balance into 0, which the last filter then excludes.
            string selectCmd = @"SELECT LoanViewAll.AcMastId, LoanViewAll.Account, LoanViewAll.AcParentId, LoanViewAll.AcSuperid,LoanViewAll.AcActID, LoanViewAll.Pfix, LoanViewAll.Pzero, LoanViewAll.Vcno, LoanViewAll.Sfix, LoanViewAll.Name, LoanViewAll.MobileCode,LoanViewAll.MobileNo, LoanViewAll.salute, LoanViewAll.ShortAc, LoanViewAll.AcParentName, LoanViewAll.AcPfix, LoanViewAll.BrPfix, LoanViewAll.BrName,LoanViewAll.LocId,convert(varchar(10),RpaydetAllSum.Dt,103) as Dt,RpaydetAllSum.Amount, ISNULL(" + Settings.dbFuncPfix +
                    "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + tDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS BAL " +
                      " FROM LoanViewAll " + Settings.dbNoLockString +
                      " INNER JOIN (select distinct acmastid,max(dt) as dt, Max(Amount)as amount from RPayDetAll " + Settings.dbNoLockString +
                      " where  DT >= '" + fDate + "' AND DT <='" + tDate + "' group by acmastid)as  RpaydetAllSum "
                      + " ON LoanViewAll.AcMastId = RpaydetAllSum.AcmastId"
                      + " WHERE LoanViewAll.Mobileno <>'' AND LoanViewAll.Mobileno IS NOT NULL "
                      + " AND LoanViewAll.Issms = 1 "
                      + " AND " + condiString
                      + " AND RpaydetAllSum.DT >= '" + fDate + "' AND RpaydetAllSum.DT <='" + tDate + "'"
                      + " AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + tDate + "','" + yrStartDt + "','#ALL','#ALL'),0) <> 0";

            // The method owns this connection and disposes it itself.
            DataBase objDataBase = new DataBase();
            IDbConnection conn = objDataBase.GetConnection();
            DataSet rsDataSet;
            try
            {
                rsDataSet = objDataBase.ExecuteDataset(conn, CommandType.Text, selectCmd);
            }
            finally
            {
                // The finally block disposes the connection even when the query throws; the
                // exception still propagates, and rsDataSet is returned only on success.
                if (conn != null) conn.Dispose();
            }
            return rsDataSet;
        }

        /// <summary>
        /// Lists Issms accounts whose interest falls due on smsDate, and negates the closing
        /// balance into BAL. When asperparamperiod is true, the sanction-day filter is skipped and
        /// every account matching condiString is returned.
        /// </summary>
        public DataSet getLnSMSIntDueAccountList(string condiString, string smsDate, string yrStartDt, bool asperparamperiod)
        {
            smsDate = LoanDALHelper.escapeSqlLiteral(smsDate);
            yrStartDt = LoanDALHelper.escapeSqlLiteral(yrStartDt);
            string selectCmd = @"SELECT LoanViewAll.AcMastId, LoanViewAll.Account, LoanViewAll.AcParentId, LoanViewAll.AcSuperid,LoanViewAll.AcActID, LoanViewAll.Pfix, LoanViewAll.Pzero, LoanViewAll.Vcno, LoanViewAll.Sfix, LoanViewAll.Name, LoanViewAll.MobileCode,LoanViewAll.MobileNo, LoanViewAll.salute, LoanViewAll.ShortAc, LoanViewAll.AcParentName, LoanViewAll.AcPfix, LoanViewAll.BrPfix, LoanViewAll.BrName,LoanViewAll.LocId,LoanViewAll.SancDt, '" + smsDate + "' AS IntDueDate, " +
                      " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + smsDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL " +
                      " FROM LoanViewAll " + Settings.dbNoLockString +
                      " WHERE LoanViewAll.Mobileno <>'' AND LoanViewAll.Mobileno IS NOT NULL "
                      + " AND LoanViewAll.Issms = 1 "
                      + " AND " + condiString;
            if (asperparamperiod == false)
            {
                // DateTime.Parse throws on text it cannot read as a date. Inside the SQL, the same
                // text is parsed again by the database server.
                if (Utility.isMonthEndDate(DateTime.Parse(smsDate)) == true)
                {
                    // On a month-end date, an account is due if it was sanctioned on the last day
                    // of its own month, or on a day at or after smsDate's day. For smsDate 30
                    // April, a sanction on the 31st qualifies because its day is at least 30, and
                    // a sanction on 28 February of a non-leap year qualifies because the next day
                    // falls in March. A sanction on the 15th does not qualify.
                    selectCmd += " AND (MONTH(LoanViewAll.SancDt) <> MONTH(DATEADD(DD,1,LoanViewAll.SancDt)) OR DAY(LoanViewAll.SancDt) >= DAY('" + smsDate + "'))";
                }
                else
                {
                    // On any other date, only an exact day match counts, so smsDate on the 15th
                    // selects accounts sanctioned on the 15th of any month.
                    selectCmd += " AND DAY(LoanViewAll.SancDt) = DAY('" + smsDate + "')";
                }
            }
            DataBase objDataBase = new DataBase();
            IDbConnection conn = objDataBase.GetConnection();
            DataSet rsDataSet;
            try
            {
                rsDataSet = objDataBase.ExecuteDataset(conn, CommandType.Text, selectCmd);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return rsDataSet;
        }

        #endregion
        #region IVR Alerts ---
        /// <summary>
        /// Same query as the SMS repayment list, with IsIVR = 1 taking the place of Issms.
        /// </summary>
        public DataSet getLnIVRRepaySheduleList(string condiString, string fDate, string tDate, string yrStartDt)
        {
            fDate = LoanDALHelper.escapeSqlLiteral(fDate);
            tDate = LoanDALHelper.escapeSqlLiteral(tDate);
            yrStartDt = LoanDALHelper.escapeSqlLiteral(yrStartDt);
            string selectCmd = @"SELECT LoanViewAll.AcMastId, LoanViewAll.Account, LoanViewAll.AcParentId, LoanViewAll.AcSuperid,LoanViewAll.AcActID, LoanViewAll.Pfix, LoanViewAll.Pzero, LoanViewAll.Vcno, LoanViewAll.Sfix, LoanViewAll.Name, LoanViewAll.MobileCode,LoanViewAll.MobileNo, LoanViewAll.salute, LoanViewAll.ShortAc, LoanViewAll.AcParentName, LoanViewAll.AcPfix, LoanViewAll.BrPfix, LoanViewAll.BrName,LoanViewAll.LocId,convert(varchar(10),RpaydetAllSum.Dt,103) as Dt,RpaydetAllSum.Amount, ISNULL(" + Settings.dbFuncPfix +
                    "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + tDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS BAL " +
                      " FROM LoanViewAll " + Settings.dbNoLockString +
                      " INNER JOIN (select distinct acmastid,max(dt) as dt, Max(Amount)as amount from RPayDetAll " + Settings.dbNoLockString +
                      " where  DT >= '" + fDate + "' AND DT <='" + tDate + "' group by acmastid)as  RpaydetAllSum "
                      + " ON LoanViewAll.AcMastId = RpaydetAllSum.AcmastId"
                      + " WHERE LoanViewAll.Mobileno <>'' AND LoanViewAll.Mobileno IS NOT NULL "
                      + " AND LoanViewAll.IsIVR = 1 "
                      + " AND " + condiString
                      + " AND RpaydetAllSum.DT >= '" + fDate + "' AND RpaydetAllSum.DT <='" + tDate + "'"
                      + " AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + tDate + "','" + yrStartDt + "','#ALL','#ALL'),0) <> 0";

            DataBase objDataBase = new DataBase();
            IDbConnection conn = objDataBase.GetConnection();
            DataSet rsDataSet;
            try
            {
                rsDataSet = objDataBase.ExecuteDataset(conn, CommandType.Text, selectCmd);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return rsDataSet;
        }

        /// <summary>
        /// IVR version of the interest-due list. It has no asperparamperiod switch, so the
        /// sanction-day filter always applies.
        /// </summary>
        public DataSet getLnIVRIntDueAccountList(string condiString, string smsDate, string yrStartDt)
        {
            smsDate = LoanDALHelper.escapeSqlLiteral(smsDate);
            yrStartDt = LoanDALHelper.escapeSqlLiteral(yrStartDt);
            string selectCmd = @"SELECT LoanViewAll.AcMastId, LoanViewAll.Account, LoanViewAll.AcParentId, LoanViewAll.AcSuperid,LoanViewAll.AcActID, LoanViewAll.Pfix, LoanViewAll.Pzero, LoanViewAll.Vcno, LoanViewAll.Sfix, LoanViewAll.Name, LoanViewAll.MobileCode,LoanViewAll.MobileNo, LoanViewAll.salute, LoanViewAll.ShortAc, LoanViewAll.AcParentName, LoanViewAll.AcPfix, LoanViewAll.BrPfix, LoanViewAll.BrName,LoanViewAll.LocId,LoanViewAll.SancDt, '" + smsDate + "' AS IntDueDate, " +
                      " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + smsDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL " +
                      " FROM LoanViewAll " + Settings.dbNoLockString +
                      " WHERE LoanViewAll.Mobileno <>'' AND LoanViewAll.Mobileno IS NOT NULL "
                      + " AND LoanViewAll.IsIVR = 1 "
                      + " AND " + condiString;
            if (Utility.isMonthEndDate(DateTime.Parse(smsDate)) == true)
            {
                selectCmd += " AND (MONTH(LoanViewAll.SancDt) <> MONTH(DATEADD(DD,1,LoanViewAll.SancDt)) OR DAY(LoanViewAll.SancDt) >= DAY('" + smsDate + "'))";
            }
            else
            {
                selectCmd += " AND DAY(LoanViewAll.SancDt) = DAY('" + smsDate + "')";
            }
            DataBase objDataBase = new DataBase();
            IDbConnection conn = objDataBase.GetConnection();
            DataSet rsDataSet;
            try
            {
                rsDataSet = objDataBase.ExecuteDataset(conn, CommandType.Text, selectCmd);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return rsDataSet;
        }

        #endregion
    }


    /// <summary>
    /// Builds SQL fragments shared by loan queries.
    /// </summary>
    public class LoanDALHelper
    {


        /// <summary>
        /// Returns three select-list columns that call the legal-action database functions.
        /// paraAcMastIDWithTblName is inserted unquoted, so it must be a column expression such as
        /// a qualified AcMastId.
        /// </summary>
        public static string addLoanActionColsToSqlString(string paraAcMastIDWithTblName, string paraAsOnDt, string paraActionCode)
        {
            // A null or empty date becomes the bare SQL keyword null rather than a quoted empty
            // string.
            if ((paraAsOnDt == null) || (paraAsOnDt == String.Empty))
            {
                paraAsOnDt = "null";

            }
            else
            {
                // Escapes the value and quotes it, so abc'd becomes 'abc''d'.
                paraAsOnDt = "'" + escapeSqlLiteral(paraAsOnDt) + "'";
            }

            if ((paraActionCode == null) || (paraActionCode == String.Empty))
            {
                paraActionCode = "null";

            }
            else
            {
                paraActionCode = "'" + escapeSqlLiteral(paraActionCode) + "'";
            }


            // LnActionDt is not wrapped in ISNULL, so it can come back NULL, while the two columns
            // after it default to ''.
            string sqlStr = Settings.dbFuncPfix + "LoanLatestLegalActiondt(" + paraAcMastIDWithTblName + "," + paraAsOnDt + "," + paraActionCode + ") As LnActionDt";
            sqlStr += ",ISNULL(" + Settings.dbFuncPfix + "LoanLatestLegalActionNo( " + paraAcMastIDWithTblName + "," + paraAsOnDt + "," + paraActionCode + " ),'') As LnActionNo";
            // The action-code function receives only the account and date, so paraActionCode does
            // not narrow this column.
            sqlStr += ",ISNULL(" + Settings.dbFuncPfix + "LoanLatestLegalActioncode( " + paraAcMastIDWithTblName + "," + paraAsOnDt + "),'') As LnActionCode";
            return sqlStr;

        }
        /// <summary>
        /// Returns the same three aliases as empty strings, so a query that skips legal-action data
        /// keeps the same column names.
        /// </summary>
        public static string addDummyLoanActionColsToSqlString()
        {
            string sqlStr = "'' As LnActionDt,'' As LnActionNo,'' As LnActionCode";
            return sqlStr;
        }

        /// <summary>
        /// Null passes straight through. A caller that concatenates the result turns null into an
        /// empty string, but DateTime.Parse on a null date throws.
        /// </summary>
        internal static string escapeSqlLiteral(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }



    }



}
