/*
 * Saves and reads SecurityOut records. post checks the first SecurityOut row and then, inside one
 * ReadCommitted transaction, runs FillLink, prepareDsForUpdation, TrackUpdate, UpdateDataset and
 * UpdateDataForHO in that order. For security type "#DL" it also rewrites PLEDGEDP rows from a
 * second dataset before it commits. The other methods each open their own connection, query
 * SecurityOut rows (mostly with R = 0 and T = 0) and return a DataSet, an id string or an integer
 * flag. The only shared state is the DataBase instance and transaction that post passes into
 * validateAccountNumber and getSecurityOutID.
 */
using System;
using Share.UTILITY;
using System.Data;
using System.Data.SqlClient;
using Common;
using DataAccess;

namespace Loan.DAL
{
    internal class LnSecurityOutDB
    {
        /// <summary>
        /// For callers with no release data; the null third argument skips the PLEDGEDP loop.
        /// </summary>
        public bool post(DataSet lnSecurityOutDS, EntryEnum entry)
        {
            return post(lnSecurityOutDS, entry, null);
        }

        /// <summary>
        /// Returns true only after Commit. Any exception is rethrown before Commit is reached, and
        /// the transaction object is disposed in finally either way.
        /// </summary>
        public bool post(DataSet lnSecurityOutDS, EntryEnum entry, DataSet tempReleaseds)
        {
            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            IDbTransaction _myTran = null;

            try
            {
                // The type and the account check use only the first SecurityOut row; an empty
                // table throws here, before any connection is opened.
                DataRow row = lnSecurityOutDS.Tables["SecurityOut"].Rows[0];
                string securityType = row["SecurityType"].ToString();

                using (IDbConnection conn = myDataBase.GetConnection())
                {
                    // BeginTransaction needs the connection from GetConnection to be open already;
                    // every later write uses _myTran.
                    _myTran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    // A "#DL" row skips the existing-record check, so it is not rejected when the
                    // account already has a SecurityOut record.
                    if (securityType != "#DL")
                    {
                        if (validateAccountNumber(lnSecurityOutDS.Tables["SecurityOut"].Rows[0], entry, _myTran, myDataBase) == false)
                        {
                            throw new Exception("DUPLICATE ACCOUNT NUMBER,SECURIY ITEMS ALREADY RELEASED");
                        }
                    }

                    // FillLink runs on the SecurityOutId column before the dataset is prepared and
                    // written. The four DataBase calls that follow share _myTran, so tracking, the
                    // row write and UpdateDataForHO commit or fail together.
                    Common.Utility.FillLink(lnSecurityOutDS, "SecurityOut", "SecurityOutId", myDataBase.GetEntrydt());
                    myDataBase.prepareDsForUpdation(lnSecurityOutDS, "SecurityOut", entry);
                    myDataBase.TrackUpdate(lnSecurityOutDS, entry, _myTran, "SecurityOut", "SecurityOutId");
                    myDataBase.UpdateDataset(lnSecurityOutDS, entry, _myTran, "SecurityOut", "SecurityOutId");
                    myDataBase.UpdateDataForHO(lnSecurityOutDS, entry, _myTran, "SecurityOut", "SecurityOutId");

                    // DL Permanent Release Link Null/UpDate
                    if (row["SecurityType"].ToString() == "#DL" && tempReleaseds != null)
                    {
                        // Edt is cleaned once and stamped on every PLEDGEDP row this call changes.
                        string edt = Common.Utility.CleanDateTime(row["Edt"].ToString());
                        string cmdText;
                        foreach (DataRow rToTPDBUpdate in tempReleaseds.Tables[0].Rows)
                        {
                            // Only temp-release rows that carry a ReleaseDt are rewritten; rows
                            // with a null ReleaseDt are left as they are.
                            if (!rToTPDBUpdate.IsNull("ReleaseDt"))
                            {
                                // Delete clears RELEASEDT and SECURITYOUTID. Add and other entries
                                // set that row's RELEASEDT and link it to this record's
                                // SecurityOutId.
                                if(entry == EntryEnum.Delete)
                                {
                                    cmdText = "UPDATE PLEDGEDP SET RELEASEDT = null,EDT ='" + edt + "',SECURITYOUTID =null " +
                                    " WHERE PledgeDPId ='" + cleanSqlValue(rToTPDBUpdate["PledgeDPId"]) + "'";
                                }
                                else
                                {
                                    cmdText = "UPDATE PLEDGEDP SET RELEASEDT ='"
                                      + Common.Utility.CleanDate(rToTPDBUpdate["RELEASEDT"].ToString()) + "',EDT ='" + edt + "',SECURITYOUTID ='" + cleanSqlValue(row["SecurityOutId"]) +
                                      "' WHERE PledgeDPId ='" + cleanSqlValue(rToTPDBUpdate["PledgeDPId"]) + "'";
                                }                        
                                // Runs on _myTran, so the PLEDGEDP changes commit together with
                                // the SecurityOut save.
                                myDataBase.ExecuteNonQuery(_myTran, CommandType.Text, cmdText);
                            }
                        }
                    }


                    _myTran.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (_myTran != null)
                {
                    _myTran.Dispose();
                }
            }
        }

        /// <summary>
        /// Fills the caller's dataset in place by SecurityOutId and returns nothing.
        /// </summary>
        public void fillByID(DataSet lnSecurityOutDS, string securityOutId)
        {
            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataBase.FillDatasetByID(lnSecurityOutDS, conn, "SecurityOutId", securityOutId);
            }
        }

        /// <summary>
        /// An Add fails when any SecurityOut row with R = 0 and T = 0 already exists for the same
        /// AcmastId. Any other entry fails only when the found row has a different SecurityOutId:
        /// editing A while A is found passes, but editing B while A is found fails. When no row is
        /// found, the entry is valid.
        /// </summary>
        private bool validateAccountNumber(DataRow mySecurityOutRow, EntryEnum entry, IDbTransaction tran, DataAccess.DataBase dataBase)
        {
            bool isValid = true;
            string securityOutID = getSecurityOutID(mySecurityOutRow["AcmastId"].ToString(), tran, dataBase);
            if (securityOutID != null && securityOutID != string.Empty)
            {
                if (entry == EntryEnum.Add)
                {
                    isValid = false;
                }
                else if (securityOutID != mySecurityOutRow["SecurityOutId"].ToString())
                {
                    isValid = false;
                }
            }
            return isValid;
        }
        public DataSet getBySecurityOutID(string securityOutId)
        {
            string sqlCmd = "SELECT  SecurityOutID, LocID, PhID, MID, UN, UC, SecID, BillmastId, AcmastId, "
                + " AcHeadId, Dt, VomastId, IsSecuirtyOut" 
                + " FROM SecurityOut "
                + Settings.dbNoLockString + " WHERE R = 0 AND T = 0 AND " + " SecurityOutID ='" + cleanSqlValue(securityOutId) + "'";

            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            DataSet myDataset;
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataset = myDataBase.ExecuteDataset(conn, CommandType.Text, sqlCmd);
            }
            return myDataset;
        }
        /// <summary>
        /// Finds the highest Tno among SecurityOut rows with R = 0 for the active PHID that match
        /// paraCondiString; T is not tested here. A second query on the same connection then
        /// fetches the SecurityOutID with that Tno. Returns an empty string when either step finds
        /// nothing.
        /// </summary>
        public string getLastSecurityOutID(string paraCondiString)
        {
            DataAccess.CompanyDB companyDB = new DataAccess.CompanyDB();

            string sqlCmd = "SELECT MAX(Tno) AS Tno From SecurityOut " + Settings.dbNoLockString + " WHERE R = 0  AND Phid ='" +
                Settings.companyInfo.ActivePHID + "' AND " + paraCondiString;

            object objAdvNo;
            object objAdvID = null;
            string advID = string.Empty;

            DataAccess.DataBase _myDataBase = new DataAccess.DataBase();
            using (IDbConnection conn = _myDataBase.GetConnection())
            {
                objAdvNo = _myDataBase.ExecuteScalar(conn, CommandType.Text, sqlCmd);
                if (objAdvNo == null || objAdvNo == System.DBNull.Value)
                {
                    objAdvID = null;
                }
                else
                {
                    // paraCondiString is repeated so that the id lookup applies the same filter as
                    // the MAX(Tno) query.
                    sqlCmd = "SELECT SecurityOutID FROM  SecurityOut " + Settings.dbNoLockString + " Where Tno = '" + objAdvNo + "' AND R = 0 AND Phid ='" +
                        Settings.companyInfo.ActivePHID + "' AND " + paraCondiString;
                    objAdvID = _myDataBase.ExecuteScalar(conn, CommandType.Text, sqlCmd);
                }
            }

            if (objAdvID == null || objAdvID == System.DBNull.Value)
            {
                advID = string.Empty;
            }
            else
            {
                advID = objAdvID.ToString();
            }

            return advID;
        }
               
        /// <summary>
        /// Both joins are inner, so a SecurityOut row without a matching AcSub for AcmastId or
        /// Account for AcHeadId is left out. The newest Tno comes first.
        /// </summary>
        public DataSet getSecurityOutList(string filterCondiString)
        {
            string strCmd = "SELECT SecurityOut.SecurityOutID, SecurityOut.Dt, AcSub.Account, AcSub.Name, AcSub.AcPfix," +
            "Account.Account As AcParentName FROM SecurityOut " + Settings.dbNoLockString
            + " INNER JOIN AcSub " + Settings.dbNoLockString +
            " ON SecurityOut.AcmastId = AcSub.AcMastId INNER JOIN Account " + Settings.dbNoLockString +
            " ON SecurityOut.AcHeadId = ACCOUNT.aCMASTiD " +
            " WHERE SecurityOut.R = 0 AND SecurityOut.T = 0 AND " + filterCondiString +
            " ORDER BY SecurityOut.TNO DESC";
            DataAccess.DataBase myDataBase = new DataAccess.DataBase();
            DataSet myDataset;
            using (IDbConnection conn = myDataBase.GetConnection())
            {
                myDataset = myDataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return myDataset;
        }

        private string getSecurityOutID(string acmastID, IDbTransaction tran, DataAccess.DataBase dataBase)
        {
            string strBuf;
            string sqlCmd;
            sqlCmd = "SELECT SecurityOutId from SecurityOut " + Settings.dbNoLockString + " where R = 0 AND T = 0 " +
                "AND SecurityOut.AcmastId ='" + cleanSqlValue(acmastID) + "'";
            // Runs on the caller's transaction inside post. The result is cast to string, and null
            // or empty means no existing record for the account.
            strBuf = (string)dataBase.ExecuteScalar(tran, CommandType.Text, sqlCmd);
            return strBuf;
        }

        /// <summary>
        /// Returns IsSecuirtyOut of an R = 0, T = 0 SecurityOut row for the account, or 0 when
        /// there is none or the value is NULL. int.Parse throws if the stored text is not an
        /// integer.
        /// </summary>
        public int isSecurityOut(string acmastID)
        {
            string sqlCmd = "SELECT  IsSecuirtyOut FROM SecurityOut " + Settings.dbNoLockString + 
                " WHERE R = 0 AND T = 0 AND " + " AcmastId ='" + cleanSqlValue(acmastID) + "'";
            object objAdvOuted;
            DataAccess.DataBase _myDataBase = new DataAccess.DataBase();
            using (IDbConnection conn = _myDataBase.GetConnection())
            {
                objAdvOuted = _myDataBase.ExecuteScalar(conn, CommandType.Text, sqlCmd);
            }
            if (objAdvOuted != null && objAdvOuted != System.DBNull.Value)
            {
                return int.Parse(objAdvOuted.ToString());
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Added on 31/05/2018, Security Out valide for Market sale only
        /// </summary>
        /// <param name="acmastID"></param>
        /// <returns></returns>
        public int isSecurityOutByAuction(string acmastID)
        {
            // Same as isSecurityOut, but counts only rows whose OutModeId is "#H4".
            string sqlCmd = "SELECT  IsSecuirtyOut FROM SecurityOut " + Settings.dbNoLockString +
                " WHERE R = 0 AND T = 0 AND OutModeId ='#H4' AND " + " AcmastId ='" + cleanSqlValue(acmastID) + "'";
            object objAdvOuted;
            DataAccess.DataBase _myDataBase = new DataAccess.DataBase();
            using (IDbConnection conn = _myDataBase.GetConnection())
            {
                objAdvOuted = _myDataBase.ExecuteScalar(conn, CommandType.Text, sqlCmd);
            }
            if (objAdvOuted != null && objAdvOuted != System.DBNull.Value)
            {
                return int.Parse(objAdvOuted.ToString());
            }
            else
            {
                return 0;
            }    
        }

        /// <summary>
        /// Takes DataRow cells directly: the value is converted with ToString before each single
        /// quote is doubled, and null stays null.
        /// </summary>
        private static string cleanSqlValue(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }
    }
}
