/*
 * Reads and writes loan account data held in a LoanMastDS and in ad hoc DataSets. post and
 * postEntryMode save one account master and its child tables inside a single ReadCommitted
 * transaction. Both rely on setFactID to stamp the master's AcmastId onto every child row before
 * DataBase writes them, and post also moves the stored total sanction amount through
 * updateTotSancAmt. The remaining public methods build SQL text by concatenating caller-supplied
 * IDs, dates and raw WHERE or ORDER BY fragments, then return DataSets, scalars or comma-joined
 * strings. Each method that touches the database creates its own DataBase instance, and most open
 * a connection in a using block, so no state is shared between calls. Several report methods
 * upper-case the caller's condition strings and substitute table and column names before embedding
 * them.
 */
using System;
using System.Data;
using DataAccess;
using Loan.DS;
using Common;

namespace Loan.DAL
{
    /// <summary>
    /// Declares no fields, so an instance carries nothing between calls and callers may create one
    /// per operation. DataSet table names are looked up in mixed case (Acmast, dispmast, DISPTRACK,
    /// loan). This works because DataTableCollection matches a name case-insensitively when only
    /// one table fits.
    /// </summary>
    public class LoanMastDB
    {
        /// <summary>
        /// Saves a loan account and its child tables in one transaction and returns true once it
        /// commits. Every failure leaves as an exception, so the method never returns false. The
        /// sanction delta is worked out first, outside the transaction, because the Modify case
        /// needs the amount still stored in the database before this save overwrites it.
        /// </summary>
        public bool post(LoanMastDS loanMastDS, EntryEnum entry)
        {
            //*******************************************************//
            //In case of new created loan olready SANC-AMT will exist//
            //So no new transaction is required                      //
            //New transaction is required if some amount is added    //
            //to existing sanction amount or fund is reduced from sanction//
            //*******************************************************//

            decimal effectedSancAmt = new decimal(0);
            // Decides how the stored TotSancAmt must move. New copies SancAmt into TotSancAmt on
            // the row about to be inserted and leaves the delta at zero, so no separate update
            // runs. Any entry value not listed here also leaves the delta at zero.
            switch (entry)
            {
                case EntryEnum.New:
                    loanMastDS.Tables["Loan"].Rows[0]["TotSancAmt"] = loanMastDS.Tables["Loan"].Rows[0]["SancAmt"];
                    break;
                case EntryEnum.Modify:
                    // Reads the currently stored SancAmt through getLoanSancAmt on its own
                    // connection. A missing row or a null value comes back as 0, which makes the
                    // whole new amount count as an increase.
                    decimal oldSancAmt = this.getLoanSancAmt(loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"].ToString());
                    decimal newSancAmt = decimal.Parse(loanMastDS.Tables["Loan"].Rows[0]["SancAmt"].ToString());
                    // The delta is new minus old. Old 50000 and new 60000 give (50000 - 60000) *
                    // -1 = 10000, raising TotSancAmt by 10000, while lowering the sanction to
                    // 45000 gives -5000.
                    effectedSancAmt =(oldSancAmt - newSancAmt) * new decimal(-1);
                    break;
                case EntryEnum.Delete:
                    // Deleting takes the whole sanction away: SancAmt 40000 gives a delta of
                    // -40000. A null SancAmt has an empty string form, so decimal.Parse throws
                    // FormatException before anything is written.
                    effectedSancAmt = decimal.Parse(loanMastDS.Tables["Loan"].Rows[0]["SancAmt"].ToString()) * new decimal(-1);
                    break;
            }
            // This one DataBase instance is handed to the NomastDB calls and used for every write
            // below, all under tran.
            DataBase dataBase = new DataBase();
            // Declared outside try so the finally block can dispose it. It stays null if
            // GetConnection or BeginTransaction throws, and the null check in finally covers that
            // case.
            IDbTransaction tran = null;
            NomastDB noMastDB = new NomastDB();
            try
            {
                // Only the first Acmast row is read or stamped. An empty Acmast table makes
                // Rows[0] throw before any transaction starts.
                DataRow drAcMast = loanMastDS.Tables["Acmast"].Rows[0];
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    // ReadCommitted means reads made inside this transaction see only data that
                    // other sessions have committed.
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    // Only new accounts get a number generated. This happens before the duplicate
                    // check, so the generated number is the one that gets validated.
                    if (entry == EntryEnum.New)
                    {
                        noMastDB.createNewAccountNumber(drAcMast, tran, dataBase); //created account number
                    }
                    // A false result aborts the save with a message carrying the Account value.
                    // The transaction is then disposed in finally without Commit.
                    if (!noMastDB.validateDuplicateAccountNumber(drAcMast, entry, tran, dataBase))
                    {
                        throw new Exception("DUPLICATE ACCOUNT NUMBER: " + drAcMast["Account"].ToString()); //throwing user exception
                    }
                    // FillLink runs after numbering and validation but before any child row is
                    // stamped. AcExtra and setFactID therefore copy the AcmastId value as it
                    // stands after FillLink, which also receives the entry date from GetEntrydt.
                    Utility.FillLink(loanMastDS, "Acmast", "AcmastId", dataBase.GetEntrydt());
                    // AcSubBaseId is filled only when it is empty, so an existing link survives a
                    // Modify. postEntryMode, by contrast, always overwrites it.
                    if (loanMastDS.Tables["AcExtra"].Rows[0].IsNull("AcSubBaseId"))
                    {
                        loanMastDS.Tables["AcExtra"].Rows[0]["AcSubBaseId"] = drAcMast["AcmastId"];
                    }
                    // Must run before the DataBase update calls so every non-deleted child row
                    // carries the master's AcmastId in FactAcmastId when it is written.
                    setFactID(loanMastDS);
                    // The four DataBase calls run in this order on the same tran: prepare the rows
                    // for the entry kind, TrackUpdate, UpdateDataset, then UpdateDataForHO. All of
                    // them take Acmast as the master table.
                    dataBase.prepareDsForUpdation(loanMastDS, "Acmast", entry);
                    dataBase.TrackUpdate(loanMastDS, entry, tran, "Acmast", "AcMastId");
                    dataBase.UpdateDataset(loanMastDS, entry, tran, "Acmast", "AcmastId");
                    dataBase.UpdateDataForHO(loanMastDS, entry, tran, "Acmast", "AcmastId");
                    // Runs only when the switch produced a nonzero delta. New entries and
                    // modifications that keep the same amount skip the extra loan read and write.
                    if (effectedSancAmt != new decimal(0))
                    {
                        // The loan row is read again by getloanMastByAcMastID on a separate
                        // connection, its TotSancAmt is adjusted, and it is written back under
                        // tran.
                        this.updateTotSancAmt(tran, loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"].ToString(), effectedSancAmt);
                    }
                    // Commit is the last step. Anything thrown before it leaves this method's
                    // writes uncommitted.
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception, so the caller sees its original type and message.
                throw ex;
            }
            finally
            {
                // Disposes the transaction whether or not it committed. The connection itself is
                // closed by the using block.
                if (tran != null) tran.Dispose();
            }
        }

        /// <summary>
        /// Saves the loan master and its children like post, but with a shorter pipeline: there is
        /// no TrackUpdate, no UpdateDataForHO and no TotSancAmt adjustment. billTypeSecurity is
        /// passed to Utility.fillEntryModeFlag before the connection opens. Returns true on commit;
        /// every failure leaves as an exception.
        /// </summary>
        public bool postEntryMode(LoanMastDS loanMastDS, EntryEnum entry, int billTypeSecurity)
        {
            //*******************************************************//
            //This function is used to post loan master              //
            //Without any other process                              //
            //*******************************************************//
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            NomastDB noMastDB = new NomastDB();
            try
            {
                DataRow drAcMast = loanMastDS.Tables["Acmast"].Rows[0];
                // Here FillLink and the entry-mode flag run before a connection exists and before
                // a new account number is created, which is the reverse of the order used in post.
                Utility.FillLink(loanMastDS, "Acmast", "AcmastId", dataBase.GetEntrydt());
                Utility.fillEntryModeFlag(loanMastDS, billTypeSecurity);
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    if (entry == EntryEnum.New)
                    {
                        noMastDB.createNewAccountNumber(drAcMast, tran, dataBase);
                    }
                    // The duplicate check runs after numbering, exactly as in post. A failure
                    // throws with the Account value and leaves the transaction uncommitted.
                    if (!noMastDB.validateDuplicateAccountNumber(drAcMast, entry, tran, dataBase))
                    {
                        throw new Exception("DUPLICATE ACCOUNT NUMBER: " + drAcMast["Account"].ToString());
                    }
                    // Overwrites AcSubBaseId unconditionally, so any value already in AcExtra is
                    // replaced by this account's own AcmastId.
                    loanMastDS.Tables["AcExtra"].Rows[0]["AcSubBaseId"] = drAcMast["AcmastId"];
                    setFactID(loanMastDS);
                    dataBase.prepareDsForUpdation(loanMastDS, "Acmast", entry);
                    // Writes the prepared DataSet directly. In this path UpdateDataForHO is not
                    // called and no tracking row is recorded.
                    dataBase.UpdateDataset(loanMastDS, entry, tran, "Acmast", "AcmastId");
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
        /// Fills loanMastDS with the records keyed by AcmastId equal to acMastID through
        /// DataBase.FillDatasetByID. The ten table names listed here are all also loaded by
        /// fillExtraTablesByID, which additionally loads PLEDGEPL, PLEDGEPLDET and LnInsuMast.
        /// </summary>
        public void fillByID(LoanMastDS loanMastDS, string acMastID)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(loanMastDS, conn, "AcmastId", acMastID, 0,  "DispMast", "DispTrack", "RpayMast", "RpayDet", "IntTran", "LimitCCLMast", "LimitCClDet", "DrawCCLMast", "DrawCCLDet","PledgeVL");
            }
        }

        /// <summary>
        /// Loads each child table of one loan into loanMastDS with one query per table. Every query
        /// selects the rows whose FactAcmastId equals acMastID, leaves out rows with R equal to 5,
        /// and orders by SlNo. Each result goes through FillDataSetByIDWithBlank with key AcmastId,
        /// into the DataSet table named in that call. The casing of those names varies, which
        /// DataTableCollection tolerates.
        /// </summary>
        public void fillExtraTablesByID(LoanMastDS loanMastDS, string acMastID)
        {
            DataBase dataBase = new DataBase();
            string sqlString;
            //for dispMast
            sqlString = "SELECT * FROM DISPMAST " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
            IDbCommand sqlDispMastCmd = dataBase.getSqlStringCommand(sqlString);
            // Rows are found by FactAcmastId, the column setFactID stamps, so child rows saved by
            // post or postEntryMode are found here again.
            dataBase.FillDataSetByIDWithBlank(sqlDispMastCmd, loanMastDS, "DispMast", "AcmastId", acMastID);
            //for dispTrack
            sqlString = "SELECT * FROM DISPTRACK " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
            IDbCommand sqlDispTrackCmd = dataBase.getSqlStringCommand(sqlString);
            // Same pattern for DISPTRACK; from here on each block only changes the table name in
            // the SQL and in the fill call.
            dataBase.FillDataSetByIDWithBlank(sqlDispTrackCmd, loanMastDS, "DISPTRACK", "AcmastId", acMastID);
            //for RpayMast
            sqlString = "SELECT * FROM RPAYMAST " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
            IDbCommand sqlRpayMastCmd = dataBase.getSqlStringCommand(sqlString);
            dataBase.FillDataSetByIDWithBlank(sqlRpayMastCmd, loanMastDS, "RPAYMAST", "AcmastId", acMastID);
            //for RpayDet
            sqlString = "SELECT * FROM RPAYDET " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
            IDbCommand sqlRpayDetCmd = dataBase.getSqlStringCommand(sqlString);
            dataBase.FillDataSetByIDWithBlank(sqlRpayDetCmd, loanMastDS, "RPAYDET", "AcmastId", acMastID);
            //for IntTran
            sqlString = "SELECT * FROM INTTRAN " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
            IDbCommand sqlIntTranCmd = dataBase.getSqlStringCommand(sqlString);
            dataBase.FillDataSetByIDWithBlank(sqlIntTranCmd, loanMastDS, "INTTRAN", "AcmastId", acMastID);

            //for LimitCCLMast
            sqlString = "SELECT * FROM LIMITCCLMAST " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
            IDbCommand sqlLIMITCCLMASTCmd = dataBase.getSqlStringCommand(sqlString);
            dataBase.FillDataSetByIDWithBlank(sqlLIMITCCLMASTCmd, loanMastDS, "LIMITCCLMAST", "AcmastId", acMastID);
            //for LimitCCLDet
            sqlString = "SELECT * FROM LIMITCCLDET " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
            IDbCommand sqlLIMITCCLDETCmd = dataBase.getSqlStringCommand(sqlString);
            dataBase.FillDataSetByIDWithBlank(sqlLIMITCCLDETCmd, loanMastDS, "LIMITCCLDET", "AcmastId", acMastID);
            //for drawCCLMast
            sqlString = "SELECT * FROM DRAWCCLMAST " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
            IDbCommand sqlDRAWCCLMASTCmd = dataBase.getSqlStringCommand(sqlString);
            dataBase.FillDataSetByIDWithBlank(sqlDRAWCCLMASTCmd, loanMastDS, "DRAWCCLMAST", "AcmastId", acMastID);
            //for DrawCCLDet
            sqlString = "SELECT * FROM DRAWCCLDET " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
            IDbCommand sqlDRAWCCLDETCmd = dataBase.getSqlStringCommand(sqlString);
            dataBase.FillDataSetByIDWithBlank(sqlDRAWCCLDETCmd, loanMastDS, "DRAWCCLDET", "AcmastId", acMastID);

			//for pledge Pladge Details
			sqlString = "SELECT * FROM PLEDGEPL " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
			IDbCommand sqlPLEDGEPLCmd = dataBase.getSqlStringCommand(sqlString);
			// PLEDGEPL rows saved by post also carry the account number in TrackNo, which
			// setFactID sets.
			dataBase.FillDataSetByIDWithBlank(sqlPLEDGEPLCmd, loanMastDS, "PLEDGEPL", "AcmastId", acMastID);

			//for pledge Pladge Bill Details
			sqlString = "SELECT * FROM PLEDGEPLDET " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
			IDbCommand sqlPLEDGEPLDETCmd = dataBase.getSqlStringCommand(sqlString);
			dataBase.FillDataSetByIDWithBlank(sqlPLEDGEPLDETCmd, loanMastDS, "PLEDGEPLDET", "AcmastId", acMastID);

			//for Insurance Details
			sqlString = "SELECT * FROM LnInsuMast " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
			IDbCommand sqlLnInsuMastCmd = dataBase.getSqlStringCommand(sqlString);
			// LnInsuMast rows are stamped by setFactID with the master's AcmastId plus six user
			// columns copied from the master row.
			dataBase.FillDataSetByIDWithBlank(sqlLnInsuMastCmd, loanMastDS, "LnInsuMast", "AcmastId", acMastID);

			//for PledgeVL Vehicle Loan Details
			sqlString = "SELECT * FROM PledgeVL " + Settings.dbNoLockString + " WHERE FACTACMASTID = '" + acMastID + "' AND r<>5 order by SlNo ";
			IDbCommand sqlPLEDGEVLCmd = dataBase.getSqlStringCommand(sqlString);
			// PledgeVL is loaded here and is also in the list given to fillByID. setFactID does
			// not stamp it.
			dataBase.FillDataSetByIDWithBlank(sqlPLEDGEVLCmd, loanMastDS, "PledgeVL", "AcmastId", acMastID);

		}

        /// <summary>
        /// Copies the master's AcmastId into FactAcmastId of every non-deleted row in twelve child
        /// tables, so the children written with the master point back to it. The value is read
        /// afresh from Acmast.Rows[0] for each row. If any named table is absent, the Tables
        /// indexer returns null and the foreach over its Rows throws.
        /// </summary>
        private void setFactID(LoanMastDS loanMastDS)
        {
            //**************************************************//
            //This function is used to link AcmastId with Factid//
            //**************************************************//

            //dispMast
            foreach (DataRow dr in loanMastDS.Tables["dispmast"].Rows)
            {
                // Deleted rows are skipped because reading or writing their current values throws
                // DeletedRowInaccessibleException.
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //dispTrack
            foreach (DataRow dr in loanMastDS.Tables["disptrack"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //Rpaymast
            foreach (DataRow dr in loanMastDS.Tables["RPAYMAST"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //Rpaydet
            foreach (DataRow dr in loanMastDS.Tables["RPAYDET"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //IntTran
            foreach (DataRow dr in loanMastDS.Tables["INTTRAN"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //LimitCCLMast
            foreach (DataRow dr in loanMastDS.Tables["LIMITCCLMAST"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //LimitCCLDet
            foreach (DataRow dr in loanMastDS.Tables["LIMITCCLDET"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //drawCCLMast
            foreach (DataRow dr in loanMastDS.Tables["DRAWCCLMAST"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //DrawCCLDet
            foreach (DataRow dr in loanMastDS.Tables["DRAWCCLDET"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //pledge Pladge Details
            foreach (DataRow dr in loanMastDS.Tables["PLEDGEPL"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
                // PledgePL rows also take the master's Account as TrackNo. The track number
                // therefore follows the account number, including one just created by
                // createNewAccountNumber in post.
                dr["TrackNo"] = loanMastDS.Tables["Acmast"].Rows[0]["Account"];
            }
            //pledge Pladge Bill Details
            foreach (DataRow dr in loanMastDS.Tables["PLEDGEPLDET"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                // The column is written as FactAcMastId here. DataColumnCollection resolves a name
                // case-insensitively when there is no ambiguity, so this reaches the same
                // FactAcmastId column.
                dr["FactAcMastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
            }
            //Insurance Details
            foreach (DataRow dr in loanMastDS.Tables["LnInsuMast"].Rows)
            {
                if (dr.RowState == DataRowState.Deleted) continue;
                dr["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
                // Insurance rows copy six more values from the master row. The master's UID lands
                // in the child's OID, while UN, UCID, UC, AID and AP keep their names.
                dr["OID"] = loanMastDS.Tables["Acmast"].Rows[0]["UID"];
                dr["UN"] = loanMastDS.Tables["Acmast"].Rows[0]["UN"];
                dr["UCID"] = loanMastDS.Tables["Acmast"].Rows[0]["UCID"];
                dr["UC"] = loanMastDS.Tables["Acmast"].Rows[0]["UC"];
                dr["AID"] = loanMastDS.Tables["Acmast"].Rows[0]["AID"];
                dr["AP"] = loanMastDS.Tables["Acmast"].Rows[0]["AP"];
            }
        }

        /// <summary>
        /// Adds effectedSancAmt to TOTSANCAMT on every loan row of the account and writes the rows
        /// under the caller's transaction. The rows are read by getloanMastByAcMastID, which opens
        /// its own connection rather than using tran. Example: a stored 75000 with a delta of -5000
        /// becomes 70000.
        /// </summary>
        public void updateTotSancAmt(IDbTransaction tran, string acmastID, decimal effectedSancAmt)
        {
            DataBase dataBase = new DataBase();
            DataSet loanMastDs = this.getloanMastByAcMastID(acmastID);
            // Renames the query's first table to Loan. The lookup below and UpdateDataForHO with
            // table name loan both find it, because DataSet table names resolve
            // case-insensitively.
            loanMastDs.Tables[0].TableName = "Loan";
            foreach (DataRow dr in loanMastDs.Tables["loan"].Rows)
            {
                // Goes through the value's string form. A null TOTSANCAMT gives an empty string,
                // so decimal.Parse throws FormatException and nothing is written.
                dr["TOTSANCAMT"] = decimal.Parse(dr["TOTSANCAMT"].ToString()) + effectedSancAmt;
                // Edt gets the DataBase entry date after Utility.CleanDateTime has normalised its
                // string form.
                dr["Edt"] = Utility.CleanDateTime(dataBase.GetEntrydt().ToString());
            }
            // Both writes take tran, so they commit or are dropped together with the caller's
            // other work. EntryEnum.Modify is fixed here whatever entry kind the caller was
            // processing.
            dataBase.updateDataSetDirect(loanMastDs, EntryEnum.Modify, tran);
            dataBase.UpdateDataForHO(loanMastDs, EntryEnum.Modify, tran, "loan", "LoanId");
        }


        /// <summary>
        /// Writes an already edited DataSet as a modification inside its own transaction, then
        /// calls UpdateDataForHO with table Rpaymast and key RpaymastId. Returns true on commit.
        /// Any exception is replaced by a new Exception whose message is the original message
        /// prefixed with "Updataion failure ", so only that text reaches the caller.
        /// </summary>
        public bool updateSingleRepaymentDate(DataSet ds)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    dataBase.updateDataSetDirect(ds, EntryEnum.Modify, tran);
                     dataBase.UpdateDataForHO(ds, EntryEnum.Modify, tran, "Rpaymast", "RpaymastId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Updataion failure " + ex.Message);
            }
            finally
            {
                if (tran != null) tran.Dispose();
            }
        }

        /// <summary>
        /// Same transaction pattern as updateSingleRepaymentDate, but UpdateDataForHO is given
        /// table LimitCClMast and key LimitCClMastId. The DataSet it receives matches the shape
        /// returned by getLimitcclDs.
        /// </summary>
        public bool updateLimitCCLDetDueDate(DataSet ds)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);
                    dataBase.updateDataSetDirect(ds, EntryEnum.Modify, tran);
                    dataBase.UpdateDataForHO(ds, EntryEnum.Modify, tran, "LimitCClMast", "LimitCClMastId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Updataion failure " + ex.Message);
            }
            finally
            {
                if (tran != null) tran.Dispose();
            }
        }

        /// <summary>
        /// Builds a new DataSet with one repayment master table, RPAYMAST, and its details,
        /// RPAYDET. Both are fetched by RPAYMASTID, leave out rows with R equal to 5, and are
        /// ordered by SlNo. One DataBase instance serves both queries. The table name matches the
        /// one updateSingleRepaymentDate passes to UpdateDataForHO.
        /// </summary>
        public DataSet getRepayDs(string rpaymastid)
        {
            //**************************************************//
            //This function is used to getDataset for rePayment//
            //**************************************************//
            DataSet dsRepay = new DataSet();
            string strsql;
            //for Repaymast
            strsql = "SELECT * FROM RPAYMAST " + Settings.dbNoLockString + " WHERE RPAYMASTID = '" + rpaymastid + "' AND r<>5 order by SlNo ";
            DataBase dataBaseForRepay = new DataBase();
            IDbCommand sqlRepayCmd = dataBaseForRepay.getSqlStringCommand(strsql);
            // Fills the RPAYMAST table keyed by RpaymastId; the following RPAYDET fill reuses the
            // same command variable with new text.
            dataBaseForRepay.FillDataSetByIDWithBlank(sqlRepayCmd, dsRepay, "RPAYMAST", "RpaymastId", rpaymastid);

            //For Repaydet
            strsql = "SELECT * FROM RPAYDET " + Settings.dbNoLockString + " WHERE RPAYMASTID = '" + rpaymastid + "' AND r<>5 order by SlNo ";
            sqlRepayCmd = dataBaseForRepay.getSqlStringCommand(strsql);
            dataBaseForRepay.FillDataSetByIDWithBlank(sqlRepayCmd, dsRepay, "RPAYDET", "RpaymastId", rpaymastid);
            return dsRepay;
        }

        /// <summary>
        /// Builds a new DataSet with the LIMITCCLMAST row and its LIMITCCLDET rows for one limit
        /// id. It uses the same R and SlNo rules as getRepayDs.
        /// </summary>
        public DataSet getLimitcclDs(string limitcclmastId)
        {
            DataSet cclDs = new DataSet();
            string strsql;
            //for limitcclmast
            strsql = "SELECT * FROM LIMITCCLMAST " + Settings.dbNoLockString + " WHERE LIMITCCLMASTID = '" + limitcclmastId + "' AND r<>5 order by SlNo ";
            DataBase dataBaseForCCL = new DataBase();
            IDbCommand sqlCCLCmd = dataBaseForCCL.getSqlStringCommand(strsql);
            dataBaseForCCL.FillDataSetByIDWithBlank(sqlCCLCmd, cclDs, "LIMITCCLMAST", "LIMITCCLMASTID", limitcclmastId);

            //For limitccldet
            strsql = "SELECT * FROM LIMITCCLDET " + Settings.dbNoLockString + " WHERE LIMITCCLMASTID = '" + limitcclmastId + "' AND r<>5 order by SlNo ";
            sqlCCLCmd = dataBaseForCCL.getSqlStringCommand(strsql);
            dataBaseForCCL.FillDataSetByIDWithBlank(sqlCCLCmd, cclDs, "LIMITCCLDET", "LIMITCCLMASTID", limitcclmastId);
            return cclDs;
        }

        /// <summary>
        /// Returns every loan row for the account with no filter on the R or T columns.
        /// updateTotSancAmt therefore adjusts all rows this query returns.
        /// </summary>
        public DataSet getloanMastByAcMastID(string strAcMastID)
        {
            //**************************************************//
            //This function is used to return loan record       //
            //**************************************************//

            string strCmd;
            strCmd = "SELECT *  FROM loan " + Settings.dbNoLockString + " WHERE AcMastID= '" + strAcMastID + "'";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// condistring is placed verbatim after WHERE, so it must be a complete SQL boolean
        /// expression over AcSubAll columns; "1=1" selects everything. Rows come back with the
        /// highest TNO first.
        /// </summary>
        public DataSet getLoanListByCondi(string condistring)
        {
            //**************************************************//
            //This function is used to return loan record       //
            //based on condition                                     //
            //**************************************************//

            string strCmd = "SELECT AcMastId,Account,AcOpenDt,salute,Name,Prelation,Pname,DoorNo,Add1," +
                " Pfix, Vcno, Sfix, Add2, Add3, Post, PinCode, LocId," +
                " SecId, MobileCode, MobileNo," +
                " ResPhoneCode, ResPhoneNo, sex, OfficePhoneCode, OfficePhoneNo, AreaName, OccupationName," +
                " DesignationName, BirthDt, CategoryName,PartyMastId,T,IsClosed,EccNo,ContactPerson" +
                " FROM AcSubAll " + Settings.dbNoLockString + " WHERE " + condistring + " ORDER BY TNO DESC";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns the ledger-structure columns of the account's AcSub row: BalSheet, super, act
        /// and parent ids, LinkSub, HasSubAc and mid.
        /// </summary>
        public DataSet getentityproperty(string acmastID)
        {
            //**************************************************//
            //This function is used to return loan entityproperty//
            //based on condition                                     //
            //**************************************************//

            string strCmd = "SELECT AcSub.BalSheet, AcSub.AcSuperId, AcSub.AcActId, AcSub.AcParentId, AcSub.LinkSub, AcSub.HasSubAc,AcSub.mid" +
                " FROM  AcSub " + Settings.dbNoLockString + "WHERE AcSub.AcMastId='" + acmastID + "'";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// acSubIDList is wrapped in IN('...'), so several ids must be joined with "','". For
        /// example, A1','A2 becomes IN('A1','A2'). The ids are returned as AcSubId and their parent
        /// as AcHeadId.
        /// </summary>
        public DataSet getAcNoAndNameList(string acSubIDList)
        {
            //**************************************************//
            //This function is used to return account number    //
            //and account name based on salectedAcs          //
            //**************************************************//
            string strCmd = "SELECT AcParentId AS AcHeadId,AcmastId AS AcSubId,Account, Name" +
                " FROM AcSub " + Settings.dbNoLockString + " WHERE AcMastId IN('" + acSubIDList + "')";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists the member sureties of a loan, each Surity row joined to the surety's own AcSub
        /// account. The R = 0 test sits in the join condition, which for an inner join filters
        /// exactly as a WHERE test would.
        /// </summary>
        public DataSet getSurityNoAndNameValuelistByAcMastID(string acmastID)
        {
            //**************************************************//
            //This function is used to return fulll surityList//
            //complete applicant details by acmastID            //
            //**************************************************//
            string strCmd = "SELECT Surity.AcHeadId, Surity.AcsubId,Acsub.Account,AcSub.Name " +
                            " FROM Surity " + Settings.dbNoLockString +
                            " INNER JOIN AcSub " + Settings.dbNoLockString +
                            " ON Surity.AcSubId = AcSub.AcmastId AND Surity.R = 0" +
                            " WHERE Surity.AcmastId = '" + acmastID + "'";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists the party sureties of a loan through PartyList rather than AcSub, returning party
        /// number, name, member number and parent name.
        /// </summary>
        public DataSet getSurityNoAndNameValuelistByPartyMastID(string acmastID)
        {
            //**************************************************//
            //This function is used to return fulll surityList  //
            //Non Member list                                   //
            //complete applicant details by acmastID            //
            //**************************************************//
            string strCmd = "SELECT Surity.PartyMastId,PartyList.PartyNo,PartyList.Name, PartyList.MemberNo,PartyList.Pname " +
                            " FROM Surity " + Settings.dbNoLockString +
                            " INNER JOIN PartyList " + Settings.dbNoLockString +
                            " ON Surity.PartyMastId = PartyList.PartymastId AND Surity.R = 0" +
                            " WHERE Surity.AcmastId = '" + acmastID + "'";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists the deposit accounts pledged against a loan, renaming DpAcHeadId and DpAcSubId to
        /// AcHeadId and AcSubId. Those are the same column names getAcNoAndNameList returns.
        /// </summary>
        public DataSet getPledgeDpNoAndNameValuelistByAcMastID(string acmastID)
        {
            //**************************************************//
            //This function is used to return fulll PledgeDPNoAndNameValuelist//
            //based on acmastID                                   //
            //**************************************************//
            string strCmd = "SELECT PledgeDP.DpAcHeadId As AcHeadId, PledgeDP.DpAcsubId As AcSubId, Acsub.Account,AcSub.Name " +
                " FROM PledgeDP " + Settings.dbNoLockString +
                " INNER JOIN AcSub " + Settings.dbNoLockString +
                " ON PledgeDP.DpAcSubId = AcSub.AcmastId AND PledgeDP.R = 0" +
                " WHERE PledgeDP.AcmastId = '" + acmastID + "'";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Same shape as the deposit pledge list, but for PledgeLN rows, using LNAcHeadId and
        /// LNAcSubId.
        /// </summary>
        public DataSet getPledgeLNNoAndNameValuelistByAcMastID(string acmastID)
        {
            //**************************************************//
            //This function is used to return fulll PledgeDPNoAndNameValuelist//
            //based on acmastID                                   //
            //**************************************************//
            string strCmd = "SELECT PledgeLN.LNAcHeadId As AcHeadId, PledgeLN.LNAcsubId As AcSubId, Acsub.Account,AcSub.Name " +
                " FROM PledgeLN " + Settings.dbNoLockString +
                " INNER JOIN AcSub " + Settings.dbNoLockString +
                " ON PledgeLN.LnAcSubId = AcSub.AcmastId AND PledgeLN.R = 0" +
                " WHERE PledgeLN.AcmastId = '" + acmastID + "'";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns the account's VillageId and the village PlaceName. An account without a matching
        /// Village row returns no row at all.
        /// </summary>
        public DataSet getPlaceByAcMastId(string acMastID)
        {
            string strCmd = " SELECT AcSub.VillageId,Village.PlaceName" +
                            " FROM AcSub " + Settings.dbNoLockString +
                            " INNER JOIN Village " + Settings.dbNoLockString +
                            " ON AcSub.VillageId = Village.VillageId" +
                            " WHERE AcSub.AcmastId = '" + acMastID + "'";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns one row per DispTrack entry with R = 0 that references dispMastID. An empty
        /// table means no such entry exists.
        /// </summary>
        public DataSet getDispMastIdListFromDispTrack(string dispMastID)
        {
            string strCmd = "SELECT DispMastId FROM DispTrack " + Settings.dbNoLockString +
                            " WHERE R = 0 AND DispMastId ='" + dispMastID + "'";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists the disbursement stages of a loan up to a date whose tracked balance is not zero.
        /// The date is normalised by Utility.CleanDate first. Per DispMastID, DispName and Slno,
        /// BALANCE is SUM(Amount) minus SUM(FulfillAmount): Amount 10000 with FulfillAmount 4000
        /// gives 6000.
        /// </summary>
        public DataSet getPendingDispTrackList(string acmastID, string date)
        {

            date = Utility.CleanDate(date);
            // If either SUM is null, because every value in that group is null, the difference is
            // null. ISNULL turns it into 0, and the HAVING clause then drops the group.
            string strCmd = "SELECT DispMastID, DispName,Slno, ISNULL(SUM(Amount)-SUM(FulfillAmount),0) AS BALANCE " +
						" FROM  DispTrackView " + Settings.dbNoLockString +
						" WHERE DispTrackView.AcmastId ='" + acmastID + "' AND DispTrackView.Dt <='" + date + "'" +
                        " GROUP BY DISPMASTID,DispName,Slno HAVING ISNULL(SUM(Amount)-SUM(FulfillAmount),0) <> 0 " +
                        " ORDER BY DispTrackView.SlNo ";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;

        }

        /// <summary>
        /// Returns the DispMast rows dated on the latest Dt not after paraDate, with their full
        /// Amount as BALANCE. Unlike getPendingDispTrackList, no fulfilled amount is subtracted and
        /// paraDate is not passed through Utility.CleanDate. Several rows sharing that latest date
        /// all appear.
        /// </summary>
        public DataSet getPendingCCLDispTrackList(string acmastID, string paraDate)
        {

            string strCmd = "SELECT DispMast.DispMastID, DispMast.DispName,DispMast.Slno, " +
                "DispMast.Amount AS BALANCE FROM DispMast " + Settings.dbNoLockString +
                " WHERE DispMast.R = 0 AND DispMast.AcmastId ='" + acmastID + "' AND " +
                " Dt = (SELECT MAX(DispMast.Dt) FROM DispMast WHERE " +
                " DispMast.Dt <='" + paraDate + "' AND DispMast.AcmastId ='" + acmastID + "'" +
                " AND DispMast.R = 0" +
                ")";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;

        }

        /// <summary>
        /// Lists the disbursement stages one voucher fulfilled, with the amount from DispTrack and
        /// the stage name and order from DispMast. Both rows must have R = 0.
        /// </summary>
        public DataSet getDispTrackListByVoMastId(string voMastID)
        {

            string strCmd = "SELECT DispTrack.DispMastId,DispTrack.FulfillAmount, DispMast.DispName, DispMast.Slno " +
                " FROM DispTrack " + Settings.dbNoLockString +
                " INNER JOIN DispMast " + Settings.dbNoLockString +
                " ON DispTrack.DispMastId = DispMast.DispMastID" +
                " WHERE DispMast.R = 0 AND DispTrack.R = 0 AND " +
                " DispTrack.VoMastId ='" + voMastID + "'";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Reads IsMultiDisp from the loan row with R = 0. A DBNull value maps to 0; any other
        /// value is parsed as an int.
        /// </summary>
        public int getIsMultipleDisbursment(string paraAcmastID)
        {
            string strCmd = "SELECT IsMultiDisp FROM Loan " + Settings.dbNoLockString + " WHERE R = 0 AND AcmastId ='" + paraAcmastID + "'";

            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == System.DBNull.Value ? 0 : int.Parse(returnValue.ToString());

        }

        /// <summary>
        /// Returns FirstDt of one RPayMast row as text, or an empty string when there is no row or
        /// the value is null. TOP 1 has no ORDER BY, so when the account has several rows the
        /// server decides which one is read.
        /// </summary>
        public string getSingleRepayDate(string paraAcmastID)
        {
            string strCmd = "SELECT TOP 1 FirstDt FROM RPayMast " + Settings.dbNoLockString + " WHERE R = 0 AND AcMastId ='" + paraAcmastID + "'";

            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == null || returnValue == System.DBNull.Value ? string.Empty : returnValue.ToString();

        }

        /// <summary>
        /// post uses this on Modify to find the amount stored before the save. It reads SancAmt
        /// from LoanView; no row or a null value returns 0.
        /// </summary>
        public decimal getLoanSancAmt(string paraAcMastID)
        {
            string strCmd = "SELECT SancAmt FROM LoanView " + Settings.dbNoLockString + " WHERE AcmastId ='" + paraAcMastID + "'";

            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
				returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == System.DBNull.Value || returnValue == null ? new decimal(0) : decimal.Parse(returnValue.ToString());

        }

        /// <summary>
        /// Same lookup as getLoanSancAmt but for TotSancAmt, the total that updateTotSancAmt
        /// adjusts.
        /// </summary>
        public decimal getTotLoanSancAmt(string paraAcMastID)
        {
            string strCmd = "SELECT TotSancAmt FROM LoanView " + Settings.dbNoLockString + " WHERE AcmastId ='" + paraAcMastID + "'";

            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == System.DBNull.Value || returnValue == null ? new decimal(0) : decimal.Parse(returnValue.ToString());

        }

        /// <summary>
        /// Returns SancDt normalised by Utility.CleanDate, or an empty string when there is no row
        /// or the value is null.
        /// </summary>
        public string getLoanSancDate(string paraAcMastID)
        {
            string strCmd = "SELECT SancDt FROM LoanView " + Settings.dbNoLockString + " WHERE AcmastId ='" + paraAcMastID + "'";

            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == System.DBNull.Value || returnValue == null ? string.Empty : Utility.CleanDate(returnValue.ToString());
        }

        /// <summary>
        /// Reads PintRate from LoanView. Only a null result maps to 0; any other value goes through
        /// decimal.Parse on its string form.
        /// </summary>
        public decimal getLoanMastPintRate(string acMastID)
        {
            string strCmd = "SELECT PintRate FROM LoanView " + Settings.dbNoLockString + " WHERE AcmastId ='" + acMastID + "'";

            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == null ? new decimal(0) : decimal.Parse(returnValue.ToString());

        }

        /// <summary>
        /// Reads IntRate with the same handling as getLoanMastPintRate: only a null result maps to
        /// 0.
        /// </summary>
        public decimal getLoanMastIntRate(string acMastID)
        {
            string strCmd = "SELECT IntRate FROM LoanView " + Settings.dbNoLockString + " WHERE AcmastId ='" + acMastID + "'";

            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == null ? new decimal(0) : decimal.Parse(returnValue.ToString());

        }

        /// <summary>
        /// Reads IntType and converts the scalar with ToString and int.Parse directly, with no null
        /// check.
        /// </summary>
        public int getLoanIntType(string acMastID)
        {
            string strCmd = "SELECT IntType FROM LoanView " + Settings.dbNoLockString + " WHERE AcmastId ='" + acMastID + "'";

            DataBase dataBase = new DataBase();
            int returnValue=0;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = int.Parse(dataBase.ExecuteScalar(conn, CommandType.Text, strCmd).ToString());
            }
            return returnValue;

        }

        /// <summary>
        /// Reads PayDmdInt and converts the scalar with ToString and decimal.Parse directly, with
        /// no null check.
        /// </summary>
        public decimal getLoanPayDmdFixedIntAmt(string acMastID)
        {
            string strCmd = "SELECT PayDmdInt FROM LoanView " + Settings.dbNoLockString + " WHERE AcmastId ='" + acMastID + "'";

            DataBase dataBase = new DataBase();
            decimal returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = decimal.Parse(dataBase.ExecuteScalar(conn, CommandType.Text, strCmd).ToString());
            }
            return returnValue;

        }

        /// <summary>
        /// Reads PayDmdPR in the same way as getLoanPayDmdFixedIntAmt.
        /// </summary>
        public decimal getLoanPayDmdFixedPrincipalAmt(string acMastID)
        {
            string strCmd = "SELECT PayDmdPR FROM LoanView " + Settings.dbNoLockString + " WHERE AcmastId ='" + acMastID + "'";

            DataBase dataBase = new DataBase();
            decimal returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = decimal.Parse(dataBase.ExecuteScalar(conn, CommandType.Text, strCmd).ToString());
            }
            return returnValue;

        }

        /// <summary>
        /// Reads LoanType; no row or a null value returns 0.
        /// </summary>
        public int getLoanType(string acmastID)
        {
            string strCmd = "SELECT LoanType FROM LoanView " + Settings.dbNoLockString + " WHERE AcmastId ='" + acmastID + "'";

            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == null || returnValue == System.DBNull.Value ? 0 : int.Parse(returnValue.ToString());

        }

        /// <summary>
        /// Returns every LoanViewAll column for the one account.
        /// </summary>
        public DataSet getLoanMastFeature(string acmastID)
        {
            //**************************************************//
            //This function is used to return loan mast feature //
            //**************************************************//
            string strCmd = "SELECT LoanViewAll.* FROM LoanViewAll " + Settings.dbNoLockString + " WHERE LoanViewAll.AcmastId ='" + acmastID + "'";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Resolves coded LoanViewAll columns to display names through left joins, covering party
        /// status, operate type, purpose, priority, terms, interest type, caste and party number. A
        /// loan whose code has no match still appears, with a null name. paraCondition goes
        /// verbatim after WHERE, and rows are ordered by Pfix, Vcno, Sfix.
        /// </summary>
        public DataSet getLoanMastAllDetail(string paraCondition)
        {
            string strCmd = " SELECT LoanViewAll.*, Caste.Name AS CasteName, InterestType.PLCodeName AS IntType, LoanTerms.PLCodeName AS LnTermTypeName, LoanPriority.PLCodeName AS Lnprioritytypename, LoanPurpose.Name AS LnPurpName, AcOpMode.PLCodeName AS Operatetypename, " +
                " PartyStatus.PLCodeName AS PartyStatus,PartyList.PartyNo " +
                " FROM LoanViewAll " + Settings.dbNoLockString +
                " LEFT OUTER JOIN " +
                " PartyStatus " + Settings.dbNoLockString + " ON LoanViewAll.T = PartyStatus.IntCode" +
                " LEFT OUTER JOIN " +
                " AcOpMode " + Settings.dbNoLockString + " ON LoanViewAll.OperateType = AcOpMode.IntCode" +
                " LEFT OUTER JOIN " +
                " LoanPurpose " + Settings.dbNoLockString + " ON LoanViewAll.LnPurpId = LoanPurpose.AllMastId" +
                " LEFT OUTER JOIN " +
                " LoanPriority " + Settings.dbNoLockString + " ON LoanViewAll.LnPriorityType = LoanPriority.IntCode" +
                " LEFT OUTER JOIN " +
                " LoanTerms " + Settings.dbNoLockString + " ON LoanViewAll.LnTermType = LoanTerms.IntCode" +
                " LEFT OUTER JOIN " +
                " InterestType " + Settings.dbNoLockString + " ON LoanViewAll.IntType = InterestType.IntCode" +
                " LEFT OUTER JOIN " +
                " Caste " + Settings.dbNoLockString + " ON LoanViewAll.CasteId = Caste.CasteId" +
                " LEFT OUTER JOIN " +
                " PartyList " + Settings.dbNoLockString + " ON LoanViewAll.PartyMastID = PartyList.PartyMastId" +
                " WHERE " + paraCondition + " ORDER BY LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists loans with IsClosed = 0 that match paraCondition, returning only the ids and names
        /// needed to pick an account for closing.
        /// </summary>
        public DataSet getLoanMastClosePendingList(string paraCondition)
        {
            string strCmd = "SELECT AcMastId, Name, ShortAc, AcPfix,AcParentId FROM LoanViewAll " + Settings.dbNoLockString + " WHERE IsClosed = 0 AND " + paraCondition +
                " Order By Pfix, Vcno, Sfix";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists the loan accounts touched by one voucher through VoLoanDet rows with R = 0, in the
        /// same column shape as getAcNoAndNameList.
        /// </summary>
        public DataSet getNoAndNameListByVoMastID(string paraVoMastID)
        {

            string strCmd = "SELECT AcSub.AcParentId AS AcHeadId,AcSub.AcmastId AS AcSubId, AcSub.Account, AcSub.Name" +
                            " FROM VoLoanDet " + Settings.dbNoLockString +
                            " INNER JOIN AcSub " + Settings.dbNoLockString +
                            " ON VoLoanDet.AcSubID = AcSub.AcMastId" +
                            " WHERE VoLoanDet.R= 0 AND VoLoanDet.VoMastId ='" + paraVoMastID + "'";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Fills table LNTRAN of fillDataSet with one row per loan account, voucher date and bill
        /// number. It rewrites the caller's account and date conditions to fit the joined views
        /// first. paraTranCondi is embedded unchanged.
        /// </summary>
        public void fillTransactionList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString)
        {

            // The condition is upper-cased, then names are swapped. For example, acsubsum.acheadid
            // = 'x1' becomes LoanViewAll.ACPARENTID = 'X1', so quoted literals are upper-cased
            // too. ACMASTID is also turned into ACPARENTID.
            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            // Date conditions move to the voucher view. ACSUBSUM.DT >= '...' becomes
            // VOLOANDETALL.VODT >= '...'. Every DT in the string is replaced, including inside
            // longer names.
            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            // Splits amounts by ElementID: #PRINCIPLE DR and CR, #INT-NORMAL CR as INTCR, and
            // #INT-PENAL CR as PIINTCR. A bill with #PRINCIPLE CR 1000 and #INT-NORMAL CR 150
            // gives CR 1000 and INTCR 150. HAVING tests the raw CR and DR totals over all
            // elements, so a bill carrying only interest stays in the result with DR and CR of 0.
            string strCmd = "SELECT VOLOANDETALL.ACSUBID,VOLOANDETALL.VODT,VOLOANDETALL.BILLNO, " +
                " ISNULL(SUM(CASE ElementID WHEN  '#PRINCIPLE' THEN DR ELSE 0.00 END ),0) AS DR, " +
                " ISNULL(SUM(CASE ElementID WHEN  '#PRINCIPLE' THEN CR ELSE 0.00 END ),0) AS CR, " +
                " ISNULL(SUM(CASE ElementID WHEN  '#INT-NORMAL' THEN CR ELSE 0.00 END ),0) AS INTCR, " +
				" ISNULL(SUM(CASE ElementID WHEN  '#INT-PENAL' THEN CR ELSE 0.00 END ),0) AS PIINTCR " +
                " FROM VOLOANDETALL " + Settings.dbNoLockString +
                " INNER JOIN LoanViewAll " + Settings.dbNoLockString +
                " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID " +
                " WHERE " + paraCondi + " AND " + paraTranCondi + " AND " + paraDtCondi +
                " GROUP BY VOLOANDETALL.ACSUBID,VOLOANDETALL.VODT,VOLOANDETALL.BILLNO " +
                " HAVING (ISNULL(SUM(VOLOANDETALL.CR),0) <>0 OR ISNULL(SUM(VOLOANDETALL.DR),0) <> 0)" +
                " ORDER BY VOLOANDETALL.ACSUBID,VOLOANDETALL.VODT";

            DataBase dataBase = new DataBase();
            IDbCommand dbCommand = dataBase.getSqlStringCommand(strCmd);

            // The DataSet table name LNTRAN is chosen here; callers read the rows from that table.
            dataBase.FillDataset(dbCommand, fillDataSet, "LNTRAN");
        }

        /// <summary>
        /// Like fillTransactionList, but reads VoLnUsedDetAll and groups also by used-master name,
        /// tool name and source columns. DR and CR come from TRACKDR and TRACKCR of the #PRINCIPLE
        /// element. The result also goes into table LNTRAN.
        /// </summary>
        public void fillLnUsageWiseTransactionList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString)
        {
            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            paraDtCondi = paraDtCondi.ToUpper();
            // Date conditions are redirected to VoLnUsedDetAll; the DT to VODT rewrite works as in
            // fillTransactionList.
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VoLnUsedDetAll");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strCmd = "SELECT VoLnUsedDetAll.ACSUBID,VoLnUsedDetAll.VODT,VoLnUsedDetAll.BILLNO, " +
                " VoLnUsedDetAll.LnUsedMastName, VoLnUsedDetAll.LnToolName, VoLnUsedDetAll.LnSource, VoLnUsedDetAll.LnSourceK, ISNULL(SUM(CASE ElementID WHEN  '#PRINCIPLE' THEN TRACKDR ELSE 0.00 END ),0) AS DR, " +
                " ISNULL(SUM(CASE ElementID WHEN  '#PRINCIPLE' THEN TRACKCR ELSE 0.00 END ),0) AS CR " +
                " FROM VoLnUsedDetAll " + Settings.dbNoLockString +
                " INNER JOIN LoanViewAll " + Settings.dbNoLockString +
                " ON VoLnUsedDetAll.ACSUBID = LoanViewAll.AcmastID " +
                " WHERE " + paraCondi + " AND " + paraTranCondi + " AND " + paraDtCondi +
                " GROUP BY VoLnUsedDetAll.ACSUBID,VoLnUsedDetAll.VODT,VoLnUsedDetAll.BILLNO, " +
                " VoLnUsedDetAll.LnUsedMastName, VoLnUsedDetAll.LnToolName, VoLnUsedDetAll.LnSource, VoLnUsedDetAll.LnSourceK" +
                " HAVING (ISNULL(SUM(VoLnUsedDetAll.TRACKDR),0) <>0 OR ISNULL(SUM(VoLnUsedDetAll.TRACKCR),0) <> 0)" +
                " ORDER BY VoLnUsedDetAll.ACSUBID,VoLnUsedDetAll.VODT";

            DataBase dataBase = new DataBase();
            IDbCommand dbCommand = dataBase.getSqlStringCommand(strCmd);

            dataBase.FillDataset(dbCommand, fillDataSet, "LNTRAN");
        }

        /// <summary>
        /// Fills table LNMASTTRAN with one row per loan: all LoanViewAll columns, the closing
        /// balance at paraClBalDate, and last issue and last receipt dates from database functions
        /// prefixed with Settings.dbFuncPfix. It also adds AcSubK columns for the language in
        /// Settings.generalSetting.lang and the caste name. Only loans with voucher movement inside
        /// the given conditions are kept.
        /// </summary>
        public void fillLnMastTranList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                // When no order is given, rows sort by the latest voucher date first, then branch,
                // print order and account number parts.
                paraOrderString = "JlTrans.VODT,LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            // JlTrans totals each account's CR and DR inside the filters and keeps MAX(VODT) and
            // MAX(BillNo). Each maximum is taken separately, so the two need not come from the
            // same voucher.
            string strCmd = "SELECT LoanViewAll.*,JlTrans.VODT,JlTrans.BillNo, " +
            "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS CLBAL, " +
            Settings.dbFuncPfix + "LnLastIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,'" + paraClBalDate + "') AS LnLastIssueDt, " +
            Settings.dbFuncPfix + "getLastCrVoucherDt(LoanViewAll.AcmastId,'" + paraClBalDate + "' ,'#ALL','#ALL') AS LnLastReceiptDt, " +
			" AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK,Caste.Name as CastName " +
			" FROM LoanViewAll " + Settings.dbNoLockString +
           	" LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
			" ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
           	" AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" +
           	Settings.generalSetting.lang.Trim() + "')" +
            " INNER JOIN " +
            " (SELECT VOLOANDETALL.ACSUBID,Max(VOLOANDETALL.VODT) as VODT,Max(VOLOANDETALL.BillNo) as BillNo," +
            	" ISNULL(SUM(VOLOANDETALL.CR),0) AS CR , " +
            	" ISNULL(SUM(VOLOANDETALL.DR),0) AS DR " +
            " FROM VOLOANDETALL " + Settings.dbNoLockString +
            " INNER JOIN LoanViewAll " + Settings.dbNoLockString +
            " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID" +
            " WHERE " + paraCondi + " AND " + paraTranCondi + " AND " + paraDtCondi;
            // A balance condition other than 1=1 or #ALL is added inside JlTrans, with
            // LEDGBALANCE.BAL replaced by the negated closing balance; LEDGBALANCE.BAL > 0
            // therefore keeps loans whose SubAcClBal is negative. String.Replace is case-sensitive
            // and paraBalCondi is not upper-cased here, so the token must be written in capitals.
            if (paraBalCondi != "1=1" && paraBalCondi != "#ALL")
            {
                strCmd += " AND " + paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
            }
            // The outer WHERE applies paraCondi again and drops accounts whose JlTrans totals are
            // both zero. The caste join is a left join, so loans without a caste are kept.
            strCmd += " GROUP BY VOLOANDETALL.ACSUBID) AS JlTrans " +
            " ON LoanViewAll.AcmastId = JlTrans.ACSUBID " +
            " Left join Caste on LoanViewAll.CasteID = Caste.CasteID"+
            " WHERE " + paraCondi + " AND (JlTrans.DR <>0 OR JlTrans.CR <>0) ORDER BY " + paraOrderString;

            DataBase dataBase = new DataBase();
            IDbCommand dbCommand = dataBase.getSqlStringCommand(strCmd);
            dataBase.FillDataset(dbCommand, fillDataSet, "LNMASTTRAN");
        }

        /// <summary>
        /// Returns one row per loan, voucher date and bill, with the LoanViewAll columns, closing
        /// balance, last issue date and localised address columns. It also returns
        /// GetIssuedtForBal, which is given the negated closing balance and
        /// Settings.locationInfo.bookBeginDT. The LNTRANS subquery splits amounts by ElementID like
        /// fillTransactionList, naming the penal column PINTCR.
        /// </summary>
        public DataSet getLnTransactionList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {

            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                // The default order puts branch and print order before the account number parts.
                paraOrderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strCmd = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS CLBAL, " +
                Settings.dbFuncPfix + "LnLastIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,'" + paraClBalDate + "') AS LnLastIssueDt, " +

                " dbo.GetIssuedtForBal(LoanViewAll.AcmastId,'" + paraClBalDate + "',ISNULL(dbo.SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" +
                paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0)*-1,'" + Settings.locationInfo.bookBeginDT + "') as GetIssuedtForBal, AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK," +
                "LNTRANS.VODT,LNTRANS.BILLNO,LNTRANS.DR,LNTRANS.CR,LNTRANS.INTCR,LNTRANS.PINTCR " +
                " FROM LoanViewAll " + Settings.dbNoLockString +
                " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" +
                Settings.generalSetting.lang.Trim() + "')" +

                " INNER JOIN " +
                " (SELECT VOLOANDETALL.ACSUBID,VOLOANDETALL.VODT,VOLOANDETALL.BILLNO, " +
            " ISNULL(SUM(CASE ElementID WHEN  '#PRINCIPLE' THEN DR ELSE 0.00 END ),0) AS DR, " +
            " ISNULL(SUM(CASE ElementID WHEN  '#PRINCIPLE' THEN CR ELSE 0.00 END ),0) AS CR, " +
            " ISNULL(SUM(CASE ElementID WHEN  '#INT-NORMAL' THEN CR ELSE 0.00 END ),0) AS INTCR, " +
			" ISNULL(SUM(CASE ElementID WHEN  '#INT-PENAL' THEN CR ELSE 0.00 END ),0) AS PINTCR " +
			" FROM VOLOANDETALL " + Settings.dbNoLockString +
            " INNER JOIN LoanViewAll " + Settings.dbNoLockString +
            " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID" +
                " WHERE " + paraCondi + " AND " + paraTranCondi + " AND " + paraDtCondi +
            " GROUP BY VOLOANDETALL.ACSUBID,VOLOANDETALL.VODT,VOLOANDETALL.BILLNO) AS LNTRANS " +
            " ON LoanViewAll.AcmastId = LNTRANS.AcSubId " +

                " WHERE " + paraCondi + " AND (LNTRANS.DR <>0 OR LNTRANS.CR<>0) " +
                " ORDER BY " + paraOrderString;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns voucher lines per loan covering both the report period and an earlier period,
        /// tagged by PRD. OPBAL comes from SubAcOPBal at fDt and CLBAL from SubAcClBal at
        /// paraClBalDate. Rows are ordered by name, voucher date and bill. paraOrderString is
        /// defaulted but the ORDER BY here is fixed.
        /// </summary>
        public DataSet getLnTransactionList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString, string yrStartDt, string paraPyrDtCondi, string fDt, string tDt)
        {
            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

			// The earlier-period condition gets the same upper-casing and DT to VODT rewrite as
			// paraDtCondi.
			paraPyrDtCondi = paraPyrDtCondi.ToUpper();
			paraPyrDtCondi = paraPyrDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
			paraPyrDtCondi = paraPyrDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }
            // PRD is C when VODT falls between fDt and tDt inclusive, and P otherwise. A voucher
            // dated one day before fDt is tagged P. Vouchers match when either date condition
            // holds, and only VOLOANDETALL rows with R = 0 and T = 0 count.
            string strCmd = "  SELECT LoanViewAll.AcMastID,LoanViewAll.Account,LoanViewAll.Name,LoanViewAll.Prelation,LoanViewAll.Pname, " +
                            " LoanViewAll.DoorNo,LoanViewAll.Add1,LoanViewAll.Add2,LoanViewAll.Add3, " +
                            " LoanViewAll.SancDt,LoanViewAll.Dt,LoanViewAll.SancAmt,LoanViewAll.MemberNo,LoanViewAll.MemShortAc,LoanViewAll.AcPfix,LoanViewAll.ShortAC, " +

							" ISNULL(" + Settings.dbFuncPfix + "SubAcOPBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + fDt + "','" + yrStartDt + "','#ALL','#ALL'),0) AS OPBAL, " +

                " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) AS CLBAL, " +
                Settings.dbFuncPfix + " LnLastIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,'" + paraClBalDate + "') AS LnLastIssueDt, AcSubK.SaluteK, AcSubK.NameK, " +
                " AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK,VOLOANDETALL.VODT,(case when VOLOANDETALL.VODT >= '" + fDt + "' AND VOLOANDETALL.VODT <='" + tDt + "' THEN 'C' ELSE 'P' END ) AS PRD, VOLOANDETALL.BILLNO, " +
                " SUM(ISNULL((CASE ElementID WHEN  '#PRINCIPLE' THEN DR ELSE 0.00 END ),0)) AS DR, " +
                " SUM(ISNULL((CASE ElementID WHEN  '#PRINCIPLE' THEN CR ELSE 0.00 END ),0)) AS CR, " +
                " SUM(ISNULL((CASE ElementID WHEN  '#INT-NORMAL' THEN CR ELSE 0.00 END ),0)) AS INTCR, " +
                " SUM(iSNULL((CASE ElementID WHEN  '#INT-PENAL' THEN CR ELSE 0.00 END ),0)) AS PINTCR " +
                " FROM LoanViewAll " +
                " LEFT OUTER JOIN AcSubK " +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" +
                Settings.generalSetting.lang.Trim() + "')" +
                " LEFT JOIN VOLOANDETALL " +
                " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID " +
                " WHERE " + paraCondi + " AND " + paraTranCondi + " AND ((" + paraDtCondi + ") OR (" + paraPyrDtCondi + "))" +
				" AND VOLOANDETALL.R=0 AND VOLOANDETALL.T=0 " +
                " GROUP BY  LoanViewAll.AcParentid,LoanViewAll.AcMastID,LoanViewAll.Account,LoanViewAll.Name,LoanViewAll.Prelation,LoanViewAll.Pname," +
                " LoanViewAll.DoorNo,LoanViewAll.Add1, LoanViewAll.Add2,LoanViewAll.Add3,LoanViewAll.SancDt,LoanViewAll.Dt,LoanViewAll.SancAmt,LoanViewAll.MemberNo,LoanViewAll.MemShortAc,LoanViewAll.AcPfix,LoanViewAll.ShortAC, " +
                " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + fDt + "','" + yrStartDt + "','#ALL','#ALL'),0) , " +
                " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) , " +
                Settings.dbFuncPfix + " LnLastIssueDt(LoanViewAll.AcmastId,LoanViewAll.SancDt,'" + paraClBalDate + "'), " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK,VOLOANDETALL.VODT," +
                "(case when VOLOANDETALL.VODT >= '" + fDt + "' AND VOLOANDETALL.VODT <='" + tDt + "' THEN 'C' ELSE 'P' END ), VOLOANDETALL.BILLNO " +
                " ORDER  BY LoanViewAll.NAME,VOLOANDETALL.VODT,VOLOANDETALL.BILLNO ";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists nominees with R = 0 and their relation name and party numbers. The relation join
        /// also requires AllMast R = 0, so a relation row with another R leaves RelationName null.
        /// paraCondition goes verbatim after WHERE.
        /// </summary>
        public DataSet getNomineeList(string paraCondition)
        {
            //**************************************************//
            //This function is used to return Nominee list      //
            //Application And Member List                        //
            //based on memberTypeCondition                       //
            //**************************************************//
            string strCmd = "SELECT Nominee.NomineeId, Nominee.AcmastId, Nominee.PartymastId, Nominee.Name, Nominee.RelationId, Nominee.Add1, Nominee.BirthDt, Nominee.GuarName, Nominee.GuarAdd1, Nominee.Minor, " +
                " AllMast.Name AS RelationName, PartyList.MemberNo, PartyList.PartyNo " +
                " FROM Nominee " + Settings.dbNoLockString +
                " LEFT OUTER JOIN " +
                " AllMast " + Settings.dbNoLockString + " ON Nominee.RelationId = AllMast.AllMastId AND Allmast.R = 0" +
                " LEFT OUTER JOIN " +
                " PartyList " + Settings.dbNoLockString + " ON Nominee.PartymastId = PartyList.PartyMastId" +
                " WHERE Nominee.R = 0  AND " + paraCondition;
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns every Nominee column for the account's rows with R = 0 and T = 0.
        /// </summary>
        public DataSet getLnNomineeByAcmastID(string acmastID)
        {
            string strCmd = "SELECT Nominee.* FROM Nominee " + Settings.dbNoLockString + " WHERE Nominee.R = 0 AND Nominee.T = 0 AND AcmastId ='" + acmastID + "'";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists member sureties with their AcSub details and AcSubK texts, ordered by SurOrder.
        /// The AcSubK join checks only PartyLang, accepting a null PartyLang or the configured
        /// language.
        /// </summary>
        public DataSet getSurityList(string paraCondition)
        {
            string strCmd = "SELECT Surity.SurityId, Surity.AcmastId, Surity.PartyMastId, Surity.AcHeadId, Surity.AcSubId,Surity.SurOrder, " +
            "AcSub.ShortAc, AcSub.Name, AcSub.Prelation, AcSub.Pname, AcSub.AcPfix ,  " +
            "AcSub.Add1,AcSub.Add2,AcSub.Add3,AcSub.Post,AcSub.Pincode, " +
            "AcSub.Account,AcSubK.NameK,AcSubK.PnameK,AcSubK.Add1K,AcSubK.Add2K,AcSubK.Add3K,AcSubK.PostK,AcSub.MobileNO " +
            " FROM Surity " + Settings.dbNoLockString +
            " INNER JOIN AcSub " + Settings.dbNoLockString + " ON Surity.AcSubId = AcSub.AcMastId " +
            " LEFT OUTER JOIN AcSubK ON AcSub.AcmastId = AcSubK.AcmastId " +
            " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "') " +
            " WHERE Surity.R = 0 AND " + paraCondition + " ORDER BY Surity.Surorder ";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists sureties who have no account of their own (AcSubId IS NULL) through PartyMast and
        /// PartyMastK. A null PartyMastK.Lang also matches the language test.
        /// </summary>
        public DataSet getSurityNonMemList(string paraCondition)
        {
            string strCmd = "SELECT Surity.SurityId, Surity.AcmastId, Surity.PartyMastId,Surity.Surorder, " +
				"PartyMast.Name, PartyMast.Prelation, PartyMast.Pname,PartyMast.Add1,PartyMast.Add2,PartyMast.Add3,PartyMast.Post,PartyMast.Pincode, " +
				"PartyMastK.NameK,PartyMastK.PnameK,PartyMastK.Add1K,PartyMastK.Add2K,PartyMastK.Add3K,PartyMastK.PostK,PartyMast.MobileNO " +
			" FROM Surity " + Settings.dbNoLockString +
            " INNER JOIN PartyMast " + Settings.dbNoLockString +
            " ON Surity.PartyMastId = PartyMast.PartyMastId " +
            " AND Surity.AcSubId IS NULL " +
			" LEFT OUTER JOIN PartyMastk ON PartyMast.PartyMastId = PartyMastK.PartyMastId " +
			" AND (PartyMastK.Lang IS NULL OR PartyMastK.Lang ='" + Settings.generalSetting.lang.Trim() + "') " +
			" WHERE Surity.R = 0 AND " + paraCondition + " ORDER BY Surity.Surorder";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Counts the other open loans (IsClosed = 0, T = 0) on which strAcmastIdSurity already
        /// stands as surety, excluding the loan strAcmastId. A surety on three open loans, one of
        /// which is this loan, gives 2. A DBNull, null or empty result returns 0.
        /// </summary>
        public int getSurityCount(string strAcmastIdSurity, string strAcmastId)
        {
            string strCmd = " SELECT count(surity.AcsubId) from surity " + Settings.dbNoLockString + " inner join AcSub " + Settings.dbNoLockString + "on surity.acmastid = AcSub.acmastid " +
                " WHERE AcSub.isclosed = 0 and surity .r=0 and surity.t= 0 and AcSub.t = 0  and surity.acsubid = '" + strAcmastIdSurity + "' and Surity.Acmastid <>'" + strAcmastId + "'";
            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == System.DBNull.Value || returnValue == null || returnValue.ToString() == string.Empty ? 0 : int.Parse(returnValue.ToString());

        }

        /// <summary>
        /// Counts distinct borrowers, by the loan account's PartyMastID, of other open loans on
        /// which the party stands as surety, again excluding strAcmastId.
        /// </summary>
        public int getSurityMemberCount(string strPartymastIdSurity, string strAcmastId)
        {
            string strCmd = " SELECT count(distinct(acsub.PartyMastID)) from surity " + Settings.dbNoLockString + " inner join AcSub " + Settings.dbNoLockString + "on surity.acmastid = AcSub.acmastid " +
                " WHERE AcSub.isclosed = 0 and surity .r=0 and surity.t= 0 and AcSub.t = 0  and surity.PartyMastId = '" + strPartymastIdSurity + "' and Surity.Acmastid <>'" + strAcmastId + "'";
            DataBase dataBase = new DataBase();
            object returnValue;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                returnValue = dataBase.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return returnValue == System.DBNull.Value || returnValue == null || returnValue.ToString() == string.Empty ? 0 : int.Parse(returnValue.ToString());

        }

        /// <summary>
        /// Lists the account's operators from AcMem with party details and designation name. The
        /// inner join to PartyList drops operators without a party row, while a missing designation
        /// only leaves the name null.
        /// </summary>
        public DataSet getAccountOperatorList(string paraCondition)
        {
            string strCmd = "SELECT AcMem.AcMemId, AcMem.PartyMastId, AcMem.AcmastId, AcMem.DesignationId, AcMem.ShareRate, PartyList.MemberNo, PartyList.Name, PartyList.Pname, PartyList.Add1, PartyList.PartyNo, PartyList.Add2, PartyList.Add3, PartyList.DoorNo, " +
                " PartyList.post,PartyList.PinCode, PartyList.Prelation, Designation.Name AS DesignationName " +
                " FROM AcMem " + Settings.dbNoLockString + " INNER JOIN " +
                "  PartyList " + Settings.dbNoLockString +
                " ON AcMem.PartyMastId = PartyList.PartyMastId LEFT OUTER JOIN " +
                "  Designation " + Settings.dbNoLockString +
                " ON AcMem.DesignationId = Designation.DesignationId " +
                " WHERE AcMem.R = 0  AND " + paraCondition;
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns every AcMem column for the account's rows with R = 0 and T = 0.
        /// </summary>
        public DataSet getLnAcMemByAcmastID(string acmastID)
        {
            string strCmd = "SELECT AcMem.* FROM AcMem " + Settings.dbNoLockString + " WHERE R = 0 AND T = 0 AND AcmastID ='" + acmastID + "'";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists pledged deposits with release details and the pledged account's parent name, short
        /// number and holder name. paraCondition goes verbatim after WHERE.
        /// </summary>
        public DataSet getPldegeDepositList(string paraCondition)
        {
            string strCmd = "SELECT PledgeDP.PledgeDPId, PledgeDP.AcmastId, PledgeDP.DpAcHeadId, PledgeDP.DpAcSubId, PledgeDP.InacheadId, PledgeDP.InacsubId, PledgeDP.OutpledgeId,PledgeDP.ReleaseDt, " +
                " PledgeDP.FactoutpledgeID, PledgeDP.Remark,AcSub.AcParentName, AcSub.ShortAc, AcSub.AcPfix ,AcSub.Name " +
                " FROM PledgeDP " + Settings.dbNoLockString + " INNER JOIN " +
                " AcSub " + Settings.dbNoLockString +
                " ON PledgeDP.DpAcSubId = AcSub.AcMastId " +
                " WHERE PledgeDP.R = 0 AND " + paraCondition;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Joins the pledged deposits of a loan into one comma-separated string of
        /// AcParentName-ShortAc, for example FD-12,RD-7. No pledged deposit returns an empty
        /// string.
        /// </summary>
        public string getPldegeDepositParticulars(string acmastID)
        {

            string strCmd = "SELECT AcSub.AcParentName + '-' + AcSub.ShortAc As PledgeDpDetails " +
                " FROM PledgeDP  " + Settings.dbNoLockString + " INNER JOIN " +
                " AcSub " + Settings.dbNoLockString +
                " ON PledgeDP.DpAcSubId = AcSub.AcMastId " +
                " WHERE PledgeDP.R = 0 AND PledgeDP.AcmastId ='" + acmastID + "'";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            string particulars = string.Empty;
            foreach (DataRow dr in outPutDs.Tables[0].Rows)
            {
                // The first-row test is whether the text so far is empty, so if the first value is
                // itself empty the next one is added without a leading comma.
                particulars = particulars == string.Empty ? dr["PledgeDpDetails"].ToString() : particulars + "," + dr["PledgeDpDetails"].ToString();
            }
            return particulars;
        }

        /// <summary>
        /// Returns every PLEDGEDP column for the account's rows with R = 0 and T = 0.
        /// </summary>
        public DataSet getPledgeDP(string acmastid)
        {
            string strCmd = "SELECT PLEDGEDP.* FROM PLEDGEDP " + Settings.dbNoLockString + " WHERE R = 0 AND T = 0 AND ACMASTID ='" + acmastid + "'";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists other pledges with their type name. The inner join to PledgeType leaves out a
        /// pledge whose PledgeType code has no IntCode match.
        /// </summary>
        public DataSet getPledgeOthrList(string paraCondition)
        {
            string strCmd = "SELECT PledgeOthr.PledgeOthrId, PledgeOthr.AcmastId, PledgeOthr.PledgeType, PledgeOthr.DocNo, PledgeOthr.PledgeDesc," +
				"PledgeOthr.FaceValue, PledgeOthr.SurndrValue, PledgeOthr.MatDt, PledgeOthr.MatAmt, PledgeType.PLCodeName As PledgeTypeName " +
				" FROM PledgeOthr " + Settings.dbNoLockString + " INNER JOIN " +
                "  PledgeType " + Settings.dbNoLockString +
                " ON PledgeOthr.PledgeType = PledgeType.IntCode " +
                " WHERE PledgeOthr.R = 0 AND " + paraCondition;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Joins other pledges into one comma-separated string. Each item is type name, description
        /// in brackets, then document number, for example Bond(Series A)123.
        /// </summary>
        public string getPledgeOthrParticulars(string acmastID)
        {
            string strCmd = "SELECT PledgeOthrAll.PledgeTypename + '(' + PledgeOthrAll.PledgeDesc + ')' +  PledgeOthrAll.DocNo As PledgeOthrDetails " +
                " FROM PledgeOthrAll  " + Settings.dbNoLockString +
                " WHERE AcmastId ='" + acmastID + "'";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            string particulars = string.Empty;
            foreach (DataRow dr in outPutDs.Tables[0].Rows)
            {
                particulars = particulars == string.Empty ? dr["PledgeOthrDetails"].ToString() : particulars + "," + dr["PledgeOthrDetails"].ToString();
            }
            return particulars;
        }

        /// <summary>
        /// Lists produce pledges with rate, quantity, amount, unit and item name from PledgePL,
        /// PledgePLDet and ItMast. The R and T checks on these three tables are not all the same.
        /// </summary>
        public DataSet getPledgePLList(string paraCondition)
        {
            string strCmd = "SELECT PledgePL.PledgePLID, PledgePL.GodownNo, PledgePL.YadastuNo, PledgePLDet.Rate, PledgePLDet.Qty, PledgePLDet.Amount, PledgePLDet.UnitId, " +
                " ItMast.ItName FROM PledgePL " + Settings.dbNoLockString + " INNER JOIN " +
                " PledgePLDet " + Settings.dbNoLockString +
                " ON PledgePL.PledgePLID = PledgePLDet.PledgePLId INNER JOIN " +
                " ItMast " + Settings.dbNoLockString +
                " ON PledgePL.ItMastId = ItMast.ItMastID " +
                " WHERE PledgePL.R = 0 AND PledgePL.T = 0 AND PledgePLDet.R = 0 " +
                " AND Itmast.R = 0  AND " + paraCondition;
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Counts active PledgePL rows that use an item, letting callers see whether an item still
        /// has pledges against it.
        /// </summary>
        public int getTotPLPledgeTran(string itMastID)
        {
            string strCmd = "SELECT COUNT(ItMastId) FROM PledgePL " + Settings.dbNoLockString + " WHERE R = 0 AND ItmastId ='" + itMastID + "'";
            DataBase database = new DataBase();
            object outPutResult;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutResult = database.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return (outPutResult == System.DBNull.Value || outPutResult == null ? 0 : int.Parse(outPutResult.ToString()));
        }

        /// <summary>
        /// Returns one Rate from PledgePLDet where both AcmastId and FactAcmastId equal the loan
        /// id. DBNull or null gives 0.
        /// </summary>
        public decimal getPLItemRate(string acmastID)
        {
            string strCmd = "SELECT Rate FROM PledgePLDet " + Settings.dbNoLockString + " WHERE R = 0 AND T = 0  AND AcmastId ='" + acmastID + "' AND FactAcmastId = '" + acmastID + "'";
            DataBase database = new DataBase();
            object outPutResult;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutResult = database.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return (outPutResult == System.DBNull.Value || outPutResult == null ? new decimal(0) : decimal.Parse(outPutResult.ToString()));
        }

        /// <summary>
        /// Returns the ItMastId of the loan's produce pledge, or an empty string when there is
        /// none.
        /// </summary>
        public string getPledgeItMastID(string acmastID)
        {
            string strCmd = "SELECT ItMastId FROM PledgePL " + Settings.dbNoLockString + " WHERE AcmastId ='" + acmastID + "' AND R = 0 AND T = 0";
            DataBase database = new DataBase();
            object outPutResult;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutResult = database.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return (outPutResult == System.DBNull.Value || outPutResult == null ? string.Empty : outPutResult.ToString());
        }

        /// <summary>
        /// Returns the full header and detail columns of the loan's produce pledges. The header is
        /// matched on AcmastId and the detail on FactAcmastId, both equal to the loan id.
        /// </summary>
        public DataSet getPledgePLProperty(string acmastID)
        {
            string strCmd = "SELECT PledgePL.PledgePLID, PledgePL.LocID, PledgePL.SecID, PledgePL.ParentId, PledgePL.BillMastid, PledgePL.BillDetId, " +
                " PledgePL.StockBookId, PledgePL.AcmastId, PledgePL.ItMastId, PledgePL.Dt, PledgePL.TrackNo, PledgePL.VcTypeId,PledgePL.VcTypeSubId," +
                "PledgePL.PledgePLBaseId, PledgePL.RefType, PledgePL.FactAcmastId," +
                "PledgePL.GodownNo, PledgePL.YadastuNo, PledgePLDet.PledgePLDetID, PledgePLDet.Dr, PledgePLDet.Cr, PledgePLDet.Rate, " +
                " PledgePLDet.RatePer, PledgePLDet.Qty, PledgePLDet.Amount, PledgePLDet.PurchQty, PledgePLDet.SalesQty, PledgePLDet.RackId, PledgePLDet.UnitId" +
                " FROM PledgePL " + Settings.dbNoLockString + " INNER JOIN " +
                " PledgePLDet " + Settings.dbNoLockString +
                " ON PledgePL.PledgePLID = PledgePLDet.PledgePLId " +
                " WHERE PledgePL.R = 0 AND PledgePL.T = 0 AND PledgePLDet.R = 0 AND PledgePLDet.T = 0 " +
                " AND PledgePL.AcmastId ='" + acmastID + "' AND PledgePLDet.FactAcmastId ='" + acmastID + "'";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists vehicle pledges with R = 0 that match paraCondition verbatim.
        /// </summary>
        public DataSet getPledgeVLList(string paraCondition)
        {
			string strCmd = "SELECT  PledgeVLId, AcmastId, VehicleName,VehicleNo, Model, FaceValue, ChaseNo, EngineNo, BillNo, Amount, SalesTax, Remark " +
				" FROM PledgeVL " + Settings.dbNoLockString +
				" WHERE R = 0 AND " + paraCondition;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }
        /// <summary>
        /// Returns only VehicleName and VehicleNo of the loan's vehicle pledges.
        /// </summary>
        public DataSet getPledgeVLParticularList(string acmastID)
        {
            string strCmd = "SELECT VehicleName,VehicleNo " +
                " FROM PledgeVL " + Settings.dbNoLockString +
                " WHERE R = 0 AND AcmastId ='" + acmastID + "'";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists land pledges with land type and village names. Both joins are outer joins, so a
        /// missing village or land type leaves the name null rather than dropping the row.
        /// </summary>
        public DataSet getPledgeLandList(string paraCondition)
        {

            string strCmd = "SELECT  PledgeLand.PledgeLandID, PledgeLand.AcmastId, PledgeLand.SarveNo, PledgeLand.Theerve, PledgeLand.Remark, " +
                " PledgeLand.Extent, PledgeLand.LandTypeId, PledgeLand.VillageId, PledgeLand.LndOwner, LandType.Name AS LandtypeName, Village.PlaceName," +
                "PledgeLand.East,PledgeLand.West,PledgeLand.North,PledgeLand.South, " +
                " PledgeLand.HouseNO,PledgeLand.LandAmount,PledgeLand.BldgAmount " +
                " FROM  PledgeLand " + Settings.dbNoLockString +
                " LEFT OUTER JOIN " +
                " Village " + Settings.dbNoLockString +
                " ON PledgeLand.VillageId = Village.villageId LEFT OUTER JOIN " +
                " LandType " + Settings.dbNoLockString +
                " ON PledgeLand.LandTypeId = LandType.LandTypeId " +
                " WHERE PledgeLand.R = 0 AND " + paraCondition;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }
        /// <summary>
        /// Builds one line per land pledge in the form SarveNo : 12,Extent : 2,Place : X,Land Type
        /// : Y, with each value trimmed. Lines are joined with CR LF. No pledge returns an empty
        /// string.
        /// </summary>
        public string getPledgeLandParticulars(string acmastID)
        {

            string strCmd = "SELECT SarveNo, Extent, LandTypeName, PlaceName " +
                " FROM  PledgeLandAll " + Settings.dbNoLockString +
                " WHERE AcmastId ='" + acmastID + "'";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            string particulars = string.Empty;
            string strLand;
            foreach (DataRow dr in outPutDs.Tables[0].Rows)
            {
                strLand = "SarveNo : " + dr["SarveNo"].ToString().Trim() +
                    ",Extent : " + dr["Extent"].ToString().Trim() +
                    ",Place : " + dr["PlaceName"].ToString().Trim() +
                    ",Land Type : " + dr["LandTypeName"].ToString().Trim();

                particulars = string.IsNullOrEmpty(particulars) ? strLand : particulars + "\r\n" + strLand;
            }
            return particulars;
        }

        /// <summary>
        /// Lists salary pledges from PledgeSalaryAll; paraCondition is the whole WHERE clause.
        /// </summary>
        public DataSet getPledgeSalaryList(string paraCondition)
        {
            string strCmd = "SELECT PledgeSalaryID, Remark, PayOrgMastId, OrgClassCode, " +
                " PayOrgNo, Name, Add1, Add2, Add3, Post, PinCode, Dt, " +
                " CEName, salute, OrgTypeName, PlaceName, Talukname, DistrictName, StateName, " +
                "CountryName, AreaName FROM PledgeSalaryAll " + Settings.dbNoLockString +
				" WHERE " + paraCondition;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }
        /// <summary>
        /// Returns the Name of the loan's salary pledge through ExecuteScalar, so only the first
        /// row counts. Only a null result maps to an empty string.
        /// </summary>
        public string getPledgeSalaryParticulars(string acmastID)
        {
            string strCmd = "SELECT Name FROM PledgeSalaryAll " + Settings.dbNoLockString + " WHERE AcmastId ='" + acmastID + "'";

            DataBase database = new DataBase();
            object outPutResult;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutResult = database.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return (outPutResult == null ? string.Empty : outPutResult.ToString());
        }

        /// <summary>
        /// Fills table PLEDGEGOLD with one row per active gold item of each loan that had voucher
        /// movement inside the conditions. Each row carries the loan's TotSancAmt and
        /// zero-defaulted weights, rate, amount and count. The conditions are rewritten as in
        /// fillTransactionList.
        /// </summary>
        public void fillPledgeGoldMastTranList(DataSet fillDataSet, string paraCondi, string paraTranCondi, string paraDtCondi, string paraClBalDate, string paraOrderString)
        {
            string strTableLock = Settings.dbNoLockString;
            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            paraDtCondi = paraDtCondi.ToUpper();
            paraDtCondi = paraDtCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            paraDtCondi = paraDtCondi.Replace("DT", "VODT");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            // JlTrans totals CR and DR per account. The outer WHERE keeps loans where either total
            // is nonzero, then applies paraCondi again.
            string strCmd = "SELECT LoanViewAll.AcmastId,PledgeGold.PledgeGoldId, PledgeGold.GoldDesc,PledgeGold.GoldDescK,LoanViewAll.TotSancAmt, " +
                "ISNULL(PledgeGold.GrossWt,0) AS GrossWt, ISNULL(PledgeGold.NetWt,0) AS NetWt,ISNULL(PledgeGold.puritwt,0) AS puritwt, " +
                "ISNULL(PledgeGold.Rate,0) AS Rate, ISNULL(PledgeGold.Amount,0) AS Amount, ISNULL(PledgeGold.PuritWt,0) AS PuritWt, " +
                "ISNULL(PledgeGold.TotNos,0) AS TotNos ,ISNULL(PledgeGold.Remark,'') AS Remark " +
                "FROM LoanViewAll " + strTableLock +
                " INNER JOIN PledgeGold " + strTableLock +
                " ON LoanViewAll.AcmastId = PledgeGold.Acmastid AND PledgeGold.R = 0" +
                " INNER JOIN " +
                " (SELECT VOLOANDETALL.ACSUBID,ISNULL(SUM(VOLOANDETALL.CR),0) AS CR , " +
                " ISNULL(SUM(VOLOANDETALL.DR),0) AS DR " +
                " FROM VOLOANDETALL " + strTableLock +
                " INNER JOIN LoanViewAll " + strTableLock +
                " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID" +
                " WHERE " + paraCondi + " AND " + paraTranCondi + " AND " + paraDtCondi +
                " GROUP BY VOLOANDETALL.ACSUBID) AS JlTrans " +
                " ON LoanViewAll.AcmastId = JlTrans.ACSUBID " +
                " WHERE " + paraCondi + " AND (JlTrans.Cr <> 0 OR JlTrans.DR <>0) " +
                " ORDER BY " + paraOrderString;
            DataBase dataBase = new DataBase();
            IDbCommand dbCommand = dataBase.getSqlStringCommand(strCmd);
            dataBase.FillDataset(dbCommand, fillDataSet, "PLEDGEGOLD");
        }

        /// <summary>
        /// Fills table OPSTOCK with one summary row for loans under head strAcMastId whose balance
        /// at strFromDt is not zero. The row holds the count, SancAmt, gold weights, amounts and
        /// item counts, and LnOpBal as the summed SubAcClBal at that date. The same DataSet is
        /// returned.
        /// </summary>
        public DataSet fillOpStock(DataSet fillDataSet, string strFromDt, string strAcMastId, string strLocID, string strSecId, string yrStartDt)
        {
            string strTableLock = Settings.dbNoLockString;
            string strCmd = " SELECT  count(loanViewAll.acmastid) as OPNo, sum(loanViewAll.SancAmt) as SancAmount, sum(ISNULL(PledgeGold.GrossWt,0)) AS GrossWt, sum(ISNULL(PledgeGold.NetWt,0)) AS NetWt,sum(ISNULL(PledgeGold.puritwt,0)) AS puritwt, sum(ISNULL(PledgeGold.Amount,0)) AS Amount,sum(ISNULL(PledgeGold.TotNos,0)) AS TotNos, "+
                "sum(ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + strFromDt + "','" + yrStartDt + "','#ALL','#ALL'),0)) as  LnOpBal " +
                " FROM LoanViewAll " + strTableLock +
                " INNER JOIN PledgeGold " + strTableLock +
                " ON LoanViewAll.AcmastId = PledgeGold.Acmastid AND PledgeGold.R = 0" +
                " WHERE LoanViewAll.ACPARENTID ='" + strAcMastId + "'" +
                " and  ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + strFromDt + "','" + yrStartDt + "','#ALL','#ALL'),0) <> 0 ";
            // #ALL leaves out the location filter; any other value must equal LoanViewAll.LOCID.
            if (strLocID != "#ALL")
            {
                strCmd += " AND LoanViewAll.LOCID ='" + strLocID + "'";
            }
            DataBase dataBase = new DataBase();
            IDbCommand dbCommand = dataBase.getSqlStringCommand(strCmd);
            dataBase.FillDataset(dbCommand, fillDataSet, "OPSTOCK");
            return fillDataSet;
        }
        /// <summary>
        /// Same summary as fillOpStock, taken at strToDt into table CLSTOCK, with the balance sum
        /// named LnClBal.
        /// </summary>
        public DataSet fillClStock(DataSet fillDataSet, string strToDt, string strAcMastId, string strLocID, string strSecId, string yrStartDt)
        {
            string strTableLock = Settings.dbNoLockString;
            string strCmd = " SELECT  count(loanViewAll.acmastid) as OPNo, sum(loanViewAll.SancAmt) as SancAmount, sum(ISNULL(PledgeGold.GrossWt,0)) AS GrossWt, sum(ISNULL(PledgeGold.NetWt,0)) AS NetWt,sum(ISNULL(PledgeGold.puritwt,0)) AS puritwt, sum(ISNULL(PledgeGold.Amount,0)) AS Amount,sum(ISNULL(PledgeGold.TotNos,0)) AS TotNos , "+
                "sum(ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + strToDt + "','" + yrStartDt + "','#ALL','#ALL'),0)) as LnClBal " +
                " FROM LoanViewAll " + strTableLock +
                " INNER JOIN PledgeGold " + strTableLock +
                " ON LoanViewAll.AcmastId = PledgeGold.Acmastid AND PledgeGold.R = 0" +
                " WHERE LoanViewAll.ACPARENTID ='" + strAcMastId + "'" +
                " and  ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + strToDt + "','" + yrStartDt + "','#ALL','#ALL'),0) <> 0 ";
            if (strLocID != "#ALL")
            {
                strCmd += " AND LoanViewAll.LOCID ='" + strLocID + "'";
            }
            DataBase dataBase = new DataBase();
            IDbCommand dbCommand = dataBase.getSqlStringCommand(strCmd);
            dataBase.FillDataset(dbCommand, fillDataSet, "CLSTOCK");
            return fillDataSet;
        }

        /// <summary>
        /// Returns loans with their negated closing balance as BAL, localised address columns and
        /// each active gold item. The PledgeGold join is an outer join, so a loan without gold
        /// appears once with null gold columns. Action columns are appended as real or dummy
        /// depending on lnStatusConfig.showLnAction.
        /// </summary>
        public DataSet jlBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            string strTableLock = Settings.dbNoLockString;
            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strCmd = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL, " +
            	" AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK, " +
                " PledgeGold.PledgeGoldId, PledgeGold.GoldDesc,PledgeGold.GoldDescK, ISNULL(PledgeGold.GrossWt,0) AS GrossWt,ISNULL(PledgeGold.NetWt,0) AS NetWt, " +
                "ISNULL(PledgeGold.Rate,0) AS Rate, ISNULL(PledgeGold.Amount,0) AS Amount, " +
            	" ISNULL(PledgeGold.PuritWt,0) AS PurtiWt, ISNULL(PledgeGold.TotNos,0) AS TotNos ";
            // Both branches append a comma and a column list after the gold columns, so the SELECT
            // stays valid whichever LoanDALHelper method supplies them.
            if (lnStatusConfig.showLnAction)
            {
                strCmd = strCmd + "," + LoanDALHelper.addLoanActionColsToSqlString("LoanViewAll.AcmastId", null, null);
            }
            else
            {
                strCmd = strCmd + "," + LoanDALHelper.addDummyLoanActionColsToSqlString();
            }
            strCmd = strCmd + " FROM LoanViewAll " + strTableLock +
                " LEFT OUTER JOIN AcSubK " + strTableLock +
            	" ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" +
                Settings.generalSetting.lang.Trim() + "')" +
                " LEFT OUTER JOIN PledgeGold " + strTableLock +
                " ON LoanViewAll.AcmastId = PledgeGold.Acmastid AND PledgeGold.R = 0" +
                " WHERE " + paraCondi;

            paraBalCondi = paraBalCondi.ToUpper();
            // The balance condition is upper-cased first, so #all also means no filter. Otherwise
            // LEDGBALANCE.BAL becomes the negated closing balance, matching the BAL column.
            if (paraBalCondi == "#ALL")
            {
                strCmd = strCmd + " ORDER BY " + paraOrderString;
            }
            else
            {
                paraBalCondi = paraBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + paraClBalDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1");
                strCmd = strCmd + " AND " + paraBalCondi + " ORDER BY " + paraOrderString;
            }
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists gold items with R = 0 that match paraCondition verbatim.
        /// </summary>
        public DataSet getPledgeGoldList(string paraCondition)
        {
            string strCmd = "SELECT  PledgeGoldId, AcmastId, GoldDesc,GoldDescK, GrossWt, NetWt, Rate, Amount,PuritWt,TotNos  FROM PledgeGold " + Settings.dbNoLockString +
                    " WHERE PledgeGold.R = 0  AND " + paraCondition;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists gold items of every loan a party holds, with the loan's account, sanction and
        /// negated balance at date. Rows are ordered by location and account number parts.
        /// </summary>
        public DataSet getPledgeGoldListByPartyMastID(string partyMastID, string date, bool isWithClosed, string yrStartDt)
        {
            string strCmd = "SELECT LoanViewall.AcMastId, PledgeGold.PledgeGoldId, PledgeGold.GoldDesc, PledgeGold.GrossWt, PledgeGold.NetWt, " +
                " PledgeGold.Rate, PledgeGold.Amount, PledgeGold.GoldDescK, PledgeGold.Remark, PledgeGold.PuritWt, PledgeGold.TotNos " +
                " , LoanViewall.Account,LoanViewall.PartyNo,LoanViewall.Name,LoanViewall.SancAmt,LoanViewall.Sancdt, " +
                " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + date  + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL " +
                " FROM LoanViewall " + Settings.dbNoLockString +
                " INNER JOIN " +
                " PledgeGold " + Settings.dbNoLockString +
                " ON LoanViewall.AcMastId = PledgeGold.AcmastId" +
                " WHERE PledgeGold.R = 0 AND LoanViewall.PartyMastId ='" + partyMastID + "'";
            // Without isWithClosed, loans whose balance at the date is zero are left out, so a
            // fully repaid loan disappears.
            if (!isWithClosed)
            {
                strCmd = strCmd + " AND ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + date + "','" + yrStartDt + "','#ALL','#ALL'),0) <> 0 ";
            }
            strCmd = strCmd + " ORDER BY LoanViewall.LocId,LoanViewall.PFix,LoanViewall.Vcno,LoanViewall.Sfix";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Joins the loan's gold items into a comma-separated string. Each item is GoldDesc and
        /// GOLDDESCK, both trimmed and put together with no separator.
        /// </summary>
        public string getPledgeGoldParticulars(string acmastID)
        {
            string strCmd = "SELECT  LTRIM(RTRIM(GoldDesc)) + LTRIM(RTRIM(GOLDDESCK)) AS GoldDesc  FROM PledgeGold " + Settings.dbNoLockString +
                    " WHERE PledgeGold.R = 0  AND AcmastID ='" + acmastID + "'";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            string particulars = string.Empty;
            foreach (DataRow dr in outPutDs.Tables[0].Rows)
            {
                particulars = particulars == string.Empty ? dr["GoldDesc"].ToString() : particulars + "," + dr["GoldDesc"].ToString();
            }
            return particulars;

        }

        /// <summary>
        /// Returns loans with their gold items and negated balance at balDate. Loans that already
        /// have a LoanVerifyAll row with StatusDt equal to balDate are left out. An empty or null
        /// order falls back to branch, print order and account parts.
        /// </summary>
        public DataSet getGoldStockList(string filterCondi, string filterBalCondi, string balDate, string paraOrderString, string yrStartDt)
        {

            if (string.IsNullOrEmpty(paraOrderString)) { paraOrderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix"; }

            string strCmd = "SELECT LoanViewAll.AcMastId, LoanViewAll.Account, LoanViewAll.AcParentId, LoanViewAll.Name, " +
                " LoanViewAll.salute, LoanViewAll.ShortAc, LoanViewAll.MemAcPfix,LoanViewAll.MemShortAc, LoanViewAll.MemberNo, LoanViewAll.TotBags, " +
                " ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + balDate + "','" + yrStartDt +  "','#ALL','#ALL'),0) * -1 AS BAL, " +
                " PledgeGoldAll.PledgeGoldId, PledgeGoldAll.GoldDesc,PledgeGoldAll.GoldDesck, PledgeGoldAll.GrossWt, PledgeGoldAll.NetWt, PledgeGoldAll.Rate, PledgeGoldAll.Amount, PledgeGoldAll.PuritWt,PledgeGoldAll.TotNos, PledgeGoldAll.SecurityOutDt " +
                " FROM LoanViewAll " + Settings.dbNoLockString +
                " LEFT OUTER JOIN " +
                " PledgeGoldAll " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = PledgeGoldAll.AcmastId" +
                " WHERE " + filterCondi +
                " AND LoanViewAll.AcMastId not in(select AcMastId from LoanVerifyAll where StatusDt ='" + balDate + "')";
            // #ALL (after upper-casing) adds no balance filter. Otherwise LEDGBALANCE.BAL is
            // replaced by the balance without the * -1 used for the BAL column, so the filter and
            // the shown BAL have opposite signs.
            filterBalCondi = filterBalCondi.ToUpper();
            if (filterBalCondi == "#ALL")
            {
                strCmd = strCmd + " ORDER BY " + paraOrderString;
            }
            else
            {
                filterBalCondi = filterBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + balDate + "','" + yrStartDt + "','#ALL','#ALL'),0)");
                strCmd = strCmd + " AND " + filterBalCondi + " ORDER BY " + paraOrderString;
            }

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns one row per loan with gold totals. The derived table LnWithGold sums gross, net
        /// and purity weight, amount and count per account and computes the negated balance. That
        /// table is joined back to LoanViewAll and localised AcSubK columns.
        /// </summary>
        public DataSet getGoldSummerisedStockList(string filterCondi, string filterBalCondi, string balDate, string paraOrderString, string yrStartDt)
        {

            if (string.IsNullOrEmpty(paraOrderString)) { paraOrderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix"; }

            string filterWith = "SELECT LoanViewAll.AcMastId, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + balDate + "','" + yrStartDt + "','#ALL','#ALL'),0) * -1 AS BAL, " +
                " ISNULL(SUM(PledgeGoldAll.GrossWt),0) AS GrossWt, ISNULL(SUM(PledgeGoldAll.NetWt),0) AS NetWt, ISNULL(SUM(PledgeGoldAll.Amount),0) AS Amount, ISNULL(SUM(PledgeGoldAll.PuritWt),0) AS PuritWt,ISNULL(SUM(PledgeGoldAll.TotNos),0) AS TotNos " +
                " FROM LoanViewAll " + Settings.dbNoLockString +
                "  LEFT OUTER JOIN PledgeGoldAll " + Settings.dbNoLockString +
                " ON LoanViewAll.AcmastId = PledgeGoldAll.AcMastid" +
                " WHERE " + filterCondi;
            filterBalCondi = filterBalCondi.ToUpper();
            // The balance filter is added inside LnWithGold before grouping, using the balance
            // without negation, as in getGoldStockList.
            if (filterBalCondi != "#ALL")
            {
                filterBalCondi = filterBalCondi.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + balDate + "','" + yrStartDt + "','#ALL','#ALL'),0)");
                filterWith = filterWith + " AND " + filterBalCondi;
            }
            // GROUP BY is appended straight after the filter text, which must end with whitespace.
            // The result becomes a derived table named LnWithGold for the join below.
            filterWith = "(" + filterWith + "GROUP BY LoanViewAll.AcMastId,LoanViewAll.AcParentId) AS LnWithGold";

            string strCmd = "SELECT LoanViewAll.*, LnWithGold.BAL,LnWithGold.GrossWt,LnWithGold.NetWt,LnWithGold.Amount, " +
                " LnWithGold.PuritWt,LnWithGold.TotNos, " +
                " AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK, AcSubK.SaluteK " +
                " FROM LoanViewAll " + Settings.dbNoLockString +
                " INNER JOIN " +
                filterWith +
                " ON LoanViewAll.AcmastId = LnWithGold.AcmastId " +
				" LEFT OUTER JOIN " +
				" AcSubK " + Settings.dbNoLockString +
				" ON LoanViewAll.AcmastId = AcSubK.AcmastId " +
				" AND AcSubK.LANG ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" +
				Settings.generalSetting.lang.Trim() + "')" +
                " ORDER BY " + paraOrderString;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns every PLEDGEGOLD column for the account's rows with R = 0 and T = 0.
        /// </summary>
        public DataSet getPledgeGold(string acmastid)
        {
            string strCmd = "SELECT PLEDGEGOLD.* FROM PLEDGEGOLD " + Settings.dbNoLockString + " WHERE R = 0 AND T = 0 AND ACMASTID ='" + acmastid + "'";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Sums Amount over the loan's active gold items. SUM over no rows returns NULL, which
        /// reaches here as DBNull and maps to 0.
        /// </summary>
        public decimal getPledgeGoldValue(string acmastID)
        {
            string strCmd = "SELECT SUM(PLEDGEGOLD.AMOUNT) AS AMOUNT FROM PLEDGEGOLD " + Settings.dbNoLockString + " WHERE R = 0 AND T = 0 AND ACMASTID ='" + acmastID + "'";
            DataBase database = new DataBase();
            object outPutResult;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutResult = database.ExecuteScalar(conn, CommandType.Text, strCmd);
            }
            return (outPutResult == System.DBNull.Value || outPutResult == null ? new decimal(0) : decimal.Parse(outPutResult.ToString()));
        }

        /// <summary>
        /// Lists crop names with their used-master id, sorted by name; filterCondiString is the
        /// whole WHERE clause.
        /// </summary>
        public DataSet getPledgeCropNames(string filterCondiString)
        {
            string cmdStr = "SELECT  LnUsedMastID, CropName FROM PledgeCropAll " + Settings.dbNoLockString +
                " WHERE " + filterCondiString + " ORDER BY CropName";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, cmdStr);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns every PledgeCropAll column for rows matching paraCondition verbatim.
        /// </summary>
        public DataSet getPledgeCropList(string paraCondition)
        {
            string strCmd = "SELECT  PledgeCropAll.* FROM PledgeCropAll " + Settings.dbNoLockString +
                " WHERE " + paraCondition;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Joins CropName followed by Remark for each crop pledge into a comma-separated string,
        /// trimming each item.
        /// </summary>
        public string getPledgeCropParticulars(string acmastID)
        {
            string strCmd = "SELECT  CropName + Remark As CropDetails  FROM PledgeCropAll " + Settings.dbNoLockString +
                " WHERE AcmastId ='" + acmastID + "'";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            string particulars = string.Empty;
            foreach (DataRow dr in outPutDs.Tables[0].Rows)
            {
                particulars = string.IsNullOrEmpty(particulars) ? dr["CropDetails"].ToString().Trim() : particulars + "," + dr["CropDetails"].ToString().Trim();
            }
            return particulars;
        }

        /// <summary>
        /// Reads IsMultiRepay from loanviewall and parses the scalar's string form as an int with
        /// no null check.
        /// </summary>
        public int getRepayType(string acmastID)
        {
            string strCmd = "select IsMultiRepay from loanviewall " + Settings.dbNoLockString +
                        " where acmastid ='" + acmastID + "'";
            DataBase database = new DataBase();
            int outputResult;
            using (IDbConnection conn = database.GetConnection())
            {
                outputResult = int.Parse(database.ExecuteScalar(conn, CommandType.Text, strCmd).ToString());
            }
            return outputResult;

        }

        /// <summary>
        /// Lists loans that had a nonzero total debit inside tranCondi, with the opening balance at
        /// opbalDt and localised address columns. LnTrans sums DR per account, and its DR is
        /// returned alongside the LoanViewAll columns.
        /// </summary>
        public DataSet getloanIssueList(string condiString, string tranCondi, string opbalDt, string orderString, string yrStartDt)
        {
            if (orderString == null || orderString == string.Empty || orderString == "" || orderString == "1=1")
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }

            string strCmd = "SELECT LoanViewAll.*, ISNULL(" + Settings.dbFuncPfix + "SubAcOpBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + opbalDt + "','" + yrStartDt + "','#ALL','#ALL'),0) AS OPBAL, " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK," +
                "LnTrans.Dr " +
                " FROM LoanViewAll " + Settings.dbNoLockString +
                " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" +
                Settings.generalSetting.lang.Trim() + "')" +
                " INNER JOIN " +
                " (SELECT VOLOANDETALL.ACSUBID, ISNULL(SUM(VOLOANDETALL.DR),0) AS DR FROM VOLOANDETALL " + Settings.dbNoLockString +
                " INNER JOIN LoanViewAll " + Settings.dbNoLockString +
                " ON VOLOANDETALL.ACSUBID = LoanViewAll.AcmastID" +
                " WHERE " + condiString + " AND " + tranCondi +
                " GROUP BY VOLOANDETALL.ACSUBID) AS LnTrans " +
                " ON LoanViewAll.AcmastId = LnTrans.ACSUBID " +
                " WHERE " + condiString + " AND LnTrans.DR <>0 ORDER BY " + orderString;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns the AcSubK texts and the localised purpose and source names of one loan. The
        /// inner join to AcSubK means an account with no AcSubK row returns nothing.
        /// </summary>
        public DataSet getLoanMastDetailInKannada(string acmastID)
        {
            string strCmd = "SELECT LoanViewAll.AcMastId,LoanViewAll.AcParentnamek,AcSubK.NameK, AcSubK.PNameK, AcSubK.SaluteK, AcSubK.Add1K, AcSubK.Add2K," +
                "AcSubK.Add3K, AcSubK.PostK,LoanViewAll.PinCode, LoanPurpose.NameK AS LnPurposeK,LoanSource.NameK AS LnSourceK " +
                " FROM LoanViewAll INNER JOIN " +
                " AcSubK ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " LEFT OUTER JOIN LoanPurpose ON LoanViewAll.LnPurpId = LoanPurpose.AllMastId " +
                " LEFT OUTER JOIN LoanSource ON LoanViewAll.LnSourceId = LoanSource.AllMastId " +
                " WHERE LoanViewAll.Acmastid ='" + acmastID + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns LoanViewAll rows with AcSubK texts for loans matching filterCondi. The inner
        /// join drops loans with no AcSubK row.
        /// </summary>
        public DataSet getLoanMastWithAddress(string filterCondi)
        {
            string strCmd = "SELECT LoanViewAll.*,AcSubK.NameK, AcSubK.PNameK, AcSubK.SaluteK, AcSubK.Add1K, AcSubK.Add2K,AcSubK.Add3K, AcSubK.PostK " +
                " FROM LoanViewAll INNER JOIN " +
                " AcSubK ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                " WHERE " + filterCondi + " AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns loan details with the account's opening-bill figures from billop (R = 0, T = 0)
        /// for loans with T = 0 matching condistring, newest TNO first. A loan without a billop row
        /// keeps null bill columns.
        /// </summary>
        public DataSet getLoanOpMastDetailByCondi(string condistring)
        {
            //**************************************************//
            //This function is used to return loan detail for opening record       //
            //based on condition                                     //
            //**************************************************//
            string strTableLock=Settings.dbNoLockString;
            string strCmd = "Select loanviewAll.AcMAstId, PartyNo, Account,Salute, Name, Prelation,Pname,DoorNo, Add1,Add2,Add3,Post,Pincode,AcOpenDt,MobileNo,ResPhoneCode,ResPhoneNo , " +
				" sex,OfficePhoneCode,OfficePhoneNo,AreaName,OccupationName,DesignationName,MemAcPfix,MemShortAc,IsClosed,SancDt,LnPurpDesc,Dt, " +
				" loanviewAll.IntRate,loanviewAll.PintRate,loanviewAll.SancAmt,IsMultiRepay,intType,BmrNo,BmrDt,PlaceName,TalukName,DistrictName,StateName,CountryName,LoanPurposeName,SecurityType " +
				",BillOP.amount,BillOP.issueamt,BillOP.IssueBalAmt,BillOP.UptoIntDt,BillOP.IntAmt,BillOP.PintAmt,BillOP.IntActuAmt,BillOP.PintActuAmt " +
				",BillOP.odAmt,BillOP.LastTranDt " +
				"from LoanViewAll " + strTableLock + " left join billop" + strTableLock + " on loanviewAll.AcMastId = billop.acsubid " +
				" and Billop.R = 0 and Billop.T = 0 " +
                " WHERE " + condistring + " and "+
                " LoanViewAll.t = 0 ORDER BY TNO DESC";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Builds a register per account head and date of gold packets issued, by acopendt, and
        /// released, by SecurityOutDt, within strFDt to strTDt. It reports count, net weight and
        /// gross weight for each. The full join pairs issue and release groups on head and date,
        /// and isnull takes the head and date from whichever side exists. Opening and closing
        /// columns are returned as zero literals.
        /// </summary>
        public DataSet getIssueAndReleaseRegister(string strCondiString, string strFDt, string strTDt, string strLocID, string strSecId)
        {
            string strTableLock = Settings.dbNoLockString;
            string cmdstr =
                "SELECT isnull(issue.AcHeadId, rls.AcHeadId) as AcHeadId, isnull(issue.AcHeadName,rls.acHeadName) as AcHeadName, " +
                " isnull(issue.dt,rls.dt) as dt,isnull(issue.issued,0) as Issue, isnull(TotNWtIssue,0) as TotNWtIssue ," +
                " isnull(TotGrossIssue,0) as TotGrossIssue, isnull(Release ,0)  as Relase,isnull(TotNWtRelese,00) as TotNWtRelese ," +
                " isnull(TotGrossRelese,00) as TotGrossRelese,00000.00 as op ,00000.00 as cl,000000.000 as OpWt,000000.000 as ClWt ," +
                " 000000.000 as OpGrossWt,000000.000 as ClGrossWt from " +

                "(SELECT  GldInOutView.AcParentid as AcHeadId, GldInOutView.AcHeadName, GldInOutView.acopendt as dt,count(GldInOutView.acmastid) as issued ," +
                "sum(GldInOutView.NetWt) as TotNWtIssue,sum(GldInOutView.GrossWt) as TotGrossIssue  " +
                " from  GldInOutView where GldInOutView.acopendt >='" + strFDt + "' and GldInOutView.acopendt<='" + strTDt + "' and " +
                 strCondiString + " group by GldInOutView.AcParentId, GldInOutView.AcHeadName, " +
                " GldInOutView.acopendt) " +
                " as issue " +
                " full join " +

                " ( SELECT GldInOutView.AcParentid as AcHeadId, GldInOutView.AcHeadName, GldInOutView.SecurityOutDt as Dt," +
                "count(acmastid) as Release , sum(GldInOutView.NetWt) as TotNWtRelese ,sum(GldInOutView.GrossWt) as TotGrossRelese" +
                " from GldInOutView " +
                " where GldInOutView.SecurityOutDt >='" + strFDt + "'" +
                " and GldInOutView.SecurityOutDt <='" + strTDt + "' and " + strCondiString +
                " group by GldInOutView.AcParentId, GldInOutView.AcHeadName,GldInOutView.SecurityOutDt)" +
                " as rls on issue.AcHeadId = rls.AcHeadId and " +
                " issue.dt =rls.dt  order by " +
                " issue.AcHeadName, issue.dt  ";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, cmdstr);
            }
            return outPutDs;
        }

        /// <summary>
        /// Counts packets under a head opened on or before strDt and not yet released by then,
        /// meaning SecurityOutDt is later or null. Opened and released on strDt itself counts as
        /// released.
        /// </summary>
        public decimal getOpPacket(string strAcHeadId, string strDt, string strLocID, string strSecId)
        {

            string strTableLock = Settings.dbNoLockString;
            // When strLocID is #ALL the test becomes locid = locid, which matches every row with a
            // non-null locid. Rows with a null locid are left out either way.
            string cmdstr = " SELECT count(GldInOutView.acmastid) as OPPacket from  " +
                "  GldInOutView  where GldInOutView.acopendt <='" + strDt + "'" +
                "  and ( SecurityOutDt > '" + strDt + "' or SecurityoutDt is null ) " +
                "  and acparentid = '" + strAcHeadId + "' and locid = (CASE WHEN '" + strLocID + "'= '#ALL' THEN locid ELSE '" + strLocID + "' END)";

            DataBase dataBase = new DataBase();
            object outputObject;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outputObject = (dataBase.ExecuteScalar(conn, CommandType.Text, cmdstr));
            }
            return outputObject == null ? new decimal(0) : decimal.Parse(outputObject.ToString());
        }

        /// <summary>
        /// Sums NetWt of the packets that getOpPacket counts. SUM over no rows gives DBNull, which
        /// maps to 0.
        /// </summary>
        public decimal getOpNetWeight(string strAcHeadId, string strDt, string strLocID, string strSecId)
        {

            string strTableLock = Settings.dbNoLockString;
            string cmdstr = " SELECT sum(GldInOutView.NetWt) as OPNetWt from  " +
                "  GldInOutView  where GldInOutView.acopendt <='" + strDt + "'" +
                "  and ( SecurityOutDt > '" + strDt + "' or SecurityoutDt is null ) " +
                "  and acparentid = '" + strAcHeadId + "' and locid = (CASE WHEN '" + strLocID + "'= '#ALL' THEN locid ELSE '" + strLocID + "' END)" ;

            DataBase dataBase = new DataBase();
            object outputObject;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outputObject = (dataBase.ExecuteScalar(conn, CommandType.Text, cmdstr));
            }
            return outputObject == System.DBNull.Value || outputObject == null ? new decimal(0) : decimal.Parse(outputObject.ToString());
        }

        /// <summary>
        /// Sums GrossWt of the packets that getOpPacket counts, with the same DBNull handling.
        /// </summary>
        public decimal getOpGrossWeight(string strAcHeadId, string strDt, string strLocID, string strSecId)
        {

            string strTableLock = Settings.dbNoLockString;
            string cmdstr = " SELECT sum(GldInOutView.GrossWt) as OPGrossWt from  " +
                "  GldInOutView  where GldInOutView.acopendt <='" + strDt + "'" +
                "  and ( SecurityOutDt > '" + strDt + "' or SecurityoutDt is null ) " +
                "  and acparentid = '" + strAcHeadId + "' and locid = (CASE WHEN '" + strLocID + "'= '#ALL' THEN locid ELSE '" + strLocID + "' END)" ;

            DataBase dataBase = new DataBase();
            object outputObject;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outputObject = (dataBase.ExecuteScalar(conn, CommandType.Text, cmdstr));
            }
            return outputObject == System.DBNull.Value || outputObject == null ? new decimal(0) : decimal.Parse(outputObject.ToString());
        }

        /// <summary>
        /// Returns the largest intwlAmt among the account's RpayMast rows with R = 0 and T = 0, or
        /// 0 when there is none.
        /// </summary>
        public decimal getInstalAmtByAcMastID(string strAcMastID)
        {

            string strTableLock = Settings.dbNoLockString;
            string cmdstr = " SELECT Max(intwlAmt) from  " +
                "  RpayMast  where r = 0 and t = 0 and " +
                "   AcmastID = '" + strAcMastID + "'";

            DataBase dataBase = new DataBase();
            object outputObject;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outputObject = (dataBase.ExecuteScalar(conn, CommandType.Text, cmdstr));
            }
            return outputObject == System.DBNull.Value || outputObject == null ? new decimal(0) : decimal.Parse(outputObject.ToString());

        }

        /// <summary>
        /// Returns loan details with surety, schedule, security type name, note, localised surety
        /// texts and a service charge balance. The left join to surity can give one row per surety.
        /// Only loans with T = 0 matching condistring are included, ordered by parent name and VcNo
        /// descending.
        /// </summary>
        public DataSet getLoanMastDetailByCondi(string condistring,string strYrStartDt,string StrTDt,string strServiceChargeAcMastId)
        {
            //***************************************************************************//
            //This function is used to return loan detail for closing interest registerd//
            //based on the condition                                                     //
            //**************************************************************************//
            string strTableLock=Settings.dbNoLockString;
            // The loan period is counted in whole months from AcOpenDt to the schedule EndDt. For
            // example, 30 months gives lnPeriodMYrs 2 and lnPeriodMonths 30 - 24 = 6.
            // SerViceCharge is LinkedSubAcClBal for strServiceChargeAcMastId at StrTDt.
            string strCmd = "Select loanviewAll.AcMAstId, loanviewAll.PartyNo, loanviewAll.Account,loanviewAll.Salute,loanviewAll.Name, loanviewAll.Prelation,loanviewAll.Pname,loanviewAll.DoorNo, loanviewAll.Add1,loanviewAll.Add2,loanviewAll.Add3,loanviewAll.Post,loanviewAll.Pincode,loanviewAll.AcOpenDt,loanviewAll.MobileNo,loanviewAll.ResPhoneCode,loanviewAll.ResPhoneNo , " +
							" loanviewAll.sex,loanviewAll.OfficePhoneCode,loanviewAll.OfficePhoneNo, loanviewAll.AreaName,loanviewAll.OccupationName,loanviewAll.DesignationName,loanviewAll.MemAcPfix,loanviewAll.MemShortAc,loanviewAll.IsClosed,loanviewAll.SancDt,loanviewAll.LnPurpDesc,loanviewAll.Dt, " +
							" loanviewAll.IntRate, loanviewAll.PintRate,loanviewAll.SancAmt,loanviewAll.IsMultiRepay,loanviewAll.intType,loanviewAll.BmrNo,loanviewAll.BmrDt,loanviewAll.PlaceName,loanviewAll.TalukName,loanviewAll.DistrictName,loanviewAll.StateName, " +
							" loanviewAll.CountryName,loanviewAll.LoanPurposeName,loanviewAll.SecurityType ,loanviewAll.memberno,loanviewAll.acparentname,loanviewAll.acparentnamek,loanviewAll.totSecuamt, " +
							" partymast.name as sname, partymast.prelation as sprelation,partymast.pname as spname,partymast.Add1 as sAdd1,partymast.Add2 as sAdd2,partymast.Add3 as SAdd3, " +
							" Rpaymast.EndDt,Rpaymast.NoofInstment,Rpaymast.IntwlPrdType,Rpaymast.IntwlPrd, PARTYMAST.MemberNo as Smno, " +
							" plcodemast.plcodename  as lnSequrityType , DATEDIFF(month,loanviewAll.AcOpenDt,Rpaymast.EndDt) as LnPeriodtotMonths," +
							" convert(int,DATEDIFF(month,loanviewAll.AcOpenDt,Rpaymast.EndDt)/12) as lnPeriodMYrs," +
							" DATEDIFF(month,loanviewAll.AcOpenDt,Rpaymast.EndDt)-convert(int,DATEDIFF(month,loanviewAll.AcOpenDt,Rpaymast.EndDt)/12)*12 as lnPeriodMonths " +
                            " , isnull(dbo.LinkedSubAcClBal('" + strServiceChargeAcMastId + "', loanviewAll.AcParentid,loanviewAll.AcmastId,'" + StrTDt + "','" + strYrStartDt + "',loanviewAll.LocId,loanviewAll.SecId),0) as SerViceCharge " +
							" , AcNote.Note " +
							", partymastk.SaluteK, partymastk.NameK,partymastk.PNameK,partymastk.DoorNoK,partymastk.Add1k,partymastk.Add2k,partymastk.Add3k,partymastk.PostK,ISNULL(surity.SurOrder,0) AS SurOrder " +
							" from LoanViewAll " + strTableLock +
							" left join surity" + strTableLock + " on  loanviewAll.AcMastId = surity.acmastid  and surity.r = 0 and surity.t = 0 " +
							" left join Partymast on surity.partymastid= partymast.partymastid  " +
							" left join plcodemast on loanviewAll.securitytype = plcodemast.intcode and PLEntityId ='#LOANSECURITY' " +
							" and plcodemast.type = 2  left join Rpaymast on LoanViewAll.AcmastId = RPaymast.AcMastId and RPaymast.r= 0 and RPaymast.t = 0 " +
							" Left Join AcNote on LoanViewAll.Acmastid = AcNote.AcMastId and acNote.r = 0 and AcNote.T = 0 " +
							" left join PartyMastK on PartyMast.PartyMastID = PartyMastK.PartyMastID and partymastk.r = 0 and PartyMastK.T = 0 " +
                            " WHERE " + condistring +
							"  and LoanViewAll.t = 0     ORDER BY loanviewAll.acparentname,loanviewAll.VcNo DESC";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }


        /// <summary>
        /// Returns one loan with each of its active gold items and localised address columns. The
        /// schedule fields come from its RPayMast row with the latest EndDt, selected by TOP 1 in a
        /// derived table.
        /// </summary>
        public DataSet getGoldDetailsbyAcMastID(string strAcMastID)
        {

            string strTableLock = Settings.dbNoLockString;
						string strsql = "(select TOP 1 Rpaymast.AcmastId, Rpaymast.EndDt,Rpaymast.IntwlPrd,Rpaymast.IntwlPrdType " +
						" from RPayMast where AcMastId = '" + strAcMastID + "' AND R = 0 AND T=0 ORDER BY EndDt DESC) AS RpayDeatils";
						string strCmd = "SELECT loanviewall.*,Pledgegold.pledgegoldId, pledgegold.GoldDesc, pledgegold.GrossWt,pledgegold.NetWt,PledgeGold.PuritWt, " +
						"PledgeGold.TotNos, pledgegold.rate,pledgegold.Amount,pledgegold.GoldDesck, pledgegold.Remark,  pledgegold.PuritRate,pledgegold.Puritwt,pledgegold.TotNos, " +
						"AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK, " +
						"RpayDeatils.EndDt,RpayDeatils.IntwlPrd,RpayDeatils.IntwlPrdType " +
						"from loanviewall left join " + strsql +
						" on loanviewall.AcMastId = RpayDeatils.AcMastID " +
						"left join PledgeGold on LoanViewAll.AcMastId = pledgegold.AcmastId and PledgeGold.R = 0 and PledgeGold.t = 0 " +
						" LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                        " ON LoanViewAll.AcMastId = AcSubK.AcMastId " +
                        " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" +
            	        Settings.generalSetting.lang.Trim() + "')" +
						" where  LoanViewAll.AcMastId = '" + strAcMastID + "'";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists the packets under a head still held at strTDt: opened on or before it and not
        /// released by it. Each row has account, names, closed flag, closing bill date, release
        /// date and negated balance, ordered by account. The location test works as in getOpPacket.
        /// </summary>
        public DataSet jlStockReport(string strAcHeadId, string strTDt, string strLocID, string strSecId, string yrStartDt)
        {

            string strTableLock = Settings.dbNoLockString;
            string cmdstr = "SELECT AcMast.Account,Acmast.Name,Prelation,AcMast.Pname,IsClosed,BillMast.Dt as CloseDt,SecurityOutDt as ReleaaseDt, " +
                " isnull(dbo.SubAcClBal(AcMast.AcmastId,AcMast.AcParentId,'" + strTDt + "','" + yrStartDt + "','#ALL','#ALL')* -1,0) AS BAL " +
                " from GldInOutView inner join AcMast on GldInOutView.AcmastId = acmast.AcMastId " +
                " left join billmast on acmast.BillMastId = billmast. BillmastId and billmast.R = 0 " +
                " where GldInOutView.acopendt <='" + strTDt + "'" +
                "  and ( SecurityOutDt > '" + strTDt + "' or SecurityoutDt is null ) " +
                " and GldInOutView.acparentid = '" + strAcHeadId + "' " +
                " and  GldInOutView.locid = (CASE WHEN '" + strLocID + "'= '#ALL' THEN GldInOutView.locid ELSE '" + strLocID + "' END) " +
                " ORDER BY acmast.Account ";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, cmdstr);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns LoanViewAll rows matching filterCondiString. An empty or null order falls back
        /// to branch and account number parts.
        /// </summary>
        public DataSet getLnMastAcOpStatusList(string filterCondiString, string orderString)
        {
            if (orderString == string.Empty || orderString == null)
            {
                orderString = "LoanViewAll.BrPfix,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";
            }
            string strCmd = "SELECT LoanViewAll.*  FROM LoanViewAll " + Settings.dbNoLockString +
                " WHERE " + filterCondiString + " ORDER BY " + orderString;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns one BillNo from a voucher with R = 0 and T = 0, a positive Dr, and AcMastId
        /// equal to AcHeadId for the account. No row or a null value gives an empty string.
        /// </summary>
        public string getPaymentNo(string strAcMastID)
        {

            string strTableLock = Settings.dbNoLockString;
            string cmdstr = " select BillNo from billmast inner join voucher " +
                " on billmast.BillmastId = voucher.BillMastId where " +
                "  voucher.r = 0 and voucher.T = 0  and voucher.Dr>0 and " +
                "  voucher.AcMastId = voucher.AcHeadId and voucher.AcSubId =  '" + strAcMastID + "'";

            DataBase dataBase = new DataBase();
            object outPutResult;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutResult = dataBase.ExecuteScalar(conn, CommandType.Text, cmdstr);
            }
            return outPutResult == null || outPutResult == System.DBNull.Value ? string.Empty : outPutResult.ToString();
        }

        /// <summary>
        /// Lists other open loans with T = 0 whose produce pledges share strConsABillMId, leaving
        /// out strAcMastId itself.
        /// </summary>
        public DataSet getPlPledgeListByConsABillMId(string strConsABillMId, string strAcMastId)
        {
            string strCmd = "SELECT LoanViewAll.*  FROM LoanViewAll  " + Settings.dbNoLockString + " WHERE  isclosed = 0" +
                " and loanviewall.T = 0  " +
                " and acmastid <> '" + strAcMastId + "'" +
                " and acmastid in( Select acmastid from pledgepl where r=0 and t = 0" +
                " and ConsABillMID = '" + strConsABillMId + "')";

            DataBase dataBase = new DataBase();
            DataSet outputDataset;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outputDataset = dataBase.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outputDataset;
        }

        /// <summary>
        /// Returns share accounts whose party is in LNBORROWER, with balance at dt and localised
        /// address columns. LNBORROWER holds parties from ShareVoterViewAll plus distinct loan
        /// borrowers matching loanFilterString who are not already there. Rows are ordered by share
        /// account number parts.
        /// </summary>
        public DataSet getVoterBorrowerListWithOld(string shareFilterString, string shareBalString, string loanFilterString, string dt, string orderString, string yrStartDt)
        {
            dt = Utility.CleanDate(dt);
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "ShareViewAll.BrPfix,ShareViewAll.PrintOrder,ShareViewAll.Pfix,ShareViewAll.Vcno,ShareViewAll.Sfix";
            }
            string strCmd = "SELECT ShareViewAll.AcMastId, ShareViewAll.Account, ShareViewAll.AcParentId, ShareViewAll.Pfix, ShareViewAll.Pzero, "+
            	" ShareViewAll.Vcno, ShareViewAll.Sfix, ShareViewAll.PartyMastId, ShareViewAll.Name, ShareViewAll.Prelation, "+
            	" ShareViewAll.Pname, ShareViewAll.DoorNo, ShareViewAll.Add1, ShareViewAll.Add2, ShareViewAll.Add3, ShareViewAll.POST, "+
            	" ShareViewAll.PinCode, ShareViewAll.LocId, ShareViewAll.AcOpenDt, ShareViewAll.TinNo, ShareViewAll.CstNo, ShareViewAll.EccNo, ShareViewAll.Contactperson, ShareViewAll.TaxNo, ShareViewAll.FaxNo, ShareViewAll.Email, "+
            	" ShareViewAll.MobileNo, ShareViewAll.ResPhoneCode, ShareViewAll.ResPhoneNo, ShareViewAll.sex, ShareViewAll.OfficePhoneCode, ShareViewAll.OfficePhoneNo, ShareViewAll.AreaName, ShareViewAll.OccupationName, "+
            	" ShareViewAll.DesignationName, ShareViewAll.BirthDt, ShareViewAll.CategoryName, ShareViewAll.salute, ShareViewAll.ShortAc, "+
            	" ShareViewAll.BmrNo, ShareViewAll.BmrDt, ShareViewAll.IntroName, ShareViewAll.IsClosed, ShareViewAll.AcParentName, ShareViewAll.AcSuperId, ShareViewAll.AcActId, "+
            	" ShareViewAll.AcPfix, ShareViewAll.AcParentNameK, ShareViewAll.IsExpired, "+
            	" ShareViewAll.OrgTypeName, dbo.ShareViewAll.PlaceName, dbo.ShareViewAll.Talukname, ShareViewAll.DistrictName, "+
            	" ShareViewAll.StateName, ShareViewAll.CountryName, ShareViewAll.PlaceNameK, "+
            	" ShareViewAll.TaluknameK, ShareViewAll.DistrictNameK, ShareViewAll.StateNameK, ShareViewAll.CountryNameK, ShareViewAll.PartyNo, "+
            	" ShareViewAll.AreaNameK, ShareViewAll.OrgSaluteName, ShareViewAll.BrPfix, "+
            	" ShareViewAll.BrName, ShareViewAll.RationCrdNo, "+
            	" ShareViewAll.VoterIdNo, ShareViewAll.PanNo, ShareViewAll.MobileCode, ShareViewAll.PassportNo, ShareViewAll.DLNo, ShareViewAll.AadharIdNo, AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK, "+
				" ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" + dt + "','"+yrStartDt+"','#ALL','#ALL'),0) AS BAL "+
				" FROM ShareViewAll " + Settings.dbNoLockString + " INNER JOIN  " +
                " (SELECT ShareVoterViewAll.PartyMastId FROM  ShareVoterViewAll " + Settings.dbNoLockString +
                " UNION ALL " +
                " SELECT DISTINCT LoanViewAll.PartyMastId FROM  LoanViewAll " + Settings.dbNoLockString +
                " WHERE " + loanFilterString + " and  loanviewall.PartyMastId NOT IN(SELECT ShareVoterViewAll.PartymastId FROM ShareVoterViewAll)) AS LNBORROWER " +
                " ON SHAREVIEWALL.PARTYMASTID = LNBORROWER.PARTYMASTID" +
                " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
                " ON ShareViewAll.AcMastId = AcSubK.AcMastId " +
                " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" +
                Settings.generalSetting.lang.Trim() + "')" +
                " WHERE " + shareFilterString;

            // Unless shareBalString is #ALL, LEDGBALANCE.BAL is replaced by the share balance
            // without negation and the condition is added to the WHERE.
            if (shareBalString != "#ALL")
            {
                shareBalString = shareBalString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" + dt + "','" + yrStartDt + "','#ALL','#ALL'),0) ");
                strCmd = strCmd + " AND " + shareBalString;
            }

            strCmd = strCmd + " ORDER BY SHAREVIEWALL.PFIX,SHAREVIEWALL.VCNO,SHAREVIEWALL.SFIX";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Complement of getVoterBorrowerListWithOld: share accounts whose party is in neither
        /// ShareVoterViewAll nor the matching loan borrower list. The balance filter and ordering
        /// are the same.
        /// </summary>
        public DataSet getVoterNonBorrowerListWithOld(string shareFilterString, string shareBalString, string loanFilterString, string dt, string orderString, string yrStartDt)
        {
            dt = Utility.CleanDate(dt);
            if (orderString == null || orderString == string.Empty || orderString == "1=1")
            {
                orderString = "ShareViewAll.BrPfix,ShareViewAll.PrintOrder,ShareViewAll.Pfix,ShareViewAll.Vcno,ShareViewAll.Sfix";
            }
            string strCmd = "SELECT ShareViewAll.AcMastId, ShareViewAll.Account, ShareViewAll.AcParentId, ShareViewAll.Pfix, ShareViewAll.Pzero, "+
            	" ShareViewAll.Vcno, ShareViewAll.Sfix, ShareViewAll.PartyMastId, ShareViewAll.Name, ShareViewAll.Prelation, "+
            	" ShareViewAll.Pname, ShareViewAll.DoorNo, ShareViewAll.Add1, ShareViewAll.Add2, ShareViewAll.Add3, ShareViewAll.POST, "+
            	" ShareViewAll.PinCode, ShareViewAll.LocId, ShareViewAll.AcOpenDt, ShareViewAll.TinNo, ShareViewAll.CstNo, ShareViewAll.EccNo, ShareViewAll.Contactperson, ShareViewAll.TaxNo, ShareViewAll.FaxNo, ShareViewAll.Email, "+
            	" ShareViewAll.MobileNo, ShareViewAll.ResPhoneCode, ShareViewAll.ResPhoneNo, ShareViewAll.sex, ShareViewAll.OfficePhoneCode, ShareViewAll.OfficePhoneNo, ShareViewAll.AreaName, ShareViewAll.OccupationName, "+
            	" ShareViewAll.DesignationName, ShareViewAll.BirthDt, ShareViewAll.CategoryName, ShareViewAll.salute, ShareViewAll.ShortAc, "+
            	" ShareViewAll.BmrNo, ShareViewAll.BmrDt, ShareViewAll.IntroName, ShareViewAll.IsClosed, ShareViewAll.AcParentName, ShareViewAll.AcSuperId, ShareViewAll.AcActId, "+
            	" ShareViewAll.AcPfix, ShareViewAll.AcParentNameK, ShareViewAll.IsExpired, "+
            	" ShareViewAll.OrgTypeName, ShareViewAll.PlaceName, ShareViewAll.Talukname, ShareViewAll.DistrictName, "+
            	" ShareViewAll.StateName, ShareViewAll.CountryName, ShareViewAll.PlaceNameK, "+
            	" ShareViewAll.TaluknameK, ShareViewAll.DistrictNameK, ShareViewAll.StateNameK, ShareViewAll.CountryNameK, ShareViewAll.PartyNo, "+
            	" ShareViewAll.AreaNameK, ShareViewAll.OrgSaluteName, ShareViewAll.BrPfix, "+
            	" ShareViewAll.BrName, ShareViewAll.RationCrdNo, "+
            	" ShareViewAll.VoterIdNo, ShareViewAll.PanNo, ShareViewAll.MobileCode, ShareViewAll.PassportNo, ShareViewAll.DLNo, ShareViewAll.AadharIdNo, AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK, "+
				" ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" + dt + "','"+yrStartDt+"','#ALL','#ALL'),0) AS BAL "+
			" FROM ShareViewAll " + Settings.dbNoLockString +
            " LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString +
            " ON ShareViewAll.AcMastId = AcSubK.AcMastId " +
            " AND AcSubK.Lang ='" + Settings.generalSetting.lang.Trim() + "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" +
            Settings.generalSetting.lang.Trim() + "')" +
                " WHERE ShareViewAll.PARTYMASTID NOT IN "+
                " (SELECT ShareVoterViewAll.PartyMastId FROM  ShareVoterViewAll " + Settings.dbNoLockString +
                " UNION ALL " +
                " SELECT DISTINCT LoanViewAll.PartyMastId FROM  LoanViewAll " + Settings.dbNoLockString +
                " WHERE " + loanFilterString + " and  loanviewall.PartyMastId NOT IN(SELECT ShareVoterViewAll.PartymastId FROM ShareVoterViewAll))" +
                "  AND " + shareFilterString;

            if (shareBalString != "#ALL")
            {
                shareBalString = shareBalString.Replace("LEDGBALANCE.BAL", "ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" + dt + "','" + yrStartDt + "','#ALL','#ALL'),0) ");
                strCmd = strCmd + " AND " + shareBalString;
            }

            strCmd = strCmd + " ORDER BY SHAREVIEWALL.PFIX,SHAREVIEWALL.VCNO,SHAREVIEWALL.SFIX";

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists open locker accounts with an active deposit pledge, giving the pledge id and
        /// release date. filterCondiString is appended after the fixed tests.
        /// </summary>
        public DataSet getPledgedDpLockerList(string filterCondiString)
        {
            string strCmd = "SELECT LockerViewAll.AcMastId, LockerViewAll.Account, LockerViewAll.AcParentName, PledgeDP.PledgeDPId, " +
                " PledgeDP.ReleaseDt FROM LockerViewAll" +
                " INNER JOIN PledgeDP" +
                " ON LockerViewAll.AcMastId = PledgeDP.AcmastId " +
                " WHERE LockerViewAll.IsClosed = 0 AND PledgeDP.R = 0 AND PledgeDP.T = 0 AND " + filterCondiString;

            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Fills table Surity of outputds with the SurityViewAll rows of one loan, using the
        /// command-text overload of FillDataset.
        /// </summary>
        public void fillSurity(DataSet outputds, string acmastID)
        {
            string strCmd = "SELECT   SurityId, AcmastId, Account, Pfix, Vcno, Sfix, Name, Prelation, Pname, DoorNo, Add1, Add2, Add3,  " +
                "post, PinCode, Email, MobileNo, ResPhoneCode, ResPhoneNo,  " +
                "sex, OfficePhoneCode, OfficePhoneNo, AreaName, BirthDt, salute, ShortAc, PlaceName, Talukname, DistrictName,  " +
                "StateName, CountryName, PlaceNameK,  TaluknameK, DistrictNameK, StateNameK, CountryNameK, PartyNo, AreaNameK,  " +
                "AcPfix,AcparentName FROM  SurityViewAll WHERE Acmastid ='" + acmastID + "'";

            DataBase database = new DataBase();
            using (IDbConnection conn = database.GetConnection())
            {
                database.FillDataset(conn, CommandType.Text, strCmd, outputds, new string[] { "Surity" });
            }
        }

        /// <summary>
        /// Returns one row per financial year label of open loans matching filterString, with the
        /// earliest SancDt in that year. Month 3 or earlier of year Y gives Y-1 followed by Y mod
        /// 100, so month 2 of 2024 gives 2023-24. A later month of 2024 gives 2024-25. The
        /// two-digit part is not zero-padded, so month 7 of 2008 gives 2008-9.
        /// </summary>
        public DataSet getActiveLnMastFinYearwise(string filterString)
        {
            String strSql = "SELECT DISTINCT " +
                " (CASE WHEN (MONTH(SANCDT)) <= 3 THEN convert(varchar(4), YEAR(SANCDT)-1) + '-' + convert(varchar(4), YEAR(SANCDT)%100) " +
                " ELSE convert(varchar(4),YEAR(SANCDT))+ '-' + convert(varchar(4),(YEAR(SANCDT)%100)+1)END) " +
                ", MIN(SANCDT) as minsancdt " +
                " FROM LoanViewAll WHERE loanviewall.isclosed = 0 and " + filterString +
                " GROUP BY  (CASE WHEN (MONTH(SANCDT)) <= 3 THEN convert(varchar(4), YEAR(SANCDT)-1) + '-' + convert(varchar(4), YEAR(SANCDT)%100) " +
                " ELSE convert(varchar(4),YEAR(SANCDT))+ '-' + convert(varchar(4),(YEAR(SANCDT)%100)+1)END)";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strSql);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists credit vouchers posted to loan sub-accounts under a head that differs from the
        /// voucher's AcMastId. It shows the credit, both head names, the loan account, name and
        /// sanction. Vouchers must have R = 0 and T = 0 and fall in strFromDt to strToDt at
        /// location strLocId, and the rows are ordered by head then loan account.
        /// </summary>
        public DataSet getLinkedLoanList(string strCondiString, string strDtString, string strLocId, string strFromDt, string strToDt)
        {
            string cmdstr = " select cr,Account.account as AcHead,lnHead.Account as lnAcHead , LoanViewAll.Account as acno, LoanViewAll.name ,loanViewAll.SancAmt " +
                " from voucher  " +
                " inner join Account on isnull(voucher.AcHeadId,'') = account.acmastid  " +
                " inner join account as LnHead on voucher.AcMastId = LnHead.acmastid " +
                " inner join LoanViewAll on isnull(voucher.AcSubId,'') = LoanViewAll.acmastid " +
                " where  " + strDtString + " and " + strCondiString + " " +
                " and voucher.locid = '" + strLocId + "' and Voucher.AcHeadid<> voucher.AcMastID " +
                " and voucher.cr>0  and Voucher.R = 0 and Voucher.T = 0 " +
                " and voucher.Dt>='" + strFromDt + "' and Voucher.Dt <='" + strToDt + "' order by Account.account, LoanViewAll.Account";

            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, cmdstr);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns every AcMemView column for the account.
        /// </summary>
        public DataSet getAcMemListbyAcMastID(string strAcMastID)
        {
            string cmdstr = " select AcMemView.* from AcMemView  where  AcMastID = '" + strAcMastID + "'";
            DataBase dataBase = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outPutDs = dataBase.ExecuteDataset(conn, CommandType.Text, cmdstr);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists open loans matching filterString that have no gold pledge row with R = 0 and T =
        /// 0, ordered by location and account parts.
        /// </summary>
        public DataSet getGoldDetailsPendingList(string filterString)
        {
            string strCmd = "select * from LoanViewAll where LoanViewAll.IsClosed = 0  AND " + filterString + " and acmastid not in(select acmastid from pledgegold where r = 0 and t = 0) ORDER BY LocId,Pfix,Vcno,Sfix";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists open loans matching filterString that have no vehicle pledge row with R = 0 and T
        /// = 0.
        /// </summary>
        public DataSet getVLDetailsPendingList(string filterString)
        {
            string strCmd = "select * from LoanViewAll where LoanViewAll.IsClosed = 0  AND " + filterString + " and acmastid not in(select acmastid from pledgeVL where r = 0 and t = 0) ORDER BY LocId,Pfix,Vcno,Sfix";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Lists open loans matching filterString with no row at all in RPayDetAll.
        /// </summary>
        public DataSet getRepayShdlDetailsPendingList(string filterString)
        {
            string strCmd = "select * from LoanViewAll where LoanViewAll.IsClosed = 0  AND " + filterString + " and acmastid not in(SELECT ACMASTID FROM RPayDetAll) ORDER BY LocId,Pfix,Vcno,Sfix";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns, per open account under strAcParentID opened between the two dates, the latest
        /// Dt among its repayment detail rows as endDt. Accounts with no detail row do not appear.
        /// </summary>
        public DataSet getMaxRPayDate(string strAcParentID, string strSancFromdt, string strSancToDt)
        {
            string strCmd = "SELECT ACMASTID,Max(dt)as endDt from rpaydet where r = 0 and t = 0  and acmastid in  (select acmastid from acmast where acparentid = '" + strAcParentID + "' and IsClosed = 0 and R = 0 AND T = 0 and acmast.AcOpenDt>='" + strSancFromdt + "' and acmast.AcOpenDt<='" + strSancToDt + "' )  GROUP BY ACMASTID ";
            DataBase database = new DataBase();
            DataSet outPutResult;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutResult = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutResult;
        }

        /// <summary>
        /// Runs strScript as one text command on a fresh connection, with no transaction, and
        /// returns nothing.
        /// </summary>
        public void executeScript(string strScript)
        {
            DataBase database = new DataBase();
            using (IDbConnection conn = database.GetConnection())
            {
                database.ExecuteNonQuery(conn, CommandType.Text, strScript);
            }

        }

        /// <summary>
        /// Returns deposit accounts' party, joint flag and operate type with the PartyMastId of
        /// each operator from AcMem. A deposit with several operators appears once per operator.
        /// </summary>
        public DataSet getDLAcmemByCondi(string filterString)
        {
            string strCmd = "select DepositViewAll.PartyMastId,DepositViewAll.IsJointAc,DepositViewAll.OperateType,  Acmem.PartyMastId AS ACmemPartyMastId  from DepositViewAll " + Settings.dbNoLockString +
                " inner join AcMem " + Settings.dbNoLockString + " on DepositViewAll.AcMastId = AcMem.AcmastId " +
                " where " + filterString;
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }

        /// <summary>
        /// Returns the account's latest credit voucher date on or before strDt, counting vouchers
        /// where AcMastId equals AcHeadId. With no credit voucher, MAX gives DBNull and the second
        /// query takes the latest such voucher of any kind. If that is also DBNull, the result is
        /// DBNull.Value.ToString(), an empty string.
        /// </summary>
        public object getLastReceiptDt(string strAcMastID, string strDt)
        {
            string cmdstr = "select max(dt) from Voucher " + Settings.dbNoLockString +
                            " where cr>0 and r = 0  and t = 0 and acmastid = acheadid  and  acsubid = '" + strAcMastID + "' and DT<='" + strDt + "'";

            DataBase dataBase = new DataBase();
            object outputObject;
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outputObject = dataBase.ExecuteScalar(conn, CommandType.Text, cmdstr);
            }
            if (outputObject == System.DBNull.Value)
            {
            cmdstr = "select max(dt) from Voucher " + Settings.dbNoLockString +
                            " where r = 0  and t = 0 and acmastid = acheadid  and  acsubid = '" + strAcMastID + "' and DT<='" + strDt + "'";
            using (IDbConnection conn = dataBase.GetConnection())
            {
                outputObject = dataBase.ExecuteScalar(conn, CommandType.Text, cmdstr);
            }

            }
            return outputObject == System.DBNull.Value ? System.DBNull.Value.ToString() : outputObject.ToString();
        }

        /// <summary>
        /// Returns renewal data for the loan only when its Acopmode is 1. CLBAL is the balance of
        /// AcSubbaseid under AcSubParentId at strDt rather than of the loan account itself.
        /// </summary>
        public DataSet getLnRenewalPropertiesDs(string acmastid, string strDt,string yrstartdt)
        {
            string strCmd = "select acmastid,acparentname,account, Acopmode,AcSubParentId,AcSubbaseid, ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcSubbaseid,LoanViewAll.AcSubParentId,'" + strDt + "','"+yrstartdt+"','#ALL','#ALL'),0) AS CLBAL  from loanviewall where Acopmode = 1 and acmastid ='" + acmastid + "'";
            DataBase database = new DataBase();
            DataSet outPutDs;
            using (IDbConnection conn = database.GetConnection())
            {
                outPutDs = database.ExecuteDataset(conn, CommandType.Text, strCmd);
            }
            return outPutDs;
        }
    }
}
