/*
 * Saves a limit master dataset in one transaction and runs read queries over LimitCCLMast,
 * LimitCCLDet and LimitCCLDetAll. The queries return datasets, summed or latest amounts, dates as
 * strings, or a yes/no flag. Every method creates its own DataBase helper and connection and
 * disposes the connection before returning, so calls share no state and need no set order. Single
 * values placed inside quoted SQL literals pass through EscapeSql first. Filter-string parameters
 * are spliced in verbatim as SQL predicates, and date parameters are compared as quoted text, so
 * their format must be one the database can convert.
 */
using System;
using System.Data;
using DataAccess;
using Common;
using Loan.DS;

namespace Loan.DAL
{
    public class LimitCCLDB
    {

        /// <summary>
        /// Runs the four DataBase steps in this order on one ReadCommitted transaction and returns
        /// true only after Commit. If any step throws, Commit is skipped, the exception is rethrown
        /// to the caller, and the finally block disposes the transaction, so no partial save is
        /// committed.
        /// </summary>
        public bool post(LimitCCLDS limitCCLDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction transaction = null;
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    // The transaction must be started before the steps below because each step
                    // receives it and must enlist in it.
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    dataBase.prepareDsForUpdation(limitCCLDS, "LimitCCLMast", entry);
                    dataBase.TrackUpdate(limitCCLDS, entry, transaction, "LimitCCLMast", "LimitCCLMastId");
                    dataBase.UpdateDataset(limitCCLDS, entry, transaction, "LimitCCLMast", "LimitCCLMastId");
                    dataBase.UpdateDataForHO(limitCCLDS, entry, transaction, "LimitCCLMast", "LimitCCLMastId");

                    transaction.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                if (transaction != null) transaction.Dispose();
            }
        }
        /// <summary>
        /// Loads the rows matching limitCCLMastId straight into the caller's dataset, using its own
        /// connection and no transaction.
        /// </summary>
        public void fillByID(LimitCCLDS limitCCLDS, string limitCCLMastId)
        {
            DataBase dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(limitCCLDS, conn, "LimitCCLMastId", limitCCLMastId);
            }
        }
        /// <summary>
        /// Returns every column of the master row with this id, limited to rows whose R column is
        /// 0. An unknown id gives a dataset with an empty table rather than null.
        /// </summary>
        public DataSet getentityproperty(string limitCCLMastId)
        {
            string sql = "SELECT LimitCCLMast.* " +
                " FROM LimitCCLMast " + Settings.dbNoLockString +
                " WHERE LimitCCLMast.R = 0 " +
                " AND LimitCCLMast.LimitCCLMastId ='" + EscapeSql(limitCCLMastId) + "'";

            DataSet dataset;
            DataBase dataBase = new DataBase();
            IDbConnection conn = dataBase.GetConnection();
            try
            {
                dataset = dataBase.ExecuteDataset(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return dataset;



        }
        /// <summary>
        /// Lists master rows joined to LoanViewAll on AcmastId, keeping only rows with R = 0 and no
        /// FactAcmastId, newest TNO first.
        /// </summary>
        public DataSet getCCLRenewalList(string filterConditions)
        {
            string sql = "SELECT LimitCCLMast.LimitCCLMastID, LimitCCLMast.Dt, LimitCCLMast.RefNo, " +
     " LoanViewAll.AcPfix, LoanViewAll.Account, LoanViewAll.Name,LoanViewAll.AcmastId " +
     " FROM LimitCCLMast " + Settings.dbNoLockString +
     " INNER JOIN  LoanViewAll " + Settings.dbNoLockString +
     " ON LimitCCLMast.AcmastId = LoanViewAll.AcMastId " +
     " WHERE LimitCCLMast.R = 0 AND LimitCCLMast.FactAcmastId IS NULL AND " + filterConditions +
     " ORDER BY TNO DESC";


            DataSet dataset;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                dataset = dataBase.ExecuteDataset(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return dataset;
        }
        /// <summary>
        /// Picks the single row in effect on paraDate: rows with R = 0, T = 0 and EffectDt on or
        /// before the date are ordered by DueDt, then Dt, then TNo, all descending, and the first
        /// is taken. If two rows share a DueDt, the one with the later Dt wins.
        /// </summary>
        public decimal getCCLLimitAmount(string paraAcSubID, string paraDate)
        {
            string sql = "SELECT TOP 1 Amount FROM LimitCCLDet " + Settings.dbNoLockString +
                " WHERE R = 0 AND T = 0 AND AcmastId ='" + EscapeSql(paraAcSubID) + "' AND EffectDt <='" + EscapeSql(paraDate) + "' ORDER BY DueDt DESC,Dt DESC,TNo desc";

            object limitAmount;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                limitAmount = dataBase.ExecuteScalar(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            // No matching row gives null or DBNull, which is returned as 0 so callers always get a
            // number.
            return (limitAmount == null || limitAmount == DBNull.Value) ? 0 : decimal.Parse(limitAmount.ToString());

        }
        /// <summary>
        /// Returns one row per distinct pair of DueDt and renwaltype, with the earliest EffectDt in
        /// that group. For example, two rows with the same DueDt and type but different EffectDt
        /// values collapse into one row carrying the earlier EffectDt.
        /// </summary>
        public DataSet getCCLShedule(string paraAcSubID, string paraDate)
        {
            string sql = "SELECT MIN(EffectDt) AS EffectDt , DueDt,renwaltype FROM LimitCCLDetAll " + Settings.dbNoLockString +
                " WHERE  AcmastId ='" + EscapeSql(paraAcSubID) + "' AND EffectDt <='" + EscapeSql(paraDate) + "' GROUP BY DueDt,renwaltype ORDER BY MIN(EffectDt),DueDt";


            DataSet dataset;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                dataset = dataBase.ExecuteDataset(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return dataset;
        }
        /// <summary>
        /// Groups like getCCLShedule but also sums Amount. renwaltype is in the GROUP BY but not
        /// selected, so one DueDt can appear on several rows, one per renewal type, ordered only by
        /// DueDt.
        /// </summary>
        public DataSet getCCLSheduleWithDueAmt(string paraAcSubID, string paraDate)
        {
            string sql = "SELECT MIN(EffectDt) AS EffectDt,SUM(Amount) AS DueAmount,DueDt  FROM LimitCCLDetAll " + Settings.dbNoLockString +
                " WHERE  AcmastId ='" + EscapeSql(paraAcSubID) + "' AND EffectDt <='" + EscapeSql(paraDate) + "' GROUP BY DueDt,renwaltype ORDER BY DueDt";


            DataSet dataset;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                dataset = dataBase.ExecuteDataset(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return dataset;
        }
        /// <summary>
        /// The whole WHERE clause is the caller's predicate, so it must be complete, valid SQL;
        /// rows come back in Dt order.
        /// </summary>
        public DataSet getCCLSheduleList(string filtercondistring)
        {
            string sql = "SELECT  LimitCCLMastID,AcmastId, EffectDt, DueDt, Dt, Amount, RenwalType,Mid  FROM LimitCCLDetAll " + Settings.dbNoLockString +
                " WHERE " + filtercondistring + " ORDER BY Dt";


            DataSet dataset;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                dataset = dataBase.ExecuteDataset(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return dataset;
        }

        /// <summary>
        /// Sums Amount over rows that have a BILLMASTID and match the caller's predicate. SUM over
        /// no rows yields NULL, which becomes 0 here.
        /// </summary>
        public decimal getCCLSheduleTranIssueAmount(string filtercondistring)
        {
            string sql = "SELECT SUM(Amount) As Amount FROM LimitCCLDetAll " + Settings.dbNoLockString +
                " WHERE BILLMASTID IS NOT NULL AND " + filtercondistring;

            object issueAmt;
            DataBase dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                issueAmt = dataBase.ExecuteScalar(conn, CommandType.Text, sql);
            }
            return (issueAmt == null || issueAmt == DBNull.Value) ? 0 : decimal.Parse(issueAmt.ToString());

        }



        /// <summary>
        /// Finds the latest DueDt among rows with R = 0 whose EffectDt is strictly before renewalDt
        /// and which match the extra predicate. The result goes through Utility.CleanDate, and an
        /// empty string stands for no such row.
        /// </summary>
        public string getMaxDueDt(string acmastID, string renewalDt, string filterCondiString)
        {

            string sql = "SELECT MAX(DueDt) AS DueDt FROM LimitCCLDet " + Settings.dbNoLockString +
                " WHERE R = 0 AND AcmastId ='" + EscapeSql(acmastID) + "' AND EffectDt <'" + EscapeSql(renewalDt) + "' AND " + filterCondiString;

            object effectDate;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                effectDate = dataBase.ExecuteScalar(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            if (effectDate == null || effectDate == DBNull.Value)
                return string.Empty;
            else return Utility.CleanDate(effectDate.ToString());

        }
        /// <summary>
        /// Returns at most one row: the row with R = 0 and the earliest DueDt on or after
        /// renewalDt, together with its EffectDt.
        /// </summary>
        public DataSet getTopRenewalList(string acmastID, string renewalDt)
        {
            string sql = "SELECT TOP 1 DueDt,EFFECTDT FROM LimitCCLDet " + Settings.dbNoLockString +
                " WHERE R = 0 AND AcmastId ='" + EscapeSql(acmastID) + "' AND DUEDT >='" + EscapeSql(renewalDt) + "' ORDER BY DueDt";


            DataSet dataset;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                dataset = dataBase.ExecuteDataset(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            return dataset;
        }
        /// <summary>
        /// Latest EffectDt among rows with R = 0, DueDt up to maxDueDate and the extra predicate.
        /// Unlike getMaxDueDt, the value is returned as the provider's raw ToString text without
        /// CleanDate.
        /// </summary>
        public string getMaxEffectDt(string acmastID, string maxDueDate, string filterCondiString)
        {
            string sql = "SELECT MAX(EffectDt) AS EffectDt FROM LimitCCLDet " + Settings.dbNoLockString +
                " WHERE R = 0 AND AcmastId ='" + EscapeSql(acmastID) + "' AND DueDt <='" + EscapeSql(maxDueDate) + "' AND " + filterCondiString;

            object effectDate;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                effectDate = dataBase.ExecuteScalar(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }
            if (effectDate == null || effectDate == DBNull.Value)
                return string.Empty;
            else return effectDate.ToString();

        }
        /// <summary>
        /// Counts detail rows for the account with no FactAcmastId. COUNT returns a number even
        /// when no rows match, so zero rows give 0 and false, and one or more rows give true.
        /// </summary>
        public bool isCCLRenewed(string acmastId)
        {
            string sql = "SELECT COUNT(limitcclmastid) As TotRec FROM limitccldetall " +
                " WHERE Acmastid ='" + EscapeSql(acmastId) + "' AND FACTACMASTID IS NULL";

            object dt;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                dt = dataBase.ExecuteScalar(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }

            int count = (dt == null ? 0 : int.Parse(dt.ToString()));
            if (count < 1)
                return false;
            else return true;

        }
        /// <summary>
        /// ExecuteScalar keeps only the first column of the first row. With no ORDER BY, if several
        /// rows share this FactAcmastId, the database decides which DueDt is returned.
        /// </summary>
        public string getCCLMastRepayDt(string acmastId)
        {
            string sql = "SELECT DueDt FROM LimitCCLDetAll WHERE FactAcmastId ='" + EscapeSql(acmastId) + "'";

            object dt;
            DataBase dataBase = new DataBase();

            IDbConnection conn = dataBase.GetConnection();
            try
            {
                dt = dataBase.ExecuteScalar(conn, CommandType.Text, sql);
            }
            finally
            {
                if (conn != null) conn.Dispose();
            }

            return (dt == null ? string.Empty : Utility.CleanDate(dt.ToString()));
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal, for example a'b
        /// becomes a''b. A null input returns null, and C# concatenation turns that into an empty
        /// literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
