/*
 * Saves additional sanction records for a loan account, keeps the account's total sanctioned
 * amount in step with them, and reads those records back. post first works out how much the total
 * must change, then writes the dataset and that change inside one transaction. Because they share
 * that transaction, the record and the total are committed together. The read methods each open
 * their own connection, run one query with quotes doubled by EscapeSql, and dispose the connection
 * before returning. They read only rows with R = 0; the amount lookup and the by-account lookup
 * also require T = 0.
 */
using System;
using System.Data;
using DataAccess;
using Common;
using Loan.DS;

namespace Loan.DAL
{
    class LnAddsancMDB
    {
        /// <summary>
        /// Expects at least one row in the LnAddsancM table, and only row 0 supplies the amount and
        /// the account. Returns true after Commit; on failure the exception is rethrown instead.
        /// </summary>
        public bool post(LnAddsancMDS lnAddsancMDS, EntryEnum entry)
        {
            decimal paraTotSanAmt = new decimal(0);
            // The delta is worked out before the transaction opens, because the Edit case must
            // read the stored amount before UpdateDataset overwrites it. Any other entry value
            // leaves the delta at zero.
            switch (entry)
            {
                case EntryEnum.Original:
                    paraTotSanAmt = decimal.Parse(lnAddsancMDS.Tables["LnAddsancM"].Rows[0]["SancAmt"].ToString());
                    break;
                case EntryEnum.Edit:
                    decimal paraTotSancAmt = getLnAddSancAmt(lnAddsancMDS.Tables["LnAddsancM"].Rows[0]["AcmastId"].ToString(), lnAddsancMDS.Tables["LnAddsancM"].Rows[0]["LnAddsancMId"].ToString());
                    decimal paraCurSancAmt = decimal.Parse(lnAddsancMDS.Tables["LnAddsancM"].Rows[0]["SancAmt"].ToString());
                    // This gives the new amount minus the stored one. For example, stored 5000 and
                    // new 8000 give (5000 - 8000) * -1 = 3000, which is added to the total. With
                    // no stored row, getLnAddSancAmt returns 0 and the whole new amount is added.
                    paraTotSanAmt = (paraTotSancAmt - paraCurSancAmt) * -1;
                    break;
                case EntryEnum.Delete:
                    // A delete takes the full amount held in the dataset row off the total.
                    paraTotSanAmt = decimal.Parse(lnAddsancMDS.Tables["LnAddsancM"].Rows[0]["SancAmt"].ToString()) * -1;
                    break;
            }


            DataBase dataBase = new DataBase();
            IDbTransaction transaction = null;
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    transaction = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    // The dataset updates and the total update all use one transaction, so if any
                    // of them throws, Commit is never reached.
                    dataBase.prepareDsForUpdation(lnAddsancMDS, "lnAddsancM", entry);
                    dataBase.TrackUpdate(lnAddsancMDS, entry, transaction, "lnAddsancM", "lnAddsancMId");
                    dataBase.UpdateDataset(lnAddsancMDS, entry, transaction, "lnAddsancM", "lnAddsancMId");
                    dataBase.UpdateDataForHO(lnAddsancMDS, entry, transaction, "lnAddsancM", "lnAddsancMId");

                    LoanMastDB loanMastDB = new LoanMastDB();
                    loanMastDB.updateTotSancAmt(transaction, lnAddsancMDS.Tables["LnAddsancM"].Rows[0]["AcmastId"].ToString(), paraTotSanAmt);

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
                // This runs whether or not Commit was reached; the connection itself is closed by
                // the using block.
                if (transaction != null) transaction.Dispose();
            }
        }
        public void fillByID(LnAddsancMDS lnAddsancMDS, string lnAddsancMId)
        {
            DataBase dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(lnAddsancMDS, conn, "lnAddsancMId", lnAddsancMId);
            }
        }
        public DataSet getentityproperty(string lnAddsancMId)
        {

            // EscapeSql doubles any single quote so that the id stays inside the quoted literal.
            string sql = "SELECT lnAddsancM.* FROM lnAddsancM " + Settings.dbNoLockString +
                                " WHERE lnAddsancM.R = 0 " +
                                " AND lnAddsancM.lnAddsancMId ='" + EscapeSql(lnAddsancMId) + "'";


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
        public DataSet getLnAddSancMList(string filterConditions)
        {


            // filterConditions is appended after AND as raw SQL, so callers must pass a complete
            // predicate with their own values already quoted. Rows come back newest first by TNO.
            string sql = "SELECT lnAddsancM.lnAddsancMId, lnAddsancM.Dt,lnAddsancM.SancAmt" +
                                ", LoanViewAll.AcPfix, LoanViewAll.Account, LoanViewAll.Name " +
                                "FROM lnAddsancM " + Settings.dbNoLockString +
                                " INNER JOIN  LoanViewAll " + Settings.dbNoLockString +
                                " ON lnAddsancM.AcmastId = LoanViewAll.AcMastId " +
                                " WHERE lnAddsancM.R = 0 AND " + filterConditions +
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
        /// Returns the saved SancAmt of one record, or 0 when no row matches or the value is null.
        /// For example, a record whose R or T flag is set yields 0.
        /// </summary>
        private decimal getLnAddSancAmt(string acmastID, string lnAddsancMId)
        {
            string sql = "SELECT SancAmt FROM LnAddsancM " + Settings.dbNoLockString +
                      " WHERE AcmastId ='" + EscapeSql(acmastID) + "' AND LnAddsancMId ='" + EscapeSql(lnAddsancMId) + "' AND R = 0 AND T = 0";

            object limitAmount = 0;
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
            return (limitAmount == null || limitAmount == DBNull.Value) ? 0 : decimal.Parse(limitAmount.ToString());
        }

        /// <summary>
        /// Returns the account's active records in date order, oldest first.
        /// </summary>
        public DataSet getLnSancAddMByAcmastID(string acmastID)
        {
            string sql = "SELECT LnAddSancMId,dt,SancAmt,mid,acmastid,acparentid,UN FROM LnAddSancM " + Settings.dbNoLockString +
                " WHERE R = 0 AND T = 0 AND AcmastId ='" + EscapeSql(acmastID) + "' ORDER BY Dt";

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
        /// Doubles single quotes, so a'b becomes a''b; null passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
