/*
 * Saves and reads LnVerifyMast rows and the LnVerifyDet lines tied to them. post runs FillLink
 * with the date from GetEntrydt, then prepares, tracks, updates and calls UpdateDataForHO on
 * LnVerifyMast inside one read-committed transaction, committing only if every step succeeds.
 * getLastLnVerifyMastID finds the row with the highest Tno for the active Phid with two queries on
 * one connection. The remaining methods return DataSets joined to Account, PartyList, AcSub and
 * PledgeGoldAll; single ids are quoted with sqlValue, while filter strings are inserted as SQL
 * text.
 */
using System;
using System.Data;
using Loan.DS;
using DataAccess;
using Common;

namespace Loan.DAL
{
    class LnVerifyMastDB
    {
        /// <summary>
        /// Unlike the other post methods in this layer, no duplicate check runs before saving.
        /// FillLink is called before prepareDsForUpdation. Returns true after commit; any failure
        /// propagates and the transaction is disposed without a commit.
        /// </summary>
        public Boolean post(LnVerifyMastDS lnVerifyMastDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    Utility.FillLink(lnVerifyMastDS, "LnVerifyMast", "LnVerifyMastId", dataBase.GetEntrydt());
                    dataBase.prepareDsForUpdation(lnVerifyMastDS, "LnVerifyMast", entry);
                    dataBase.TrackUpdate(lnVerifyMastDS, entry, tran, "LnVerifyMast", "LnVerifyMastId");
                    dataBase.UpdateDataset(lnVerifyMastDS, entry, tran, "LnVerifyMast", "LnVerifyMastId");
                    dataBase.UpdateDataForHO(lnVerifyMastDS, entry, tran, "LnVerifyMast", "LnVerifyMastId");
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
        /// Loads the row whose LnVerifyMastId matches into the supplied DataSet; which tables are
        /// filled is decided by FillDatasetByID.
        /// </summary>
        public void fillByID(LnVerifyMastDS lnVerifyMastDS, string lnVerifyMastId)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(lnVerifyMastDS, conn, "LnVerifyMastId", lnVerifyMastId);
            }
        }

        /// <summary>
        /// The inner join on Account through AcHeadId returns nothing when that account row is
        /// missing; AcActId comes from Account alongside the LnVerifyMast columns.
        /// </summary>
        public DataSet getByLnVerifyMastID(string lnVerifyMastId)
        {
            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;
            myCommandString = "SELECT LnVerifyMast.LnVerifyMastID, LnVerifyMast.LocID, LnVerifyMast.SecID, LnVerifyMast.Dt," +
                              "LnVerifyMast.PartyMastId,LnVerifyMast.Remark,LnVerifyMast.AcHeadId, LnVerifyMast.StatusDt,Account.AcActId," +
                              "LnVerifyMast.mid " +
                              " FROM LnVerifyMast " + Settings.dbNoLockString +
                              " INNER JOIN Account " + Settings.dbNoLockString +
                              " ON LnVerifyMast.AcHeadId = Account.AcmastId " +
                              " WHERE LnVerifyMast.R = 0 AND LnVerifyMast.T = 0 " +
                              " AND LnVerifyMast.LnVerifyMastID ='" + sqlValue(lnVerifyMastId) + "'";

            dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;


        }

        /// <summary>
        /// First takes MAX(Tno) over live rows for the active Phid and the caller's condition, then
        /// looks up the LnVerifyMastId with that Tno under the same filters. Returns empty when no
        /// row matches. Example: Tnos 3, 8 and 5 give 8, and the id of the row with Tno 8 is
        /// returned.
        /// </summary>
        public string getLastLnVerifyMastID(string paraCondiString)
        {
            CompanyDB companyDB = new CompanyDB();
            string mySql;
            object obj;
            object paramObj;
            string retStr;
            DataBase dB;
 
            mySql = "SELECT MAX(Tno) AS Tno From LnVerifyMast " +
                      Settings.dbNoLockString +
                      " WHERE R = 0 " +
                      " AND Phid ='" + Settings.companyInfo.ActivePHID +
                      "' AND " + paraCondiString;

            paramObj = null;
            retStr = string.Empty;

            dB = new DataBase();

            using (IDbConnection conn = dB.GetConnection())
            {
                obj = dB.ExecuteScalar(conn, CommandType.Text, mySql);
                // MAX over no rows returns a NULL value rather than no row, so DBNull is tested as
                // well as null, and the second query is then skipped.
                if (obj == null || obj == DBNull.Value)
                {
                    paramObj = null;
                }
                else
                {
                    // The Tno found is embedded as quoted text; if two rows share it,
                    // ExecuteScalar returns the id from whichever row comes first.
                    mySql = "Select LnVerifyMastId From LnVerifyMast " +
                           Settings.dbNoLockString +
                           " Where Tno = '" + obj + "'" +
                           " AND R = 0 " +
                           " AND Phid ='" + Settings.companyInfo.ActivePHID +
                           "' AND " + paraCondiString;

                    paramObj = dB.ExecuteScalar(conn, CommandType.Text, mySql);
                }
            }

            // Both a skipped lookup and a null id end as an empty string.
            if (paramObj == null || paramObj == DBNull.Value)
            {
                retStr = string.Empty;
            }
            else
            {
                retStr = paramObj.ToString();
            }

            return retStr;
        }

        /// <summary>
        /// Both joins are inner, so a row lacking an Account or PartyList match is omitted; newest
        /// TNO first.
        /// </summary>
        public DataSet getLnVerifyMastList(string filterCondiString)
        {

            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT LnVerifyMast.LnVerifyMastID, LnVerifyMast.LocID, LnVerifyMast.SecID, LnVerifyMast.Dt, " +
                              "LnVerifyMast.PartyMastId,LnVerifyMast.Remark,LnVerifyMast.AcHeadId, LnVerifyMast.StatusDt, " +
                              "Account.Account,PartyList.Name " +
                              " FROM LnVerifyMast " + Settings.dbNoLockString +
                              " INNER JOIN Account " + Settings.dbNoLockString +
                              " ON LnVerifyMast.AcHeadId = Account.AcmastId " +
                              " INNER JOIN PartyList " + Settings.dbNoLockString +
                              " ON LnVerifyMast.PartyMastId = PartyList.PartyMastId " +
                              " WHERE LnVerifyMast.R = 0 AND LnVerifyMast.T = 0 AND " +
                              filterCondiString + " ORDER BY LnVerifyMast.TNO DESC";

            dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;

        }
        /// <summary>
        /// Finds LnVerifyMast rows that include the account through a live LnVerifyDet line; a row
        /// with several such lines for the account appears once per line.
        /// </summary>
        public DataSet getLnVerifyListByAcmastID(string acmastID)
        {

            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT LnVerifyMast.LnVerifyMastID, LnVerifyMast.Dt, LnVerifyMast.UN, LnVerifyMast.UC, LnVerifyMast.AP, PartyList.Name, PartyList.PartyNo " +

                              " FROM LnVerifyMast " + Settings.dbNoLockString +
                              " INNER JOIN  LnVerifyDet " + Settings.dbNoLockString +
                              " ON LnVerifyMast.LnVerifyMastID = LnVerifyDet.LnVerifyMastID AND LnVerifyDet.R = 0                   " +
                              " INNER JOIN PartyList " + Settings.dbNoLockString +
                              " ON LnVerifyMast.PartyMastId = PartyList.PartyMastId " +
                              " WHERE LnVerifyMast.R = 0 AND LnVerifyMast.T = 0 AND LnVerifyDet.AcmastId ='" + sqlValue(acmastID) + "'";

            dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;
        }



        /// <summary>
        /// The PledgeGoldAll join is on AcmastId only, so each detail line repeats once per
        /// PledgeGoldAll row of its account, and an account with none yields no lines.
        /// </summary>
        public DataSet getLnVerifyDetWithAddress(string filterConditions)
        {

            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT LnVerifyDet.LnVerifyDetID,LnVerifyDet.LocID,LnVerifyDet.LnVerifyMastID, LnVerifyDet.AcmastId, LnVerifyDet.IsVerified, AcSub.Account, AcSub.Name, " +
                              " PledgeGoldAll.PledgeGoldId,PledgeGoldAll.GoldDesc,PledgeGoldAll.GoldDescK, PledgeGoldAll.GrossWt, PledgeGoldAll.NetWt," +
                              "PledgeGoldAll.PuritWt, PledgeGoldAll.Amount " +
                              " FROM LnVerifyDet " + Settings.dbNoLockString +
                              " INNER JOIN AcSub " + Settings.dbNoLockString +
                              " ON LnVerifyDet.AcmastId = AcSub.AcMastId " +
                              " INNER JOIN PledgeGoldAll " + Settings.dbNoLockString +
                              " ON LnVerifyDet.AcmastId = PledgeGoldAll.AcmastId " +
                              " WHERE LnVerifyDet.R = 0 AND LnVerifyDet.T = 0 AND " + filterConditions;

            dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);

            }
            return myDataset;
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
