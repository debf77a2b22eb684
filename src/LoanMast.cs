/*
 * Prepares and checks loan-account data in a LoanMastDS before it is saved, and also forwards loan
 * queries and reports to the data-access classes. setData lets the base class act first, then
 * rebuilds a single-installment repayment schedule and the interest-rate rows from row 0 of the
 * Acmast and Loan tables. validate runs the base checks, a sanction-date check, a cleanup of
 * IntTran rows and a reference-number uniqueness check, and it keeps going after a failure so that
 * every error is logged. The class keeps no fields: all shared state is the dataset passed in, and
 * each query method creates a fresh LoanMastDB or LoanStatusDB for that call. Several query
 * methods append fixed filter text to the caller's condition, rewrite table names in it, or add
 * slab columns to the returned data.
 */
using System;
using System.Data;
using BusinessRules;
using Loan.DS;
using Common;
using Loan.DAL;
using SmUtils;
using Loan.Model;
using Share;

namespace Loan
{
    /// <summary>
    /// Adds the loan-specific save preparation and validation on top of LoanBase, plus thin
    /// wrappers over the loan data-access classes.
    /// </summary>
    public class LoanMast : LoanBase
    {
        #region ProtectedMembers

        /// <summary>
        /// The base runs first, then the repayment schedule, then the interest rows. Both helpers
        /// read row 0 of the Acmast and Loan tables, so each table must hold at least one row by
        /// this point, or the row indexer throws.
        /// </summary>
        protected override void setData(LoanMastDS loanMastDS, EntryEnum entry)
        {
            base.setData(loanMastDS, entry);
            setDataToRepayMastAndDet(loanMastDS, entry);
            setDataToIntTran(loanMastDS, entry);
        }


        /// <summary>
        /// Only acts when the loan is a single-repayment loan, its account parent does not match
        /// either of the two excluded codes, and the first repayment date is set. If the detail
        /// rows already form one installment of the full sanctioned amount on the first date, it
        /// only refreshes their FromDt. Otherwise it replaces them with one computed installment.
        /// </summary>
        private void setDataToRepayMastAndDet(LoanMastDS loanMastDS, EntryEnum entry)
        {
           
            Account account = new Account();
            // Looks up the act id of the account's parent through Account, using the AcParentid
            // from row 0 of Acmast.
            string acParentActId = account.getAcActIdByID(loanMastDS.Tables["Acmast"].Rows[0]["AcParentid"].ToString());

            if (acParentActId != "#LCCL" && acParentActId != "#LBCCL")
            {
                // multi repayment should be null for bank loans
                //Check only for one installment loans
                if (loanMastDS.Tables["Loan"].Rows[0]["IsMultiRepay"].ToString()
                        != "1")
                {
                    // This needs a row in RPayMast, which this method reads even when it leaves
                    // the schedule unchanged.
                    DataRow repayMastRow = loanMastDS.Tables["RPayMast"].Rows[0];
                    // When no first repayment date is set, nothing is touched: there is no date to
                    // build or check a single installment against.
                    if (repayMastRow["FirstDt"] != System.DBNull.Value)
                    {
                        DataRow accountRow = loanMastDS.Tables["Acmast"].Rows[0];
                        DataRow loanRow = loanMastDS.Tables["Loan"].Rows[0];
                        DataRow repayDetRow;
                        // Compute returns DBNull when there are no rows to sum, so the next line
                        // maps that case to 0 and avoids a parse error.
                        object repayAmt = loanMastDS.Tables["RPayDet"].Compute("Sum(Amount)", "1=1");

                        decimal totalRepayAmt = repayAmt != System.DBNull.Value && repayAmt != null ?
                                        decimal.Parse(repayAmt.ToString()) : 0;
                        // Finds detail rows that fall on the first repayment date and hold the
                        // whole total. For example, one row of 50000 on that date with SancAmt
                        // 50000 matches. Rows of 30000 and 20000 add up to 50000 but none equals
                        // 50000, so nothing matches and the schedule is rebuilt.
                        DataRow[] rows = loanMastDS.Tables["RPayDet"].
                                                    Select("Dt='"
                                                            + repayMastRow["FirstDt"]
                                                            + "' AND Amount =" + totalRepayAmt);
                        // The schedule is rebuilt when there is no repayment amount, when the
                        // total differs from the sanctioned amount, or when no single row on the
                        // first date carries the total. Only when all three checks pass does the
                        // else branch keep the existing rows.
                        if (totalRepayAmt == 0
                            || totalRepayAmt != decimal.Parse(loanRow["SancAmt"].ToString())
                            || rows.Length == 0)
                        {
                            //Clear Repaymast
                            repayMastRow["AcParentID"] = accountRow["AcParentID"];
                            // Sets the master up for one installment of the whole sanctioned
                            // amount, using the interest rate, member and section from the loan
                            // and account rows.
                            repayMastRow["RpayType"] = 0;
                            repayMastRow["RPayAmt"] = loanRow["SancAmt"];
                            repayMastRow["IntRate"] = loanRow["IntRate"];
                            repayMastRow["FirstAmt"] = loanRow["SancAmt"];
                            repayMastRow["IntRate"] = loanRow["IntRate"];
                            repayMastRow["Mid"] = accountRow["MID"];
                            repayMastRow["IntwlAmt"] = loanRow["SancAmt"];
                            repayMastRow["SecId"] = accountRow["SecId"];
                            repayMastRow["NoOfInstment"] = 1;
                            
                            // Existing detail rows are deleted before the single new row is added,
                            // so the schedule ends up with exactly one current row.
                            TableHelper.deleteRows(loanMastDS.Tables["RPayDet"]);
                            //clear repaydet
                            repayDetRow = loanMastDS.Tables["RPayDet"].NewRow();
                            // The new detail row gets a fresh primary key and covers the period
                            // from the sanction date to the first repayment date.
                            repayDetRow["RPayDetId"] = BusinessHelper.NewPrimaryID("RPayDet");
                            repayDetRow["Dt"] = repayMastRow["FirstDt"];
                            repayDetRow["Amount"] = loanRow["SancAmt"];
                            repayDetRow["FromDt"] = loanRow["SancDt"];
                            // The interest is simple interest on the sanctioned amount for the day
                            // count that Utility.dayDifference gives between the sanction date and
                            // the first date. For example, 100000 at 12 over 73 days gives 100000
                            // * 12 * 73 / 36500 = 2400. Multiplying before dividing keeps decimal
                            // precision, and the result is then rounded through
                            // Utility.roundToNearest.
                            int n = Utility.dayDifference(DateTime.Parse(loanRow["SancDt"].ToString()),
                                                                DateTime.Parse(repayMastRow["FirstDt"].ToString()));
                            decimal repayDetIntAmt = decimal.Parse(loanRow["SancAmt"].ToString()) * decimal.Parse(loanRow["IntRate"].ToString()) * n / 36500;
                            repayDetRow["IntAmt"] = Utility.roundToNearest(repayDetIntAmt, 0);
                            repayDetRow["AcmastId"] = accountRow["AcmastId"];
                            
                            // Passes the master row and its RPayMastId so that the new detail row
                            // carries the master's key before it is added to the table.
                            Utility.FillLink(repayDetRow, repayMastRow, "RPayMastId", repayMastRow["RPayMastId"].ToString(), 0);
                            loanMastDS.Tables["RPayDet"].Rows.Add(repayDetRow);
                        }
                        else
                        {
                            foreach (DataRow row in rows)
                            {
                                // Deleted rows are skipped because reading or writing the current
                                // values of a deleted DataRow throws.
                                if (row.RowState == DataRowState.Deleted)
                                    continue;

                                // A kept schedule still gets its FromDt realigned to the sanction
                                // date, because the sanction date may have been edited.
                                row["FromDt"] = loanRow["SancDt"];
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Keeps one IntTran row each for normal, penal and rebate interest, copying rates, dates
        /// and location from the Loan and Acmast rows. On Modify every existing row is deleted
        /// first. DataTable.Select skips deleted rows by default, so the lookups below then find
        /// nothing and fresh rows are created. On other entries an existing row for an element is
        /// reused and overwritten.
        /// </summary>
        private void setDataToIntTran(LoanMastDS loanMastDS, EntryEnum entry)
        {
            if (entry == EntryEnum.Modify)
            {
                TableHelper.deleteRows(loanMastDS.Tables["IntTran"]);
            }
            DataRow accountRow = loanMastDS.Tables["Acmast"].Rows[0];
            DataRow loanRow = loanMastDS.Tables["Loan"].Rows[0];
            DataRow intTranRow;
            //First for Normal Interet
            DataRow[] rows = loanMastDS.Tables["IntTran"].Select("ElementID = '#INT-NORMAL'");
            if (rows.Length > 0)
            {
                intTranRow = rows[0];
            }
            else
            {
                intTranRow = loanMastDS.Tables["IntTran"].NewRow();
                // A new row gets its own key and is linked to the account through AcmastId before
                // it is added.
                intTranRow["IntTranId"] = BusinessHelper.NewPrimaryID("IntTran");
                Utility.FillLink(intTranRow, accountRow, "AcmastId", accountRow["AcmastId"].ToString(), 0);
                loanMastDS.Tables["IntTran"].Rows.Add(intTranRow);
            }
            // BeginEdit and EndEdit wrap the field changes so that the row's change and validation
            // events fire once, when the edit ends.
            intTranRow.BeginEdit();
            intTranRow["AcParentId"] = accountRow["AcParentId"];
            intTranRow["WefDt"] = loanRow["SancDt"];
            intTranRow["ElementID"] = "#INT-NORMAL";
            intTranRow["IntRate"] = loanRow["IntRate"];
            intTranRow["LocId"] = accountRow["LocId"];
            intTranRow["PhId"] = accountRow["PhId"];
            intTranRow.EndEdit();
            //Next for Penal Interest
            rows = loanMastDS.Tables["IntTran"].Select("ElementID = '#INT-PENAL'");
            if (rows.Length > 0)
            {
                intTranRow = rows[0];
            }
            else
            {
                intTranRow = loanMastDS.Tables["IntTran"].NewRow();
                intTranRow["IntTranId"] = BusinessHelper.NewPrimaryID("IntTran");
                Utility.FillLink(intTranRow, accountRow, "AcmastId", accountRow["AcmastId"].ToString(), 0);
                loanMastDS.Tables["IntTran"].Rows.Add(intTranRow);
            }
            intTranRow.BeginEdit();
            intTranRow["AcParentId"] = accountRow["AcParentId"];
            intTranRow["WefDt"] = loanRow["SancDt"];
            intTranRow["ElementID"] = "#INT-PENAL";
            // The penal row takes its rate from PIntRate, while the normal row above takes it from
            // IntRate.
            intTranRow["IntRate"] = loanRow["PIntRate"];
            intTranRow["LocId"] = accountRow["LocId"];
            intTranRow["PhId"] = accountRow["PhId"];
            intTranRow.EndEdit();
            //For Rebate Interest
            rows = loanMastDS.Tables["IntTran"].Select("ElementID = '#INT-REBATE'");
            if (rows.Length > 0)
            {
                intTranRow = rows[0];
            }
            else
            {
                // dont create for 0 % rebate interest
                decimal rebateIntRate = loanRow["RIntRate"] == System.DBNull.Value ? 
                    0 : decimal.Parse(loanRow["RIntRate"].ToString());

                if (rebateIntRate == 0)
                {
                    intTranRow = null;
                }
                else
                {
                    intTranRow = loanMastDS.Tables["IntTran"].NewRow();
                    intTranRow["IntTranId"] = BusinessHelper.NewPrimaryID("IntTran");
                    Utility.FillLink(intTranRow, accountRow, "AcmastId", accountRow["AcmastId"].ToString(), 0);
                    loanMastDS.Tables["IntTran"].Rows.Add(intTranRow);
                }
            }

            // A null here means there was no existing rebate row and the rate was zero, so no
            // rebate row is written.
            if (intTranRow != null)
            {
                intTranRow.BeginEdit();
                intTranRow["AcParentId"] = accountRow["AcParentId"];
                intTranRow["WefDt"] = loanRow["SancDt"];
                intTranRow["ElementID"] = "#INT-REBATE";
                intTranRow["IntRate"] = loanRow["RIntRate"];
                intTranRow["LocId"] = accountRow["LocId"];
                intTranRow["PhId"] = accountRow["PhId"];
                intTranRow.EndEdit();
            }

        }
        /// <summary>
        /// Each check is combined with &amp;=, which still evaluates its right-hand side after a
        /// failure. Every check therefore runs and logs its own error, and the result is true only
        /// when all of them pass.
        /// </summary>
        protected override bool validate(LoanMastDS loanMastDS, ErrorData errorData, EntryEnum entry,
                                            string strLocId, string yrStartDt, int isOnline, string bookBeginDt)
        {
            bool success = true;
            success &= base.validate(loanMastDS, errorData, entry, strLocId, yrStartDt, isOnline, bookBeginDt);
            success &= validateLoanTable(loanMastDS.Tables["Loan"], errorData, entry);
            // This step changes the dataset as well as checking it: IntTran rows without an
            // AcParentId are deleted before saving.
            success &= validateIntTran(loanMastDS.Tables["IntTran"], errorData, entry);

            Account account = new Account();
            // The reference-number uniqueness check applies only when the super id of the
            // account's parent equals this one code.
            string acSuperID = account.getAcSuperIDByID(loanMastDS.Tables["Acmast"].Rows[0]["AcParentid"].ToString());
            if (acSuperID == "#ACMASLOANSBORROWINGS")
            {
                string referenceAcno = string.Empty;
                // On failure, referenceAcno receives the account number that already uses the
                // reference, and that number is put into the logged message.
                if (!validateEccNo(loanMastDS.Tables["Acmast"].Rows[0], ref   referenceAcno))
                {
                    // The return value of logerror is folded into success, the same way as the
                    // results of the other checks.
                    success &= BusinessHelper.logerror(string.Empty,
                                        "This Ref.No.already assigned to A/c No:" + referenceAcno + " (Close old Account)",
                                        errorData);
                }
            }

            return success;
        }
        /// <summary>
        /// Logs an error when row 0's sanction date fails validateFutureDateMasterEntry. Otherwise
        /// it returns true.
        /// </summary>
        private bool validateLoanTable(DataTable myLoanTable, ErrorData errorDate, EntryEnum entry)
        {
            bool success = true;
            DataRow loanRow = myLoanTable.Rows[0];
            BusinessHelper businessHelper = new BusinessHelper();

            if (!businessHelper.validateFutureDateMasterEntry(loanRow["SancDt"].ToString()))
            {
                success &= BusinessHelper.logerror(string.Empty,
                                            "Loan Sanction date is Future Date,is not allowed",
                                            errorDate);
            }
            return success;
        }

        /// <summary>
        /// Always returns true. Its only effect is to delete rows whose AcParentId is null or an
        /// empty string. Rows that are already deleted are left out of Select's result, so none is
        /// deleted twice.
        /// </summary>
        private bool validateIntTran(DataTable myIntTranTable, ErrorData errorData, EntryEnum entry)
        {
            //If there are no entries for the row then we need to delet the row
            bool success = true;
            DataRow[] rows = myIntTranTable.Select("AcParentId IS NULL OR AcParentId = ''");
            if (rows.Length > 0)
            {
                foreach (DataRow row in rows)
                {
                    row.Delete();
                }
            }
            return success;
        }
        /// <summary>
        /// A null or empty Eccno passes at once. Otherwise it asks the data layer for an open
        /// account under the same parent, other than this one, with the same Eccno. If one is
        /// found, that account's "Account" value goes out through strOldAcNo and the method returns
        /// false.
        /// </summary>
        private bool validateEccNo(DataRow myAcmastRow, ref string strOldAcNo)
        {
            bool success = true;
            if (!myAcmastRow.IsNull("Eccno")
                && myAcmastRow["Eccno"].ToString() != string.Empty)
            {
                // Each value is passed through escapeSql before it is put between single quotes in
                // the condition.
                string conditionString = "AcSubAll.AcParentId ='" +
                                                escapeSql(myAcmastRow["AcParentId"]) + "'";
                conditionString = conditionString + " AND AcSubAll.AcmastId <>'"
                                        + escapeSql(myAcmastRow["AcmastId"]) + "'";
                conditionString = conditionString + " AND AcSubAll.IsClosed = 0 AND AcSubAll.EccNo ='"
                                    + escapeSql(myAcmastRow["EccNo"]) + "'";
                LoanMastDB loanMastDB = new LoanMastDB();
                DataSet ds = loanMastDB.getLoanListByCondi(conditionString);
                // A null result or an empty first table means no other open account shares the
                // reference number.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    strOldAcNo = ds.Tables[0].Rows[0]["Account"].ToString();
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// A null value gives an empty string, and so does DBNull, whose ToString returns empty.
        /// Single quotes are doubled, so a value such as O'Neil becomes O''Neil inside a quoted
        /// literal.
        /// </summary>
        private static string escapeSql(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }
        #endregion
        /// <summary>
        /// Passes the condition string unchanged to the data layer.
        /// </summary>
        public DataSet getLoanListByCondi(string condistring)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanListByCondi(condistring);
        }

        /// <summary>
        /// Fills only intToPr, from one configuration value read with the upper-cased account id.
        /// All other fields of the returned LoanAct keep their defaults.
        /// </summary>
        public LoanAct getLoanActByAcmastID(string acmastID)
        {
            string paraAcmastID = acmastID.ToUpper();
            LoanAct loanAct = new LoanAct();
            ConfigMast config = new ConfigMast();
            loanAct.intToPr = (int)(config.getAcConfigNByAcMastID("#CM265", paraAcmastID));
            return loanAct;
        }

        /// <summary>
        /// Builds the loan settings from per-account configuration values, each read with the
        /// upper-cased id. Decimal rates are parsed from the text of the returned value, and the
        /// other numeric settings are cast to int. The dates and strings come from the D and S
        /// lookup variants. The account properties at the end are read with the id in its original
        /// casing.
        /// </summary>
        public LoanAct getLoanAct(string paraAcmastID)
        {
            string upperAcmastID = paraAcmastID.ToUpper();
            LoanAct loanAct = new LoanAct();
            ConfigMast config = new ConfigMast();
            loanAct.intRate = decimal.Parse(config.getAcConfigNByAcMastID("#CM227", upperAcmastID).ToString());
            loanAct.pintRate = decimal.Parse(config.getAcConfigNByAcMastID("#CM228", upperAcmastID).ToString());
            loanAct.rIntRate = decimal.Parse(config.getAcConfigNByAcMastID("#CM506", upperAcmastID).ToString());
            loanAct.intType = (int)(config.getAcConfigNByAcMastID("#CM229", upperAcmastID));
            loanAct.lnPriorityType = (int)(config.getAcConfigNByAcMastID("#CM230", upperAcmastID));
            loanAct.lnTermType = (int)(config.getAcConfigNByAcMastID("#CM231", upperAcmastID));
            loanAct.rpayType = (int)(config.getAcConfigNByAcMastID("#CM232", upperAcmastID));
            loanAct.intwlPrd = (int)(config.getAcConfigNByAcMastID("#CM233", upperAcmastID));
            loanAct.intwlPrdtype = (int)(config.getAcConfigNByAcMastID("#CM234", upperAcmastID));
            loanAct.isMultiRepay = (int)(config.getAcConfigNByAcMastID("#CM235", upperAcmastID));
            loanAct.isDiscreationInterest = (int)(config.getAcConfigNByAcMastID("#CM279", upperAcmastID));

            loanAct.allowZeroIntRate = (int)(config.getAcConfigNByAcMastID("#CM327", upperAcmastID));
            loanAct.isAgriCulture = (int)(config.getAcConfigNByAcMastID("#CM511", upperAcmastID));
            // The repayment date uses the date-returning configuration lookup, not the numeric one
            // used above.
            loanAct.rpayDate = config.getAcConfigDByAcMastID("#CM654", upperAcmastID);
            loanAct.isPledgeSalary = (int)(config.getAcConfigNByAcMastID("#CM451", upperAcmastID));


            loanAct.lnSourceId = config.getAcConfigSByAcMastID("#CM670", upperAcmastID);
            loanAct.allowNormalInt = (int)(config.getAcConfigNByAcMastID("#CM735", upperAcmastID));
            loanAct.allowPenalInt = (int)(config.getAcConfigNByAcMastID("#CM736", upperAcmastID));

            Account account = new Account();

            // npaLnCode and paySalDmdMastID come from the account's properties rather than from
            // configuration.
            Common.Model.Account acProperty = account.getAcProperties(paraAcmastID);
            loanAct.npaLnCode = acProperty.npaLnCode;
            loanAct.paySalDmdMastID = acProperty.paySalDmdMastID;
            return loanAct;
        }

        /// <summary>
        /// Forwards every filter and the category unchanged to LoanStatusDB.
        /// </summary>
        public DataSet getLoanAddQueryByCondi(string condiString, string balCondition, string dtCondiString, string orderString, string addCatergory)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanAddQueryByCondi(condiString, balCondition, dtCondiString, orderString, addCatergory);
        }

        /// <summary>
        /// Convenience overload that uses a default-constructed LnStatusConfig.
        /// </summary>
        public DataSet getLoanMastStatusByCondi(string filterCondiString, string balCondiString,
                                                string statusDate, string orderString, string yrStartDt)
        {
            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            return getLoanMastStatusByCondi(filterCondiString, balCondiString, statusDate, orderString, lnStatusConfig, yrStartDt);
        }
        /// <summary>
        /// Passes -1 for the integer argument that the later overload exposes to callers as
        /// into1PM.
        /// </summary>
        public DataSet getLoanMastStatusByCondi(string filterCondiString, string balCondiString,
                                                string statusDate, string orderString,
                                                LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanMastStatusByCondi(filterCondiString, balCondiString,
                                statusDate, orderString, lnStatusConfig, -1, yrStartDt);
        }

        /// <summary>
        /// Same forwarding as the status query above, calling the CIBIL variant with -1 for the
        /// integer argument.
        /// </summary>
        public DataSet getLoanMastStatusByCondiCIBIL(string filterCondiString, string balCondiString,
                                              string statusDate, string orderString,
                                              LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanMastStatusByCondiCIBIL(filterCondiString, balCondiString,
                                statusDate, orderString, lnStatusConfig, -1, yrStartDt);
        }

        /// <summary>
        /// Closed-account CIBIL variant. It also passes the closing date range through, along with
        /// -1 for the integer argument.
        /// </summary>
        public DataSet getClosedLoanMastStatusByCondiCIBIL(string filterCondiString, string balCondiString,
                                            string statusDate, string orderString,
                                            LnStatusConfig lnStatusConfig, string yrStartDt, string strCloseFromDt, string strCloseToDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getClosedLoanMastStatusByCondiCIBIL(filterCondiString, balCondiString,
                                statusDate, orderString, lnStatusConfig, -1, yrStartDt, strCloseFromDt, strCloseToDt);
        }

        /// <summary>
        /// Lets the caller supply the into1PM value instead of the fixed -1 used by the other
        /// overloads.
        /// </summary>
        public DataSet getLoanMastStatusByCondi(string filterCondiString, string balCondiString,
                                                string statusDate, string orderString,
                                                LnStatusConfig lnStatusConfig, int into1PM, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanMastStatusByCondi(filterCondiString, balCondiString,
                                statusDate, orderString, lnStatusConfig, into1PM, yrStartDt);
        }
        /// <summary>
        /// Forwards to the variant that includes member details, passing into1PM through.
        /// </summary>
        public DataSet getLoanMastStatusWithMemDetailsByCondi(string filterCondiString, string balCondiString,
                                               string statusDate, string orderString,
                                               LnStatusConfig lnStatusConfig, int into1PM, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanMastStatusWithMemDetailsByCondi(filterCondiString, balCondiString,
                                statusDate, orderString, lnStatusConfig, into1PM, yrStartDt);
        }
        
        /// <summary>
        /// Adds a share-balance condition, which goes to LoanStatusDB along with the loan filters.
        /// </summary>
        public DataSet getMemberLoanMastStatusByCondi(string filterCondiString, string balCondiString, string shareBalCondiString,
                                                string statusDate, string orderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getMemberLoanMastStatusByCondi(filterCondiString, balCondiString, shareBalCondiString,
                                statusDate, orderString, lnStatusConfig, yrStartDt);
        }
        /// <summary>
        /// The call passes orderString ahead of dcbFromDate, which is not this method's parameter
        /// order. Only showLnAction is taken from the config; the rest of it is not passed on.
        /// </summary>
        public DataSet getLoanMastStatusForDCBWithNPAByCondi(string filterCondiString,
                                    string statudate, string dcbFromDate, string orderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanMastStatusForDCBWithNPAByCondi(filterCondiString, statudate,
                                    orderString, dcbFromDate, lnStatusConfig.showLnAction, yrStartDt);
        }
        /// <summary>
        /// Forwards the receipt date range with -1 for the integer argument.
        /// </summary>
        public DataSet getLoanMastStatusByCondiWithNextRcpt(string filterCondiString, string balCondiString,
                                                            string statusDate, string orderString,
                                                            LnStatusConfig lnStatusConfig,
                                                            string rcptFdt, string rcptTdt, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanMastStatusByCondiWithNextRcpt(filterCondiString, balCondiString,
                                statusDate, orderString, lnStatusConfig, -1, rcptFdt, rcptTdt, yrStartDt);
        }

        /// <summary>
        /// Forwards the from and to dates and the config to the DCB status query.
        /// </summary>
        public DataSet getDCBLoanMastStatusByCondi(string filterCondiString, string dcbFromDt,
                                                string dcbToDt, string orderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getDCBLoanMastStatusByCondi(filterCondiString, dcbFromDt,
                                dcbToDt, orderString, lnStatusConfig, yrStartDt);
        }

        /// <summary>
        /// Forwards the share filter, balance filter and loan filter together to LoanStatusDB.
        /// </summary>
        public DataSet getLoanMastStatusByShareCondi(string filterCondiString, string balCondiString,
                                string loanFilterString, string statusDate, string orderString, string yrStartDt)
        {
            return new LoanStatusDB().getLoanMastStatusByShareCondi(
                filterCondiString, balCondiString, loanFilterString,
                statusDate, orderString, yrStartDt);
        }



        /// <summary>
        /// The RepayDt and slab columns are added whether or not showLnPeriodSlab is set, so the
        /// output shape stays the same either way. Columns.Add throws if the status query already
        /// returned a RepayDt column.
        /// </summary>
        public DataSet getLoanMastStatusPeriodWiseByCondi(string filterCondiString, string balCondiString,
                                               string statusDate, string orderString,
                                               LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            DataSet outputDS = getLoanMastStatusByCondi(filterCondiString, balCondiString, statusDate, orderString, lnStatusConfig, yrStartDt);
            outputDS.Tables[0].Columns.Add("RepayDt", typeof(DateTime));
            LoanHelper loanHelper = new LoanHelper();
            loanHelper.addPeriodSlabColumns(outputDS);
            RepayMast repayMast = new RepayMast();
            if (lnStatusConfig.showLnPeriodSlab)
            {
                string strRepayDt;
                foreach (DataRow dr in outputDS.Tables[0].Rows)
                {
                    // Rows without a last due date keep RepayDt null and their slab columns
                    // unfilled.
                    strRepayDt = repayMast.getLastDueDate(dr["AcmastId"].ToString());
                    if (!string.IsNullOrEmpty(strRepayDt))
                    {
                        // The string is converted to the column's DateTime type when it is
                        // assigned.
                        dr["RepayDt"] = strRepayDt;
                        loanHelper.fillLNPeriodSlab(dr, lnStatusConfig.prdSlabTrID,
                                               dr["LnIssueDt"].ToString(), strRepayDt);
                    }
                }
            }

            return outputDS;
        }

        /// <summary>
        /// Fills amount slabs from each row's balance. A null BAL counts as 0, so those rows fall
        /// into whichever slab fillLnAmountSlab chooses for zero.
        /// </summary>
        public DataSet getLoanMastStatusAmountWiseByCondi(string filterCondiString, string balCondiString,
                                              string statusDate, string orderString,
                                              LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            DataSet outputDS = getLoanMastStatusByCondi(filterCondiString, balCondiString, statusDate, orderString, lnStatusConfig, yrStartDt);
            LoanHelper loanHelper = new LoanHelper();
            loanHelper.addPeriodSlabColumns(outputDS);
            decimal balanceAmt;
            foreach (DataRow dr in outputDS.Tables[0].Rows)
            {
                balanceAmt = dr["BAL"] != System.DBNull.Value ? decimal.Parse(dr["BAL"].ToString()) : 0;
                loanHelper.fillLnAmountSlab(dr, lnStatusConfig.prdSlabTrID, balanceAmt);
            }
            return outputDS;
        }

        /// <summary>
        /// Convenience overload that uses a default-constructed LnStatusConfig.
        /// </summary>
        public void fillLoanSurityBalStatusByCondi(DataSet outputDs, string filterCondiString,
                                                    string balCondiString, string statusDate, string orderString)
        {
            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            fillLoanSurityBalStatusByCondi(outputDs, filterCondiString, balCondiString,
                                        statusDate, orderString, lnStatusConfig);
        }
        /// <summary>
        /// Fills the caller's dataset in place through LoanStatusDB and returns nothing.
        /// </summary>
        public void fillLoanSurityBalStatusByCondi(DataSet outputDs, string filterCondiString,
                                                    string balCondiString, string statusDate, string orderString,
                                                    LnStatusConfig lnStatusConfig)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            loanStatusDB.fillLoanSurityBalStatusByCondi(outputDs, filterCondiString, balCondiString,
                                        statusDate, orderString, lnStatusConfig);
        }
        /// <summary>
        /// Adds party-member data to the caller's dataset in place.
        /// </summary>
        public void fillLoanPartyMemByCondi(DataSet outputDs, string filterCondiString, string orderString)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            loanStatusDB.fillLoanPartyMemByCondi(outputDs, filterCondiString, orderString);
        }



        /// <summary>
        /// Forwards the voucher master id to LoanMastDB.
        /// </summary>
        public DataSet getNoAndNameListByVoMastID(string paraVoMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getNoAndNameListByVoMastID(paraVoMastID);
        }

        /// <summary>
        /// Fills the caller's dataset in place. All the condition strings are passed through
        /// unchanged.
        /// </summary>
        public void fillLnMastTranList(DataSet fillds, string paraCondi, string paraTranCondi,
                    string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            loanMastDB.fillLnMastTranList(fillds, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi,
                                                paraClBalDate, paraOrderString, yrStartDt);
        }
        /// <summary>
        /// Unlike fillLnMastTranList, this takes no balance condition and no year-start date.
        /// </summary>
        public void fillTransactionList(DataSet fillds, string paraCondi, string paraTranCondi,
                                        string paraDtCondi, string paraClBalDate, string paraOrderString)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            loanMastDB.fillTransactionList(fillds, paraCondi, paraTranCondi, paraDtCondi,
                                            paraClBalDate, paraOrderString);
        }
        /// <summary>
        /// Restricts the transaction condition to issue vouchers on the principal element. The same
        /// extended condition is used for both the account list and the transaction list, which
        /// fill one new DataSet.
        /// </summary>
        public DataSet loanIssueList(string paraCondi, string paraTranCondi, string paraDtCondi,
                    string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            paraTranCondi = paraTranCondi + " AND VoLoanDetAll.VoTrTypeId ='#LNISSUE' AND ElementID ='#PRINCIPLE'";
            DataSet fillds = new DataSet();
            LoanMastDB loanMastDB = new LoanMastDB();
            loanMastDB.fillLnMastTranList(fillds, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi,
                                                    paraClBalDate, paraOrderString, yrStartDt);
            loanMastDB.fillTransactionList(fillds, paraCondi, paraTranCondi, paraDtCondi,
                                            paraClBalDate, paraOrderString);
            return fillds;
        }

        /// <summary>
        /// The same issue filter, but here the condition is upper-cased and its VoloanDetAll
        /// references are renamed to VoLnUsedDetAll for the usage-wise transactions. Upper-casing
        /// also changes any literals the caller put in the condition, so a lowercase value in a
        /// quoted comparison reaches that second query upper-cased.
        /// </summary>
        public DataSet getLoanUsagewiseIssueList(string paraCondi, string paraTranCondi, string paraDtCondi,
                    string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            paraTranCondi = paraTranCondi + " AND VoloanDetAll.VoTrTypeId ='#LNISSUE' AND VoloanDetAll.ElementID ='#PRINCIPLE'";
            DataSet fillds = new DataSet();
            LoanMastDB loanMastDB = new LoanMastDB();
            loanMastDB.fillLnMastTranList(fillds, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi,
                                                    paraClBalDate, paraOrderString, yrStartDt);
            paraTranCondi = paraTranCondi.ToUpper().Replace("VOLOANDETALL", "VoLnUsedDetAll");
            loanMastDB.fillLnUsageWiseTransactionList(fillds, paraCondi, paraTranCondi, paraDtCondi,
                                            paraClBalDate, paraOrderString);
            return fillds;
        }
        /// <summary>
        /// Keeps only credit entries and leaves out the '#OTHER-CH' element. Both fills into the
        /// returned DataSet use this condition.
        /// </summary>
        public DataSet loanReceivedList(string paraCondi, string paraTranCondi, string paraDtCondi,
                    string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            paraTranCondi = paraTranCondi + " AND VoLoanDetAll.Cr > 0 AND ElementId NOT IN('#OTHER-CH')";
            DataSet fillds = new DataSet();
            LoanMastDB loanMastDB = new LoanMastDB();
            loanMastDB.fillLnMastTranList(fillds, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi,
                                                    paraClBalDate, paraOrderString, yrStartDt);
            loanMastDB.fillTransactionList(fillds, paraCondi, paraTranCondi, paraDtCondi,
                                            paraClBalDate, paraOrderString);
            return fillds;
        }
        /// <summary>
        /// Receipt counterpart of the usage-wise issue list. The condition is rewritten the same
        /// way, upper-casing included, before the second fill.
        /// </summary>
        public DataSet getLoanUsagewiseReceiptList(string paraCondi, string paraTranCondi, string paraDtCondi,
                    string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            paraTranCondi = paraTranCondi + " AND VoLoanDetAll.VoTrTypeId ='#LNRECEIPT' AND VoloanDetAll.ElementID ='#PRINCIPLE'";
            DataSet fillds = new DataSet();
            LoanMastDB loanMastDB = new LoanMastDB();
            loanMastDB.fillLnMastTranList(fillds, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi,
                                                    paraClBalDate, paraOrderString, yrStartDt);
            paraTranCondi = paraTranCondi.ToUpper().Replace("VOLOANDETALL", "VoLnUsedDetAll");
            loanMastDB.fillLnUsageWiseTransactionList(fillds, paraCondi, paraTranCondi, paraDtCondi,
                                            paraClBalDate, paraOrderString);
            return fillds;
        }

        /// <summary>
        /// Applies the same credit filter as loanReceivedList but returns a single transaction
        /// dataset. paraBalCondi is not passed on.
        /// </summary>
        public DataSet getLoanReceivedQueryList(string paraCondi, string paraTranCondi, string paraDtCondi,
                    string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            paraTranCondi = paraTranCondi + " AND VoLoanDetAll.Cr > 0 AND ElementId NOT IN('#OTHER-CH')";
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLnTransactionList(paraCondi, paraTranCondi, paraDtCondi,
                                            paraClBalDate, paraOrderString, yrStartDt);
        }

        /// <summary>
        /// Overload that also passes a previous-year condition and a from and to date range.
        /// </summary>
        public DataSet getLoanReceivedQueryList(string paraCondi, string paraTranCondi, string paraDtCondi,
                        string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt, string pYrDtCondi, string strFdt, string strTDt)
        {
            paraTranCondi = paraTranCondi + " AND VoLoanDetAll.Cr > 0 AND ElementId NOT IN('#OTHER-CH')";
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLnTransactionList(paraCondi, paraTranCondi, paraDtCondi,
                                            paraClBalDate, paraOrderString, yrStartDt, pYrDtCondi, strFdt, strTDt);
        }

        /// <summary>
        /// Convenience overload that uses a default-constructed LnStatusConfig.
        /// </summary>
        public DataSet otherLoanBalanceRegister(string paraCondi, string paraBalCondi,
                        string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            return otherLoanBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, lnStatusConfig, yrStartDt);
        }
        /// <summary>
        /// Rewrites an account-summary filter so that it works on the loan view grouped by parent.
        /// For example, "AcSubSum.AcMastId='X1'" becomes "ACSUBSUM.ACMASTID='X1'" and then
        /// "LoanViewAll.ACPARENTID='X1'". Because the whole string is upper-cased first, the
        /// replacements match whatever case the caller used, and literal values are upper-cased
        /// too.
        /// </summary>
        public DataSet otherLoanBalanceRegister(string paraCondi, string paraBalCondi,
                        string paraClBalDate, string paraOrderString,
                        LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            paraCondi = paraCondi.ToUpper();
            paraCondi = paraCondi.Replace("ACSUBSUM", "LoanViewAll");
            paraCondi = paraCondi.Replace("ACHEADID", "ACPARENTID");
            paraCondi = paraCondi.Replace("ACMASTID", "ACPARENTID");

            // An empty, null or trivial "1=1" order string is replaced by a fixed ordering over
            // the LoanViewAll columns.
            if (paraOrderString == null || paraOrderString == string.Empty || paraOrderString == "" || paraOrderString == "1=1")
            {
                paraOrderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,"
                                + "LoanViewAll.Vcno,LoanViewAll.Sfix";
            }
            // The balance condition is upper-cased too, but no table names are rewritten in it.
            paraBalCondi = paraBalCondi.ToUpper();
            return getLoanMastStatusByCondi(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, lnStatusConfig, yrStartDt);
        }

        /// <summary>
        /// Returns the fixed interest amount from the data layer. The principal counterpart
        /// follows.
        /// </summary>
        public decimal getLoanPayDmdFixedIntAmt(string acMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanPayDmdFixedIntAmt(acMastID);
        }

        public decimal getLoanPayDmdFixedPrincipalAmt(string acMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanPayDmdFixedPrincipalAmt(acMastID);
        }

        /// <summary>
        /// Passes the condition to the opening-detail query without changing it.
        /// </summary>
        public DataSet getLoanOpMastDetailByCondi(string condistring)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanOpMastDetailByCondi(condistring);
        }

        /// <summary>
        /// The call passes yrStartDt ahead of strTDt, which is not this method's parameter order.
        /// </summary>
        public DataSet getLoanMastDetailByCondi(string condistring, string strTDt, string strServiceChargeAcMastId, string yrStartDt)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanMastDetailByCondi(condistring, yrStartDt, strTDt, strServiceChargeAcMastId);

        }

        /// <summary>
        /// Adds nominee data to the gold-details dataset for the same account before returning it.
        /// </summary>
        public DataSet getGoldDetailsbyAcMastID(string strAcMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            DataSet ds = loanMastDB.getGoldDetailsbyAcMastID(strAcMastID);
            ShareMast shareMast = new ShareMast();
            shareMast.fillNominee(ds, strAcMastID);

            return ds;
        }
        /// <summary>
        /// The rate, installment amount and payment number below are read straight from LoanMastDB
        /// for the given account id.
        /// </summary>
        public decimal getLoanMastIntRate(string acMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanMastIntRate(acMastID);
        }

        public decimal getInstalAmtByAcMastID(string strAcMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getInstalAmtByAcMastID(strAcMastID);
        }

        public string getPaymentNo(string strAcMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getPaymentNo(strAcMastID);
        }

        /// <summary>
        /// Builds a single-account condition on LoanViewAll.Acmastid, with the id run through
        /// escapeSql.
        /// </summary>
        public DataSet getLoanMastWithAddressByAcmastID(string acmastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLoanMastWithAddress(
                     "LoanViewAll.Acmastid ='" + escapeSql(acmastID) + "'");
        }
        /// <summary>
        /// Forwards the share and loan filters to the borrower-voter list. The non-borrower variant
        /// follows.
        /// </summary>
        public DataSet getVoterBorrowerListWithOld(string shareFilterString,
                                                    string shareBalString, string loanFilterString,
                                                    string dt, string orderString, string yrStartDt)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getVoterBorrowerListWithOld(shareFilterString, shareBalString, loanFilterString,
                                                                        dt, orderString, yrStartDt);
        }

        public DataSet getVoterNonBorrowerListWithOld(string shareFilterString,
                                                    string shareBalString, string loanFilterString,
                                                    string dt, string orderString, string yrStartDt)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getVoterNonBorrowerListWithOld(shareFilterString, shareBalString, loanFilterString,
                                                                        dt, orderString, yrStartDt);
        }

        /// <summary>
        /// Forwards to the status query that includes surety data, passing into1PM through.
        /// </summary>
        public DataSet getLoanMastStatuswithSurityByCondi(string filterCondiString, string balCondiString,
                                              string statusDate, string orderString,
                                              LnStatusConfig lnStatusConfig, int into1PM, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanMastStatuswithSurityByCondi(filterCondiString, balCondiString,
                                statusDate, orderString, lnStatusConfig,
                                into1PM, yrStartDt);
        }

        /// <summary>
        /// Fills surety rows for one account into the caller's dataset in place.
        /// </summary>
        public void fillSurity(DataSet outputds, string acmastID)
        {
            LoanMastDB loanStatusDB = new LoanMastDB();
            loanStatusDB.fillSurity(outputds, acmastID);
        }

        /// <summary>
        /// The following four methods forward a filter string to the matching LoanMastDB list
        /// query.
        /// </summary>
        public DataSet getActiveLnMastFinYearwise(string filterString)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getActiveLnMastFinYearwise(filterString);
        }

        public DataSet getGoldDetailsPendingList(string filterString)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getGoldDetailsPendingList(filterString);
        }

        public DataSet getVLDetailsPendingList(string filterString)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getVLDetailsPendingList(filterString);
        }

        public DataSet getRepayShdlDetailsPendingList(string filterString)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getRepayShdlDetailsPendingList(filterString);
        }

        /// <summary>
        /// Only acts when strinterwalPrdType is "1"; any other value returns true with no change.
        /// For each account that getMaxRPayDate returns, it works out the loan status up to strToDt
        /// without processing interest. When the total overdue is above zero, it moves that
        /// account's matching repayment dates. The method returns true in every case.
        /// </summary>
        public bool updateRePaymentSheduleDt(string strAcParentID, string strFromDt, string strToDt, int interwalPeriod, string strinterwalPrdType, string strSancFromdt, string strSancToDt, string strLocID, string bookBeginDT)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            LnStatus lnStatus = new LnStatus();
            if(strinterwalPrdType == "1")
            {
                DataSet ds1 = loanMastDB.getMaxRPayDate(strAcParentID, strSancFromdt, strSancToDt);
                foreach (DataRow dr1 in ds1.Tables[0].Rows)
                {
                    string acmastID = dr1["AcmastId"].ToString();

                    // The same config object is reused for every account, and it is set to the
                    // same values on each pass.
                    lnStatusConfig.lnStatusUpToDate = strToDt;
                    lnStatusConfig.processInterest = false;
                    lnStatusConfig.lnIntUpToDate = strToDt;
                    DataSet lnStatusDS = lnStatus.getLnStatusByID(acmastID,
                                    lnStatusConfig, strLocID, bookBeginDT);

                    // Only accounts with a positive TotOD in the first status row have their
                    // schedule moved.
                    if (lnStatusDS.Tables[0].Rows.Count > 0 && decimal.Parse(lnStatusDS.Tables[0].Rows[0]["TotOD"].ToString()) > 0)
                    {
                        // The end date is rebuilt as month/day/year, with slashes and no leading
                        // zeros, for the SQL literal below.
                        string strEndDate = DateTime.Parse(dr1["endDt"].ToString()).Month + "/" + 
                                            DateTime.Parse(dr1["endDt"].ToString()).Day + "/" +
                                            DateTime.Parse(dr1["endDt"].ToString()).Year;
                        // Every pending detail row of an open account inside the window gets the
                        // same new date, endDt plus interwalPeriod months, and keeps its old date
                        // in PreviousDt. The "PreviousDt is null" condition means a row is moved
                        // at most once, so running the method again does not move it further.
                        string strSQL = " Update RpayDet  Set PreviousDt =DT , Dt = DATEADD(month," + interwalPeriod + ",'" + strEndDate + "')" +
                                        "  from RPayDet inner join AcMast on RpayDet.AcMastID = AcMast.AcMastID " +
                                        " WHERE acmast.IsClosed = 0 and RPaydet.R = 0 and RpayDet.T = 0 and " +
                                        "  AcMast.acmastid = '" + escapeSql(dr1["AcMastId"]) + "' and RpayDet.Dt >='" + escapeSql(strFromDt) + "' and RpayDet.Dt <='" + escapeSql(strToDt) + "'" +
                                        " and PreviousDt is null";
                        loanMastDB.executeScript(strSQL);

                    }
                }
            }

        
            return true;
        }

        /// <summary>
        /// Forwards the condition, date string, location and date range to LoanMastDB.
        /// </summary>
        public DataSet getLinkedLoanList(string strCondiString, string strDtString, string strLocID, string strFromDt, string strToDt)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLinkedLoanList(strCondiString, strDtString, strLocID, strFromDt, strToDt);
        }

        public DataSet getAcMemListbyAcMastID(string strAcMastID)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getAcMemListbyAcMastID(strAcMastID);
        }

        /// <summary>
        /// Returns the data layer's object as is, so the caller has to handle whatever type or null
        /// comes back.
        /// </summary>
        public object getLastReceiptDt(string strAcMastID, string strDt)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLastReceiptDt(strAcMastID, strDt);
        }

        /// <summary>
        /// Forwards the account id, date and year-start date to the renewal-properties query.
        /// </summary>
        public DataSet getLnRenewalPropertiesDs(string acmastid, string strDt, string yrstartdt)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            return loanMastDB.getLnRenewalPropertiesDs(acmastid, strDt, yrstartdt);
        }

    }
}
