/*
 * Maintains PledgeVl rows, which hold vehicle details per account, and queries them. post opens a
 * read-committed transaction, rejects a second live row for the same account and maturity date,
 * then prepares, tracks, updates and calls UpdateDataForHO on PledgeVl before committing. Rows
 * link to earlier rows through ParentId: several queries exclude any row that a live row names as
 * its parent, so only the last link of each chain is listed, and getTotRefRec counts those
 * references. Single values are quoted with sqlValue, while filter, date and order strings are
 * inserted as SQL text the caller builds.
 */
using System;
using System.Data;
using Loan.DS;
using DataAccess;
using Common;

namespace Loan.DAL
{
    class LnVLTaxMastDB
    {
        /// <summary>
        /// The first PledgeVL row is validated before prepareDsForUpdation runs, so the check sees
        /// the row as the caller filled it. Returns true only after commit; otherwise the exception
        /// propagates and the transaction is disposed without a commit.
        /// </summary>
        public Boolean post(LnVLTaxMastDS lnVLTaxMastDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    if (!validatePledgeVL(lnVLTaxMastDS.Tables["PledgeVL"].Rows[0], entry, tran, dataBase))
                        throw new Exception("DUPLICATE RENEWAL ENTRY");

                    dataBase.prepareDsForUpdation(lnVLTaxMastDS, "PledgeVl", entry);
                    dataBase.TrackUpdate(lnVLTaxMastDS, entry, tran, "PledgeVl", "PledgeVlId");
                    dataBase.UpdateDataset(lnVLTaxMastDS, entry, tran, "PledgeVl", "PledgeVlId");
                    dataBase.UpdateDataForHO(lnVLTaxMastDS, entry, tran, "PledgeVl", "PledgeVlId");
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

        public void fillByID(LnVLTaxMastDS lnVLTaxMastDS, string pledgeVlId)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(lnVLTaxMastDS, conn, "PledgeVlId", pledgeVlId);
            }
        }

        /// <summary>
        /// Fails when another live row has the same AcmastId and MatDt. A new entry fails on any
        /// match; an edit fails only when the match has a different PledgeVLId. Example: editing
        /// row A passes if the lookup returns A and fails if it returns B.
        /// </summary>
        private Boolean validatePledgeVL(DataRow myPledgeVLRow, EntryEnum entry, IDbTransaction tran, DataBase dataBase)
        {
            Boolean flag = true;

            string pledgeVlID = getPledgeVlID(myPledgeVLRow["AcmastId"].ToString(), myPledgeVLRow["MatDt"].ToString(), tran, dataBase);
            if (pledgeVlID != null && pledgeVlID != string.Empty)
            {
                if (entry == EntryEnum.New)
                    flag = false;
                else
                    if (pledgeVlID != myPledgeVLRow["PledgeVLId"].ToString())
                        flag = false;
            }

            return flag;
        }

        /// <summary>
        /// Runs inside the caller's transaction, so it sees rows written earlier in it; MatDt
        /// passes through Utility.CleanDate before being quoted. When nothing matches ExecuteScalar
        /// yields null, which validatePledgeVL reads as no duplicate.
        /// </summary>
        private string getPledgeVlID(string acmastid, string matDt, IDbTransaction tran, DataBase dataBase)
        {
            string strPledgeVlID;
            string commandString;

            commandString = "SELECT PledgeVLId FROM PledgeVL " + Settings.dbNoLockString +
                            " WHERE R = 0 AND  acmastid ='" + sqlValue(acmastid) +
                            "' AND MatDt ='" + Utility.CleanDate(matDt) + "'";

            strPledgeVlID = (string)dataBase.ExecuteScalar(tran, CommandType.Text, commandString);
            return strPledgeVlID;
        }

        /// <summary>
        /// Returns every column of the live row with this id.
        /// </summary>
        public DataSet getentityproperty(string pledgeVlId)
        {

            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT PledgeVl.* FROM PledgeVl " + Settings.dbNoLockString +
                              " WHERE PledgeVl.R = 0 AND PledgeVl.PledgeVlId ='" + sqlValue(pledgeVlId) + "'";

            dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }
            //returning dataset            
            return myDataset;

        }

        /// <summary>
        /// Lists rows that have no FactAcmastId, with account fields from AcSub, newest TNO first;
        /// a row whose account has no AcSub entry is dropped by the inner join.
        /// </summary>
        public DataSet getLnVLTaxMastRenewalList(string filterConditions)
        {


            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT PledgeVl.PledgeVlID,PledgeVl.Dt, PledgeVl.Model, " +
                              "PledgeVl.VehicleNo,PledgeVl.Vehiclename, PledgeVl.MatDt, AcSub.AcPfix, AcSub.Account, AcSub.AcParentName,AcSub.Name " +
                              " FROM PledgeVl " + Settings.dbNoLockString +
                              " INNER JOIN  AcSub " + Settings.dbNoLockString +
                              " ON PledgeVl.AcmastId = AcSub.AcMastId " +
                              " WHERE PledgeVl.R = 0 AND PledgeVl.FactAcmastId IS NULL " +
                              " AND " + filterConditions + " ORDER BY PledgeVl.TNO DESC";


            dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;
        }

        /// <summary>
        /// Unlike getentityproperty, this applies no R filter and no table hint, so the row is
        /// returned whatever its R value.
        /// </summary>
        public DataSet getByPledgeVLID(string pledgeVLID)
        {
            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;
            myCommandString = "SELECT PledgeVl.* FROM PledgeVl WHERE PledgeVlId = '" + sqlValue(pledgeVLID) + "'";

            dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;


        }

        /// <summary>
        /// Counts live rows that name this id as ParentID. COUNT always returns a row, so the
        /// scalar is 0 rather than null when nothing refers back.
        /// </summary>
        public int getTotRefRec(string pledgeVlId)
        {
            string myCommandString;
            int totCount;
            DataBase dataBase;
            myCommandString = "SELECT Count(ParentId) as TotRef FROM PledgeVL WHERE ParentID ='" + sqlValue(pledgeVlId) + "' AND R = 0";

            dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                totCount = (int)dataBase.ExecuteScalar(conn, CommandType.Text, myCommandString);
            }

            return totCount;
        }

        /// <summary>
        /// Lists end-of-chain rows for accounts with IsClosed = 0, with address fields from
        /// LoanViewAll and language-specific fields from AcSubK where present.
        /// </summary>
        public DataSet getLnVLTaxMastStatus(string filterCondiString, string dtCondiString, string orderString)
        {
            // Null, empty or the placeholder 1=1 are treated as no ordering given and replaced by
            // the LoanViewAll columns BrPfix, PrintOrder, Pfix, Vcno, Sfix.
            if (orderString == null || orderString == string.Empty || orderString == "" || orderString == "1=1")
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";

            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            // The LEFT JOIN keeps rows with no AcSubK match, leaving those columns null; a match
            // needs Lang equal to the current language and PartyLang null or equal to it. The NOT
            // IN subquery drops any row that a live row names as ParentId.
            myCommandString = "SELECT PledgeVL.*, LoanViewAll.Account, LoanViewAll.Name,LoanViewAll.Prelation, LoanViewAll.Pname, " +
                              "LoanViewAll.DoorNo, LoanViewAll.Add1, LoanViewAll.Add2, LoanViewAll.Add3, LoanViewAll.Post, LoanViewAll.PinCode, " +
                              "LoanViewAll.salute, LoanViewAll.MemAcPfix, LoanViewAll.AcParentName, " +
                              "LoanViewAll.AcParentId, LoanViewAll.AcPfix, LoanViewAll.AcParentNameK, LoanViewAll.PartyNo, LoanViewAll.MemberNo, LoanViewAll.BrPfix, " +
                              "LoanViewAll.BrName, LoanViewAll.MemAcParentName,LoanViewAll.MobileNo, " +
                              " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK " +
                              " FROM  PledgeVL INNER JOIN LoanViewAll ON PledgeVL.AcmastId = LoanViewAll.AcMastId " +
                              " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                              " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                              " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' " +
                              " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "') " +
                              " WHERE PledgeVL.R = 0 AND PledgeVL.T = 0 AND LoanViewAll.IsClosed = 0  AND " +
                              filterCondiString + " AND " + dtCondiString +
                              " AND PledgeVL.PledgeVLID NOT IN " +
                              " (SELECT PledgeVL.PARENTID FROM PledgeVL where PledgeVL.parentid is not null  AND PledgeVL.R = 0) " +
                              " ORDER BY " + orderString;


            dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }

            return myDataset;
        }

        /// <summary>
        /// Returns id and VehicleNo for live rows matching the filter, using the same end-of-chain
        /// test as getLnVLTaxMastStatus without the account joins.
        /// </summary>
        public DataSet getParentRefByCondi(string filterCondiString)
        {

            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT PledgeVLid,VehicleNo " +
                              " FROM PledgeVl " + Settings.dbNoLockString +
                              " WHERE PledgeVl.R = 0 AND " +
                              filterCondiString + " AND PledgeVlId NOT IN " +
                              "(SELECT PARENTID FROM PledgeVl where parentid is not null AND R = 0)";

            dataBase = new DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }


            return myDataset;
        }

        /// <summary>
        /// Both AcmastId and FactAcmastId must equal the argument, so a row whose FactAcmastId is
        /// null or differs is not returned.
        /// </summary>
        public DataSet getVehicleProperty(string factAcmastid)
        {
            string myCommandString;
            DataSet myDataset;
            DataBase dataBase;

            myCommandString = "SELECT AcmastId, VehicleNo, FaceValue, ChaseNo, EngineNo, BillNo, Amount, SalesTax, Remark, Model, VehicleName, MatDt, Dt, FactAcmastId, RcptNo " +
                              " FROM PledgeVL " + Settings.dbNoLockString +
                              " WHERE R = 0 AND ACMASTID ='" + sqlValue(factAcmastid) +
                              "' AND FACTACMASTID ='" + sqlValue(factAcmastid) + "'";


            dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                myDataset = dataBase.ExecuteDataset(conn, CommandType.Text, myCommandString);
            }


            return myDataset;
        }

        /// <summary>
        /// Returns the id of the latest live row for the account dated on or before dt, or empty
        /// when none. A non-null pledgeVLId excludes that row so an edited row does not find
        /// itself. Example: rows dated day 1, 5 and 9 with dt at day 6 return the day 5 row.
        /// </summary>
        public string getTopPledgeVLID(string acmastid, string dt, string pledgeVLId)
        {
            string mySql;
            object retObject;
            DataBase dB;


            mySql = "SELECT TOP 1 PledgeVLId FROM PledgeVL " +
                        Settings.dbNoLockString +
                        " WHERE R = 0 AND " +
                        " ACMASTID ='" + sqlValue(acmastid) + "' AND DT <='" + sqlValue(dt) + "'";

            if (pledgeVLId != null)
            {
                mySql = mySql + " AND PledgeVLId <>'" + sqlValue(pledgeVLId) + "'" ;
            }

            dB = new DataBase();
            using (IDbConnection conn = dB.GetConnection())
            {
                // ORDER BY is appended only here so it follows the optional exclusion clause; TOP
                // 1 with DT DESC takes the most recent date, and which of two rows with equal
                // dates wins is left to the server.
                retObject = dB.ExecuteScalar(conn, CommandType.Text, mySql + " ORDER BY DT DESC");
            }

            // Null and DBNull both map to an empty string.
            return ((retObject != null && retObject != DBNull.Value) ? retObject.ToString() : string.Empty);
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
