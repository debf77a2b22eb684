/*
 * Business layer for renewal records on loan accounts, held in a LimitCCLDS whose LimitCCLMast and
 * LimitCCLDet tables are always read at row 0. insert and update follow the same pipeline: setData
 * copies header values into the detail row, validate checks loan type, dates and balance and logs
 * messages into ErrorData, and only a dataset that passes is posted through LimitCCLDB. delete and
 * postAnyWay skip validation and turn any exception into false. The other public methods pass
 * queries straight to LimitCCLDB, some after normalising a date string with Utility.CleanDate.
 */
using System;
using System.Data;
using Common;
using BusinessRules;

namespace Loan
{
    public class LimitCCL
    {
        /// <summary>
        /// Holds the outcome of the latest insert or update; each of those calls overwrites it
        /// before returning it.
        /// </summary>
        private bool isValidated = new bool();

        public bool insert(Loan.DS.LimitCCLDS limitCCLDS, ErrorData errorData, string aisCustomerID)
        {
            // setData must run before validate, because validate reads AcmastId and Dt from the
            // detail row, and setData copies those from the header row.
            setData(limitCCLDS, EntryEnum.Insert);
            isValidated = validate(limitCCLDS, errorData, EntryEnum.Insert, aisCustomerID);
            if (isValidated)
            {
                Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();

                // The post result replaces the validation result, so a dataset that passed
                // validation still returns false if posting fails.
                isValidated = limitCCLDB.post(limitCCLDS, Common.EntryEnum.Insert);
            }

            return isValidated;
        }

        public bool update(Loan.DS.LimitCCLDS limitCCLDS, ErrorData errorData, string aisCustomerID)
        {
            setData(limitCCLDS, EntryEnum.Update);
            isValidated = validate(limitCCLDS, errorData, EntryEnum.Update, aisCustomerID);

            if (isValidated)
            {
                Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();

                isValidated = limitCCLDB.post(limitCCLDS, Common.EntryEnum.Update);
            }
            return isValidated;
        }

        public bool delete(Loan.DS.LimitCCLDS limitCCLDS, ErrorData errorData)
        {
            try
            {
                // Marks the LimitCCLMast rows for deletion by their LimitCCLMastId, then posts in
                // Delete mode. No validation runs, and any exception is swallowed and reported as
                // false.
                BusinessRules.BusinessHelper.FillDeleteFlag(limitCCLDS, "LimitCCLMast", "LimitCCLMastId");
                Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
                return limitCCLDB.post(limitCCLDS, Common.EntryEnum.Delete);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the dataset through DataAccess.DataBase.postanyway in the given entry mode,
        /// bypassing setData and validate; an exception yields false.
        /// </summary>
        public bool postAnyWay(Loan.DS.LimitCCLDS limitCCLDS, EntryEnum entry)
        {
            try
            {
                DataAccess.DataBase db = new DataAccess.DataBase();
                db.postanyway(limitCCLDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Uses only row 0 of each table, so an empty LimitCCLMast or LimitCCLDet makes Rows[0]
        /// throw. It clears FactAcmastId on both rows and looks up SecId from the header's account.
        /// </summary>
        private void setData(Loan.DS.LimitCCLDS limitCCLDS, EntryEnum entry)
        {
            DataRow dr = limitCCLDS.Tables["LimitCCLMast"].Rows[0];
            dr["FactAcmastId"] = DBNull.Value;

            BusinessRules.SubAccount subAccount = new SubAccount();
            dr["SecId"] = subAccount.getSecID(dr["AcmastId"].ToString());

            #region ## Loan Detail #

            // The detail row takes the header's AcmastId and Dt so that validate and the posted
            // detail use the same account and date.
            DataRow drCCLDet = limitCCLDS.Tables["LimitCCLDet"].Rows[0];
            drCCLDet["AcmastId"] = dr["AcmastId"];
            drCCLDet["FactAcmastId"] = DBNull.Value;
            drCCLDet["Dt"] = dr["Dt"];

            #endregion
        }

        /// <summary>
        /// Each failing rule calls logerror and ANDs its return into isValid, so several messages
        /// can collect in errorData. The balance and schedule checks run only if the loan-type and
        /// date checks left isValid true.
        /// </summary>
        private bool validate(Loan.DS.LimitCCLDS limitCCLDS, ErrorData errorData, Common.EntryEnum entry, string aisCustomerID)
        {
            bool isValid = true;
            DataRow drCCLDet = limitCCLDS.Tables["LimitCCLDet"].Rows[0];
            string acmastID = drCCLDet["AcmastId"].ToString();

            LoanBase lnBase = new LoanBase();
            // The account's loan-type code must appear in the Intcode column of the list from
            // getCCLLoanSubType; if no row matches, the account is rejected.
            int intPlCode = lnBase.getLoanType(acmastID);
            BusinessRules.PLCodeMast plm = new PLCodeMast();
            DataSet dsCircular = plm.getCCLLoanSubType(string.Empty);
            DataRow[] dr = dsCircular.Tables[0].Select("Intcode =" + intPlCode);
            if (!(dr.Length > 0))
            {
                isValid &= BusinessHelper.logerror(string.Empty, "Selected Account Number is not a valid Od Type loan", errorData);
            }

            // The renewal date must be strictly after the loan's sanction date, so a renewal dated
            // the same day as the sanction is rejected.
            if (DateTime.Parse(drCCLDet["Dt"].ToString()) <= DateTime.Parse(lnBase.getLoanSancDate(acmastID)))
            {

                isValid &= BusinessHelper.logerror(string.Empty, "Wrong Renewal date!, Renewal date should greater than Loan sacntion date required", errorData);
            }

            if (isValid)
            {
                DateTime effectiveDt = DateTime.Parse(drCCLDet["EffectDt"].ToString());
                int renewalType = int.Parse(drCCLDet["RenwalType"].ToString());

                // Excludes the record being saved from the maximum-date lookups below, so on
                // update its own stored row is not counted as the latest schedule. The id is
                // quoted into the filter text.
                string condisstring = "LimitCCLDet.LimitCCLMastId != '"
                                      + limitCCLDS.Tables["LimitCCLMast"].Rows[0]["LimitCCLMastId"].ToString() + "'";

                // The latest due date of the account's other records; it becomes the upper bound
                // for the effective date and for the new due date.
                DateTime dtMaxDueDate = DateTime.Parse(getMaxDueDt(acmastID, drCCLDet["Dt"].ToString(), condisstring));
                DateTime renewalDate = DateTime.Parse(drCCLDet["Dt"].ToString());

                #region ## Curret Balance Check ##
                BusinessRules.SubAccount subAccount = new BusinessRules.SubAccount();
                // Closing balance of the account under its head as of the renewal date, with both
                // "#ALL" filters passed.
                decimal curBal = subAccount.getAcSubClbal(acmastID,
                     limitCCLDS.Tables["LimitCCLmast"].Rows[0]["AcHeadId"].ToString(),
                    Utility.CleanDate(renewalDate.ToString()), "#ALL", "#ALL");

                BusinessRules.Account acheadcache = new Account();                
                Common.Model.Account acproperties = acheadcache.getAcProperties(limitCCLDS.Tables["LimitCCLMast"].Rows[0]["AcHeadId"].ToString());

                // For heads whose acsuperid is "#ACMASLOANSASSET" the sign is flipped, so a
                // balance of -5000 becomes 5000 before the comparisons below.
                if (acproperties.acsuperid == "#ACMASLOANSASSET")
                {
                    curBal = curBal * (-1);
                }
                #endregion


                // Type 1 only checks the balance on insert; every other type checks the schedule
                // window, the due date and the amount.
                switch (renewalType)
                {
                    case 1: // Single Repay Type Cricular.
                        {

                            if (entry == EntryEnum.Insert)
                            {
                                // Runs only on insert and only when the company's aiscustomerID is
                                // not "46"; a nonzero balance then blocks the renewal, while
                                // updates skip this check.
                                if ((curBal != 0) && (Common.Settings.companyInfo.aiscustomerID !="46"))
                                {
                                    isValid &= BusinessHelper.logerror(string.Empty, "A/c.Balance Should be Zero,Otherwise you can't Renew this Account", errorData);
                                }
                            }
                            break;
                        }

                    default: // cumulative and multiple Repay Type.
                        {
                            // Last Renewal Date.
                            string lastEffectDt = getMaxEffectDt(acmastID, dtMaxDueDate.ToString(), condisstring);
                            // IsNullOrEmpty is tested first, so DateTime.Parse never sees an empty
                            // string. For a window from the 10th to the 30th, an effective date on
                            // the 10th fails, the 11th through the 30th pass, and the 31st fails.
                            if (string.IsNullOrEmpty(lastEffectDt) || (effectiveDt <= DateTime.Parse(lastEffectDt))
                                || (effectiveDt > dtMaxDueDate))
                            {
                                isValid &= BusinessHelper.logerror(string.Empty,
                                    "Effect Date Should in between of Last Shedule Effect date( " + lastEffectDt +
                                    ") And Due Date( " + dtMaxDueDate + ")", errorData);
                            }

                            // Uses the aisCustomerID argument, not the company setting used in
                            // case 1; when it is "210", the due-date and amount checks are
                            // skipped.
                            if (aisCustomerID != "210")
                            {
                                DateTime dueDt = DateTime.Parse(drCCLDet["DueDt"].ToString());
                                if (dueDt > dtMaxDueDate)
                                {
                                    isValid &= BusinessHelper.logerror(string.Empty, "Due date should be less than or Equal to " + dtMaxDueDate, errorData);
                                }

                                decimal amount = decimal.Parse(drCCLDet["Amount"].ToString());
                                // The amount must be strictly greater than the balance, so an
                                // amount of 5000 against a balance of 5000 fails.
                                if (amount <= curBal)
                                {
                                    isValid &= BusinessHelper.logerror(string.Empty, "Amount Should greater than Balance Amount: " + curBal.ToString(), errorData);
                                }
                            }
                            break;
                        }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Loads the record with the given id into the caller's dataset through LimitCCLDB.
        /// </summary>
        public void fillByID(Loan.DS.LimitCCLDS limitCCLDS, string limitCCLMastId)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            limitCCLDB.fillByID(limitCCLDS, limitCCLMastId);
        }

        public DataSet getEntityproperty(string limitCCLmastId)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getentityproperty(limitCCLmastId);
        }

        public DataSet getCCLRenewalList(string filterConditions)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getCCLRenewalList(filterConditions);
        }

        public decimal getCCLLimitAmount(string paraAcSubID, string paraDate)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getCCLLimitAmount(paraAcSubID, paraDate);
        }

        public DataSet getCCLShedule(string paraAcSubID, string paraDate)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getCCLShedule(paraAcSubID, paraDate);
        }

        public DataSet getCCLSheduleWithDueAmt(string paraAcSubID, string paraDate)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getCCLSheduleWithDueAmt(paraAcSubID, paraDate);
        }

        public DataSet getCCLSheduleListByID(string paraAcSubId)
        {
            // Doubling each single quote keeps the id inside the SQL literal, and a null id is
            // treated as an empty string.
            return getCCLSheduleListByCondi(@"LimitCCLDetAll.AcmastId ='" + (paraAcSubId ?? string.Empty).Replace("'", "''") + "'");
        }

        private DataSet getCCLSheduleListByCondi(string filterstring)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getCCLSheduleList(filterstring);
        }

        public decimal getCCLSheduleTranIssueAmount(string filtercondistring)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getCCLSheduleTranIssueAmount(filtercondistring);
        }

        /// <summary>
        /// The renewal date is normalised with CleanDate before the data layer uses it; the result
        /// is returned as a string, which validate parses.
        /// </summary>
        public string getMaxDueDt(string acmastID, string renewalDt, string filterCondiString)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getMaxDueDt(acmastID, Utility.CleanDate(renewalDt), filterCondiString);
        }

        public DataSet getTopRenewalList(string acmastID, string renewalDt)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getTopRenewalList(acmastID, Utility.CleanDate(renewalDt));
        }

        /// <summary>
        /// Returns the latest effect date before the given maximum due date, as a string; validate
        /// treats an empty result as a failure.
        /// </summary>
        public string getMaxEffectDt(string acmastID, string maxDueDate, string filterCondiString)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getMaxEffectDt(acmastID, Utility.CleanDate(maxDueDate), filterCondiString);
        }

        public bool isCCLRenewed(string acmastId)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.isCCLRenewed(acmastId);
        }
        public string getCCLMastRepayDt(string acmastId)
        {
            Loan.DAL.LimitCCLDB limitCCLDB = new Loan.DAL.LimitCCLDB();
            return limitCCLDB.getCCLMastRepayDt(acmastId);
        }
      
    }
}
