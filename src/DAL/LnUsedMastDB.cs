/*
 * Saves and reads loan usage items in LnUsedMast. post handles one item inside a read-committed
 * transaction: it prepares the DataSet, rejects a name held by another live row, records tracking,
 * copies the name into the log row, then calls UpdateDataset and UpdateDataForHO before
 * committing. The list methods wrap a caller-built predicate in fixed SELECT text, while the
 * lookups by account, voucher or usage id quote their argument through sqlValue. Each method makes
 * its own DataBase and runs its query inside its own connection using block.
 */
using System;
using System.Data;
using Loan.DS;
using DataAccess;
using Common;

namespace Loan.DAL
{
    class LnUsedMastDB
    {
        /// <summary>
        /// Returns true only after commit; any failure, including a duplicate name, propagates as
        /// an exception, so callers never see false. Row 0 of both LnUsedMast and LogMast is read,
        /// so each table needs at least one row.
        /// </summary>
        public Boolean post(LnUsedMastDS lnUsedMastDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                // Runs before the connection and transaction exist, so whatever it sets on the
                // LnUsedMast rows is already in place when the name check reads row 0.
                dataBase.prepareDsForUpdation(lnUsedMastDS, "LnUsedMast", entry);
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    // Only the first LnUsedMast row is checked for a duplicate name.
                    if (!validateName(lnUsedMastDS.Tables["LnUsedMast"].Rows[0], entry, tran, dataBase))
                        throw new Exception("DUPLICATE LOAN USAGE TRACK ITEM NAME");

                    dataBase.TrackUpdate(lnUsedMastDS, entry, tran, "LnUsedMast", "LnUsedMastID");
                    // Copies the item name into the first LogMast row so the log entry carries the
                    // saved name.
                    lnUsedMastDS.Tables["LogMast"].Rows[0]["LogDesc"] = lnUsedMastDS.Tables["LnUsedMast"].Rows[0]["Name"];
                    dataBase.UpdateDataset(lnUsedMastDS, entry, tran, "LnUsedMast", "LnUsedMastId");
                    dataBase.UpdateDataForHO(lnUsedMastDS, entry, tran, "LnUsedMast", "LnUsedMastId");
                    // Reached only if every step above succeeded; on an exception the finally
                    // block disposes the transaction without a commit.
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (tran != null) tran.Dispose();
            }
        }

        /// <summary>
        /// Loads the row whose LnUsedMastId matches into the supplied DataSet; which tables are
        /// filled is decided by FillDatasetByID.
        /// </summary>
        public void fillByID(LnUsedMastDS lnUsedMastDS, string lnUsedMastId)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(lnUsedMastDS, conn, "LnUsedMastId", lnUsedMastId);
            }
        }

        /// <summary>
        /// Passes when the name is empty or unused. For a new entry any match fails; for an edit a
        /// match fails only if it has a different id. Example: editing id 7 passes when the lookup
        /// returns 7 and fails when it returns 9.
        /// </summary>
        private Boolean validateName(DataRow myLnUsedMastRow, EntryEnum entry, IDbTransaction tran, DataBase dataBase)
        {
            Boolean flag = true;
            if (myLnUsedMastRow["Name"].ToString() != string.Empty)
            {
                // The lookup uses the name after Utility.CleanString.
                string lnUsedMastId = getLnUsedMastIdByName(Utility.CleanString(myLnUsedMastRow["Name"].ToString()));
                if (lnUsedMastId != null && lnUsedMastId != string.Empty)
                {
                    if (entry == EntryEnum.New)
                        flag = false;
                    else
                        if (lnUsedMastId != myLnUsedMastRow["LnUsedMastId"].ToString())
                            flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns the LnUsedMastId of a row with R = 0 whose Name equals name, or an empty string
        /// when none matches; it runs on its own connection, not inside the caller's transaction.
        /// </summary>
        private string getLnUsedMastIdByName(string name)
        {
            DataBase dataBase = new DataBase();
            string mySql;
            object retObject;

            mySql = " SELECT LnUsedMast.LnUsedMastId FROM LnUsedMast " +
                    Settings.dbNoLockString +
                    " WHERE LnUsedMast.R = 0 " +
                    " AND LnUsedMast.Name = '" + name + "'";

            using (IDbConnection conn = dataBase.GetConnection())
            {
                retObject = dataBase.ExecuteScalar(conn, CommandType.Text, mySql);
            }

            // ExecuteScalar gives null when no row matches; mapping that to empty makes
            // validateName treat the name as free.
            if (retObject == null) return string.Empty;

            return retObject.ToString();
        }

        /// <summary>
        /// The inner join matches LnUsedClassCode to PlCodeMast.StrCode under the fixed entity id
        /// and type in the ON clause, so an item without such a PlCodeMast row is left out.
        /// </summary>
        public DataSet getLnUsedMastNameList(string filterConditions)
        {


            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT LnUsedMast.LnUsedMastID, LnUsedMast.Name, LnUsedMast.LnUsedClassCode, PlCodeMast.PlCodeNAME As LnUsedClassCodeName " +
                                   " FROM LnUsedMast " + Settings.dbNoLockString +
                                   " INNER JOIN PlCodeMast " + Settings.dbNoLockString +
                                   " ON LnUsedMast.LnUsedClassCode = PlCodeMast.StrCode " +
                                   " AND PlCodeMast.PlEntityID = '#LNLUC' AND PlCodeMast.Type = 2 " +
                                   " WHERE LnUsedMast.R = 0 AND LnUsedMast.T = 0 AND " + filterConditions + " ORDER BY LnUsedMast.Name";
            dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;


        }


        /// <summary>
        /// Same filter and ordering as getLnUsedMastNameList but without the class join, so items
        /// with no matching class code still appear.
        /// </summary>
        public DataSet getLnUsedMastNames(string filterConditions)
        {
            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT LnUsedMast.LnUsedMastID, LnUsedMast.Name FROM LnUsedMast " + Settings.dbNoLockString +
                              " WHERE LnUsedMast.R = 0 AND LnUsedMast.T = 0 AND " + filterConditions + " ORDER BY LnUsedMast.Name";

            dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;
        }

        /// <summary>
        /// For one account, sums Dr minus Cr per usage item, tool and source combination and keeps
        /// only non-zero balances. Example: Dr 500 and Cr 200 gives BALANCE 300; Dr 500 and Cr 500
        /// gives 0 and the group is dropped, as is a group whose sums are null.
        /// </summary>
        public DataSet getPendingLnUsedDetTrackList(string acmastID)
        {
            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT LnUsedMastID, LnToolMastID,LnUsedMastName, LnToolName,LnSourceId,LnSource, " +
                              " ISNULL(SUM(Dr)-SUM(Cr),0) AS BALANCE " +
                              " FROM VoLnUsedTrackView " + Settings.dbNoLockString +
                              " WHERE VoLnUsedTrackView.AcSubId ='" + sqlValue(acmastID) +
                              "' GROUP BY LnUsedMastID,LnUsedMastName,LnToolMastID,LnToolName,LnSourceId,LnSource" +
                              "  HAVING ISNULL(SUM(Dr)-SUM(Cr),0) <> 0 " +
                              " ORDER BY LnUsedMastName";

            dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;
        }



        /// <summary>
        /// Returns the ungrouped Cr rows the view holds for one voucher.
        /// </summary>
        public DataSet getLnUsedTrackListByVoMastId(string voMastID)
        {
            
            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT LnUsedMastID, LnToolMastID, Cr, LnUsedMastName, LnToolName,LnSourceId,LnSource " +
                              " FROM VoLnUsedTrackView " + Settings.dbNoLockString +
                              " WHERE   VoLnUsedTrackView.VomastId ='" + sqlValue(voMastID) + "'";


            dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;
        }

        /// <summary>
        /// True when at least one live VoLnUsedDet row links the account to the usage item; only
        /// existence is tested and the id found is discarded.
        /// </summary>
        public bool isCropTranFound(string acsubid, string lnUsedMastID)
        {
            string mySql;
            object obj;
            DataBase dB;

            mySql = "SELECT VoLnUsedDetID FROM VoLnUsedDet " + Settings.dbNoLockString +
                        " WHERE R = 0 AND T = 0 AND " +
                        " LnUsedMastID = '" + sqlValue(lnUsedMastID) + "' AND AcSubId = '" + sqlValue(acsubid) + "'";

            dB = new DataBase();

            using (IDbConnection conn = dB.GetConnection())
            {
                obj = dB.ExecuteScalar(conn, CommandType.Text, mySql);
            }

            return ((obj != null && obj != DBNull.Value) ? true : false);
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one SQL string literal, e.g. ab'c
        /// becomes ab''c; null stays null and concatenates as empty text.
        /// </summary>
        private static string sqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
