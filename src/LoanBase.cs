/*
 * Validates and saves loan account masters held in a LoanMastDS, and passes the loan's lookup
 * queries through to the data layer. insert, update and insertupdateEntryMode follow one sequence:
 * setData derives fields from account configuration and overwrites them, validate prunes blank
 * detail rows and checks business rules, and LoanMastDB posts the dataset only when validate
 * returned true. setData must run first, because validation checks rows it builds or fills, such
 * as DispTrack entries and a salary pledge's pay-demand ID. Inside validate each failure is
 * reported through BusinessHelper.logerror into the caller's ErrorData and folded into one flag
 * with &=, so later checks are still called after an earlier one fails. Most other methods open a
 * new LoanMastDB or RepayMastDB per call and return its result unchanged.
 */
using System;
using System.Data;
using Common;
using Loan.DAL;
using Loan.DS;

namespace Loan
{
    public class LoanBase
    {
        /// <summary>
        /// Holds the outcome of the latest insert, insertupdateEntryMode or update on this
        /// instance: first the validation result, then, if that passed, the post result. Each of
        /// those methods overwrites it before reading it, so an earlier call's value never carries
        /// into a later one.
        /// </summary>
        private bool isValidated = false;
        /// <summary>The single-instalment repay type (IsMultiRepay 0), whose schedule a reschedule reverses whole.</summary>
        public const EnumRepayType normalRepayType = 0;

        /// <summary>
        /// Saves a new loan: derive fields, validate, then post as an insert. On a failed
        /// validation it returns false without touching the database, and the reasons are left in
        /// errorData. The AcMast, Loan and AcmastK tables must each hold at least one row, because
        /// setData reads Rows[0] of each and an empty table throws.
        /// </summary>
        public bool insert(LoanMastDS loanMastDS, ErrorData errorData, String strLocID, String yrStartDt, int isOnline, String bookBeginDT)
        {
            // setData runs before validate because several checks depend on what it writes, for
            // example validateDispTrak keeps only the DispTrack rows that setData created or
            // matched.
            setData(loanMastDS, EntryEnum.Insert);
            isValidated = validate(loanMastDS, errorData, EntryEnum.Insert, strLocID, yrStartDt, isOnline, bookBeginDT);
            if (isValidated)
            {
                LoanMastDB loanMastDB = new LoanMastDB();
                // The post result replaces the validation result, so a true return means both
                // steps succeeded.
                isValidated = loanMastDB.post(loanMastDS, EntryEnum.Insert);
            }
            return isValidated;
        }

        /// <summary>
        /// Same derive, validate and post sequence as insert, but the caller chooses insert or
        /// update through entry, and billTypeSecurity is passed on to LoanMastDB.postEntryMode.
        /// </summary>
        public bool insertupdateEntryMode(LoanMastDS loanMastDS, ErrorData errorData, EntryEnum entry, int billTypeSecurity, String strLocId, String yrStartDt, int isOnline, String bookBeginDT)
        {
            setData(loanMastDS, entry);
            isValidated = validate(loanMastDS, errorData, entry, strLocId, yrStartDt, isOnline, bookBeginDT);
            if (isValidated)
            {
                LoanMastDB loanMastDB = new LoanMastDB();
                isValidated = loanMastDB.postEntryMode(loanMastDS, entry, billTypeSecurity);
            }
            return isValidated;
        }

        /// <summary>
        /// Overload that calls the full insertupdateEntryMode with billTypeSecurity set to 1.
        /// </summary>
        public bool insertupdateEntryMode(LoanMastDS loanMastDS, ErrorData errorData, EntryEnum entry, String strLocID, String yrStartDt, int isOnline, String bookBeginDT)
        {
            return insertupdateEntryMode(loanMastDS, errorData, entry, 1, strLocID, yrStartDt, isOnline, bookBeginDT);
        }

        /// <summary>
        /// Saves changes to an existing loan with the same sequence as insert, but with
        /// EntryEnum.Update. The update-only branches in validate then apply: the per-customer loan
        /// count excludes this account, and the CCL renewal checks run.
        /// </summary>
        public bool update(LoanMastDS loanMastDS, ErrorData errorData, String strLocID, String yrStartDt, int isOnline, String bookBeginDT)
        {
            setData(loanMastDS, EntryEnum.Update);
            isValidated = validate(loanMastDS, errorData, EntryEnum.Update, strLocID, yrStartDt, isOnline, bookBeginDT);
            if (isValidated)
            {
                LoanMastDB loanMastDB = new LoanMastDB();
                isValidated = loanMastDB.post(loanMastDS, EntryEnum.Update);
            }
            return isValidated;
        }

        /// <summary>
        /// Deletes a loan without running setData or validate. The delete flag is filled on the
        /// Acmast table, keyed by AcMastId, and the dataset is then posted as a delete. Any
        /// exception from either step is caught and reported only as false, and errorData is not
        /// filled.
        /// </summary>
        public bool delete(LoanMastDS loanMastDS, ErrorData errorData)
        {
            try
            {
                BusinessRules.BusinessHelper.FillDeleteFlag(loanMastDS, "Acmast", "AcMastId");
                LoanMastDB loanMastDB = new LoanMastDB();
                return loanMastDB.post(loanMastDS, EntryEnum.Delete);
            }
            catch {
                return false; 
            }
        }

        /// <summary>
        /// Writes the dataset through DataAccess.DataBase.postanyway with the given entry mode,
        /// skipping setData and every validation. The result is true unless postanyway throws, and
        /// any exception becomes false with no detail.
        /// </summary>
        public bool postAnyWay(LoanMastDS loanMastDS, EntryEnum entry)
        {
            try
            {
                DataAccess.DataBase db = new DataAccess.DataBase();
                db.postanyway(loanMastDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Prepares a value for a single-quoted literal inside a condition string by doubling each
        /// apostrophe, so O'Neil becomes O''Neil. null gives an empty string, and DBNull.Value also
        /// ends up as an empty string because its ToString is empty.
        /// </summary>
        private static string toSqlLiteral(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Fills derived fields on the first AcMast and Loan rows and on the detail tables before
        /// validation. Values taken from the parent account's properties overwrite whatever the
        /// caller entered. It is virtual, so a subclass can replace the whole derivation.
        /// </summary>
        protected virtual void setData(LoanMastDS loanMastDS, EntryEnum entry)
        {
            DataRow LoanMastRow = loanMastDS.Tables["AcMast"].Rows[0];
            DataRow LoanRow = loanMastDS.Tables["Loan"].Rows[0];

            // Type is set to 3 on every loan master, whatever the caller supplied.
            LoanMastRow["Type"] = 3;

            BusinessRules.Account ac = new BusinessRules.Account();
            // The numbering master ID comes from the parent account, location and section. The
            // numbering configuration for that ID, in effect on the account open date, then
            // supplies noEntryType.
            String nomastID = ac.getNomastid(LoanMastRow["AcParentId"].ToString(), LoanMastRow["LocId"].ToString(), LoanMastRow["SecId"].ToString());
            LoanMastRow["NomastId"] = nomastID;

            // AcOpenDt is parsed from its text, so an empty or unparsable open date throws
            // FormatException here, before any validation message can be logged.
            DateTime acOpenDT = DateTime.Parse(LoanMastRow["AcOpenDt"].ToString());
            BusinessRules.Nomast nomast = new BusinessRules.Nomast();
            Common.Model.Number noConfig = nomast.getNoConfig(nomastID, acOpenDT);
            LoanMastRow["noEntryType"] = noConfig.noEntryType;

            // These account-level flags and interest-period settings come from the parent
            // account's properties and overwrite the row's values on every save.
            Common.Model.Account accProps = ac.getAcProperties(LoanMastRow["AcParentId"].ToString());
            LoanMastRow["BalSheet"] = accProps.balsheet;
            LoanMastRow["HasSubAc"] = accProps.hassubac;
            LoanMastRow["LinkSub"] = accProps.linksub;
            LoanMastRow["Inveffect"] = accProps.inveffect;

            LoanRow["IntToPr"] = accProps.intToPr;
            LoanRow["IntTrPrdType"] = accProps.intTrPrdType;
            LoanRow["IntwlPrdtype"] = accProps.intwlPrdtype;
            LoanRow["IntwlPrd"] = accProps.intwlPrd;

            // The AcmastK row gets the current language setting. When a PartyMastId is present,
            // the party's shared fields are copied into the dataset through
            // Party.updatePartySharedFieldList.
            DataRow shareInfoRow = loanMastDS.Tables["AcmastK"].Rows[0];
            shareInfoRow["Lang"] = Settings.generalSetting.lang;
            if (!(LoanMastRow["PartyMastId"] == null || LoanMastRow["PartyMastId"] == System.DBNull.Value))
            {
                BusinessRules.Party party = new BusinessRules.Party();
                party.updatePartySharedFieldList(loanMastDS, LoanMastRow["PartyMastId"].ToString());
            }

            //filling the security amount
            if (accProps.acsuperid == "#ACMASLOANSASSET")
            {
                // A security total is computed only when the parent account's super ID is
                // #ACMASLOANSASSET; every other loan gets TotSecuAmt 0. obj receives a
                // DataTable.Compute sum, which is DBNull when no current rows exist.
                // totalPldMasterBalance is used only for deposit pledges.
                Object obj = null;
                decimal totalPldMasterBalance = 0;

                // A #LCCL account takes its security from the DrawCCLDet amounts, whatever its
                // SecurityType.
                if (accProps.acactid == "#LCCL")
                {
                    obj = loanMastDS.Tables["DrawCCLDet"].Compute("Sum(amount)", "1=1");
                }
                else
                {
                    // SecurityType is parsed from its text, so a null value throws. A type not
                    // listed in the switch leaves obj null and TotSecuAmt becomes 0.
                    switch (int.Parse(LoanRow["SecurityType"].ToString()))
                    {
                        case (int)Common.Loan.SecurityType.Gold:
                            // The "1=1" filter matches every current row, so deleted rows are not
                            // summed.
                            obj = loanMastDS.Tables["PledgeGold"].Compute("Sum(amount)", "1=1");

                            break;
                        case (int)Common.Loan.SecurityType.DP:
                            // Deposit pledges are valued at the live balance of each pledged
                            // deposit account, not at a stored amount. Deleted rows and rows
                            // missing either the head or the sub-account ID are skipped.
                            foreach (DataRow row in loanMastDS.Tables["PledgeDP"].Rows)
                            {
                                if (row.RowState == DataRowState.Deleted)
                                    continue;

                                if (!row.IsNull("DpAcHeadId") && !row.IsNull("DpAcSubId"))
                                    totalPldMasterBalance += ac.getTotAcBalance(row["DpAcHeadId"].ToString(), row["DpacHeadId"], row["DpAcSubId"], Constants.ALL_CONST, Constants.ALL_CONST);
                            }
                            break;
                        case (int)Common.Loan.SecurityType.Other:
                            obj = loanMastDS.Tables["PledgeOthr"].Compute("Sum(SurndrValue)", "1=1");

                            break;
                        case (int)Common.Loan.SecurityType.VL:
                            obj = loanMastDS.Tables["PledgeVL"].Compute("Sum(Amount)", "1=1");

                            break;
                        case (int)Common.Loan.SecurityType.PL:
                            obj = loanMastDS.Tables["PledgePLDet"].Compute("Sum(Amount)", "1=1");
                            // The fallback to the PledgePL master amounts fires only when the
                            // detail sum's text is exactly "0.00". A DBNull sum, meaning no detail
                            // rows, keeps obj as DBNull, which becomes 0 below.
                            if (obj != null && obj.ToString() == "0.00")
                            {
                                obj = loanMastDS.Tables["PledgePL"].Compute("Sum(Amount)", "1=1");
                            }
                            break;
                        case (int)Common.Loan.SecurityType.LandOwn:
                            obj = loanMastDS.Tables["PledgeLand"].Compute("Sum(Amount)", "1=1");

                            break;
                        // Salary pledges carry no amount, so obj stays null and TotSecuAmt is set
                        // to 0.
                        case (int)Common.Loan.SecurityType.Sal:
                            break;
                        case (int)Common.Loan.SecurityType.Crop:
                            obj = loanMastDS.Tables["PledgeCrop"].Compute("Sum(Amount)", "1=1");

                            break;
                    }
                }
                // A nonzero deposit balance total takes precedence over obj. For example, pledged
                // deposits with balances 5000 and 3000 give TotSecuAmt 8000. If those balances net
                // to zero, obj is still null for the DP case and the total becomes 0.
                if (totalPldMasterBalance != 0)
                {
                    LoanRow["TotSecuAmt"] = totalPldMasterBalance;
                }
                else
                { 
                    // Null or DBNull sums become 0. Otherwise the sum's text is parsed, so gold
                    // rows of 2500.50 and 1000 give 3500.50.
                    LoanRow["TotSecuAmt"] = (obj == null || obj == System.DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
                }
            }
            else
            {
                LoanRow["TotSecuAmt"] = 0;
            }

            // The detail-table helpers run after the security total. DispMast and DispTrack are
            // filled first so validateDispTrak later finds the tracks it expects.
            setDataToDispMastAndTrack(loanMastDS, entry);
            setDataToAcIntDet(loanMastDS, entry);

            setDataToPledgeDP(loanMastDS.Tables["PledgeDP"], entry);

            setDataToPledgePLAndPLDet(loanMastDS, entry);

            setDataToPledgeVLAndLnInsuMast(loanMastDS, entry);

            // setDataToPledgeSalary may add a salary pledge row or fill its pay-demand ID, which
            // validatePledgeSalary then checks against the customer.
            setDataToPledgeSalary(loanMastDS);

        }


        /// <summary>
        /// Runs every business check on the dataset and returns true only if none failed. It also
        /// mutates the dataset: blank detail rows are deleted, orphaned DispTrack rows are removed,
        /// and CCL tables are cleared for non-CCL accounts. It is virtual, so a subclass can
        /// replace the whole rule set.
        /// </summary>
        protected virtual bool validate(LoanMastDS loanMastDS, ErrorData errorData, EntryEnum entry, String strLocId, String yrStartDt, int isOnline, String bookBeginDT)
        {
            bool validate = true;
            BusinessRules.Account ac = new BusinessRules.Account();
            // The parent account's activity ID decides the CCL branches at the end and is passed
            // to them.
            string strAcActID = ac.getAcActIdByID(loanMastDS.Tables["Acmast"].Rows[0]["AcParentId"].ToString());
            DataRow myAcMastRow = loanMastDS.Tables["AcMast"].Rows[0];

            //Common Validation
            if (myAcMastRow["LocId"] == null || myAcMastRow["LocId"].ToString() == string.Empty)
                validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Select Location ", errorData);

            // These basic checks each log their own message and do not stop the method, so a form
            // missing location, section and customer reports all three at once.
            if (myAcMastRow["SecId"] == null || myAcMastRow["SecId"].ToString() == string.Empty)
                validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Select Section ", errorData);

            if (myAcMastRow["PartyMastId"] == null || myAcMastRow["PartymastId"].ToString() == string.Empty)
                validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Select/Enter Customer Number", errorData);

            BusinessRules.SubAccount acSub = new BusinessRules.SubAccount();

            string strError = string.Empty;
            // isValidParty runs even when PartyMastId is blank, and any reason it gives comes back
            // through strError and is logged as is.
            if (!acSub.isValidParty(myAcMastRow["PartymastId"].ToString(), myAcMastRow, entry, ref strError))
                validate &= BusinessRules.BusinessHelper.logerror(string.Empty, strError, errorData);

            if (myAcMastRow["Name"].ToString() == string.Empty)
                validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Name is Blank,Select/Enter proper customer number", errorData);


            #region Is From Center

            // Only on insert: when the account is marked as coming from another center but its
            // LocId still equals PhId, the entry is rejected until the location is changed.
            if (entry == EntryEnum.Insert)
            {
                if (myAcMastRow["isFromCenter"].ToString() == "1")
                {
                    if (myAcMastRow["LocId"].Equals(myAcMastRow["PhId"]))
                    { validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Get from Other Center is Selected,But Location not changed,Verify", errorData); }
                }
            }
            #endregion
            #region
            BusinessRules.BusinessHelper busHelper = new BusinessRules.BusinessHelper();
            // An application (open) date later than allowed by validateFutureDateMasterEntry is
            // rejected.
            if (!busHelper.validateFutureDateMasterEntry(myAcMastRow["AcOpenDt"].ToString()))
                validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Application date is future date , is not allowed", errorData);
            #endregion


            // The per-customer loan cap applies only when isOnline is 1. The cap is account config
            // #CM748 for the parent account, and a value of 0 or less disables it.
            if (isOnline == 1)
            {
                BusinessRules.ConfigMast configMast = new BusinessRules.ConfigMast();
                int customerMaxAc = (int)configMast.getAcConfigNByAcMastID("#CM748", myAcMastRow["AcParentId"].ToString());
                if (customerMaxAc > 0)
                {
                    // The condition selects the customer's sub-accounts under the same parent
                    // account. On update this account is excluded, so editing an existing loan
                    // does not count against itself.
                    string paraConditionString = "AcSub.Acparentid ='" + toSqlLiteral(myAcMastRow["Acparentid"]) + "' AND AcSub.PartyMastId ='" + toSqlLiteral(myAcMastRow["Partymastid"]) + "'";
                    if (entry == EntryEnum.Update)
                    {
                        paraConditionString += " And AcSub.AcmastId NOT IN('" + toSqlLiteral(myAcMastRow["AcmastId"]) + "')";
                    }
                    DataSet loanBalList = acSub.getTotBalanceList(paraConditionString, myAcMastRow["acopendt"].ToString());
                    // Only accounts with a nonzero balance as of the open date are counted, and a
                    // DBNull count is treated as 0.
                    Object totLoanCount = loanBalList.Tables[0].Compute("COUNT(BAL)", "BAL <> 0");
                    int loanAccountCnt = (totLoanCount == System.DBNull.Value) ? 0 : int.Parse(totLoanCount.ToString());
                    // The new loan counts as one more. With a cap of 2, one existing open loan
                    // gives 1 + 1 = 2 and passes, while two give 3 and fail.
                    if (loanAccountCnt + 1 > customerMaxAc)
                        validate &= BusinessRules.BusinessHelper.logerror(string.Empty,
                                                              "This customer have already " + loanAccountCnt.ToString() + " of this loan,More than " + customerMaxAc.ToString() + " Loan issuing is restricted, Verify by using Customer status",
                                                              errorData);
                }
            }
            // loanRow supplies the sanction amount and date to the pledge checks below. Each of
            // those calls parses SancAmt with decimal.Parse, so a blank sanction amount throws
            // before any of them reports.
            DataRow loanRow = loanMastDS.Tables["Loan"].Rows[0];

            //Nominee Validation

            if (!validateNominee(myAcMastRow, loanMastDS.Tables["Nominee"], entry))
                validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Master Customer ID.No. And Nominee Customer ID.No. are same is not allowed Or Nominee Mandatory is enabled", errorData);


            // validateAcMem, validatePledgeOthr, validatePledgeLand, validatePledgeLN,
            // validatePledgeCrop, validateRepaymentShedules and validateDispTrak return true in
            // every case, so only the rows they delete matter here.
            validateAcMem(myAcMastRow, loanMastDS.Tables["AcMem"]);

            // The surety, gold, deposit, product, vehicle and salary checks can fail and are ANDed
            // into the result. Each one also prunes blank rows from its own table first.
            validate &= validateSurity(myAcMastRow, loanMastDS.Tables["Surity"], errorData);
            validate &= validatePledgeGold(myAcMastRow["AcParentId"].ToString(), decimal.Parse(loanRow["SancAmt"].ToString()), loanMastDS.Tables["PledgeGold"], errorData);
            validate &= validatePledgeDP(loanMastDS, decimal.Parse(loanRow["SancAmt"].ToString()), loanRow["SancDt"].ToString(), entry, errorData, strLocId, yrStartDt, isOnline, bookBeginDT);
            validate &= validatePledgePl(myAcMastRow, loanRow, loanMastDS.Tables["PledgePl"], decimal.Parse(loanRow["SancAmt"].ToString()), loanRow["SancDt"].ToString(), entry, errorData, isOnline);
            validatePledgeOthr(loanMastDS.Tables["PledgeOthr"]);
            validate &= validatePledgeVLAndInsurence(loanMastDS.Tables["Loan"], loanMastDS.Tables["PledgeVL"], loanMastDS.Tables["LnInsuMast"], errorData);
            validatePledgeLand(loanMastDS.Tables["PledgeLand"]);
            validate &= validatePledgeSalary(loanMastDS.Tables["PledgeSalary"], myAcMastRow, errorData);
            validatePledgeLN(loanMastDS.Tables["PledgeLN"]);
            validatePledgeCrop(loanMastDS.Tables["PledgeCrop"]);
            validateRepaymentShedules(myAcMastRow, loanMastDS.Tables["RPayMast"], loanMastDS.Tables["RPayDet"]);
            // validateDispTrak must run before validateDispMast and after setData, because it
            // keeps only the tracks that match a current DispMast row.
            validateDispTrak(loanMastDS);
            validate &= validateDispMast(loanMastDS, errorData);
            
            // The CCL checks come last. For accounts that are neither #LCCL nor #LBCCL they delete
            // every LimitCCL and DrawCCL row, so those rows are never posted for other loan types.
            validate &= validateLimitCCL(loanMastDS, strAcActID, entry, errorData);
            validate &= validateDrawCCL(loanMastDS, errorData, strAcActID);

            // The finger-impression check receives the parent account ID, which
            // ValidateFingerImpressionRequired uses to read the account configuration.
            validate &= ValidateFingerImpressionRequired(loanMastDS.Tables["AcMast"].Rows[0]["PartyMastID"].ToString(), loanMastDS.Tables["AcMast"].Rows[0]["AcParentid"].ToString(), errorData);


            return validate;
        }
        

        /// <summary>
        /// When account config CM808 for the given account ID equals the YES option, the customer
        /// must have a finger impression recorded. Otherwise it returns true without looking.
        /// </summary>
        public bool ValidateFingerImpressionRequired(string partyMastID, string strAcMastID, ErrorData errorData)
        {
            bool validate = true;
            BusinessRules.ConfigMast config = new BusinessRules.ConfigMast();


            if ((int)config.getAcConfigNByAcMastID(Constants.CM808, strAcMastID) == (int)BusinessRules.Enumerations.CM808.YES)
            {
                Share.FingerMast fingerMast = new Share.FingerMast();
                if (!fingerMast.isFingerExists(partyMastID))
                {
                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, " Finger Impression Not found in Customer Master Details, Check Config ID " + Common.Constants.CM808 + " ", errorData);
                }

            }


            return validate;
        }
        #region DisPtrack and Dispmast

        /// <summary>
        /// Drops the scratch FlagValid column when it exists and the collection allows its removal,
        /// for example when no constraint or expression depends on it.
        /// </summary>
        private void removeFlagValidColumn(DataTable dtb)
        {
            System.Data.DataColumnCollection colls = dtb.Columns;
            if (colls.Contains("FlagValid"))
                if (colls.CanRemove(colls["FlagValid"]))
                    colls.Remove("FlagValid");
        }

        /// <summary>
        /// Adds the scratch flag column as Int32 with default 0. Existing rows take the default
        /// when the column is added, so every track starts marked invalid until a matching DispMast
        /// row is found.
        /// </summary>
        private void createFlagValidColumn(DataTable dtb)
        {
            if (!dtb.Columns.Contains("FlagValid"))
            {
                DataColumn flagCol = new DataColumn();
                flagCol.DataType = System.Type.GetType("System.Int32");
                flagCol.ColumnName = "Flagvalid";
                flagCol.DefaultValue = 0;
                dtb.Columns.Add(flagCol);
            }
        }

        /// <summary>
        /// Iterates over a Select() snapshot rather than Rows, because deleting an added row
        /// removes it from Rows and would break enumeration of that collection. Deleted rows are
        /// skipped because reading their fields throws.
        /// </summary>
        private void deleteInvalidRowsDispTrack(DataTable dtbl)
        {
            foreach (DataRow row in dtbl.Select())
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                if (!(int.Parse(row["FlagValid"].ToString()) == 1))
                {
                    row.Delete();
                }
            }
        }
        #endregion DisPtrack and Dispmast

        /// <summary>
        /// Loads a loan and its related tables for the given account ID into the caller's dataset.
        /// </summary>
        public void fillByID(LoanMastDS loanMastDS, String acMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            loanMastDB.fillByID(loanMastDS, acMastID);
        }

        /// <summary>
        /// Loads the additional detail tables for the account into the same dataset, separately
        /// from fillByID.
        /// </summary>
        public void fillExtraTablesByID(LoanMastDS loanMastDS, String acMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            loanMastDB.fillExtraTablesByID(loanMastDS, acMastID);
        }

        /// <summary>
        /// Turns the loan's repayment schedule into one instalment on rpaydt. FirstDt and EndDt
        /// both take the cleaned date, the interval fields are replaced, and Edt gets the current
        /// entry date-time. Only the first RpayMast and RpayDet rows are changed, and both tables
        /// must hold at least one row.
        /// </summary>
        public bool updateSingleRepaymentDate(String rpaymastid, int intwlperiod, int intwlperiodtype, String rpaydt)
        {
            String dt = Common.Utility.CleanDateTime(BusinessRules.BusinessHelper.getEntryDt().ToString());
            rpaydt = Common.Utility.CleanDate(rpaydt);
            LoanMastDB loanMastDB = new LoanMastDB();
            DataSet repaymentDS = loanMastDB.getRepayDs(rpaymastid);
            DataRow rpayMastRow = repaymentDS.Tables["RpayMast"].Rows[0];
            rpayMastRow["FirstDt"] = rpaydt;
            rpayMastRow["EndDt"] = rpaydt;
            rpayMastRow["IntwlPrd"] = intwlperiod;
            rpayMastRow["IntwlPrdtype"] = intwlperiodtype;
            rpayMastRow["Edt"] = dt;
            DataRow rpayDetRow = repaymentDS.Tables["RpayDet"].Rows[0];
            rpayDetRow["Dt"] = rpaydt;
            rpayDetRow["Edt"] = dt;
            return loanMastDB.updateSingleRepaymentDate(repaymentDS);
        }

        /// <summary>
        /// Moves the due date of the first LimitCCLDet row of the given limit, replaces its
        /// interval fields, and stamps Edt with the current entry date-time before saving through
        /// LoanMastDB.
        /// </summary>
        public bool updateLimitCClDate(String limitcclmastid, int intwlperiod, int intwlperiodtype, String rpaydt)
        {
            String dt = Common.Utility.CleanDateTime(BusinessRules.BusinessHelper.getEntryDt().ToString());
            rpaydt = Common.Utility.CleanDate(rpaydt);
            LoanMastDB loanMastDB = new LoanMastDB();
            DataSet repaymentDS = loanMastDB.getLimitcclDs(limitcclmastid);
            DataRow limitcclDetRow = repaymentDS.Tables["LimitCCLDet"].Rows[0];
            limitcclDetRow["Edt"] = dt;
            limitcclDetRow["DueDt"] = rpaydt;
            limitcclDetRow["IntwlPrd"] = intwlperiod;
            limitcclDetRow["IntwlPrdtype"] = intwlperiodtype;
            return loanMastDB.updateLimitCCLDetDueDate(repaymentDS);
        }

        /// <summary>
        /// The lookups below open a new LoanMastDB per call and return its result without change.
        /// Condition strings are passed through as given.
        /// </summary>
        public DataSet getentityproperty(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getentityproperty(acmastID);
        }

        public int getLoanIntType(String acMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanIntType(acMastID);
        }

        public Decimal getLoanMastPintRate(String acMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanMastPintRate(acMastID);
        }

        public DataSet getPlaceByAcMastId(String acMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPlaceByAcMastId(acMastID);
        }


        #region Get LoanMast

        /// <summary>
        /// paraCondition is handed to the data layer as filter text, so the caller builds and
        /// quotes it.
        /// </summary>
        public DataSet getLoanMastAllDetail(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanMastAllDetail(paraCondition);
        }

        public DataSet getLoanMastDetailInKannada(string acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanMastDetailInKannada(acmastID);
        }
        #endregion

        #region Loan Close/Pending List
        public DataSet getLoanMastClosePendingList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanMastClosePendingList(paraCondition);
        }
        #endregion Loan Close/Pending List


        #region AcIntList

        /// <summary>
        /// Stamps every AcIntDet row with the discretion slab item, the loan's discretionary rate,
        /// its reason and its date, replacing the row's own values.
        /// </summary>
        private void setDataToAcIntDet(LoanMastDS loanMastDS, EntryEnum entry)
        {
            DataRow loanRow = loanMastDS.Tables["Loan"].Rows[0];
            foreach (DataRow acIntRow in loanMastDS.Tables["AcIntDet"].Rows)
            {
                acIntRow["IntSlabItemId"] = "#LNDISCREATION";
                acIntRow["IntRate"] = loanRow["DiscriIntRate"];
                acIntRow["Remark"] = loanRow["DiscrReason"];
                acIntRow["Dt"] = loanRow["Dt"];
            }
        }
        #endregion AcIntList

        #region Limit CCL

        /// <summary>
        /// Guards edits to a credit-limit loan's renewal terms. The check runs only for #LCCL
        /// accounts on update, and only when global config CM696 is not 1. A change of due date is
        /// refused when a renewal entry already exists, or when the account balance is zero and any
        /// credit has been received.
        /// </summary>
        private bool validateLimitCCL(LoanMastDS loanMastDs, string acActID, EntryEnum entry, ErrorData errorData)
        {
            bool validate = true;
            if (acActID == "#LCCL")
            {
                BusinessRules.ConfigMast config = new BusinessRules.ConfigMast();
                if (entry == EntryEnum.Update && int.Parse(config.getConfigNByID(Common.Constants.CM696).ToString()) != 1)
                {
                    if (loanMastDs.Tables["LimitCClDet"].Rows.Count > 0)
                    {
                        string acmstID = loanMastDs.Tables["Acmast"].Rows[0]["AcmastId"].ToString();
                        LimitCCL limitCCL = new LimitCCL();
                        string repayDt = limitCCL.getCCLMastRepayDt(acmstID);
                        // Only the first LimitCClDet row's due date is compared. A null due date
                        // becomes an empty string, which leaves chkTrans false and skips the
                        // guard.
                        string dueDate = (loanMastDs.Tables["LimitCClDet"].Rows[0].IsNull("DueDt")) ? string.Empty : Common.Utility.CleanDate(loanMastDs.Tables["LimitCClDet"].Rows[0]["DueDt"].ToString());
                        bool chkTrans = false;
                        if (repayDt != null && repayDt != string.Empty && dueDate != string.Empty)
                        { chkTrans = !(DateTime.Parse(repayDt).Equals(DateTime.Parse(dueDate))); }
                        if (chkTrans)
                        {
                            if (limitCCL.isCCLRenewed(acmstID))
                            {
                                validate &= BusinessRules.BusinessHelper.logerror(string.Empty,
                                                                     "Renewal Entry Found, So you can't modify renewal details here,Click Renewal entry to renew",
                                                                     errorData);
                            }
                            BusinessRules.Account ac = new BusinessRules.Account();
                            String strAcparentId = loanMastDs.Tables["Acmast"].Rows[0]["AcparentId"].ToString();
                            // The receipts check applies only when the total balance over all
                            // periods is exactly zero.
                            if (ac.getTotAcBalance(strAcparentId, strAcparentId, acmstID, Constants.ALL_CONST, Constants.ALL_CONST) == 0)
                            {
                                BusinessRules.SubAccount acSub = new BusinessRules.SubAccount();
                                if (acSub.getTotCr(strAcparentId, acmstID, null) > 0)
                                {
                                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty,
                                                                     "Receipt Entry Found, So you can't modify renewal details here,Click Renewal entry to renew",
                                                                     errorData);
                                }
                            }
                        }
                    }
                }
            }
            // For any account that is neither #LCCL nor #LBCCL, all limit rows are deleted. #LBCCL
            // keeps its rows but skips the renewal guard above.
            if (acActID != "#LCCL" && acActID != "#LBCCL")
            {
                SmUtils.TableHelper.deleteRows(loanMastDs.Tables["LimitCCLMast"]);
                SmUtils.TableHelper.deleteRows(loanMastDs.Tables["LimitCCLDet"]);
            }
            return validate;
        }
        #endregion Limit CCL

        #region Draw CCL

        /// <summary>
        /// Returns true in every case. Its only effect is to delete all draw rows for non-CCL
        /// accounts. setData has already summed DrawCCLDet only for #LCCL, so this removal does not
        /// change TotSecuAmt.
        /// </summary>
        private bool validateDrawCCL(LoanMastDS loanMastDs, ErrorData errorData, string acActID)
        {
            bool validate = true;
            if (acActID != "#LCCL" && acActID != "#LBCCL")
            {
                SmUtils.TableHelper.deleteRows(loanMastDs.Tables["DrawCCLMast"]);
                SmUtils.TableHelper.deleteRows(loanMastDs.Tables["DrawCCLDet"]);
            }
            return validate;
        }
        #endregion Draw CCL

        #region Multiple Tranch tabs

        /// <summary>
        /// Returns the data layer's multiple-disbursement indicator for the account unchanged.
        /// </summary>
        public int getIsMultipleDisbursment(String paraAcmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getIsMultipleDisbursment(paraAcmastID);
        }

        public DataSet getDispTrackListByVoMastId(String voMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getDispTrackListByVoMastId(voMastID);
        }

        public DataSet getPendingDispTrackList(String acmastID, String date)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPendingDispTrackList(acmastID, date);
        }

        public DataSet getPendingCCLDispTrackList(String paraAcmastID, String paraDate)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPendingCCLDispTrackList(paraAcmastID, paraDate);
        }
        #endregion Multiple Tranch tabs

        #region Dispmast

        public DataSet getDispMastIdListFromDispTrack(String dispMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getDispMastIdListFromDispTrack(dispMastID);
        }


        /// <summary>
        /// Reconciles DispTrack with DispMast. Tracks with no DispMastId are deleted first. The
        /// scratch flag column is then rebuilt, removed first so values left by an earlier call are
        /// gone. Tracks whose DispMastId matches a current DispMast row are flagged, and the rest
        /// are deleted. With DispMast rows A and B and tracks A and C, track C is removed.
        /// </summary>
        private bool validateDispTrak(LoanMastDS loanMastDs)
        {
            DataRow[] emptyRows = loanMastDs.Tables["DispTrack"].Select("DispMastId IS NULL");
            if (emptyRows.Length > 0)
                SmUtils.TableHelper.deleteRows(emptyRows);

            removeFlagValidColumn(loanMastDs.Tables["DispTrack"]);
            createFlagValidColumn(loanMastDs.Tables["DispTrack"]);
            foreach (DataRow row in loanMastDs.Tables["DispTrack"].Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                // Select returns current rows only, so a DispMast row already deleted does not
                // keep its track alive.
                DataRow[] dsr = loanMastDs.Tables["DispMast"].Select("DispMastId ='" + row["DisPmastId"] + "'");
                if (dsr.Length > 0)
                {
                    row["FlagValid"] = 1;
                }
            }
            deleteInvalidRowsDispTrack(loanMastDs.Tables["DispTrack"]);
            removeFlagValidColumn(loanMastDs.Tables["DispTrack"]);
            return true;
        }

        /// <summary>
        /// The disbursement total must equal the sanction exactly. For a sanction of 50000,
        /// disbursements of 30000 and 20000 pass, while 30000 alone fails. With no disbursement
        /// rows the sum is DBNull and counts as 0, so any nonzero sanction fails.
        /// </summary>
        private bool validateDispMast(LoanMastDS loanMastDs, ErrorData errorData)
        {
            bool validate = true;
            decimal lnSancAmt = decimal.Parse(loanMastDs.Tables["Loan"].Rows[0]["SancAmt"].ToString());
            Object obj = loanMastDs.Tables["DisPMast"].Compute("Sum(Amount)", "1=1");
            decimal totdsbAmt = (obj == System.DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
            if (totdsbAmt != lnSancAmt)
            {
                validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Loan Sanction & disbursement Amount is not equal", errorData);
            }

            return validate;
        }

        /// <summary>
        /// Builds one DispTrack row for each live DispMast row. An existing track with the same
        /// DispMastId is reused; otherwise a new one gets a fresh primary ID and a link to its
        /// master. Keys, amount and the loan's sanction date are copied across, and FulfillAmount
        /// is reset to 0 on every save, for existing tracks too.
        /// </summary>
        private void setDataToDispMastAndTrack(LoanMastDS loanMastDS, EntryEnum entry)
        {
            foreach (DataRow dsr in loanMastDS.Tables["DispMast"].Rows)
            {
                if (dsr.RowState == DataRowState.Deleted)
                    continue;
                dsr["Dt"] = loanMastDS.Tables["Loan"].Rows[0]["SancDt"];
                DataRow[] dsrCol = loanMastDS.Tables["DispTrack"].Select("DispmastId ='" + dsr["DispMastId"] + "'");
                DataRow row;
                if (dsrCol.Length > 0)
                {
                    row = dsrCol[0];
                }
                else
                {
                    row = loanMastDS.Tables["DisPTrack"].NewRow();
                    row["DispTrackId"] = BusinessRules.BusinessHelper.NewPrimaryID("DispTrack");
                    Utility.FillLink(row, dsr, "DispMastId", dsr["DispMastId"].ToString(), 0);
                    loanMastDS.Tables["DispTrack"].Rows.Add(row);
                }
                row["DispMastId"] = dsr["DispMastId"];
                row["AcmastId"] = dsr["AcmastId"];
                row["FactAcmastId"] = dsr["FactAcmastId"];
                row["Dt"] = loanMastDS.Tables["Loan"].Rows[0]["SancDt"];
                row["Amount"] = dsr["Amount"];
                row["FulfillAmount"] = 0;
            }
        }
        #endregion Dispmast

        #region Nominee

        public DataSet getNomineeList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getNomineeList(paraCondition);
        }

        public DataSet getLnNomineeByAcmastID(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLnNomineeByAcmastID(acmastID);
        }

        /// <summary>
        /// Deletes nominee rows with a blank name, then fails if any remaining nominee is the
        /// account holder. Only on insert, and only when that passed,
        /// ShareHelper.validateNomineeMandatory also checks the remaining table against the parent
        /// account's rules. validate logs one combined message for either failure.
        /// </summary>
        private bool validateNominee(DataRow myAcmastRow, DataTable myNomineeTable, EntryEnum entry)
        {
            bool validate = true;
            DataRow[] drC = myNomineeTable.Select("Name IS NULL OR Name = ''");
            if (drC.Length > 0)
            {
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }
            drC = myNomineeTable.Select("PartymastId ='" + myAcmastRow["PartymastId"] + "'");
            if (drC.Length > 0)
            {
                validate = false;
            }
            if (validate && entry == EntryEnum.Insert)
            {
                Share.ShareHelper shareHelper = new Share.ShareHelper();
                validate = shareHelper.validateNomineeMandatory(myAcmastRow["AcParentId"].ToString(), myNomineeTable);
            }
            return validate;
        }
        #endregion Nominee

        #region Accound Operator

        #region Surity

        public DataSet getSurityList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getSurityList(paraCondition);
        }

        public DataSet getSurityNonMemList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getSurityNonMemList(paraCondition);
        }

        public DataSet getSurityNoAndNameValuelistByAcMastID(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getSurityNoAndNameValuelistByAcMastID(acmastID);
        }

        public DataSet getSurityNoAndNameValuelistByPartyMastID(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getSurityNoAndNameValuelistByPartyMastID(acmastID);
        }

        /// <summary>
        /// Forwards to LoanMastDB.getAcNoAndNameList, the same call used by getPledgeDPPartyNoList
        /// and getPledgeLNPartyNoList.
        /// </summary>
        public DataSet getSurityNoList(String acSubIDList)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getAcNoAndNameList(acSubIDList);
        }

        /// <summary>
        /// Deletes sureties that have neither a sub-account nor a party. When rows remain, it
        /// rejects the same party appearing twice and rejects the loan holder as a surety. The
        /// duplicate scan logs one message and stops at the first repeated party, so three copies
        /// still produce a single error.
        /// </summary>
        public bool validateSurity(DataRow myAcmastRow, DataTable mySurityTable, ErrorData errorData)
        {
            bool validate = true;

            DataRow[] drC = mySurityTable.Select("(AcSubId IS NULL OR AcSubId = '') AND (PartyMastid IS NULL OR PARTYMASTID ='')");
            if (drC.Length > 0)
            {
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }
            if (mySurityTable.Rows.Count > 0)
            {
                Share.PartyMast party = new Share.PartyMast();
                string strFilter;
                foreach (DataRow dr in mySurityTable.Rows)
                {
                    if (dr.RowState == DataRowState.Deleted)
                        continue;

                    strFilter = "PartyMastId ='" + dr["PartyMastId"] + "'";
                    drC = mySurityTable.Select(strFilter);
                    if (drC.Length > 1)
                    {
                        validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Duplicate Surity Entry is not Valid,Verity", errorData);
                        break;
                    }
                }

                // A surety row carrying the holder's PartyMastId fails even when the duplicate
                // check already failed, so both messages can appear.
                strFilter = "PartyMastId ='" + myAcmastRow["PartyMastId"] + "'";
                drC = mySurityTable.Select(strFilter);
                if (drC.Length > 0)
                {
                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Loan Holder And Surity Holders Are same,Verity", errorData);
                }

            }
            return validate;
        }
        #endregion Surity

        #region Account Operator

        public DataSet getAccountOperatorList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getAccountOperatorList(paraCondition);
        }

        public DataSet getLnAcMemByAcmastID(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLnAcMemByAcmastID(acmastID);
        }

        /// <summary>
        /// Deletes operator rows with neither a party nor a designation and returns true in every
        /// case.
        /// </summary>
        private bool validateAcMem(DataRow myAcmastRow, DataTable myAcMemTable)
        {
            string strFilter = "(PartyMastId IS NULL OR PartyMastId = '') AND (DesignationId IS NULL OR DesignationId = '')";
            DataRow[] drC = myAcMemTable.Select(strFilter);
            if (drC.Length > 0)
            {
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }
            return true;
        }
        #endregion Account Operator
        #endregion Accound Operator

        #region Pledge Gold

        /// <summary>
        /// Deletes gold rows lacking both descriptions, then applies the loan-to-value limit from
        /// account config CM680, a percentage where 0 disables the check. When the check is on, a
        /// missing or zero gold total fails. Otherwise the sanction may not exceed total times
        /// ratio / 100.
        /// </summary>
        private bool validatePledgeGold(string strAcParentID, decimal sancAmt, DataTable myPledgeGoldTable, ErrorData errorData)
        {
            bool validate = true;
            DataRow[] drC = myPledgeGoldTable.Select("(GoldDesc IS NULL OR GoldDesc = '' ) and (GoldDesck IS NULL OR GoldDesck = '')");
            if (drC.Length > 0)
            {
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }

            BusinessRules.ConfigMast configMast = new BusinessRules.ConfigMast();
            decimal dec_mortratio = (decimal)(double)configMast.getAcConfigNByAcMastID(Common.Constants.CM680, strAcParentID);
            if (dec_mortratio != 0)
            {
                // A null filter sums every current row, so rows deleted above are left out.
                Object obj = myPledgeGoldTable.Compute("SUM(AMOUNT)", null);
                decimal dec_totgoldValue = (obj == System.DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
                if (dec_totgoldValue == 0)
                {
                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Gold pledged details not found,Enter Gold Pledged details", errorData);
                }
                else
                {
                    // For example, gold worth 100000 at a ratio of 75 allows 75000: a sanction of
                    // 80000 fails and 75000 passes.
                    decimal dec_eligibleAmt = dec_totgoldValue * dec_mortratio / 100;
                    if (sancAmt > dec_eligibleAmt)
                    {
                        validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Eligible Sanction Limit is Rs : " + dec_eligibleAmt.ToString() + " As per Gold Value(" + dec_mortratio.ToString() + "%), Greater than eligible amount is not allowed,Verify", errorData);
                    }
                }
            }
            return validate;
        }

        public DataSet getPledgeGoldList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeGoldList(paraCondition);
        }

        /// <summary>
        /// Same as the full overload with isWithClosed set to false.
        /// </summary>
        public DataSet getPledgeGoldListByPartyMastID(String partyMastID, String date, String yrStartDt)
        {
            return getPledgeGoldListByPartyMastID(partyMastID, date, false, yrStartDt);
        }

        public DataSet getPledgeGoldListByPartyMastID(String partyMastID, String date, bool isWithClosed, String yrStartDt)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeGoldListByPartyMastID(partyMastID, date, isWithClosed, yrStartDt);
        }
        public string getPledgeGoldParticulars(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeGoldParticulars(acmastID);
        }

        public DataSet getPledgeGold(string acmastid)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeGold(acmastid);

        }

        #endregion

        #region Pledge Land

        public DataSet getPledgeLandList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeLandList(paraCondition);
        }

        /// <summary>
        /// Deletes land pledges without a survey number (SarveNo) and returns true in every case.
        /// </summary>
        private bool validatePledgeLand(DataTable myPledgeLandTable)
        {
            DataRow[] drC = myPledgeLandTable.Select("SarveNo IS NULL OR SarveNo = ''");
            if (drC.Length > 0)
            {
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }
            return true;
        }

        public string getPledgeLandParticulars(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeLandParticulars(acmastID);
        }
        #endregion

        #region Pledge Salary

        public DataSet getPledgeSalaryList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeSalaryList(paraCondition);
        }

        /// <summary>
        /// Deletes salary pledges blank in both the pay-demand ID and the remark. Each remaining
        /// row that has a pay-demand ID must belong to the loan's customer according to
        /// PayOrgMastDB. Rows with only a remark are kept and not checked.
        /// </summary>
        private bool validatePledgeSalary(DataTable myPledgeSalaryTable, DataRow myAcmastRow, ErrorData errorData)
        {
            string strFilter = "(PaySalDmdMastID IS NULL OR PaySalDmdMastID ='') AND (Remark IS NULL OR Remark = '')";
            DataRow[] drC = myPledgeSalaryTable.Select(strFilter);
            if (drC.Length > 0)
            {
                SmUtils.TableHelper.deleteRows(drC);
            }
            bool validate = true;
            if (myPledgeSalaryTable.Rows.Count != 0)
            {
                foreach (DataRow dr in myPledgeSalaryTable.Rows)
                {
                    if (dr.RowState == DataRowState.Deleted)
                        continue;
                    if (dr["PaySalDmdMastID"] == DBNull.Value) continue;
                    PayOrgMastDB payOrgMastDB = new PayOrgMastDB();
                    if (!payOrgMastDB.isValidPaySalDMDIDforParty(dr["PaySalDmdMastID"].ToString(), myAcmastRow["PartyMastId"].ToString()))
                    {
                        validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Invalid Pay Demand.Ref,This customer Employee No.Ref Not mentioned in Organisation Master entry", errorData);
                    }
                }
            }
            return validate;
        }

        public string getPledgeSalaryParticulars(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeSalaryParticulars(acmastID);
        }

        /// <summary>
        /// Fills in the customer's pay-demand reference when any salary pledge lacks one. This
        /// happens only if the AcExtra flag IgnorePayD is 0, account config CM451 for the parent
        /// account is 1, the customer has a pay organisation, and that organisation has a demand
        /// master. The ID is written into the table's first row, and a row is created only when the
        /// table is empty. The dataset needs PledgeSalary, AcExtra and Acmast tables, with AcExtra
        /// holding a row when a blank pledge is found.
        /// </summary>
        public void setDataToPledgeSalary(DataSet anyMastDS)
        {
            DataTable dtbl = anyMastDS.Tables["PledgeSalary"];
            string strFilter = "PaySalDmdMastID IS NULL OR PaySalDmdMastID =''";
            DataRow[] drC = dtbl.Select(strFilter);
            if (drC.Length > 0)
            {
                if (int.Parse(anyMastDS.Tables["AcExtra"].Rows[0]["IgnorePayD"].ToString()) == 0)
                {
                    DataRow acMastRow = anyMastDS.Tables["Acmast"].Rows[0];
                    BusinessRules.ConfigMast config = new BusinessRules.ConfigMast();
                    if ((int)config.getAcConfigNByAcMastID(Common.Constants.CM451, acMastRow["AcParentId"].ToString()) == 1)
                    {
                        PayOrgMast payOrgMast = new PayOrgMast();
                        string payOrgMastId = payOrgMast.getPayOrgMastIDByPartyMastID(acMastRow["PartyMastId"].ToString());
                        if (payOrgMastId != null && payOrgMastId != string.Empty)
                        {


                            PaySalDmdMast paySalDmdMast = new PaySalDmdMast();
                            string paySaldmdMastId = paySalDmdMast.getPaySalDmdMastID(payOrgMastId);
                            if (paySaldmdMastId != null && paySaldmdMastId != string.Empty)
                            {
                                DataRow row = null;
                                if (anyMastDS.Tables["PledgeSalary"].Rows.Count == 0)
                                {
                                    row = dtbl.NewRow();
                                    row["PledgeSalary"] = BusinessRules.BusinessHelper.NewPrimaryID("PledgeSalary");
                                    anyMastDS.Tables["PledgeSalary"].Rows.Add(row);
                                }
                                else
                                {
                                    row = dtbl.Rows[0];
                                }
                                // BeginEdit and EndEdit wrap the single field change.
                                row.BeginEdit();
                                row["PaySalDmdMastID"] = paySaldmdMastId;
                                row.EndEdit();
                            }
                        }
                    }
                }
            }
        }


        #endregion Pledge Salary

        #region Pledge VL
        #region Pledge VL

        public DataSet getPledgeVLList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeVLList(paraCondition);
        }

        public DataSet getPledgeVLParticularList(string acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeVLParticularList(acmastID);
        }


        #endregion All
        #endregion VL

        #region Pledge VL and Insurence

        /// <summary>
        /// Deletes vehicle pledges without a vehicle number and insurance rows without a policy
        /// number. The first remaining row of each is then stamped with the loan's account ID, its
        /// parent as AcHeadId, section, MID and open date. Further rows are left as they are. The
        /// insurance row's ParentID is cleared.
        /// </summary>
        private void setDataToPledgeVLAndLnInsuMast(LoanMastDS loanMastDS, EntryEnum entry)
        {
            DataRow[] dr = loanMastDS.Tables["PledgeVL"].Select("VehicleNo IS NULL OR VehicleNo = ''");
            if (dr.Length > 0)
            {
                SmUtils.TableHelper.deleteRows(dr);
            }

            dr = loanMastDS.Tables["PledgeVL"].Select("VehicleNo IS NOT NULL OR VehicleNo <>''");
            if (dr.Length > 0)
            {
                DataRow row = dr[0];
                row["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
                row["MID"] = loanMastDS.Tables["Acmast"].Rows[0]["Mid"];
                row["SECID"] = loanMastDS.Tables["Acmast"].Rows[0]["SECID"];
                row["DT"] = loanMastDS.Tables["Acmast"].Rows[0]["AcOpenDt"];
                row["AcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
                row["AcHeadId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcParentId"];
            }

            dr = loanMastDS.Tables["LnInsuMast"].Select("PolicyNo IS NULL OR PolicyNo = ''");
            if (dr.Length > 0)
            {
                SmUtils.TableHelper.deleteRows(dr);
            }

            dr = loanMastDS.Tables["LnInsuMast"].Select("PolicyNo IS NOT NULL OR PolicyNo <> ''");
            if (dr.Length > 0)
            {
                DataRow row = dr[0];
                row["FactAcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
                row["MID"] = loanMastDS.Tables["Acmast"].Rows[0]["Mid"];
                row["SECID"] = loanMastDS.Tables["Acmast"].Rows[0]["SECID"];
                row["DT"] = loanMastDS.Tables["Acmast"].Rows[0]["AcOpenDt"];
                row["AcmastId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcmastId"];
                row["AcHeadId"] = loanMastDS.Tables["Acmast"].Rows[0]["AcParentId"];
                row["ParentID"] = DBNull.Value;
            }
        }

        /// <summary>
        /// Deletes vehicle pledges with a blank vehicle name. Then, if an insurance row has a
        /// maturity date, the first such row must not mature before the Loan row's Dt, or the save
        /// fails.
        /// </summary>
        private bool validatePledgeVLAndInsurence(DataTable myLoanTable, DataTable myPledgeVLTable, DataTable myLnIsnuMastTable, ErrorData errorData)
        {
            bool validate = true;
            DataRow[] drC = myPledgeVLTable.Select("VehicleName IS NULL OR VehicleName = ''");
            if (drC.Length > 0)
            {
                SmUtils.TableHelper.deleteRows(drC);
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }
            drC = myLnIsnuMastTable.Select("MatDt IS NOT NULL");
            if (drC.Length > 0)
            {
                if (DateTime.Parse(drC[0]["MatDt"].ToString()) < DateTime.Parse(myLoanTable.Rows[0]["Dt"].ToString()))
                {
                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Vehicle Insurence Due date is lesser than Sanction date is not valid", errorData);
                }
            }
            return validate;
        }
        #endregion VL and Insurence

        #region Pledge PL and Pledge PLDet

        /// <summary>
        /// Prepares the product pledge and its movement detail. When a pledge row has neither an
        /// item nor a bill reference, that row and every PledgePLDet row are deleted. Otherwise the
        /// first usable pledge is stamped from the account and becomes its own base, with RefType
        /// Pledge, and the first detail row is linked to it. PledgePlDet must then hold a row,
        /// because Rows[0] throws on an empty table.
        /// </summary>
        private void setDataToPledgePLAndPLDet(LoanMastDS loanMastDS, EntryEnum entry)
        {
            DataRow[] dr = loanMastDS.Tables["PledgePl"].Select("ItMastId IS NULL and  ConsABillMId IS NULL");
            if (dr.Length > 0)
            {
                SmUtils.TableHelper.deleteRows(dr);
                SmUtils.TableHelper.deleteRows(loanMastDS.Tables["PledgePLDet"]);
            }



            dr = loanMastDS.Tables["PledgePl"].Select("ItMastId IS NOT NULL  or ConsABillMId IS not NULL");
            if (dr.Length > 0)
            {

                DataRow acMastRow = loanMastDS.Tables["Acmast"].Rows[0];
                DataRow pledgePlRow = dr[0];
                pledgePlRow["MID"] = acMastRow["MID"];
                pledgePlRow["SecID"] = acMastRow["SECID"];
                pledgePlRow["StockBookId"] = "#GS";
                pledgePlRow["Dt"] = acMastRow["AcOpenDt"];
                pledgePlRow["PledgePLBaseId"] = pledgePlRow["PledgePlId"];
                pledgePlRow["RefType"] = (int)Common.Loan.RefTypePledgePLs.Pledge;

                DataRow pledgePlDetRow = loanMastDS.Tables["PledgePlDet"].Rows[0];
                pledgePlDetRow["PledgePLId"] = pledgePlRow["PledgePLId"];
                pledgePlDetRow["Dt"] = pledgePlRow["dt"];

                BusinessRules.Account acBL = new BusinessRules.Account();
                String acSuperId = acBL.getAcSuperIDByID(acMastRow["AcParentid"].ToString());

                // The direction follows the parent account's super ID. Under #ACMASLOANSBORROWINGS
                // an amount of 20000 and quantity 5 post as Cr 20000 and SalesQty 5; any other
                // super ID posts them as Dr 20000 and PurchQty 5.
                if (acSuperId == "#ACMASLOANSBORROWINGS")
                {
                    pledgePlDetRow["Dr"] = 0;
                    pledgePlDetRow["Cr"] = pledgePlDetRow["Amount"];
                    pledgePlDetRow["PurchQty"] = 0;
                    pledgePlDetRow["SalesQty"] = pledgePlDetRow["Qty"];
                }
                else
                {
                    pledgePlDetRow["Dr"] = pledgePlDetRow["Amount"];
                    pledgePlDetRow["Cr"] = 0;
                    pledgePlDetRow["PurchQty"] = pledgePlDetRow["Qty"];
                    pledgePlDetRow["SalesQty"] = 0;
                }

                pledgePlDetRow["ItMastId"] = pledgePlRow["ItMastId"];
                pledgePlDetRow["RefType"] = pledgePlRow["RefType"];
                pledgePlDetRow["PledgePLbaseId"] = pledgePlRow["PledgePLBaseId"];
            }
        }

        public DataSet getPledgePLList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgePLList(paraCondition);
        }

        /// <summary>
        /// A nonzero detail total below the loan's sanction amount fails. A zero or missing total
        /// skips the check.
        /// </summary>
        private bool validatePledgePL(DataRow myLoanRow, DataTable myPledgePLTable, DataTable myPledgePLDetTable, ErrorData errorData)
        {
            bool validate = true;
            Object obj = myPledgePLDetTable.Compute("Sum(Amount)", "1=1");
            decimal totalPledgePLValue = (obj == System.DBNull.Value) ? 0 : decimal.Parse(obj.ToString());
            if (totalPledgePLValue != 0 && totalPledgePLValue < decimal.Parse(myLoanRow["SancAmt"].ToString()))
            {
                validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Pledge Product Value is Less than Sanction amount is not valid,Verify", errorData);
            }
            return validate;
        }

        public int getTotPLPledgeTran(String itMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getTotPLPledgeTran(itMastID);
        }
        #endregion Pledge PL and Pledge PLDet

        #region Pledge DP

        /// <summary>
        /// Turns empty-string values into DBNull in the optional link columns of live deposit
        /// pledge rows, so those keys are posted as nulls rather than empty text.
        /// </summary>
        public void setDataToPledgeDP(DataTable pledgeDPTbl, EntryEnum entry)
        {
            foreach (DataRow row in pledgeDPTbl.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                if (!row.IsNull("InacheadId") && row["InacheadId"].ToString() == string.Empty)
                {
                    row["InacheadId"] = System.DBNull.Value;
                }
                if (!row.IsNull("InacsubId") && row["InacsubId"].ToString() == string.Empty)
                {
                    row["InacsubId"] = System.DBNull.Value;
                }
                if (!row.IsNull("OutpledgeId") && row["OutpledgeId"].ToString() == string.Empty)
                {
                    row["OutpledgeId"] = System.DBNull.Value;
                }
                if (!row.IsNull("FactoutpledgeID") && row["FactoutpledgeID"].ToString() == string.Empty)
                {
                    row["FactoutpledgeID"] = System.DBNull.Value;
                }
                if (!row.IsNull("RenvAcmastId") && row["RenvAcmastId"].ToString() == string.Empty)
                {
                    row["RenvAcmastId"] = System.DBNull.Value;
                }
            }

        }

        /// <summary>
        /// Checks pledged deposits. Rows without a deposit sub-account are deleted first. Accounts
        /// with an external code, and offline entries, then pass without further checks. After that
        /// the count of pledged deposits is checked, followed by ownership, exclusivity and balance
        /// sufficiency. Configuration chooses between a simple balance test and a per-deposit
        /// overdue test.
        /// </summary>
        public bool validatePledgeDP(DataSet loanMastDS, decimal lnSancAmt, string lnSancDt, EntryEnum entry, Common.ErrorData errorData, string strLocID, string yrStartDt, int isOnline, string bookBeginDT)
        {
            DataRow myAcMastRow = loanMastDS.Tables["Acmast"].Rows[0];
            DataTable pledgeDpTbl = loanMastDS.Tables["PledgeDp"];
            bool validate = true;

            string paraCondition = "DpAcSubId IS NULL OR DpAcSubId = ''";
            DataRow[] dataRowArray = pledgeDpTbl.Select(paraCondition);
            if (dataRowArray.Length > 0)
            {
                SmUtils.TableHelper.deleteRows(dataRowArray);
            }

            // A non-empty Extcode returns true before any deposit rule, including the check that a
            // deposit is present.
            if (!myAcMastRow.IsNull("Extcode") && myAcMastRow["Extcode"].ToString() != string.Empty)
            {
                return true;
            }

            if (isOnline == 0) return validate;

            int cnt = 0;

            // Only live rows count. Exempt deposits found later through CM817 are still counted
            // here.
            foreach (DataRow row in pledgeDpTbl.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                cnt++;
            }

            BusinessRules.Account acBLL = new BusinessRules.Account();
            String strAcActID = acBLL.getAcActIdByID(myAcMastRow["AcParentId"].ToString());
            // Without a Loan table the security type is 0, so only an #LDL activity ID can require
            // deposits.
            int securityType = (loanMastDS.Tables.Contains("Loan"))?(int.Parse(loanMastDS.Tables["Loan"].Rows[0]["SecurityType"].ToString())):(0);
            // Deposit loans (#LDL) and loans secured by deposits must pledge at least one deposit.
            if (strAcActID == "#LDL" || securityType == (int)Common.Loan.SecurityType.DP)
            {
                if (cnt == 0)
                {
                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Deposit Pledged details not found,Verify", errorData);
                }
            }
            if (cnt > 0)
            {
                BusinessRules.ConfigMast config = new BusinessRules.ConfigMast();

                // When global config CM478 is the "none of the above" option, a pledged deposit
                // that the loan's customer does not own is accepted only if it is a joint account
                // with the customer among its members. The loop stops after the first deposit not
                // owned by the customer, so only that one is examined.
                if (validate && (strAcActID == "#LDL" || securityType == (int)Common.Loan.SecurityType.DP))
                {
                    if ((int)config.getConfigNByID(Common.Constants.CM478) == (int)BusinessRules.Enumerations.CM478.option_column_options_noneofabove)
                    {
                        BusinessRules.SubAccount subAccount = new BusinessRules.SubAccount();
                        foreach (DataRow row in pledgeDpTbl.Rows)
                        {
                            if (row.RowState == DataRowState.Deleted)
                                continue;
                            string myPartymastId = myAcMastRow["PARTYMASTID"].ToString();
                            if (subAccount.getPartyMastID(row["DpAcSubID"].ToString()) != myPartymastId)
                            {
                                Loan.DAL.LoanMastDB loanMastDB = new Loan.DAL.LoanMastDB();
                                DataSet dataSet = loanMastDB.getDLAcmemByCondi("DepositViewAll.IsJointAc = 1 and DepositViewAll.OperateType =" + (int)Common.Loan.OperetorType.JOINT + " and DepositViewAll.Acmastid ='" + toSqlLiteral(row["DpAcSubId"]) + "'");
                                if (dataSet == null || dataSet.Tables[0].Rows.Count == 0 || dataSet.Tables[0].Select("AcMemPartyMastId ='" + myPartymastId + "'").Length == 0)
                                {
                                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, " Loan Main Party  and DL Pledged Party is Different. Check the Pledge Detail or Verify configuration Setting(" + Common.Constants.CM478 + ") ", errorData);
                                }
                                break;
                            }
                        }
                    }
                }
                // Everything below runs only while the result is still true, so one ownership
                // failure skips the exclusivity and balance checks.
                if (validate)
                {
                    PledgeDPBL pledgeDPBL = new PledgeDPBL();
                    LoanMastDB loanMastDB = new LoanMastDB();

                    lnSancDt = Common.Utility.CleanDate(lnSancDt);
                    // Global config CM499 picks the mode. At 0 each deposit must not be pledged
                    // elsewhere and #LDL loans get a total-balance test. At 1 each deposit goes
                    // through subValidatePledgeDP instead.
                    int odValidate = (int)config.getConfigNByID(Common.Constants.CM499);
                    decimal dec_TotDpBal = 0;

                    // DpBal and VFlag are scratch columns added for this pass and removed at the
                    // end. A break out of the loop still reaches the removal.
                    if (!pledgeDpTbl.Columns.Contains("DpBal"))
                        pledgeDpTbl.Columns.Add("DpBal", typeof(decimal));

                    if (!pledgeDpTbl.Columns.Contains("VFlag"))
                        pledgeDpTbl.Columns.Add("VFlag", typeof(int));

                    int validateAc = 0;
                    DataRow acextraRow = loanMastDS.Tables["Acextra"].Rows[0];
                    DataSet dataSetTemp;

                    bool isRenewal = false;
                    if (loanMastDS.Tables.Contains("Loan"))
                    {
                        isRenewal = ((int.Parse(loanMastDS.Tables["Loan"].Rows[0]["AcOpMode"].ToString()) == (int)Common.Loan.AccountOpMode.RENEW) ? true : false);
                    }
                    foreach (DataRow pledgeDpRow in pledgeDpTbl.Rows)
                    {
                        if (pledgeDpRow.RowState == DataRowState.Deleted)
                            continue;
                        // Account config CM817 for the deposit's head marks the deposit exempt
                        // when it is 1. An exempt deposit skips the checks and is left out of the
                        // balance total.
                        validateAc = (int)config.getAcConfigNByAcMastID(Common.Constants.CM817, pledgeDpRow["DpAcHeadId"].ToString());

                        pledgeDpRow["Vflag"] = validateAc;
                        if (validateAc == 1) continue;
                        if (odValidate == 0)
                        {
                            string oaparaCondition = "PledgeDpAll.DpAcHeadId ='" + toSqlLiteral(pledgeDpRow["DpAcHeadId"]) + "' AND PledgeDpAll.DpAcSubId ='" + toSqlLiteral(pledgeDpRow["DpAcSubId"]) + "'";

                            // On a renewal both this loan and the account it renews (AcSubBaseId)
                            // are excluded, so the loan being renewed does not count as another
                            // pledge of the same deposit.
                            if (isRenewal)
                            {
                                oaparaCondition += " AND PledgeDpAll.AcmastId NOT IN('" + toSqlLiteral(myAcMastRow["Acmastid"]) + "','" + toSqlLiteral(acextraRow["AcSubBaseId"]) + "')";
                            }
                            else
                            {
                                oaparaCondition += " AND PledgeDpAll.AcmastId <>'" + toSqlLiteral(myAcMastRow["AcmastId"]) + "'";
                            }

                            // Any row returned means the deposit backs another loan, and the loop
                            // stops at the first such deposit.
                            dataSetTemp = pledgeDPBL.getDpLeanedLoanBalStatus(oaparaCondition, lnSancDt, yrStartDt);

                            if (dataSetTemp != null)
                            {
                                if (dataSetTemp.Tables[0].Rows.Count != 0)
                                {
                                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Pledged Deposit already Pledged to Another loan", errorData);
                                    break;
                                }
                            }

                            LoanMastDB loanMastDBL = loanMastDB;
                            dataSetTemp = loanMastDBL.getPledgedDpLockerList("PledgeDP.AcmastId <>'" + toSqlLiteral(myAcMastRow["AcmastId"]) + "' AND PledgeDP.DpAcHeadId ='" + toSqlLiteral(pledgeDpRow["DpAcHeadId"]) + "' AND PledgeDP.DpAcSubId ='" + toSqlLiteral(pledgeDpRow["DpAcSubId"]) + "'");
                            if (dataSetTemp != null)
                            {
                                // A locker pledge with no release date is still in force and
                                // blocks this pledge.
                                if (dataSetTemp.Tables[0].Select("ReleaseDt IS NULL").Length > 0)
                                {
                                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Pledged Deposit already Pledged to Locker", errorData);
                                    break;
                                }
                            }
                        }
                        // Each non-exempt deposit's balance is stored on its row for
                        // subValidatePledgeDP and added to the total.
                        pledgeDpRow["DpBal"] = acBLL.getTotAcBalance(pledgeDpRow["DpAcHeadId"].ToString(), pledgeDpRow["DpAcHeadId"].ToString(), pledgeDpRow["DpAcSubId"].ToString(), Constants.ALL_CONST, Constants.ALL_CONST);
                        dec_TotDpBal += decimal.Parse(pledgeDpRow["DpBal"].ToString());
                    }
                    // For #LDL with CM499 at 0: when global config CM799 is 0, the deposit total
                    // must cover the sanction. Otherwise, or when it does cover it, global config
                    // CM708 caps the sanction at that percentage of the total. For example,
                    // balances of 100000 at 80 percent allow 80000, so a sanction of 90000 fails.
                    if ((validate) && (strAcActID == "#LDL") && (odValidate == 0))
                    {
                        int isLnsancValidate = (int)config.getConfigNByID(Common.Constants.CM799);

                        if ((dec_TotDpBal < lnSancAmt) && isLnsancValidate == 0)
                        {
                            validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Loan Sanction Amount is Greter than Pledged deposit Balance [" + dec_TotDpBal.ToString() + "] is not Valid,Verify", errorData);
                        }
                        else
                        {
                            decimal decDLSancAmtPercnt = (decimal)(double)config.getConfigNByID(Common.Constants.CM708);
                            if (decDLSancAmtPercnt > 0)
                            {
                                decimal decTotLnSancAmt = dec_TotDpBal * decDLSancAmtPercnt / 100;
                                if (lnSancAmt > decTotLnSancAmt)
                                {
                                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Loan Sanction Amount is Greater than " + decDLSancAmtPercnt + "% of Pledged deposit Balance [" + dec_TotDpBal.ToString() + "] is not Valid,Verify", errorData);
                                }
                            }
                        }
                    }
                    // With CM499 at 1, an insert checks every non-exempt deposit for overdue
                    // borrowers as of the sanction date. An update compares against the saved
                    // pledges: deposits already pledged to this loan skip the overdue test, new
                    // ones get it, and both use the current entry date. Either path stops at the
                    // first failure.
                    if (validate && odValidate == 1)
                    {
                        if (entry == EntryEnum.Insert)
                        {
                            foreach (DataRow dr in pledgeDpTbl.Rows)
                            {
                                if (dr.RowState == DataRowState.Deleted || int.Parse(dr["Vflag"].ToString()) == 1)
                                    continue;
                                validate &= subValidatePledgeDP(loanMastDS, dr, errorData, lnSancAmt, lnSancDt, strAcActID, dec_TotDpBal, true, strLocID, yrStartDt, bookBeginDT, isRenewal);
                                if (!validate)
                                    break;
                            }
                        }
                        else if (entry == EntryEnum.Update)
                        {
                            DataSet pldeDpDS = getPldegeDepositList("PledgeDP.AcmastId ='" + toSqlLiteral(myAcMastRow["AcmastId"]) + "'");
                            foreach (DataRow dr in pledgeDpTbl.Rows)
                            {
                                if (dr.RowState == DataRowState.Deleted || int.Parse(dr["Vflag"].ToString()) == 1)
                                    continue;
                                dataRowArray = pldeDpDS.Tables[0].Select("DpAcSubId ='" + dr["DpAcSubId"] + "'");
                                if (dataRowArray.Length > 0)
                                {
                                    validate &= subValidatePledgeDP(loanMastDS, dr, errorData, lnSancAmt, BusinessRules.BusinessHelper.getCleanedEntryDt(), strAcActID, dec_TotDpBal, false, strLocID, yrStartDt, bookBeginDT, isRenewal);
                                }
                                else
                                {
                                    validate &= subValidatePledgeDP(loanMastDS, dr, errorData, lnSancAmt, BusinessRules.BusinessHelper.getCleanedEntryDt(), strAcActID, dec_TotDpBal, true, strLocID, yrStartDt, bookBeginDT, isRenewal);
                                }
                                if (!validate) break;
                            }
                        }
                    }
                    if (pledgeDpTbl.Columns.Contains("DpBal"))
                        pledgeDpTbl.Columns.Remove("DpBal");

                    if (pledgeDpTbl.Columns.Contains("Vflag"))
                        pledgeDpTbl.Columns.Remove("Vflag");
                }
            }
            return validate;
        }

        /// <summary>
        /// Tests one pledged deposit against the other loans it already secures, as of lnStatusDt.
        /// The caller must have filled the row's DpBal column. When odValidate is true, any overdue
        /// on those other loans rejects the deposit. Then the deposit balance left after their
        /// balances must cover this loan's share (#LDL) or merely stay positive (other types).
        /// </summary>
        private bool subValidatePledgeDP(DataSet loanMastDS, DataRow pedgeDpRow, ErrorData errorData, decimal lnSancAmt, String lnStatusDt, String strAcActID, decimal dec_TotDpBal,
                                        bool odValidate, String strLocID, String yrStartDt, String bookBeginDT, bool isRenew)
        {
            DataRow loanMastRow = loanMastDS.Tables["Acmast"].Rows[0];
            bool validate = true;
            decimal decDpBal = 0;
            decimal dec_TotLoanBal = 0;
            decimal decDpLnSacAmt = 0;
            string strAccounts = string.Empty;
            string acno;
            string oaparaCondition;

            DataSet dataSet;

            PledgeDPBL pledgeDPBL = new PledgeDPBL();
            BusinessRules.SubAccount acSub = new BusinessRules.SubAccount();

            // DpBal exists only while validatePledgeDP holds its scratch column, so this method
            // cannot be called on its own.
            decDpBal = decimal.Parse(pedgeDpRow["DpBal"].ToString());
            // Splits the sanction across pledged deposits in proportion to each balance and rounds
            // to a whole amount. For example, a sanction of 10000 against balances of 6000 and
            // 4000 (total 10000) gives shares of 6000 and 4000. With a total balance of zero
            // there is nothing to split, so each deposit must cover the whole sanction.
            decDpLnSacAmt = (dec_TotDpBal == 0) ? lnSancAmt : Math.Round(lnSancAmt * decDpBal / dec_TotDpBal);
            oaparaCondition = "PledgeDpAll.DpAcHeadId ='" + toSqlLiteral(pedgeDpRow["DpAcHeadId"]) + "'";
            oaparaCondition += " AND PledgeDpAll.DpAcSubId ='" + toSqlLiteral(pedgeDpRow["DpAcSubId"]) + "'";
            // On renewal the account being renewed is excluded, so its balance and overdue are not
            // held against the deposit that is being carried over.
            if (isRenew) { oaparaCondition += " AND PledgeDpAll.ACMASTID NOT IN('" + toSqlLiteral(loanMastDS.Tables["AcExtra"].Rows[0]["AcSubBaseId"]) + "')"; }

            dataSet = pledgeDPBL.getDpLeanedLoanAllStatus(oaparaCondition, lnStatusDt, strLocID, yrStartDt, bookBeginDT);

            if (odValidate)
            {
                // This loan's own row is excluded, so only other borrowers' overdue counts. The
                // message then lists every loan row returned for the deposit.
                Object bckOver = dataSet.Tables[0].Compute("SUM(TOTOD)", "AcmastId NOT IN('" + loanMastRow["AcmastId"] + "')");//Overdue
                decimal backOverDue = (bckOver == System.DBNull.Value || bckOver == null) ? 0 : decimal.Parse(bckOver.ToString());
                if (backOverDue > 0)
                {
                    acno = acSub.getAccountNo(pedgeDpRow["DpAcSubId"].ToString());
                    foreach (DataRow dr in dataSet.Tables[0].Rows)
                    {
                        strAccounts += dr["AcParentName"] + "-" + dr["Account"] + ",";
                    }
                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Deposit A/c.No. : " + acno + " Is already leaned to Loan : " + strAccounts + " And These Loan status have found overdue,So you can't pledge this Deposit,Verify", errorData);
                }
            }
            if (validate)
            {
                Object lnBal = dataSet.Tables[0].Compute("SUM(BAL)", "AcmastId NOT IN('" + loanMastRow["AcmastId"] + "')");//Loan Balance
                // The other loans' balance is taken as an absolute value, since loan balances may
                // be stored with either sign.
                dec_TotLoanBal = (lnBal == System.DBNull.Value || lnBal == null) ? 0 : decimal.Abs(decimal.Parse(lnBal.ToString()));
                if (strAcActID == "#LDL")
                {
                    // For example, a deposit of 6000 that already secures 1000 of other loans
                    // leaves 5000. Against a share of 6000 that fails for #LDL, while the
                    // positive-balance rule used for other types would pass.
                    if (decDpBal - dec_TotLoanBal < decDpLnSacAmt)
                    {
                        validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Pledged Deposit A/c is not valid security,Pledged Deposit value is not satisfying the loan value,Verify Deposits leaned status", errorData);
                    }
                }
                else
                {
                    if (decDpBal - dec_TotLoanBal <= 0)
                    {
                        validate &= BusinessRules.BusinessHelper.logerror(string.Empty, "Pledged Deposit is not a valid Security,Verify", errorData);
                    }
                }
            }
            return validate;
        }
        public DataSet getPldegeDepositList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPldegeDepositList(paraCondition);
        }

        public string getPldegeDepositParticulars(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();

            return loanMastDB.getPldegeDepositParticulars(acmastID);
        }

        public DataSet getPledgeDpNoAndNameValuelistByAcMastID(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeDpNoAndNameValuelistByAcMastID(acmastID);
        }

        public DataSet getPledgeDPPartyNoList(String acSubIDList)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getAcNoAndNameList(acSubIDList);
        }

        public DataSet getPledgeDP(string acmastid)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeDP(acmastid);

        }

        #endregion DP

        #region Pledge Oth
        #region Pledge All

        public DataSet getPledgeOthrList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeOthrList(paraCondition);
        }

        /// <summary>
        /// Deletes other-asset pledges whose PledgeType is missing or 0 and returns true in every
        /// case.
        /// </summary>
        public bool validatePledgeOthr(DataTable myPledgeOthrTable)
        {
            DataRow[] drC = myPledgeOthrTable.Select("PledgeType IS NULL OR PledgeType = 0");
            if (drC.Length > 0)
            {
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }
            return true;
        }


        public string getPledgeOthrParticulars(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeOthrParticulars(acmastID);
        }
        #endregion All
        #endregion Oth
        #region Pledge LN
        /// <summary>
        /// Deletes loan pledges without a loan sub-account and returns true in every case.
        /// </summary>
        private bool validatePledgeLN(DataTable myPledgeLNTable)
        {
            bool validate = true;
            DataRow[] drC = myPledgeLNTable.Select("LnAcSubId IS NULL OR LnAcSubId = ''");
            if (drC.Length > 0)
            {
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }
            return validate;
        }

        public DataSet getPledgeLNNoAndNameValuelistByAcMastID(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeLNNoAndNameValuelistByAcMastID(acmastID);
        }

        public DataSet getPledgeLNPartyNoList(String acSubIDList)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getAcNoAndNameList(acSubIDList);
        }
        #endregion Pledge LN

        #region Pledge Crop Loan

        /// <summary>
        /// Deletes crop pledges without a land-use reference, then clears CropId on every remaining
        /// row before the save. Returns true in every case.
        /// </summary>
        private bool validatePledgeCrop(DataTable myPledgeCropTable)
        {
            bool validate = true;
            DataRow[] drC = myPledgeCropTable.Select("LnUsedMastID IS NULL OR LnUsedMastID = ''");
            if (drC.Length > 0)
            {
                SmUtils.TableHelper.deleteRows(drC);
            }
            foreach (DataRow dr in myPledgeCropTable.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                    continue;
                dr["CropId"] = System.DBNull.Value;
            }
            return validate;
        }

        public DataSet getPledgeCropNames(string acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            // The account ID is quoted with toSqlLiteral before it goes into the filter text.
            return loanMastDB.getPledgeCropNames("AcmastId ='" + toSqlLiteral(acmastID) + "'");
        }

        public DataSet getPledgeCropList(String paraCondition)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeCropList(paraCondition);
        }

        public string getPledgeCropParticulars(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPledgeCropParticulars(acmastID);
        }

        #endregion Pledge Crop Loan

        #region Repayment Shedule

        public string getSingleRepayDate(String paraAcmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getSingleRepayDate(paraAcmastID);
        }

        public DataSet getInsuffiecientRepaySheduleAcsForSancAmt(String paraCondiString)
        {
            RepayMastDB repayMastDB = new RepayMastDB();
            return repayMastDB.getInsuffiecientRepaySheduleAcsForSancAmt(paraCondiString);
        }

        public DataSet getInsuffiecientRepaySheduleAcsForIssueAmt(String paraCondiString)
        {
            RepayMastDB repayMastDB = new RepayMastDB();
            return repayMastDB.getInsuffiecientRepaySheduleAcsForIssueAmt(paraCondiString);
        }

        /// <summary>
        /// Deletes repayment masters without a parent account and repayment detail rows without a
        /// date. Returns true in every case.
        /// </summary>
        private bool validateRepaymentShedules(DataRow myAcmastRow, DataTable myRPayMastTable, DataTable myRPayDetTable)
        {
            DataRow[] drC = myRPayMastTable.Select("AcParentId IS NULL");
            if (drC.Length > 0)
            {
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }
            drC = myRPayDetTable.Select("dt IS NULL");
            if (drC.Length > 0)
            {
                foreach (DataRow dr in drC)
                {
                    dr.Delete();
                }
            }
            return true;
        }
        #endregion Repayment Shedule

        #region (Common) Functions

        #region LoanMast

        public decimal getLoanSancAmt(String paraAcMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanSancAmt(paraAcMastID);
        }

        public decimal getTotLoanSancAmt(String paraAcMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getTotLoanSancAmt(paraAcMastID);
        }

        public string getLoanSancDate(String paraAcMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanSancDate(paraAcMastID);
        }

        public int getLoanType(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanType(acmastID);
        }

        public DataSet getLoanMastFeature(String acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanMastFeature(acmastID);
        }

        public int getRepayType(string acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getRepayType(acmastID);
        }

        #endregion EqmMast

        #region LoanMast AcOpStatus

        public DataSet getLnMastAcOpStatusList(String filterCondiString, String orderString)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLnMastAcOpStatusList(filterCondiString, orderString);
        }
        #endregion LoanMast AcOpStatus

        #endregion (Common) Functions

        #region Pledge PL validation

        /// <summary>
        /// Applies only to online entries. With PL security and global config CM554 set to
        /// ModeOfPymnt_Yes, the sanction may not exceed the pledged product total: 60000 against
        /// pledges of 50000 fails. Afterwards every live pledge row's bill reference is looked up,
        /// and each account already holding that bill adds one error.
        /// </summary>
        private bool validatePledgePl(DataRow myAcmastRow, DataRow myLoanRow, DataTable myPledgePlTable, decimal lnSancAmt, string lnSancDt, EntryEnum entry, Common.ErrorData errorData,int isOnline)
        {
            bool validate = true;

            if (isOnline == 0) return validate;

            //PL validation
            BusinessRules.ConfigMast conigMastBLL = new BusinessRules.ConfigMast();
            if (myLoanRow["SecurityType"].ToString() == ((int)BusinessRules.Enumerations.SecurityType.PL).ToString() && conigMastBLL.getConfigNByID(Common.Constants.CM554) == (int)BusinessRules.Enumerations.CM554.ModeOfPymnt_Yes)
            {
                decimal sctyTotal = 0;

                Object obj = myPledgePlTable.Compute("Sum(Amount)", "1=1");
                if (obj == null || obj == DBNull.Value) obj = 0;
                sctyTotal = decimal.Parse(obj.ToString());



                if (lnSancAmt > sctyTotal)
                {
                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, " Loan Sanction Amount is Greater than Total Security Amount  ", errorData);
                }
            }

            LoanMastDB loanMastDB = new LoanMastDB();
            DataSet ds = new DataSet();
            foreach (DataRow dr in myPledgePlTable.Rows)
            {
                if (dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Detached)
                    continue;

                if (dr["ConsABillMId"] == null)
                    continue;
                 

                // The row's own account ID goes to the lookup with the bill ID, so the data layer
                // can leave this loan out of the accounts it reports.
                ds = loanMastDB.getPlPledgeListByConsABillMId(dr["ConsABillMId"].ToString(), dr["acmastid"].ToString());

                foreach (DataRow drds in ds.Tables[0].Rows)
                {
                    validate &= BusinessRules.BusinessHelper.logerror(string.Empty, " This A Bill Allready Pledged in " + drds["AcParentName"].ToString() + " " + drds["Account"].ToString()  , errorData);
                
                }

                
            }

            return validate;
        }

        #endregion
    }

}
