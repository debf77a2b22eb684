using System;
using System.Data;

using SmUtils;
using BusinessRules;
using Common;
using Loan.DAL;

namespace Loan
{
    /// <summary>
    /// Builds loan alert lists for SMS and IVR as DataSets. Each method loads candidate accounts,
    /// adds computed columns, marks qualifying rows in FLAG and deletes the rest before returning.
    /// </summary>
    public class LoanAlert
    {

        /// <summary>
        /// Repayment alert list with no extra filter; null takes the no-filter path.
        /// </summary>
        public DataSet getLoanSMSAlertList(string condiString, string fDate, string tDate)
        {
            return getLoanSMSAlertListData(condiString, fDate, tDate, null);
        }

        /// <summary>
        /// The same repayment list, narrowed by a DataTable.Select expression applied to the marked
        /// rows.
        /// </summary>
        public DataSet getLoanSMSAlertListByCondi(string condiString, string fDate, string tDate, string addionalfilterstring)
        {
            return getLoanSMSAlertListData(condiString, fDate, tDate, addionalfilterstring);
        }

        /// <summary>
        /// Passes an empty filter, which takes the same path as null.
        /// </summary>
        public DataSet getLoanIntDueListPeriodWise(string condistring, string fdate, string tdate, string periodInMonth)
        {
            return getLoanIntDueListPeriodWiseByCondi(condistring, fdate, tdate, periodInMonth, string.Empty);
        }

        /// <summary>
        /// Lists accounts with no overdue whose next interest date (TillDt plus periodInMonth
        /// months) falls within fdate..tdate. Kept rows get TOTINT set.
        /// </summary>
        public DataSet getLoanIntDueListPeriodWiseByCondi(string condistring, string fdate, string tdate, string periodInMonth, string addionalfilterstring)
        {
            string phId = Settings.companyInfo.ActivePHID;
            string lgStartDt = Settings.locationInfo.yearStartDt;
            string bookBeginDT = Settings.locationInfo.bookBeginDT;
            fdate = Utility.CleanDate(fdate);
            tdate = Utility.CleanDate(tdate);

            LoanAlertDB loanAlertDB = new LoanAlertDB();

            //Get Account Ids

            DataSet conditionDS;
            string strAcmastId;

            DataSet odLotDS;
            decimal odAmount, intAmount;

            DataRow row = null;

            string strTillDt;
            DateTime accountDate;
            DataRow[] rows;


            // The account list is taken as of tdate; fdate only bounds the computed date below.
            conditionDS = loanAlertDB.getLnSMSIntDueAccountList(condistring, tdate, lgStartDt, true);    //Retrive all records from tables about the particular acmastId and all line loans combine of this acmastid

            BusinessHelper.createColumn(conditionDS, "TOTINT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "FLAG", "INTEGER");

            // One config object serves every account. Each field it uses is set again inside the
            // loop, so no value carries over from the previous account.
            LnStatusConfig lnStatusConfig = new LnStatusConfig();           //to create an object of LnStatusConfig Class
            LnStatus lnStatus = new LnStatus();                             //to create an object of LnStatus Class

            foreach (DataRow conDtRow in conditionDS.Tables[0].Rows)
            {
                // Zero-balance accounts are skipped before any status lookup, so they are never
                // marked and are dropped at the end. bal must hold a number: a DBNull turns into
                // an empty string, which decimal.Parse rejects.
                if ((decimal.Parse(conDtRow["bal"].ToString()) == 0))
                {
                    // balance is zero
                    continue;
                }

                strAcmastId = conDtRow["AcmastId"].ToString();

                // Status and interest are computed up to tdate for every account, so the amount
                // reflects the end of the range.
                lnStatusConfig.lnStatusUpToDate = tdate;
                lnStatusConfig.processInterest = true;
                lnStatusConfig.lnIntUpToDate = lnStatusConfig.lnStatusUpToDate;
                //We need information from LnStatus of this account from
                odLotDS = lnStatus.getLnStatusByID(strAcmastId, lnStatusConfig, phId, bookBeginDT);

                odAmount = 0;
                intAmount = 0;

                // Amounts are read only when a status row comes back; otherwise both stay zero and
                // the account is not marked.
                if (odLotDS != null && odLotDS.Tables[0].Rows.Count != 0)
                {
                    //lnStatus may give data but rows may be zero
                    row = odLotDS.Tables[0].Rows[0];        //lnstatus contain only one row

                    intAmount = decimal.Parse(row["TotalInt"].ToString());      //get interest amount from row
                    odAmount = decimal.Parse(row["TotOD"].ToString());          //get od amount from row
                }

                // Only accounts with no overdue and some interest pending are considered; any
                // other row stays unmarked and is removed below.
                if ((odAmount == 0) && (intAmount > 0))
                {
                    // When the status has no TillDt, the account's sanction date is used as the
                    // start of the period.
                    if (row.IsNull("TillDt"))
                        strTillDt = conDtRow["SancDt"].ToString();
                    else
                        strTillDt = row["TillDt"].ToString();

                    accountDate = DateTime.Parse(strTillDt);
                    //This datatime is used to add period in month to get next date. 
                    accountDate = accountDate.AddMonths(int.Parse(periodInMonth));

                    // Both ends are inclusive. The computed date must fall inside fdate..tdate for
                    // the account to be flagged.
                    if ((accountDate >= DateTime.Parse(fdate)) && (accountDate <= DateTime.Parse(tdate)))
                    {
                        conDtRow["TOTINT"] = intAmount;
                        conDtRow["FLAG"] = 1;
                    }
                }


            }

            if ((addionalfilterstring != null) && (addionalfilterstring != string.Empty))
            {
                // The caller's filter is appended to a DataTable.Select expression, so it must use
                // that expression syntax and may name any column of this result, including TOTINT
                // and FLAG added above. Only rows the loop marked 1 are tested against it.
                rows = conditionDS.Tables[0].Select("Flag = 1 and " + addionalfilterstring);

                if (rows.Length > 0)
                {
                    foreach (DataRow additionalrow in rows)
                    {
                        row = additionalrow;

                        // Matching rows are moved to 2 so the next select can pick out everything
                        // else in one pass. Returned rows therefore carry FLAG 2, not 1.
                        row["Flag"] = 2;
                    }

                    // This catches both the rows the loop never marked and the marked rows the
                    // filter rejected.
                    rows = conditionDS.Tables[0].Select("Flag <> 2");

                    if (rows.Length > 0)
                    {
                        TableHelper.deleteRows(rows);
                    }
                }
                else
                {
                    // When nothing passes the filter, the whole table is emptied, so the caller
                    // gets no rows rather than the unfiltered list.
                    TableHelper.deleteRows(conditionDS.Tables[0]);

                }
            }
            else
            {
                // "Flag" finds the FLAG column because DataTable matches column names without
                // regard to case when only one column fits. With no filter, only rows the loop
                // never marked 1 are removed; null and an empty filter both come here.
                rows = conditionDS.Tables[0].Select("Flag = 0");

                if (rows.Length > 0)
                {
                    TableHelper.deleteRows(rows);
                }
            }

            return conditionDS;
        }

        /// <summary>
        /// Each scheduled row gets demand, interest and other charges computed up to its Dt, and
        /// rows with a positive total are kept.
        /// </summary>
        private DataSet getLoanSMSAlertListData(string condiString, string fDate, string tDate, string addionalfilterstring)
        {

            string phId = Settings.companyInfo.ActivePHID;
            string lgStartDt = Settings.locationInfo.yearStartDt;
            string bookBeginDT = Settings.locationInfo.bookBeginDT;

            fDate = Utility.CleanDate(fDate);
            tDate = Utility.CleanDate(tDate);

            LoanAlertDB loanAlertDB = new LoanAlertDB();

            //Get Account Ids

            DataSet conditionDS;
            string strAcmastId;

            DataSet odLotDS;
            decimal odAmount, intAmount,otherAmount,totalAmount;

            DataRow row = null;
            DataRow conDtRow;

            DataRow[] rows;

            conditionDS = loanAlertDB.getLnSMSRepaySheduleList(condiString, fDate, tDate, lgStartDt);    //Retrive all records from tables about the particular acmastId and all line loans combine of this acmastid

            BusinessHelper.createColumn(conditionDS, "TOTPRINCE", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTINT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTOTHER", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTAMT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTINTOTHER", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "FLAG", "INTEGER");

            LnStatusConfig lnStatusConfig = new LnStatusConfig();           //to create an object of LnStatusConfig Class
            LnStatus lnStatus = new LnStatus();                             //to create an object of LnStatus Class

            foreach (object conDt in conditionDS.Tables[0].Rows)
            {
                conDtRow = (DataRow)conDt;

                strAcmastId = conDtRow["AcmastId"].ToString();

                // Each account's status is computed up to that row's own Dt from the schedule, not
                // up to tDate.
                lnStatusConfig.lnStatusUpToDate = Utility.CleanDate(conDtRow["Dt"].ToString());
                lnStatusConfig.processInterest = true;
                lnStatusConfig.lnIntUpToDate = lnStatusConfig.lnStatusUpToDate;
                //We need information from LnStatus of this account from

                odLotDS = lnStatus.getLnStatusByID(strAcmastId, lnStatusConfig, phId, bookBeginDT);
                // Other charges are fetched as of the same Dt, so all three parts of the total
                // share one date.
                otherAmount = lnStatus.getTOTOTHCHARGE(conDtRow["AcParentId"].ToString(),strAcmastId, lnStatusConfig.lnStatusUpToDate,null);

                odAmount = 0;
                intAmount = 0;

                if (odLotDS != null && odLotDS.Tables[0].Rows.Count != 0)
                {
                    //Here we set another condition that our loan status contains row and rows must be one or more than one
                    
                    row = odLotDS.Tables[0].Rows[0];        //lnstatus contain only one row

                    odAmount = decimal.Parse(row["TotDmd"].ToString());          //get od amount from row
                  // these two lines we want odAmount is totalDemand which is also taken from LnStatus on the basis of Account Id.

                    intAmount = decimal.Parse(row["TotalInt"].ToString());      //get interest amount from row
                }

                // For example, demand 1000, interest 50 and other charges 20 give TOTAMT 1070 and
                // TOTINTOTHER 70.
                totalAmount = odAmount + intAmount +otherAmount;

                // A zero or negative total leaves the row unmarked, and the final select removes
                // it.
                if (totalAmount > 0)        //total amount is greater than zero
                {
                    conDtRow["TOTPRINCE"] = odAmount;
                    conDtRow["TOTINT"] = intAmount;
                    conDtRow["TOTOTHER"] = otherAmount;
                    conDtRow["TOTINTOTHER"] = intAmount + otherAmount;
                    conDtRow["TOTAMT"] = totalAmount;
                    conDtRow["FLAG"] = 1;

                }

            }

            if ((addionalfilterstring != null) && (addionalfilterstring != string.Empty))
            {
                // The same rules apply as in the period-wise list: the filter is a
                // DataTable.Select expression, it is tested only on rows marked 1, and kept rows
                // end with FLAG 2.
                rows = conditionDS.Tables[0].Select("Flag = 1 and " + addionalfilterstring);

                if (rows.Length > 0)
                {
                    foreach (DataRow aldRow in rows)
                    {
                        row = aldRow;

                        row["Flag"] = 2;   //if length is greater than 0 then we set flag is equal to 2

                    }

                    rows = conditionDS.Tables[0].Select("Flag <> 2");  //okay all records having flag not equal to 2 select all those rows and
                    // delete those rows.

                    if (rows.Length > 0)
                    {
                        TableHelper.deleteRows(rows);
                    }
                }
                else
                {
                    TableHelper.deleteRows(conditionDS.Tables[0]);
                    //No row matches the additional filter string, so all rows are deleted
                }
            }
            else
            {
                rows = conditionDS.Tables[0].Select("Flag = 0");
                //When there is no additional filter string we only delete those rows whose flag is zero

                if (rows.Length > 0)
                {
                    TableHelper.deleteRows(rows);
                }
            }

            return conditionDS;
        }

        /// <summary>
        /// This is the SMS repayment list with location, year start and book begin supplied by the
        /// caller instead of Settings. It takes no extra filter and adds no TOTINTOTHER column.
        /// strLocID goes where the other methods pass the active PH id.
        /// </summary>
        public DataSet getLnSMSAlertListForSmartWap(string condiString, string fDate, string tDate, string strLocID, string yrStartDt, string bookBeginDT)
        {
            fDate = Utility.CleanDate(fDate);
            tDate = Utility.CleanDate(tDate);

            LoanAlertDB loanAlertDB = new LoanAlertDB();

            //Get Account Ids

            DataSet conditionDS;
            string strAcmastId;

            DataSet odLotDS;
            decimal odAmount, intAmount, otherAmount, totalAmount;

            DataRow row = null;
            DataRow conDtRow;

            // The caller's year start replaces the Settings year start here.
            conditionDS = loanAlertDB.getLnSMSRepaySheduleList(condiString, fDate, tDate, yrStartDt);    //Retrive all records from tables about the particular acmastId and all line loans combine of this acmastid

            BusinessHelper.createColumn(conditionDS, "TOTPRINCE", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTINT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTOTHER", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTAMT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "FLAG", "INTEGER");

            LnStatusConfig lnStatusConfig = new LnStatusConfig();           //to create an object of LnStatusConfig Class
            LnStatus lnStatus = new LnStatus();                             //to create an object of LnStatus Class

            foreach (object conDt in conditionDS.Tables[0].Rows)
            {
                conDtRow = (DataRow)conDt;

                strAcmastId = conDtRow["AcmastId"].ToString();

                lnStatusConfig.lnStatusUpToDate = Utility.CleanDate(conDtRow["Dt"].ToString());
                lnStatusConfig.processInterest = true;
                lnStatusConfig.lnIntUpToDate = lnStatusConfig.lnStatusUpToDate;
                //We need information from LnStatus of this account from
                odLotDS = lnStatus.getLnStatusByID(strAcmastId, lnStatusConfig, strLocID, bookBeginDT);
                otherAmount = lnStatus.getTOTOTHCHARGE(conDtRow["AcParentId"].ToString(), strAcmastId, lnStatusConfig.lnStatusUpToDate,null);

                odAmount = 0;
                intAmount = 0;

                if (odLotDS != null && odLotDS.Tables[0].Rows.Count != 0)
                {
                    //Here we set another condition that our loan status contains row and rows must be one or more than one
                    row = odLotDS.Tables[0].Rows[0];        //lnstatus contain only one row

                    odAmount = decimal.Parse(row["TotDmd"].ToString());          //get od amount from row

                    intAmount = decimal.Parse(row["TotalInt"].ToString());      //get interest amount from row
                }

                totalAmount = odAmount + intAmount + otherAmount;

                if (totalAmount > 0)
                {
                    conDtRow["TOTPRINCE"] = odAmount;
                    conDtRow["TOTINT"] = intAmount;
                    conDtRow["TOTOTHER"] = otherAmount;
                    conDtRow["TOTAMT"] = totalAmount;
                    conDtRow["FLAG"] = 1;
                }
            }

            DataRow[] rows = conditionDS.Tables[0].Select("Flag = 0");
            if (rows.Length > 0)
            {
                TableHelper.deleteRows(rows);
            }

            return conditionDS;
        }

        /// <summary>
        /// Builds the interest-due list one day at a time over the range and merges every day into
        /// the first day's DataSet.
        /// </summary>
        public DataSet getLoanIntDueSMSAlertList(string condiString, string fDate, string tDate)
        {
            fDate = Utility.CleanDate(fDate);
            tDate = Utility.CleanDate(tDate);

            DataSet loanDS;

            // The dates are compared as the strings CleanDate returns; a one-day range needs a
            // single query.
            if (fDate.Equals(tDate))
            {
                loanDS = getLoanIntDueSMSAlertList(condiString, tDate);
            }
            else
            {
                // The first day seeds the result, and the loop starts from the next day, so every
                // day from fDate to tDate inclusive is queried once. For example, a three-day
                // range gives three queries.
                loanDS = getLoanIntDueSMSAlertList(condiString, fDate);

                DateTime startDate = DateTime.Parse(fDate).AddDays(1);
                DateTime endDate = DateTime.Parse(tDate);

                DataSet tmpDS;

                // If tDate is before fDate, this loop never runs and only fDate's rows are
                // returned.
                while (startDate <= endDate)
                {

                    // startDate.ToString() follows the current culture and carries a time part, so
                    // it goes through CleanDate like the incoming dates before being used as the
                    // query day.
                    tmpDS = getLoanIntDueSMSAlertList(condiString, Utility.CleanDate(startDate.ToString()));
                    startDate = startDate.AddDays(1);

                    foreach (DataRow dataRow in tmpDS.Tables[0].Rows)
                    {
                        // ImportRow keeps a row's state, so a row the per-day query marked deleted
                        // would come across deleted. Only live rows are copied. An account that
                        // qualifies on several days is added once for each day, with no
                        // de-duplication.
                        if (dataRow.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        loanDS.Tables[0].ImportRow(dataRow);
                    }
                }
            }
            return loanDS;
        }

        /// <summary>
        /// Single-day interest-due list: accounts with a nonzero balance and positive interest up
        /// to smsDate get TOTINT and FLAG 1; the rest are removed.
        /// </summary>
        private DataSet getLoanIntDueSMSAlertList(string condiString, string smsDate)
        {
            string phId = Settings.companyInfo.ActivePHID;
            string lgStartDt = Settings.locationInfo.yearStartDt;
            string bookBeginDT = Settings.locationInfo.bookBeginDT;

            //Get Account Ids

            DataSet conditionDS;
            string strAcmastId;

            DataSet odLotDS;
            decimal intAmount;

            DataRow row = null;

            LoanAlertDB loanAlert = new LoanAlertDB();


            conditionDS = loanAlert.getLnSMSIntDueAccountList(condiString, smsDate, lgStartDt, false);
            
            BusinessHelper.createColumn(conditionDS, "TOTINT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "FLAG", "INTEGER");

            LnStatusConfig lnStatusConfig = new LnStatusConfig();           //to create an object of LnStatusConfig Class
            LnStatus lnStatus = new LnStatus();                             //to create an object of LnStatus Class

            foreach (DataRow conDtRow in conditionDS.Tables[0].Rows)
            {

                if ((decimal.Parse(conDtRow["bal"].ToString()) == 0))
                {
                    // balance is zero
                    continue;
                }

                strAcmastId = conDtRow["AcmastId"].ToString();

                lnStatusConfig.lnStatusUpToDate = smsDate;
                lnStatusConfig.processInterest = true;
                lnStatusConfig.lnIntUpToDate = lnStatusConfig.lnStatusUpToDate;

                odLotDS = lnStatus.getLnStatusByID(strAcmastId, lnStatusConfig, phId, bookBeginDT);

                intAmount = 0;

                if (odLotDS != null && odLotDS.Tables[0].Rows.Count != 0)
                {
                    row = odLotDS.Tables[0].Rows[0];        //lnstatus contain only one row

                    intAmount = decimal.Parse(row["TotalInt"].ToString());      //get interest amount from row
                }

                if (intAmount > 0)
                {
                    conDtRow["TOTINT"] = intAmount;
                    conDtRow["FLAG"] = 1;
                }


            }

            DataRow[] rows = conditionDS.Tables[0].Select("Flag = 0");
            if (rows.Length > 0)
            {
                TableHelper.deleteRows(rows);
            }

            return conditionDS;
        }

        /// <summary>
        /// Lists loans with a nonzero ledger balance and at least the given BALINSTALLMENT, with
        /// interest and other charges processed up to tDate.
        /// </summary>
        public DataSet getLoanInstallmentDueSMSAlertList(string condiString, string tDate, int installment)
        {
            //Configuration
            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            // Only this method asks the status to process other charges; the other lists fetch
            // other charges separately for each account.
            lnStatusConfig.processInterest = true;
            lnStatusConfig.lnStatusUpToDate = tDate;
            lnStatusConfig.processOtherCharges = true;


            //Lot Based Loan Position
            LnStatus lnStatus = new LnStatus();

            //Reg/New Loan Position
            DataSet loanDS = lnStatus.getLnStatusALL(condiString, "LEDGBALANCE.BAL<>0", tDate, "1=1", null, lnStatusConfig, Settings.locationInfo.locationID, Settings.locationInfo.yearStartDt, Settings.locationInfo.bookBeginDT);

            // Rows whose BALINSTALLMENT is below the requested count are removed. For example,
            // installment 3 drops a row with 2 and keeps rows with 3 or more.
            DataRow[] rows = loanDS.Tables[0].Select("BALINSTALLMENT <" + installment.ToString());
            if (rows.Length > 0)
            {
                TableHelper.deleteRows(rows);
            }

            return loanDS;
        }

        /// <summary>
        /// The IVR counterpart of the SMS repayment list, read through getLnIVRRepaySheduleList. It
        /// takes no extra filter and adds no TOTINTOTHER column.
        /// </summary>
        public DataSet getLoanIVRAlertList(string condiString, string fDate, string tDate)
        {
            string phId = Settings.companyInfo.ActivePHID;
            string lgStartDt = Settings.locationInfo.yearStartDt;
            string bookBeginDT = Settings.locationInfo.bookBeginDT;

            fDate = Utility.CleanDate(fDate);
            tDate = Utility.CleanDate(tDate);

            LoanAlertDB loanAlertDB = new LoanAlertDB();

            //Get Account Ids

            DataSet conditionDS;
            string strAcmastId;

            DataSet odLotDS;
            decimal odAmount, intAmount, otherAmount, totalAmount;

            DataRow row = null;

            conditionDS = loanAlertDB.getLnIVRRepaySheduleList(condiString, fDate, tDate, lgStartDt);    //Retrive all records from tables about the particular acmastId and all line loans combine of this acmastid

            BusinessHelper.createColumn(conditionDS, "TOTPRINCE", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTINT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTOTHER", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTAMT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "FLAG", "INTEGER");

            LnStatusConfig lnStatusConfig = new LnStatusConfig();           //to create an object of LnStatusConfig Class
            LnStatus lnStatus = new LnStatus();                             //to create an object of LnStatus Class

            foreach (DataRow conDtRow in conditionDS.Tables[0].Rows)
            {

                strAcmastId = conDtRow["AcmastId"].ToString();

                lnStatusConfig.lnStatusUpToDate = Utility.CleanDate(conDtRow["Dt"].ToString());
                lnStatusConfig.processInterest = true;
                lnStatusConfig.lnIntUpToDate = lnStatusConfig.lnStatusUpToDate;
                //We need information from LnStatus of this account from
                odLotDS = lnStatus.getLnStatusByID(strAcmastId, lnStatusConfig, phId, bookBeginDT);

                otherAmount = lnStatus.getTOTOTHCHARGE(conDtRow["AcParentId"].ToString(), strAcmastId, lnStatusConfig.lnStatusUpToDate,null);

                odAmount = 0;
                intAmount = 0;

                if (odLotDS != null && odLotDS.Tables[0].Rows.Count != 0)
                {
                    //Here we set another condition that our loan status contains row and rows must be one or more than one

                    row = odLotDS.Tables[0].Rows[0];        //lnstatus contain only one row

                    odAmount = decimal.Parse(row["TotDmd"].ToString());          //get od amount from row

                    intAmount = decimal.Parse(row["TotalInt"].ToString());      //get interest amount from row
                }

                totalAmount = odAmount + intAmount + otherAmount;

                if (totalAmount > 0)        //total amount is greater than zero
                {
                    conDtRow["TOTPRINCE"] = odAmount;
                    conDtRow["TOTINT"] = intAmount;
                    conDtRow["TOTOTHER"] = otherAmount;
                    conDtRow["TOTAMT"] = totalAmount;
                    conDtRow["FLAG"] = 1;

                }

            }
            DataRow[] rows = conditionDS.Tables[0].Select("Flag = 0");
            if (rows.Length > 0)
            {
                TableHelper.deleteRows(rows);
            }

            return conditionDS;
        }

        /// <summary>
        /// IVR repayment list with location, year start and book begin supplied by the caller, as
        /// in the SMS variant above.
        /// </summary>
        public DataSet getLnIVRAlertListForSmartWap(string condiString, string fDate, string tDate, string strLocID, string yrStartDt, string bookBeginDT)
        {
            fDate = Utility.CleanDate(fDate);
            tDate = Utility.CleanDate(tDate);

            LoanAlertDB loanAlertDB = new LoanAlertDB();

            //Get Account Ids

            DataSet conditionDS;
            string strAcmastId;

            DataSet odLotDS;
            decimal odAmount, intAmount, otherAmount, totalAmount;

            DataRow row = null;

            conditionDS = loanAlertDB.getLnIVRRepaySheduleList(condiString, fDate, tDate, yrStartDt);    //Retrive all records from tables about the particular acmastId and all line loans combine of this acmastid

            BusinessHelper.createColumn(conditionDS, "TOTPRINCE", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTINT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTOTHER", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "TOTAMT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "FLAG", "INTEGER");

            LnStatusConfig lnStatusConfig = new LnStatusConfig();           //to create an object of LnStatusConfig Class
            LnStatus lnStatus = new LnStatus();                             //to create an object of LnStatus Class

            foreach (DataRow conDtRow in conditionDS.Tables[0].Rows)
            {


                strAcmastId = conDtRow["AcmastId"].ToString();

                lnStatusConfig.lnStatusUpToDate = Utility.CleanDate(conDtRow["Dt"].ToString());
                lnStatusConfig.processInterest = true;
                lnStatusConfig.lnIntUpToDate = lnStatusConfig.lnStatusUpToDate;
                //We need information from LnStatus of this account from
                odLotDS = lnStatus.getLnStatusByID(strAcmastId, lnStatusConfig, strLocID, bookBeginDT);
                otherAmount = lnStatus.getTOTOTHCHARGE(conDtRow["AcParentId"].ToString(), strAcmastId, lnStatusConfig.lnStatusUpToDate,null);

                odAmount = 0;
                intAmount = 0;

                if (odLotDS != null && odLotDS.Tables[0].Rows.Count != 0)
                {
                    //Here we set another condition that our loan status contains row and rows must be one or more than one
                    row = odLotDS.Tables[0].Rows[0];        //lnstatus contain only one row

                    odAmount = decimal.Parse(row["TotDmd"].ToString());          //get od amount from row

                    intAmount = decimal.Parse(row["TotalInt"].ToString());      //get interest amount from row
                }

                totalAmount = odAmount + intAmount + otherAmount;

                if (totalAmount > 0)
                {
                    conDtRow["TOTPRINCE"] = odAmount;
                    conDtRow["TOTINT"] = intAmount;
                    conDtRow["TOTOTHER"] = otherAmount;
                    conDtRow["TOTAMT"] = totalAmount;
                    conDtRow["FLAG"] = 1;
                }
            }

            DataRow[] rows = conditionDS.Tables[0].Select("Flag = 0");
            if (rows.Length > 0)
            {
                TableHelper.deleteRows(rows);
            }

            return conditionDS;

        }

        /// <summary>
        /// The same day-by-day merge as the SMS interest-due list, run over the IVR account query.
        /// </summary>
        public DataSet getLoanIntDueIVRAlertList(string condiString, string fDate, string tDate)
        {
            fDate = Utility.CleanDate(fDate);
            tDate = Utility.CleanDate(tDate);

            DataSet loanDS;

            if (fDate.Equals(tDate))
            {
                loanDS = getLoanIntDueIVRAlertList(condiString, tDate);
            }
            else
            {
                loanDS = getLoanIntDueIVRAlertList(condiString, fDate);

                DateTime startDate = DateTime.Parse(fDate).AddDays(1);
                DateTime endDate = DateTime.Parse(tDate);

                DataSet tmpDS;

                while (startDate <= endDate)
                {

                    tmpDS = getLoanIntDueIVRAlertList(condiString, Utility.CleanDate(startDate.ToString()));
                    startDate = startDate.AddDays(1);

                    foreach (DataRow dataRow in tmpDS.Tables[0].Rows)
                    {
                        if (dataRow.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        loanDS.Tables[0].ImportRow(dataRow);
                    }
                }
            }
            return loanDS;
        }

        /// <summary>
        /// Single-day IVR interest-due list; unlike the SMS query, its account query takes no
        /// boolean argument.
        /// </summary>
        private DataSet getLoanIntDueIVRAlertList(string condiString, string smsDate)
        {
            string phId = Settings.companyInfo.ActivePHID;
            string lgStartDt = Settings.locationInfo.yearStartDt;
            string bookBeginDT = Settings.locationInfo.bookBeginDT;

            //Get Account Ids

            DataSet conditionDS;
            string strAcmastId;

            DataSet odLotDS;
            decimal intAmount;

            DataRow row = null;

            LoanAlertDB loanAlert = new LoanAlertDB();


            conditionDS = loanAlert.getLnIVRIntDueAccountList(condiString, smsDate, lgStartDt);

            BusinessHelper.createColumn(conditionDS, "TOTINT", "DECIMAL");
            BusinessHelper.createColumn(conditionDS, "FLAG", "INTEGER");

            LnStatusConfig lnStatusConfig = new LnStatusConfig();           //to create an object of LnStatusConfig Class
            LnStatus lnStatus = new LnStatus();                             //to create an object of LnStatus Class

            foreach (DataRow conDtRow in conditionDS.Tables[0].Rows)
            {

                if ((decimal.Parse(conDtRow["bal"].ToString()) == 0))
                {
                    // balance is zero
                    continue;
                }

                strAcmastId = conDtRow["AcmastId"].ToString();

                lnStatusConfig.lnStatusUpToDate = smsDate;
                lnStatusConfig.processInterest = true;
                lnStatusConfig.lnIntUpToDate = lnStatusConfig.lnStatusUpToDate;

                odLotDS = lnStatus.getLnStatusByID(strAcmastId, lnStatusConfig, phId, bookBeginDT);

                intAmount = 0;

                if (odLotDS != null && odLotDS.Tables[0].Rows.Count != 0)
                {
                    row = odLotDS.Tables[0].Rows[0];        //lnstatus contain only one row

                    intAmount = decimal.Parse(row["TotalInt"].ToString());      //get interest amount from row
                }

                if (intAmount > 0)
                {
                    conDtRow["TOTINT"] = intAmount;
                    conDtRow["FLAG"] = 1;
                }


            }

            DataRow[] rows = conditionDS.Tables[0].Select("Flag = 0");
            if (rows.Length > 0)
            {
                TableHelper.deleteRows(rows);
            }

            return conditionDS;
        }

    }
}
