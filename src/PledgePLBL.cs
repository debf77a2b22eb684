/*
 * Business rules for pledged PL items and their groups. PledgePLBL follows the pattern of the
 * other pledge report classes: it narrows transaction conditions, then delegates lists, balance
 * registers and per-account lookups to LoanMastDB and LoanStatusDB. PLItMast and PLItGroupMast
 * maintain item and group master records held in the first ItMast row of a typed DataSet. For
 * both, insert and update run setData, then validate, and post only when validation passes. Item
 * deletion is refused while PL pledge transactions still reference the item. Each of the two
 * master classes records its last outcome in an instance field that every call overwrites.
 */
using System;
using System.Data;
using Loan;
using Loan.DAL;
using BusinessRules;
using Common;
using DataAccess;
using SmUtils;
using Loan.DAL;
namespace Loan
{
    public class PledgePLBL
    {
        public DataSet plIssueList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Limits the list to principal entries of #LNISSUE vouchers. The fragment is joined
            // onto the caller's condition with AND and shared by the three fills.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNISSUE' AND ElementID ='#PRINCIPLE'"; ;
            DataSet dsIssueList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB();
            // Each fill gets the same DataSet, with the PL detail call placed between the loan
            // master and transaction fills. paraBalCondi and yrStartDt reach only this call.
            dbLoan.fillLnMastTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString, yrStartDt);
            itdbLoanStatus.fillPledgePLTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsIssueList;
        }
        public DataSet plReceivedList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Receipts are #LNRECEIPT principal entries only; #ACCLOSE vouchers are not added
            // here.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNRECEIPT' AND ElementID ='#PRINCIPLE'"; ;
            DataSet dsReceivedList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB();
            // The same DataSet and narrowed condition go through the same three-step fill order as
            // the issue list.
            dbLoan.fillLnMastTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString, yrStartDt);
            itdbLoanStatus.fillPledgePLTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsReceivedList;
        }
        public DataSet plBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Supplies a default LnStatusConfig for callers that have none.
            LnStatusConfig itLnStatus = new LnStatusConfig();
            return plBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, itLnStatus, yrStartDt);
        }

        public DataSet plBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB dbLoan = new LoanStatusDB();
            return dbLoan.plBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, lnStatusConfig, yrStartDt);
        }
        /// <summary>
        /// Per-account lookups: current stock comes from LoanStatusDB, while the item rate, pledged
        /// item id and property set come from LoanMastDB.
        /// </summary>
        public decimal getCurPLStock(string acmastID)
        {
            LoanStatusDB dbLoan = new LoanStatusDB();
            return dbLoan.getCurPLStock(acmastID);
        }
        public decimal getPLItemRate(string acmastID)
        {
            LoanMastDB dbLoan = new LoanMastDB();
            return dbLoan.getPLItemRate(acmastID);
        }
        public string getPledgeItMastID(string acmastID)
        {
            LoanMastDB dbLoan = new LoanMastDB();
            return dbLoan.getPledgeItMastID(acmastID);
        }
        //GetPLPropInfo
        public DataSet getPledgePLProperty(string acmastID)
        {
            LoanMastDB dbLoan = new LoanMastDB();
            return dbLoan.getPledgePLProperty(acmastID);
        }
    }



    /// <summary>
    /// Maintains a PL item master record kept in the first row of the ItMast table of an
    /// ItMastItemDS, together with its ItUnit and TradeItConfig child tables.
    /// </summary>
    public class PLItMast
    {
        #region declare
        /// <summary>
        /// Holds the result of the most recent insert, update or delete, and is overwritten on
        /// every such call.
        /// </summary>
        bool isValidated;
        #endregion

        #region insert
        public bool insert(Inventory.DS.ItMastItemDS ds, ErrorData errorData)
        {
            {
                // setData must run before validate, because it fills BasicUnitId, which validate
                // checks.
                setData(ds);
                isValidated = validate(ds, errorData);
                if (isValidated)
                {
                    PLItMastDB itdb = new PLItMastDB();
                    // The post result replaces the validation result, so a false return can mean
                    // either a failed check or a failed post.
                    isValidated = itdb.post(ds, EntryEnum.RecordInsert);
                }
            }

            return isValidated;
        }

        #endregion

        #region update
        public bool update(Inventory.DS.ItMastItemDS ds, ErrorData errorData)
        {
            {
                setData(ds);
                isValidated = validate(ds, errorData);
                if (isValidated)
                {
                    PLItMastDB itdb = new PLItMastDB();
                    // Same sequence as insert, ending in a post as a record update.
                    isValidated = itdb.post(ds, EntryEnum.RecordUpdate);
                }
            }


            return isValidated;
        }

        #endregion

        #region delete
        public bool delete(Inventory.DS.ItMastItemDS ds, ErrorData errorData)
        {

            // A refusal here adds nothing to errorData; the caller sees only the false return.
            isValidated = validateDelete(ds);
            if (isValidated)
            {
                // Delete flags are set only after the check passes, so a refused delete leaves the
                // DataSet unmarked.
                BusinessHelper.FillDeleteFlag(ds, "ItMast", "ItmastId");
                PLItMastDB itdb = new PLItMastDB();
                isValidated = itdb.post(ds, EntryEnum.RecordDelete);
            }
            return isValidated;
        }
        #endregion


        #region post anyway

        /// <summary>
        /// Posts through the general DataBase class without running setData or validate. Any
        /// exception is caught and reported as false; otherwise the result is true.
        /// </summary>
        public bool postAnyWay(Inventory.DS.ItMastItemDS ds, EntryEnum entry)
        {

            try
            {
                DataBase db = new DataBase();
                db.postanyway(ds, entry);

                return true;

            }
            catch
            {
                return false;
            }
        }

        #endregion


        private void setData(Inventory.DS.ItMastItemDS ds)
        {

            #region set ds fields


            // Only the first ItMast row is processed, and an empty table throws here.
            DataRow itrow = ds.Tables["ItMast"].Rows[0];
            Inventory.UnitInv objatMast = new Inventory.UnitInv();
            // The unit id is quoted with doubled apostrophes; if the lookup returns no row the
            // basic unit is left blank for validation to report.
            DataSet unitDS = objatMast.getUnitList("UnitId ='" + itrow["UnitId"].ToString().Replace("'", "''") + "'");

            if (unitDS.Tables[0].Rows.Count == 0)
            {
                // In this branch ConvQty keeps whatever value the row already had.
                itrow["BasicUnitId"] = DBNull.Value;
            }
            else if (unitDS.Tables[0].Rows[0]["UnitTypeId"].ToString() == "#C1")
            {
                // For unit type #C1, the basic unit and conversion quantity are copied from the
                // unit record's own ConvUnitId and ConvQty.
                itrow["BasicUnitId"] = unitDS.Tables[0].Rows[0]["ConvUnitId"];
                itrow["ConvQty"] = unitDS.Tables[0].Rows[0]["ConvQty"];
            }
            else
            {
                // Any other unit type is its own basic unit, with a conversion factor of 1.
                itrow["BasicUnitId"] = itrow["UnitId"];
                itrow["ConvQty"] = 1;

            }

            #endregion


            DataTable tempTable = ds.Tables["ItUnit"];
            // The ItUnit and TradeItConfig tables are both handed to TableHelper.deleteRows before
            // validation and posting.
            TableHelper.deleteRows(tempTable);
            tempTable = ds.Tables["TradeItConfig"];
            TableHelper.deleteRows(tempTable);

        }

        private bool validate(Inventory.DS.ItMastItemDS ds, ErrorData errorData)
        {
            // Each check combines the logerror result with the non-short-circuit &=, so every
            // blank field is checked and logged, not only the first one.
            bool retValue = true;

            #region validate
            // DBNull.ToString() yields an empty string, so a null field counts as blank, including
            // a BasicUnitId cleared by setData.
            DataRow itrow = ds.Tables["Itmast"].Rows[0];
            if (itrow["CitCode"].ToString() == string.Empty)
                retValue &= BusinessHelper.logerror("#CMITEMCITCODEBLANK", errorData);

            if (itrow["ItName"].ToString() == string.Empty)
                retValue &= BusinessHelper.logerror("#CMITEMNAMEBLANK", errorData);

            if (itrow["ItAliasName"].ToString() == string.Empty)
                retValue &= BusinessHelper.logerror("#CMITPRINTNAMEBLANK", errorData);

            if (itrow["ItParentId"].ToString() == string.Empty)
                retValue &= BusinessHelper.logerror("#CMITEMGROUPCODEBLANK", errorData);

            if (itrow["BasicUnitId"].ToString() == string.Empty)
                retValue &= BusinessHelper.logerror("#CMITEMBASICUNITBLANK", errorData);

            #endregion


            return retValue;
        }

        private bool validateDelete(Inventory.DS.ItMastItemDS ds)
        {
            bool retValue = true;

            #region validate
            LoanMastDB dbLoan = new LoanMastDB();

            // Any count of PL pledge transactions above zero for this item id blocks the delete.
            if (dbLoan.getTotPLPledgeTran(ds.Tables["ItMast"].Rows[0]["ItmastId"].ToString()) > 0)
            {
                retValue = false;

            }
            

            #endregion

            return retValue;

        }

        #region FillByID
        public void fillByID(Inventory.DS.ItMastItemDS ds, string itMastId)
        {
            PLItMastDB itdb = new PLItMastDB();
            itdb.fillByID(ds, itMastId);
        }

        #endregion

        #region getPLItemList
        /// <summary>
        /// filterConditions is passed straight to PLItMastDB.
        /// </summary>
        public DataSet getPLItemList(string filterConditions)
        {
            PLItMastDB itdb = new PLItMastDB();
            return itdb.getPLItemList(filterConditions);
        }
        #endregion

        #region getPLItems
        public DataSet getPLItems()
        {
            PLItMastDB itdb = new PLItMastDB();
            return itdb.getPLItems();
        }
        #endregion
        //Pledge PL Receipt

        public string getPLItSingleUnit(string itMastID)
        {
            PLItMastDB itdb = new PLItMastDB();
            return itdb.getPLItSingleUnit(itMastID);
        }

        //Get Rack ID
        public string getPLRack(string itMastID)
        {
            PLItMastDB itdb = new PLItMastDB();
            return itdb.getPLRack(itMastID);
        }
    }



    /// <summary>
    /// Applies the same insert, update and post pattern as PLItMast to a group record held in an
    /// ItMastGroupDS.
    /// </summary>
    public class PLItGroupMast
    {
        #region declare
        bool isValidated;
        #endregion

        #region insert
        public bool insert(Inventory.DS.ItMastGroupDS ds, ErrorData errorData)
        {
            // setData runs before validate and copies the group's id into citCode.
            setData(ds);
            isValidated = validate(ds, errorData);
            if (isValidated)
            {
                PLItGroupMastDB itdb = new PLItGroupMastDB();
                // The post result overwrites isValidated and becomes the return value.
                isValidated = itdb.post(ds, EntryEnum.RecordInsert);
            }

            return isValidated;
        }

        #endregion

        #region update
        public bool update(Inventory.DS.ItMastGroupDS ds, ErrorData errorData)
        {
            setData(ds);
            isValidated = validate(ds, errorData);
            if (isValidated)
            {
                PLItGroupMastDB itdb = new PLItGroupMastDB();
                isValidated = itdb.post(ds, EntryEnum.RecordUpdate);
            }


            return isValidated;
        }

        #endregion

        #region delete
        /// <summary>
        /// No check for items still in the group; the result of post is returned, and an
        /// exception yields false.
        /// </summary>
        public bool delete(Inventory.DS.ItMastGroupDS ds, ErrorData errorData)
        {
            try
            {
                BusinessHelper.FillDeleteFlag(ds, "Itmast", "ItMastID");
                PLItGroupMastDB itdb = new PLItGroupMastDB();
                return itdb.post(ds, EntryEnum.RecordDelete);

            }
            catch
            {
                return false;
            }
            

        }
        #endregion


        #region post anyway

        public bool postAnyWay(Inventory.DS.ItMastGroupDS ds, EntryEnum entry)
        {

            try
            {
                DataBase db = new DataBase();
                // Bypasses setData and validate entirely; any exception becomes false.
                db.postanyway(ds, entry);

                return true;

            }
            catch
            {
                return false;
            }
        }

        #endregion

        private void setData(Inventory.DS.ItMastGroupDS ds)
        {

            #region set ds fields

            DataRow itrow = ds.Tables["Itmast"].Rows[0];
            // citCode is overwritten with itmastid on every insert and update, so any code the
            // caller set is replaced.
            itrow["citCode"] = itrow["itmastid"];

            #endregion

        }

        private bool validate(Inventory.DS.ItMastGroupDS ds, ErrorData errorData)
        {
            // Only name and parent are checked; &= evaluates both, so both blanks are logged when
            // both are missing.
            bool retValue = true;

            #region validate
            DataRow itrow = ds.Tables["ItMast"].Rows[0];
            if (itrow["ItName"].ToString() == string.Empty)
                retValue &= BusinessHelper.logerror("#CMITEMGROUPBLANK", errorData);

            if (itrow["ItParentId"].ToString() == string.Empty)
                retValue &= BusinessHelper.logerror("#CMITEMGROUPCODEBLANK", errorData);

            #endregion


            return retValue;
        }

        #region FillByID
        public void fillByID(Inventory.DS.ItMastGroupDS ds, string ItMastId)
        {
            PLItGroupMastDB itdb = new PLItGroupMastDB();
            itdb.fillByID(ds, ItMastId);
        }

        #endregion

        #region getPLITGroups
        public DataSet getPLITGroups()
        {
            PLItGroupMastDB itdb = new PLItGroupMastDB();
            return itdb.getPLITGroups();
        }
        #endregion


        #region getPLITGroupList
        public DataSet getPLITGroupList(string filterConditions)
        {
            PLItGroupMastDB itdb = new PLItGroupMastDB();
            return itdb.getPLITGroupList(filterConditions);
        }
        #endregion

        //PLContGrMast
        public DataSet getentityproperty(string itMastID)
        {
            PLItGroupMastDB itdb = new PLItGroupMastDB();
            return itdb.getentityproperty(itMastID);
        }
    }
}
