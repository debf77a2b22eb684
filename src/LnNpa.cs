/*
 * Marks loan accounts as NPA or standard and then summarises the marked accounts into a report
 * table. getNpaList and getNpaListWithRcpt fetch loan status rows from LnStatus and pass them to
 * fillNPAStatus. fillNPAStatus works out an NPA date for each row under one of several rules,
 * chosen by a configuration value, and stamps the row's period slab through fillSlab.
 * getVaidyaNathaNPAList and getNonRBINpaWithDCBList build their own status tables, overlay loss
 * and unsecured codes with fillLNRecoveryCode, and then classify the rows with
 * fillVaidyaNathaNPAStatus. getLnNpaProforma and getLnNpaProformaold fold an already classified
 * table into count, amount and provision rows built by setProformaRow or setProformaRowold. Every
 * step edits the first table of the DataSet it is given, so any column a step writes must already
 * exist when that step runs.
 */
using System;
using System.Data;
using Common;
using BusinessRules;
using Loan.DAL;

namespace Loan
{
    /// <summary>
    /// The class holds no fields, and each method creates the business and data-access objects it
    /// needs. Calls therefore share state only through the DataSet they are given and the
    /// LnStatusConfig object that some of them modify.
    /// </summary>
    public class LnNpa
    {
        /// <summary>
        /// Returns the same DataSet that getLnStatusALL produced, after fillNPAStatus has added
        /// NpaSourceDt, NpaDt, IsNPA and NpaRemark to its first table. statusUptoDate serves twice:
        /// as the cut-off for the status query and as the date an NPA date must fall before. It is
        /// parsed with DateTime.Parse, so a value that is not a date throws once slab configuration
        /// is found. lnStatusConfig.prdSlabTrID may be replaced during classification, and the
        /// caller sees the new value.
        /// </summary>
        public DataSet getNpaList(string condiString, string balCondiString,
            string statusUptoDate, string statusCondi, string orderString, LnStatusConfig lnStatusConfig, string strLocID,
             string yrStartDt, string bookBeginDT)
        {
            LnStatus ln = new LnStatus();
            // All filter, ordering and location strings go to the query unchanged; this method
            // neither checks nor rewrites them.
            DataSet outputDs = ln.getLnStatusALL(condiString, balCondiString,
                statusUptoDate, statusCondi, orderString, lnStatusConfig, strLocID, yrStartDt, bookBeginDT);

            // Classification has to run after the status query because it reads columns returned
            // there, such as Oddt, the receipt dates and the slab fields, and writes its results
            // into the same rows.
            fillNPAStatus(outputDs, statusUptoDate, lnStatusConfig);

            return outputDs;
        }

        /// <summary>
        /// Same flow as getNpaList, except that the status rows come from
        /// getLnStatusALLWithNextRcpt, which also takes the receipt window rcptFdt to rcptTdt.
        /// </summary>
        public DataSet getNpaListWithRcpt(string condiString, string balCondiString,
            string statusUptoDate, string statusCondi,
            string rcptFdt, string rcptTdt, string orderString,
            LnStatusConfig lnStatusConfig, string strLocID, string yrStartDt, string bookBeginDT)
        {
            LnStatus ln = new LnStatus();
            // The callee takes its arguments in a different order from this method: orderString
            // comes before lnStatusConfig, and the receipt dates follow strLocID.
            DataSet outputDs = ln.getLnStatusALLWithNextRcpt(condiString, balCondiString, statusUptoDate, statusCondi,
                orderString, lnStatusConfig, strLocID, rcptFdt, rcptTdt, yrStartDt, bookBeginDT);

            // The receipt window affects only the query; the NPA rules below still compare against
            // statusUptoDate.
            fillNPAStatus(outputDs, statusUptoDate, lnStatusConfig);

            return outputDs;

        }

        /// <summary>
        /// Builds a status table from the loan view, prepares slab columns, applies recovery-code
        /// overrides, fills balances through fillLoanStatus with a fresh configuration, and
        /// classifies the rows by period slab type '#LNSTATUSPRD6'. todate is the only status date
        /// used; yrStartDt goes to the master query and bookBeginDT to fillLoanStatus.
        /// </summary>
        public DataSet getVaidyaNathaNPAList(string condistring,
            string todate, string strLocId, string yrStartDt, string bookBeginDT)
        {
            // string.Replace is ordinal and case-sensitive, so only the exact upper-case ACMAST is
            // rewritten. The rewritten condition is also reused below as the filter for the
            // recovery-code query.
            condistring = condistring.Replace("ACMAST", "LOANVIEWALL");
            LnNPADB ln = new LnNPADB();
            // The third argument is passed as null, and todate is the status date for the master
            // rows.
            DataSet outputDs = ln.getLoanNPAMastStatusByCondi(condistring, todate, null, yrStartDt);
            LnStatus lnStatus = new LnStatus();
            // Must run before the steps below that write PRDSLAB values into these rows.
            lnStatus.addPeriodSlabFields(outputDs.Tables[0]);

            //fill ln recovery code for all loans
            fillLNRecoveryCode(outputDs, condistring, todate);

            //Fill Balance
            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            // processInterest and setVaidyanathaNPAData are set on a new configuration.
            // prdSlabTrID is left unset because the slab lookup in fillVaidyaNathaNPAStatus is
            // done here by type ID rather than by prdSlabTrID.
            lnStatusConfig.processInterest = true; 
            lnStatusConfig.setVaidyanathaNPAData = true;
            // lnStatusUpToDate also acts as the as-on date in fillVaidyaNathaNPAStatus, where it
            // is parsed with DateTime.Parse.
            lnStatusConfig.lnStatusUpToDate = todate;

            // fillVaidyaNathaNPAStatus reads the Bal column afterwards and sets aside rows whose
            // balance is exactly zero, so balances must be filled before classification.
            lnStatus.fillLoanStatus(outputDs, lnStatusConfig, strLocId, bookBeginDT);

            //Fill NPA Status
            this.fillVaidyaNathaNPAStatus(outputDs, lnStatusConfig,  "#LNSTATUSPRD6");
            // The returned rows carry the IsNpa, NpaDueDt and slab values set by
            // fillVaidyaNathaNPAStatus; rows the classifier passes over keep earlier values.
            return outputDs;
        }

        /// <summary>
        /// Overrides the slab of loans whose latest recovery code from getLastLnRecoveryCodeList is
        /// 'L' or 'U', compared after upper-casing. 'L' gives slab number 7 with ID '#LOSSAC', and
        /// 'U' gives slab number 6 with ID '#UNSECURED'; any other code leaves the row as it was.
        /// Rows are matched by AcmastId against the code row's AcSubId, and only the first match is
        /// changed. Later steps rely on these IDs: fillVaidyaNathaNPAStatus passes over such rows,
        /// and the proforma methods count '#LOSSAC' rows as loss assets.
        /// </summary>
        private void fillLNRecoveryCode(DataSet npaOutPutDs, string loanFilterString, string todate)
        {
            LnNPADB ln = new LnNPADB();
            // The date bound is appended with AND, so loanFilterString must already be a complete
            // condition. Quotes in todate are doubled so that it stays a single string literal,
            // and a null todate becomes an empty literal.
            loanFilterString = loanFilterString + " AND AcActiveState.Dt <='" + (todate ?? string.Empty).Replace("'", "''") + "'";
            DataSet paraDS = ln.getLastLnRecoveryCodeList(loanFilterString);
            DataRow[] codeRows;
            // An empty code list leaves the output table untouched.
            foreach (DataRow dr in paraDS.Tables[0].Rows)
            {
                // Select returns an empty array when no loan row matches, and the length check
                // below then skips that code row.
                codeRows = npaOutPutDs.Tables[0].Select("AcmastId ='" + dr["AcSubId"].ToString() + "'");
                if (codeRows.Length > 0)
                {
                    switch (dr["LnRecoveryCode"].ToString().ToUpper())
                    {
                        case "L":
                            // PRDSLABSLNO receives an integer, while PRDSLABSUBID receives the
                            // same number as a string.
                            codeRows[0]["PRDSLABSLNO"] = 7;
                            codeRows[0]["PRDSLABID"] = "#LOSSAC";
                            codeRows[0]["PRDSLABNAME"] = "LOSS ASSETS";
                            codeRows[0]["PRDSLABSUBID"] = "7";
                            codeRows[0]["PRDSLABSUBNAME"] = "LOSS ASSETS";
                            break;
                        case "U":
                            codeRows[0]["PRDSLABSLNO"] = 6;
                            codeRows[0]["PRDSLABID"] = "#UNSECURED";
                            codeRows[0]["PRDSLABNAME"] = "UNSECURED AMOUNT";
                            codeRows[0]["PRDSLABSUBID"] = "6";
                            codeRows[0]["PRDSLABSUBNAME"] = "UNSECURED AMOUNT";
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// Adds NPA columns and loads the slab transaction that applies on lnStatusUpToDate. If one
        /// exists, it decides an NPA date for each row and whether that date falls before
        /// statusDate. The rule set is chosen by the config value '#CM530': 1 uses the last
        /// principal and interest receipts, 2 uses overdue full instalments, 3 applies a 90-day
        /// credit test to '#LCCL' accounts, and any other value adds the slab interval to Oddt.
        /// When no slab transaction is found, only the columns are added.
        /// </summary>
        public void fillNPAStatus(DataSet outputDs, string statusDate,
            LnStatusConfig lnStatusConfig)
        {
            // Columns.Add throws DuplicateNameException when a column with that name already
            // exists, so this method cannot run twice on the same table.
            outputDs.Tables[0].Columns.Add("NpaSourceDt", typeof(DateTime));
            outputDs.Tables[0].Columns.Add("NpaDt", typeof(DateTime));
            outputDs.Tables[0].Columns.Add("IsNPA", typeof(int));
            // When slab data is found, the loop below sets IsNPA explicitly on every row, so this
            // default matters mainly for rows added afterwards.
            outputDs.Tables[0].Columns["IsNPA"].DefaultValue = (int)0;
            outputDs.Tables[0].Columns.Add("NpaRemark", typeof(string));

            //Get NPA Calculation Base Info
            BusinessRules.PrdSlabTr objPrdSlabTr = new PrdSlabTr();
            // The lookup uses the prdSlabTrID already in the config together with
            // lnStatusUpToDate, which can differ from statusDate; only the first returned row is
            // used.
            DataSet objPrdSlabTrDS = objPrdSlabTr.getTopPrdSlabTrList(lnStatusConfig.prdSlabTrID,
                lnStatusConfig.lnStatusUpToDate);
            // With no slab transaction the method ends here, leaving NpaDt, NpaSourceDt and
            // NpaRemark empty and the slab fields as they were.
            if (objPrdSlabTrDS != null && objPrdSlabTrDS.Tables[0].Rows.Count > 0)
            {
                // statusDate is the cut-off: a row counts as NPA only when its computed NpaDt is
                // strictly earlier than this date.
                DateTime npaDate = DateTime.Parse(statusDate);

                DataRow prdSlabTrRow = objPrdSlabTrDS.Tables[0].Rows[0];
                // One instance is shared across all rows, for fillLoanPeriodSlab and, in mode 3,
                // for the 90-day status query.
                LnStatus objLnStatus = new LnStatus();
                bool isNPA = false;
                DateTime lastRecDt;
                // The next lines read the interval length IntwlPrd and its unit IntwlPrdtype, and
                // replace lnStatusConfig.prdSlabTrID with the resolved row's ID. The caller's
                // config keeps that value, and later calls that receive lnStatusConfig see it.
                DateTime npaDueDate;

                //Npa condition period
                int npaCondiPrd = int.Parse(prdSlabTrRow["IntwlPrd"].ToString());
                //Day/Month/Year
                string npaCondiPrdType = prdSlabTrRow["IntwlPrdtype"].ToString();
                //Npa from Prime/Normal type of loan
                lnStatusConfig.prdSlabTrID = prdSlabTrRow["PrdSlabTrId"].ToString();

                //get Provision percentage for Standard NPA
                DataSet npaBaseOfStandardAssetsDs = objPrdSlabTr.getPrdSlabTrDetListBycondi("PrdSlabTr.PrdSlabTrId ='" + lnStatusConfig.prdSlabTrID + "' AND PrdSlabTrDetALL.PrdSlSubType = 1");
                // Standard provision rates come from the first detail row of sub-type 1 for the
                // resolved slab transaction. Provision1 and Provision2 stay 0 when there is no
                // such row, and they are copied only to rows found not to be NPA.
                decimal stdNormalProvision = 0;
                decimal stdHighProvision = 0;

                if (npaBaseOfStandardAssetsDs != null && npaBaseOfStandardAssetsDs.Tables[0].Rows.Count > 0)
                {
                    stdNormalProvision = decimal.Parse(npaBaseOfStandardAssetsDs.Tables[0].Rows[0]["Provision1"].ToString());
                    stdHighProvision = decimal.Parse(npaBaseOfStandardAssetsDs.Tables[0].Rows[0]["Provision2"].ToString());
                }
                // NPA by Last Receeipt or Int Posted
                BusinessRules.ConfigMast objConfigMast1 = new ConfigMast();
                // The value stored under '#CM530' is cast to int and picks the switch case below.
                // Values 1, 2 and 3 have their own rules, and every other value falls to the
                // default branch.
                int npaNxtPeriosByLastRcptOrIntUpto = (int)objConfigMast1.getConfigNByID("#CM530");
                DateTime upToDateMinus1Year = new DateTime();
                DateTime upToDateMinus2Year = new DateTime();
                // These are the mode 1 thresholds: an interest date more than one year before
                // lnStatusUpToDate, or a principal date more than two years before it.
                // DateTime.Parse throws if lnStatusUpToDate is not a date.
                upToDateMinus1Year = DateTime.Parse(lnStatusConfig.lnStatusUpToDate).AddYears(-1);
                upToDateMinus2Year = DateTime.Parse(lnStatusConfig.lnStatusUpToDate).AddYears(-2);
                String asOnDt;
                String strDt = null;
                String strIntDt = null;
                DataSet locationProperityds = null;
                // Location properties are loaded once, and only for mode 1, because that is the
                // only branch that reads them.
                if (npaNxtPeriosByLastRcptOrIntUpto == 1)
                {
                    BusinessRules.Loc loc = new Loc();
                    locationProperityds = loc.getentityproperty(null);
                }
                // Each row is evaluated on its own and edited in place; all edits are committed
                // together at the end.
                foreach (DataRow drLoanMast in outputDs.Tables[0].Rows)
                {
                    // Resetting here stops the previous row's result from carrying over into this
                    // one.
                    isNPA = false;
                    switch (npaNxtPeriosByLastRcptOrIntUpto)
                    {

                        //Intt payment default like A.B
                        case 1:
                            // When either receipt date is missing and the loan was sanctioned
                            // before the location's book-begin date, the missing dates are taken
                            // from the opening-balance record: LastTranDt for principal and
                            // UptoIntdt for interest. Only null fields are filled, and the filled
                            // values stay in the returned row.
                            if ((drLoanMast.IsNull("LastPrinceRcptDt")) || (drLoanMast.IsNull("LastIntRcptDt")))
                            {
                                // Matches the row's LocId against LocSecId and uses the first
                                // match, so the location table has to contain every LocId in the
                                // loan rows.
                                DataRow[] locRow = locationProperityds.Tables[0].Select("LocSecId ='" + drLoanMast["LocId"] + "'");
                                DateTime strBookBeginDT = DateTime.Parse(locRow[0]["BookBeginDT"].ToString());
                                // Loans sanctioned on or after book-begin have their receipts
                                // recorded after that date, so no opening record is consulted for
                                // them.
                                if (DateTime.Parse(drLoanMast["SancDt"].ToString()) < strBookBeginDT)
                                {
                                    LnOpBal ln = new LnOpBal();
                                    String strOpAcParentId = drLoanMast["AcParentId"].ToString();
                                    String strOpAcIds = drLoanMast["AcmastId"].ToString();
                                    DataSet opDS = ln.getLoanOpStatus(strOpAcParentId, strOpAcIds);
                                    if (opDS != null && opDS.Tables[0].Rows.Count > 0)
                                    {
                                        if (drLoanMast.IsNull("LastPrinceRcptDt"))
                                        {
                                            drLoanMast["LastPrinceRcptDt"] = opDS.Tables[0].Rows[0]["LastTranDt"];
                                        }

                                        if (drLoanMast.IsNull("LastIntRcptDt"))
                                        {
                                            drLoanMast["LastIntRcptDt"] = opDS.Tables[0].Rows[0]["UptoIntdt"];
                                        }
                                    }
                                }
                            }

                            // Missing receipt dates fall back to Oddt, and to an empty string when
                            // Oddt is also null. An empty date then fails the IsNullOrEmpty guards
                            // below.
                            asOnDt = drLoanMast.IsNull("Oddt") ? string.Empty : drLoanMast["Oddt"].ToString();
                            strDt = drLoanMast.IsNull("LastPrinceRcptDt") ? asOnDt : drLoanMast["LastPrinceRcptDt"].ToString();
                            strIntDt = drLoanMast.IsNull("LastIntRcptDt") ? asOnDt : drLoanMast["LastIntRcptDt"].ToString();

                            bool isSameValue;
                            if (!string.IsNullOrEmpty(strIntDt))
                            {
                                // An interest date equal to the sanction date is treated as no
                                // interest receipt at all, and the principal date is used in its
                                // place.
                                isSameValue = DateTime.Parse(strIntDt).Equals(DateTime.Parse(drLoanMast["SancDt"].ToString()));
                            }
                            else
                            {
                                isSameValue = false;
                            }
                            if (isSameValue)
                            {
                                strIntDt = strDt;
                            }

                            // For multi-repayment loans, an interest date more than one year
                            // before the up-to date sets NpaDt to one year and one day after that
                            // date, but only while TotalInt is positive. When TotalInt is zero,
                            // the principal test is not tried because it sits in the else branch.
                            // Example: interest last received 400 days before the up-to date gives
                            // an NpaDt about 34 days before it.
                            if (int.Parse(drLoanMast["ismultirepay"].ToString()) == 1)
                            {
                                if ((!string.IsNullOrEmpty(strIntDt)) && (DateTime.Parse(strIntDt) < upToDateMinus1Year))
                                {
                                    if (decimal.Parse(drLoanMast["TotalInt"].ToString()) > 0)
                                    {
                                        drLoanMast["NpaSourceDt"] = strIntDt;
                                        drLoanMast["NpaDt"] = Common.Utility.CleanDate(DateTime.Parse(strIntDt).AddYears(1).AddDays(1).ToString());
                                        drLoanMast["NpaRemark"] = "Int.Due";
                                    }
                                }
                                else if ((!string.IsNullOrEmpty(strDt)) && (DateTime.Parse(strDt) < upToDateMinus2Year))
                                {
                                    // A principal date more than two years old gives an NpaDt one
                                    // year and one day later. Example: a principal date 800 days
                                    // before the up-to date gives an NpaDt about 434 days before
                                    // it.
                                    drLoanMast["NpaSourceDt"] = strDt;
                                    drLoanMast["NpaDt"] = Common.Utility.CleanDate(DateTime.Parse(strDt).AddYears(1).AddDays(1).ToString());
                                    drLoanMast["NpaRemark"] = "Int.Due";
                                }
                            }
                            else
                            {
                                // Loans without multi-repayment are judged only when Oddt exists
                                // and is before statusDate. Otherwise NpaDt stays empty and the
                                // row ends up standard.
                                if (!drLoanMast.IsNull("Oddt"))
                                {
                                    DateTime oddt = DateTime.Parse(drLoanMast["Oddt"].ToString());
                                    if (oddt < npaDate)
                                    {
                                        // strIntDt and strDt cannot be empty here, because Oddt is
                                        // present as their fallback. A receipt after the overdue
                                        // date moves the starting point: an interest receipt is
                                        // checked first, then a principal receipt, and with
                                        // neither the count starts at Oddt itself.
                                        if (DateTime.Parse(strIntDt) > oddt)
                                        {
                                            drLoanMast["NpaSourceDt"] = strIntDt;
                                            drLoanMast["NpaDt"] = Common.Utility.CleanDate(DateTime.Parse(strIntDt).AddYears(1).AddDays(1).ToString());
                                            drLoanMast["NpaRemark"] = "Int.Due";
                                        }
                                        else if (DateTime.Parse(strDt) > oddt)
                                        {
                                            // NpaSourceDt records Oddt, while NpaDt counts from
                                            // the later principal receipt.
                                            drLoanMast["NpaSourceDt"] = oddt;
                                            drLoanMast["NpaDt"] = Common.Utility.CleanDate(DateTime.Parse(strDt).AddYears(1).AddDays(1).ToString());
                                            drLoanMast["NpaRemark"] = "Principal Due";
                                        }
                                        else
                                        {
                                            drLoanMast["NpaSourceDt"] = oddt;
                                            drLoanMast["NpaDt"] = Common.Utility.CleanDate(oddt.AddYears(1).AddDays(1).ToString());
                                            drLoanMast["NpaRemark"] = "Loan Due";
                                        }
                                    }
                                }
                            }
                            // This is the mode 1 test: an NpaDt strictly before statusDate marks
                            // the row NPA. "Npadt" finds the NpaDt column because DataRow looks up
                            // column names case-insensitively when only one column matches.
                            if (drLoanMast["NpaDt"] != DBNull.Value)
                            {
                                if (DateTime.Parse(drLoanMast["Npadt"].ToString()) < npaDate)
                                {
                                    isNPA = true;
                                }
                            }


                            break;
                        case 2:
                            // In mode 2, NpaDt is FullInstlOddt only when BALFULLINSTALLMENT is at
                            // least 3. With 2 or fewer instalments, or no FullInstlOddt, there is
                            // no NPA date and the row stays standard.
                            if (drLoanMast["FullInstlOddt"] == DBNull.Value)
                            {
                                drLoanMast["NpaDt"] = DBNull.Value;
                            }
                            else
                            {
                                // get no of full installments
                                if (int.Parse(drLoanMast["BALFULLINSTALLMENT"].ToString()) >= 3)
                                {
                                    drLoanMast["NpaDt"] = drLoanMast["FullInstlOddt"];
                                }
                                else
                                {
                                    drLoanMast["NpaDt"] = DBNull.Value;
                                }
                            }
                            if (drLoanMast["NpaDt"] != DBNull.Value)
                            {
                                if (DateTime.Parse(drLoanMast["Npadt"].ToString()) < npaDate)
                                {
                                    isNPA = true;
                                }
                            }
                            // For NPA loans with no next instalment but a last instalment date,
                            // the reported NpaDt is moved to the day after the last instalment.
                            // isNPA has already been decided and is not tested again.
                            if (
                                (isNPA) &&
                                (drLoanMast.IsNull("NEXTINSTDT")) &&
                                    (!drLoanMast.IsNull("LastInstDt"))
                                )
                            {
                                drLoanMast["NpaDt"] = Common.Utility.CleanDate(DateTime.Parse(drLoanMast["LastInstDt"].ToString()).AddDays(1).ToString());
                            }
                            break;

                        // for loan closs
                        case 3:
                            // Mode 3 applies the credit test only to accounts whose AcactID is
                            // '#LCCL'; other accounts use Oddt plus the slab interval.
                            if (drLoanMast["AcactID"].ToString() == "#LCCL")
                            {

                                LoanMast lc = new LoanMast();
                                // The result must be a parseable date, because it is converted to
                                // a string and parsed on the next line.
                                Object lastRcpt = lc.getLastReceiptDt(drLoanMast["acmastid"].ToString(), statusDate);
                                lastRecDt = DateTime.Parse(lastRcpt.ToString());
                                // The 90-day window ends at npaDate. strCrDate, its start, is used
                                // both as the status-query date and in the voucher filter.
                                DateTime asONDt1 = DateTime.Parse(npaDate.ToString()).AddDays(-90);
                                String strCrDate = Common.Utility.CleanDate(asONDt1.ToString());
                                SubAccount subac = new SubAccount();
                                // The credit checks run only when the last receipt is less than 90
                                // days before npaDate. Example: a receipt 30 days before gives a
                                // backDate 60 days after npaDate, so the checks run; a receipt 120
                                // days before skips them and keeps that receipt date.
                                DateTime backDate = lastRecDt.AddDays(90);
                                if (DateTime.Parse(backDate.ToString()) > npaDate)
                                {
                                    //for DCB balance, cheking last 90 days total credit
                                    DataSet lnStatusDtlDs = objLnStatus.getLnStatusALL("LoanViewall.AcMastid = '" + drLoanMast["Acmastid"].ToString() + "'", "#ALL", strCrDate, "1=1", "1=1", lnStatusConfig, "#ALL", Common.Settings.locationInfo.yearStartDt, Common.Settings.locationInfo.bookBeginDT);
                                    // Uses the status as of the window start. When that returns no
                                    // row, lastRecDt stays the last receipt date.
                                    if (lnStatusDtlDs.Tables[0].Rows.Count > 0)
                                    {
                                        //Last 90 days total credit amt
                                        decimal ninetyDaysCredit = objLnStatus.getTotLoanCr(drLoanMast["Acmastid"].ToString(), null, " Vodt>='" + strCrDate.Replace("'", "''") + "'  and Vodt<= '" + (statusDate ?? string.Empty).Replace("'", "''") + "'");
                                        // Demand is current principal demand plus current interest
                                        // demand, taken from the status at the window start.
                                        decimal demand = decimal.Parse(lnStatusDtlDs.Tables[0].Rows[0]["totCurDmd"].ToString()) + decimal.Parse(lnStatusDtlDs.Tables[0].Rows[0]["totintCurDmd"].ToString());
                                        decimal balance = decimal.Parse(lnStatusDtlDs.Tables[0].Rows[0]["Bal"].ToString());
                                        LimitCCL LimitCCL = new LimitCCL();
                                        // The limit in force on statusDate is compared with the
                                        // balance below.
                                        decimal Limitamt = LimitCCL.getCCLLimitAmount(drLoanMast["acmastid"].ToString(), statusDate);

                                        //to check for fully adjustable loan where CCL amt is given.
                                        if (balance > Limitamt && ninetyDaysCredit == 0)
                                        {
                                            // A balance above the limit with no credits in the
                                            // window pins the date to the window start.
                                            lastRecDt = DateTime.Parse(strCrDate.ToString());
                                        }
                                        else
                                        {
                                            // Loads the ledger rows for the window and adds the
                                            // two columns that runningBal is given by name.
                                            DataSet ds1 = subac.getAcSubLedger(strCrDate, statusDate, "#ALL", "#ALL", " voucher.acmastid = voucher.acheadid and  voucher.AcsubID ='" + drLoanMast["acmastid"].ToString() + "'", "billmast.dt ", "2");

                                            DataColumn resultColumn1 = new DataColumn();
                                            resultColumn1.DataType = System.Type.GetType("System.Decimal");
                                            resultColumn1.ColumnName = "Balance";
                                            ds1.Tables[0].Columns.Add(resultColumn1);

                                            DataColumn resultColumn2 = new DataColumn();
                                            resultColumn2.DataType = System.Type.GetType("System.String");
                                            resultColumn2.ColumnName = "DrCr";
                                            ds1.Tables[0].Columns.Add(resultColumn2);
                                            UDF udf = new UDF();
                                            // The starting value is the balance negated, so the
                                            // loop below negates each running Balance back before
                                            // comparing it with the limit.
                                            udf.runningBal(ds1, "Balance", "DrCr", balance * (-1));


                                            // The date defaults to the window start; the branches
                                            // below move it to statusDate when the account is
                                            // within its limit.
                                            lastRecDt = DateTime.Parse(strCrDate.ToString());
                                            //to calculat total no of day while having cash credit amount
                                            //chking in loa or not
                                            if (Limitamt >= balance)
                                            {
                                                // A balance within the limit on statusDate counts as
                                                // regular, so the date moves to statusDate.
                                                lastRecDt = DateTime.Parse(statusDate.ToString());
                                            }
                                            else
                                            {


                                                // Any ledger row whose negated running balance is
                                                // within the limit moves the date to statusDate. The
                                                // loop does not stop early, but no later row can
                                                // move the date back.
                                                foreach (DataRow dr in ds1.Tables[0].Rows)
                                                {
                                                    if (Limitamt >= (decimal.Parse(dr["Balance"].ToString()) * (-1)))
                                                    {
                                                        lastRecDt = DateTime.Parse(statusDate.ToString());
                                                    }
                                                }

                                            }

                                        }

                                        //to ful fill condition like PDPPDPPPP
                                        if (demand > ninetyDaysCredit)
                                        {
                                            // This check runs last, so demand above the window's
                                            // credits overrides every earlier choice and pins the
                                            // date to the window start.
                                            lastRecDt = DateTime.Parse(strCrDate.ToString());
                                        }

                                    }


                                }

                                //user to get the oldest of lastrcvd and loan Od date.
                                //drloanmast["oddt"] contains loan od date.

                                if ((drLoanMast["oddt"] != DBNull.Value) && (lastRecDt > DateTime.Parse(drLoanMast["oddt"].ToString())))
                                {
                                    // lastRecDt is capped at Oddt, so the earlier of the two dates
                                    // is used.
                                    lastRecDt = DateTime.Parse(drLoanMast["oddt"].ToString());
                                }
                                // An interval of 0 makes lastRecDt itself the NPA date.
                                if (npaCondiPrd == 0)
                                {
                                    drLoanMast["npaDt"] = lastRecDt;
                                }
                                else
                                {
                                    // Unit "1" adds months, "2" adds days, and any other value
                                    // adds years. Example: IntwlPrd 90 with unit "2" gives an
                                    // NpaDt 90 days after lastRecDt.
                                    switch (npaCondiPrdType)
                                    {
                                        case "1":
                                            npaDueDate = lastRecDt.AddMonths(npaCondiPrd);
                                            break;
                                        case "2":
                                            npaDueDate = lastRecDt.AddDays(double.Parse(npaCondiPrd.ToString()));
                                            break;
                                        default:
                                            npaDueDate = lastRecDt.AddYears(npaCondiPrd);
                                            break;
                                    }
                                    drLoanMast["NpaDt"] = Common.Utility.CleanDate(npaDueDate.ToString());
                                }
                            }
                            else
                            {
                                // For accounts other than '#LCCL', a missing Oddt means no NPA
                                // date.
                                if (drLoanMast["oddt"] == DBNull.Value)
                                {
                                    drLoanMast["NpaDt"] = DBNull.Value;
                                }
                                else
                                {
                                    lastRecDt = DateTime.Parse(drLoanMast["oddt"].ToString());
                                    if (npaCondiPrd == 0)
                                    {
                                        drLoanMast["npaDt"] = lastRecDt;
                                    }
                                    else
                                    {
                                        switch (npaCondiPrdType)
                                        {
                                            case "1":
                                                npaDueDate = lastRecDt.AddMonths(npaCondiPrd);
                                                break;
                                            case "2":
                                                npaDueDate = lastRecDt.AddDays(double.Parse(npaCondiPrd.ToString()));
                                                break;
                                            default:
                                                npaDueDate = lastRecDt.AddYears(npaCondiPrd);
                                                break;
                                        }
                                        drLoanMast["NpaDt"] = Common.Utility.CleanDate(npaDueDate.ToString());
                                    }
                                }
                            }
                            // The mode 3 test makes the same strict comparison with npaDate.
                            if (drLoanMast["NpaDt"] != DBNull.Value)
                            {
                                if (DateTime.Parse(drLoanMast["Npadt"].ToString()) < npaDate)
                                {
                                    isNPA = true;
                                }
                            }
                            break;
                        default:
                            // The default mode applies the same Oddt-plus-interval rule. Example:
                            // interval 3 with unit "1" puts NpaDt three months after Oddt, and the
                            // row is NPA when that date is before statusDate.
                            if (drLoanMast["oddt"] == DBNull.Value)
                            {
                                drLoanMast["NpaDt"] = DBNull.Value;
                            }
                            else
                            {
                                lastRecDt = DateTime.Parse(drLoanMast["oddt"].ToString());
                                if (npaCondiPrd == 0)
                                {
                                    drLoanMast["npaDt"] = lastRecDt;
                                }
                                else
                                {
                                    switch (npaCondiPrdType)
                                    {
                                        case "1":
                                            npaDueDate = lastRecDt.AddMonths(npaCondiPrd);
                                            break;
                                        case "2":
                                            npaDueDate = lastRecDt.AddDays(double.Parse(npaCondiPrd.ToString()));
                                            break;
                                        default:
                                            npaDueDate = lastRecDt.AddYears(npaCondiPrd);
                                            break;
                                    }
                                    drLoanMast["NpaDt"] = Common.Utility.CleanDate(npaDueDate.ToString());
                                }
                                if (drLoanMast["NpaDt"] != DBNull.Value)
                                {
                                    if (DateTime.Parse(drLoanMast["Npadt"].ToString()) < npaDate)
                                    {
                                        isNPA = true;
                                    }
                                }
                            }
                            break;

                    }
                    // NPA rows first get slab 2, and fillLoanPeriodSlab then refines the slab from
                    // NpaDt and statusDate. Rows that are not NPA get slab 1 and the standard
                    // provision rates, so the table must have Provision1 and Provision2 columns.
                    if (isNPA)
                    {
                        drLoanMast["IsNPA"] = 1;
                        fillSlab(drLoanMast, 2);
                        // NpaDt is passed as its string form, together with the resolved
                        // prdSlabTrID now held in lnStatusConfig.
                        objLnStatus.fillLoanPeriodSlab(drLoanMast, lnStatusConfig, drLoanMast["NpaDt"].ToString(), statusDate);
                    }
                    else
                    {
                        // "IsNpa" resolves to the IsNPA column added above, because the lookup
                        // ignores case when only one column matches.
                        drLoanMast["IsNpa"] = 0;
                        fillSlab(drLoanMast, 1);

                        //change as on 151008
                        drLoanMast["Provision1"] = stdNormalProvision;
                        drLoanMast["Provision2"] = stdHighProvision;
                    }
                }

                //Total of Section


                DataRow[] prdslabrows = outputDs.Tables[0].Select("PRDSLABID IS NULL OR PRDSLABID=''");
                // After the loop, any row whose PRDSLABID is null or empty is forced to standard
                // with IsNpa 0, even if it was marked NPA above.
                if (prdslabrows.Length > 0)
                {
                    foreach (DataRow drLoanMast in prdslabrows)
                    {
                        //no period slabs configured
                        drLoanMast["IsNpa"] = 0;
                        fillSlab(drLoanMast, 1);
                    }
                }
                // Commits all edits so that every row's state becomes Unchanged.
                outputDs.AcceptChanges();
            }
        }

        /// <summary>
        /// Adds IsNpa and NpaDueDt, chooses a slab transaction, and classifies each row against
        /// lnStatusUpToDate. With a null or empty prdSlabTypeID, the transaction is looked up by
        /// lnStatusConfig.prdSlabTrID; otherwise the top transaction of that type on the up-to date
        /// is used. Two config values drive the date tests: '#CM494' gives extraDays, added to most
        /// dates, and '#CM493' gives a count of years used only for CCL loans. If no transaction is
        /// found, only the columns are added.
        /// </summary>
        private void fillVaidyaNathaNPAStatus(DataSet outputDs, LnStatusConfig lnStatusConfig, string prdSlabTypeID)
        {
            // Running this twice on the same table throws, because the columns already exist.
            outputDs.Tables[0].Columns.Add("IsNpa", typeof(int));
            outputDs.Tables[0].Columns["IsNpa"].DefaultValue = (int)0;
            outputDs.Tables[0].Columns.Add("NpaDueDt", typeof(DateTime));

            //Get NPA Calculation Base Info
            BusinessRules.PrdSlabTr objPrdSlabTr = new PrdSlabTr();
            DataSet objPrdSlabTrDS = null;
            if ((prdSlabTypeID == null) || (prdSlabTypeID == string.Empty))
            {
                objPrdSlabTrDS = objPrdSlabTr.getPrdSlabTrList("PrdSlabTrId ='" + lnStatusConfig.prdSlabTrID + "'");
            }
            else
            {
                objPrdSlabTrDS = objPrdSlabTr.getTopPrdSlabTrList(prdSlabTypeID, lnStatusConfig.lnStatusUpToDate);
            }
            // Without a slab transaction, no row is classified and the table is not committed.
            if (objPrdSlabTrDS != null && objPrdSlabTrDS.Tables[0].Rows.Count > 0)
            {
                LnStatus objLnStatus = new LnStatus();
                bool isNPA;
                Object npaDt;
                // DateTime.Parse throws if lnStatusUpToDate is not a date.
                DateTime AsOnDate = DateTime.Parse(lnStatusConfig.lnStatusUpToDate);


                DataRow prdSlabTrRow = objPrdSlabTrDS.Tables[0].Rows[0];

                // NPA by Last Receeipt or Int Posted
                BusinessRules.ConfigMast objConfigMast1 = new ConfigMast();
                int npaNxtPeriosAfterBaseDt = (int)objConfigMast1.getConfigNByID("#CM493");
                int extraDays = (int)objConfigMast1.getConfigNByID("#CM494");

                foreach (DataRow drLoanMast in outputDs.Tables[0].Rows)
                {
                    //if balance is zero then code is assumed as 0
                    if (decimal.Parse(drLoanMast["Bal"].ToString()) == 0)
                    {
                        drLoanMast["PRDSLABID"] = "0";
                        continue;
                    }
                    else if ((drLoanMast["PRDSLABID"].ToString() == "#LOSSAC") || (drLoanMast["PRDSLABID"].ToString() == "#UNSECURED"))
                    {
                        continue;
                    }
                    else if (drLoanMast["AcActId"].ToString() == "#LDL")
                    {
                        // Accounts whose AcActId is '#LDL' are put in slab 1 without any date
                        // test.
                        fillSlab(drLoanMast, 1);
                        continue;
                    }
                    // npaDt stays null unless a rule fires. When one does, it holds the raw cell
                    // value, which may be DBNull.
                    isNPA = false;
                    npaDt = null;

                    // LoanType must parse as an integer. CC and OD share one rule, CCL has
                    // another, and every other type uses the default rule.
                    switch (int.Parse(drLoanMast["LoanType"].ToString()))
                    {
                        case (int)CommonConstants.constLoanType.CC:
                        case (int)CommonConstants.constLoanType.OD:
                            // For CC and OD loans, the first rule that holds wins. Example with
                            // extraDays 90: an OdDt 100 days before the as-on date is NPA from
                            // OdDt; an OdDt 60 days before is not, and the checks below are tried
                            // instead.
                            if ((!drLoanMast.IsNull("oddt")) &&
                                (DateTime.Parse(drLoanMast["OdDt"].ToString()).AddDays(extraDays) < AsOnDate))
                            {
                                isNPA = true;
                                npaDt = drLoanMast["OdDt"];
                            }
                            else
                            {
                                //if Limit Cross Date is not available for old A/Cs, So if Limit Cross is not Over Due, Check Tilldt
                                if ((!drLoanMast.IsNull("LimitCrossedDt")) &&
                                    (DateTime.Parse(drLoanMast["LimitCrossedDt"].ToString()).AddDays(extraDays) < AsOnDate) &&
                                    (decimal.Parse(drLoanMast["Bal"].ToString()) > decimal.Parse(drLoanMast["LimitAmount"].ToString())))
                                {
                                    // A crossed limit counts only while Bal is still above
                                    // LimitAmount.
                                    isNPA = true;
                                    npaDt = drLoanMast["LimitCrossedDt"];
                                }
                                else if ((!drLoanMast.IsNull("TillDt")) &&
                                    (DateTime.Parse(drLoanMast["TillDt"].ToString()).AddDays(extraDays) < AsOnDate))
                                {
                                    // Failing that, an expired TillDt and then an old LastRcptDt
                                    // are tried, each with the same extraDays margin.
                                    isNPA = true;
                                    npaDt = drLoanMast["TillDt"];
                                }
                                else if ((!drLoanMast.IsNull("LastRcptDt")) &&
                                    (DateTime.Parse(drLoanMast["LastRcptDt"].ToString()).AddDays(extraDays) < AsOnDate))
                                {
                                    isNPA = true;
                                    npaDt = drLoanMast["LastRcptDt"];
                                }
                            }
                            break;
                        case (int)CommonConstants.constLoanType.CCL:
                            // For CCL loans, OdDt plus the '#CM493' years must fall before the
                            // as-on date. Example: with a value of 1, an OdDt 13 months old
                            // qualifies.
                            if ((!drLoanMast.IsNull("oddt")) &&
                                (DateTime.Parse(drLoanMast["OdDt"].ToString()).AddYears(npaNxtPeriosAfterBaseDt) < AsOnDate))
                            {
                                isNPA = true;
                                npaDt = drLoanMast["OdDt"];
                            }
                            break;
                        default:
                            // Other loan types test OdDt plus extraDays first, then TillDt plus
                            // extraDays.
                            if ((!drLoanMast.IsNull("ODdt")) &&
                                (DateTime.Parse(drLoanMast["OdDt"].ToString()).AddDays(extraDays) < AsOnDate))
                            {
                                isNPA = true;
                                npaDt = drLoanMast["OdDt"];
                            }
                            else if ((!drLoanMast.IsNull("TillDt")) &&
                                (DateTime.Parse(drLoanMast["TillDt"].ToString()).AddDays(extraDays) < AsOnDate))
                            {
                                //if condition 'A' is not fulfills try NextDueDtAfterLastRcptDt
                                isNPA = true;
                                // The TillDt test fires, but the date recorded is
                                // NextDueDtAfterLastRcptDt. If that cell is DBNull, the row falls
                                // through to standard at the check below.
                                npaDt = drLoanMast["NextDueDtAfterLastRcptDt"];

                            }
                            break;
                    }

                    // All three conditions are needed because npaDt is null when no rule fired and
                    // DBNull when the chosen column was empty.
                    if ((isNPA) && (npaDt != null) && (npaDt != DBNull.Value))
                    {
                        drLoanMast["IsNpa"] = 1;
                        drLoanMast["NpaDueDt"] = npaDt;
                        // IsNpa is already 1, but an NPA date later than the as-on date keeps the
                        // row in slab 1. This can happen when NextDueDtAfterLastRcptDt lies ahead.
                        if (DateTime.Parse(npaDt.ToString()) > AsOnDate)
                        {
                            fillSlab(drLoanMast, 1);
                        }
                        else
                        {
                            //all npa lns to go to slab 2 only as  on 14-10-2008
                            fillSlab(drLoanMast, 2);
                            // After slab 2 is set, fillLoanPeriodSlabByID refines it using the
                            // slab transaction ID, the NPA date and the up-to date.
                            objLnStatus.fillLoanPeriodSlabByID(drLoanMast, prdSlabTrRow["PrdSlabTrId"].ToString(),
                                    npaDt.ToString(), lnStatusConfig.lnStatusUpToDate);
                        }
                    }
                    else
                    {
                        fillSlab(drLoanMast, 1);
                    }

                }
                // Commits the classification so that every row's state becomes Unchanged.
                outputDs.AcceptChanges();
            }
        }

        /// <summary>
        /// Stamps a row with a fixed slab: 1 is STANDARD and 2 is SUB.STANDARD, each with PRDSLABID
        /// equal to the number as a string. PRDSLABSLNO and PRDSLABSUBID take slno for any value,
        /// but the ID and name fields are written only for 1 and 2, the only values passed within
        /// this class.
        /// </summary>
        private void fillSlab(DataRow sourceRow, int slno)
        {
            sourceRow["PRDSLABSLNO"] = slno;
            sourceRow["PRDSLABSUBID"] = slno;
            switch (slno)
            {
                case 1:
                    sourceRow["PRDSLABID"] = "1";
                    sourceRow["PRDSLABNAME"] = "STANDARD";
                    sourceRow["PRDSLABSUBNAME"] = "STANDARD";
                    break;
                case 2:
                    sourceRow["PRDSLABID"] = "2";
                    sourceRow["PRDSLABNAME"] = "SUB.STANDARD";
                    sourceRow["PRDSLABSUBNAME"] = "SUB.STANDARD";
                    break;
            }
        }

        /// <summary>
        /// Turns a classified loan table into a proforma table of counts, amounts, percentages of
        /// total loans and provisions. It first applies recovery-code overrides to the input, then
        /// adds a total row and walks the slab schedule from getPrdSlabTrSheduleSubCategory in
        /// Intcode order. Codes 1 to 5 give the standard assets, the NPA total and three age bands,
        /// each band split into secured and unsecured by LnSecuCode; any other code adds nothing.
        /// It finishes with doubtful secured and unsecured totals, loss assets and a Gross Npa row.
        /// The input needs the columns PrdSlabSubId, PrdSlabID, BAL, LnSecuCode, PROVISION1 and
        /// PROVISION2.
        /// </summary>
        public DataSet getLnNpaProforma(DataSet paraDataSet, string loanFilterString, string todate)
        {
            DataSet npaProformaOutDs = new DataSet();
            //Output Table
            DataTable npaProformaOutDt = new DataTable();

            npaProformaOutDt.Columns.Add("SLABCODE", typeof(int));
            npaProformaOutDt.Columns.Add("PARTICULARS", typeof(string));
            npaProformaOutDt.Columns.Add("TOTACS", typeof(int));
            npaProformaOutDt.Columns.Add("TOTAMOUNT", typeof(decimal));
            npaProformaOutDt.Columns.Add("AMOUNTPRCNT", typeof(decimal));
            npaProformaOutDt.Columns.Add("PROVPRCNT", typeof(decimal));
            npaProformaOutDt.Columns.Add("PROVAMOUNT", typeof(decimal));
            // PROVEDMOUNT is filled only by setProformaRow, with the same value as PROVAMOUNT.
            npaProformaOutDt.Columns.Add("PROVEDMOUNT", typeof(decimal));
            npaProformaOutDt.Columns.Add("ISBOLD", typeof(int));
            npaProformaOutDs.Tables.Add(npaProformaOutDt);
            //fill ln recovery code for all loans
            fillLNRecoveryCode(paraDataSet, loanFilterString, todate);


            // A null or empty input returns the output table with its columns but no rows.
            if (paraDataSet != null && paraDataSet.Tables[0].Rows.Count > 0)
            {
                //Fill Outputs
                Object totAc;
                Object totAm;
                Object provMaxAmt;
                //set var for Sec & unsec amount
                int totalSecuredAc = 0;
                int totalUnSecuredAc = 0;
                int totalDoubtfulAc = 0;
                decimal totalSecuredAmt = 0;
                decimal totalUnSecuredAmt = 0;
                decimal totalDoubtfulAmt = 0;
                decimal totLnAmt = 0;

                //Total of Loans/advances
                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", "1=1");
                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", "1=1");
                // totLnAmt is the denominator for every AMOUNTPRCNT computed below.
                totLnAmt = totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());

                // Heading rows pass 0 as the total-loan amount, so their percentage and provision
                // come out as 0.
                setProformaRow(npaProformaOutDs, (int)0, "Total Loans And Advances", totAc,
                    totAm, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                setProformaRow(npaProformaOutDs, (int)0, "Of Which:", 0, 0, 0,
                    (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                //Get PL Config to fetch Assets
                BusinessRules.PLCodeMast objPLCode = new BusinessRules.PLCodeMast();
                // The schedule excludes '#LNSTSPRD1', and its IntCode values select the cases
                // below.
                DataSet plslabDs = objPLCode.getPrdSlabTrSheduleSubCategory("PlCodeMastId <>'#LNSTSPRD1'");
                DataView paraTableView = plslabDs.Tables[0].DefaultView;
                // Sorting by Intcode makes the output rows follow code order.
                paraTableView.Sort = "Intcode";

                //Fill sec deposit/NonSec Based Condition Logics
                string secConditionStr = "LnSecuCode ='S'";
                // Rows whose LnSecuCode is neither 'S' nor 'U' appear in no secured or unsecured
                // line and are left out of the band totals used for Gross Npa.
                String unSecConditionStr = "LnSecuCode ='U'";
                foreach (DataRowView dr in paraTableView)
                {
                    // Rows are grouped by a PrdSlabSubId equal to the schedule's IntCode.
                    string condiString = "PrdSlabSubId ='" + dr["IntCode"] + "'";
                    switch (dr["IntCode"].ToString().Trim())
                    {
                        case "1":
                            //Total of Std Assets
                            totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString);
                            totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString);
                            // The highest PROVISION1 among the matching rows is used as the
                            // provision percentage for the whole group.
                            provMaxAmt = paraDataSet.Tables[0].Compute("MAX(PROVISION1)", condiString);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.StandardAssets,
                                dr["PLCODENAME"].ToString(), totAc, totAm, provMaxAmt, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.StandardAssets, "Non Performing Assets",
                                0, 0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);

                            break;
                        case "2":
                            // Loss rows are excluded here and counted only in the loss line.
                            condiString += " AND PrdSlabID <>'#LOSSAC'";
                            //Total of Non Performing Asset(Doubtful +Loss)
                            totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString);
                            totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString);
                            // These totals are kept for the Gross Npa row.
                            totalDoubtfulAc = totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                            totalDoubtfulAmt = totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            provMaxAmt = paraDataSet.Tables[0].Compute("MAX(PROVISION1)", condiString);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.DoubtfulAssets,
                                dr["PLCODENAME"].ToString(), totAc, totAm, provMaxAmt, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.DoubtfulAssets,
                                "Doubtful", 0, 0, 0, (int)CommonConstants.NpaProformaRowType.DataRow, 0);
                            break;

                        // Each age band adds a heading row, then a secured line using the highest
                        // PROVISION1 and an unsecured line using the highest PROVISION2, with loss
                        // rows excluded.
                        case "3":
                            //Doubtful
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Upto1Year,
                                            "(1) Up to 1 Year", 0, 0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                            condiString += " AND PrdSlabID <>'#LOSSAC'";

                            totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString +
                                " AND " + secConditionStr);
                            totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                secConditionStr);
                            // Secured and unsecured counts and amounts accumulate across codes 3,
                            // 4 and 5 for the doubtful totals.
                            totalSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                            totalSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            provMaxAmt = paraDataSet.Tables[0].Compute("MAX(PROVISION1)", condiString + " AND " + secConditionStr);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Upto1Year,
                                "(a)Secured", totAc, totAm, provMaxAmt, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);
                            totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                unSecConditionStr);
                            totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                unSecConditionStr);
                            totalUnSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                            totalUnSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            provMaxAmt = paraDataSet.Tables[0].Compute("MAX(PROVISION2)", condiString + " AND " + unSecConditionStr);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Upto1Year,
                                "(b)UnSecured", totAc, totAm, provMaxAmt, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);
                            break;

                        case "4":
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.From1to3Year,
                                "(2) Above 1 year And Up to 3 Year", 0, 0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                            condiString += " AND PrdSlabID <>'#LOSSAC'";

                            totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                secConditionStr);
                            totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                secConditionStr);
                            totalSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                            totalSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            provMaxAmt = paraDataSet.Tables[0].Compute("MAX(PROVISION1)", condiString + " AND " + secConditionStr);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.From1to3Year,
                                "(a)Secured", totAc, totAm, provMaxAmt, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);

                            totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                unSecConditionStr);
                            totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                unSecConditionStr);
                            totalUnSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                            totalUnSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            provMaxAmt = paraDataSet.Tables[0].Compute("MAX(PROVISION2)", condiString + " AND " + unSecConditionStr);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.From1to3Year,
                                "(b)UnSecured", totAc, totAm, provMaxAmt, (int)CommonConstants.NpaProformaRowType.DataRow, totLnAmt);

                            break;

                        case "5":
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Above3Year,
                                "(3) Above 3 years", 0, 0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                            condiString += " AND PrdSlabID <>'#LOSSAC'";

                            totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                secConditionStr);
                            totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                secConditionStr);
                            totalSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                            totalSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            provMaxAmt = paraDataSet.Tables[0].Compute("MAX(PROVISION1)", condiString + " AND " + secConditionStr);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Above3Year,
                                "(a)Secured", totAc, totAm, provMaxAmt, (int)CommonConstants.NpaProformaRowType.DataRow, totLnAmt);

                            totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                unSecConditionStr);
                            totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                unSecConditionStr);
                            totalUnSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                            totalUnSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            provMaxAmt = paraDataSet.Tables[0].Compute("MAX(PROVISION2)", condiString + " AND " + unSecConditionStr);
                            setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Above3Year,
                                "(b)UnSecured", totAc, totAm, provMaxAmt, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);

                            break;

                    }
                }
                //fill total doubtful assets row

                setProformaRow(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.TotalDoubtful,
                    "Total Doubtful Assets", 0, 0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                // The doubtful totals are added directly, so their percentage and provision
                // columns stay DBNull.
                DataRow outputRow = npaProformaOutDs.Tables[0].NewRow();
                outputRow["SLABCODE"] = (int)CommonConstants.NpaProformaRow.DoubtfulSecured;
                outputRow["PARTICULARS"] = "(a)Secured";
                outputRow["TOTACS"] = totalSecuredAc;
                outputRow["TOTAMOUNT"] = totalSecuredAmt;
                npaProformaOutDs.Tables[0].Rows.Add(outputRow);

                outputRow = npaProformaOutDs.Tables[0].NewRow();
                outputRow["SLABCODE"] = (int)CommonConstants.NpaProformaRow.DoubtfulUnSecured;
                outputRow["PARTICULARS"] = "(b)UnSecured";
                outputRow["TOTACS"] = totalUnSecuredAc;
                outputRow["TOTAMOUNT"] = totalUnSecuredAmt;
                npaProformaOutDs.Tables[0].Rows.Add(outputRow);

                //set Loss Items
                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", "PrdSlabID = '#LOSSAC'");
                // The loss line takes every '#LOSSAC' row, whatever its sub-slab.
                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", "PrdSlabID = '#LOSSAC'");
                outputRow = npaProformaOutDs.Tables[0].NewRow();
                outputRow["SLABCODE"] = (int)CommonConstants.NpaProformaRow.LossAssets;
                outputRow["PARTICULARS"] = "9.Loss Assets";
                outputRow["TOTACS"] = totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                decimal lossAmt = totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                outputRow["TOTAMOUNT"] = lossAmt;
                // The percentage is set only for a positive loss amount; otherwise it stays
                // DBNull.
                if (lossAmt > 0)
                {
                    outputRow["AMOUNTPRCNT"] = (lossAmt * 100) / totLnAmt;
                }
                // Provision is 100 percent, so PROVAMOUNT equals TOTAMOUNT.
                outputRow["PROVPRCNT"] = 100;
                outputRow["PROVAMOUNT"] = outputRow["TOTAMOUNT"];
                outputRow["IsBold"] = (int)CommonConstants.NpaProformaRowType.TotalRow;
                npaProformaOutDs.Tables[0].Rows.Add(outputRow);
                // 220608 while calc Gross NPA 9.Loss is not adding upto totalDoubtful hence ++
                outputRow = npaProformaOutDs.Tables[0].NewRow();
                // Taking the loss line's slab code plus one places this row after the loss line.
                outputRow["SLABCODE"] = (int)CommonConstants.NpaProformaRow.LossAssets + 1;
                outputRow["PARTICULARS"] = "Gross Npa";
                // Gross Npa adds the code-2 total, the secured and unsecured band totals and the
                // loss count. Example: 4 accounts in code 2, 3 secured and 2 unsecured in the
                // bands, and 1 loss account give 10.
                outputRow["TOTACS"] = (totalDoubtfulAc + totalSecuredAc + totalUnSecuredAc + (totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString())));
                outputRow["TOTAMOUNT"] = (totalDoubtfulAmt + totalSecuredAmt + totalUnSecuredAmt + (totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString())));
                outputRow["PROVPRCNT"] = 0;
                outputRow["PROVAMOUNT"] = 0;
                outputRow["IsBold"] = (int)CommonConstants.NpaProformaRowType.TotalRow;
                npaProformaOutDs.Tables[0].Rows.Add(outputRow);
            }
            // The same new DataSet is returned whether or not rows were added.
            return npaProformaOutDs;
        }

        /// <summary>
        /// Produces the same report layout as getLnNpaProforma, but without a PROVEDMOUNT column.
        /// Secured and unsecured are decided by AcParentID appearing in the account lists that
        /// getRepItemDetList returns for '#167' and '#168'. Provision percentages are fixed by slab
        /// code in setProformaRowold instead of being read from PROVISION1 and PROVISION2.
        /// </summary>
        public DataSet getLnNpaProformaold(DataSet paraDataSet, string loanFilterString, string todate)
        {
            DataSet npaProformaOutDs = new DataSet();
            //Output Table
            DataTable npaProformaOutDt = new DataTable();

            npaProformaOutDt.Columns.Add("SLABCODE", typeof(int));
            npaProformaOutDt.Columns.Add("PARTICULARS", typeof(string));
            npaProformaOutDt.Columns.Add("TOTACS", typeof(int));
            npaProformaOutDt.Columns.Add("TOTAMOUNT", typeof(decimal));
            npaProformaOutDt.Columns.Add("AMOUNTPRCNT", typeof(decimal));
            npaProformaOutDt.Columns.Add("PROVPRCNT", typeof(decimal));
            npaProformaOutDt.Columns.Add("PROVAMOUNT", typeof(decimal));
            npaProformaOutDt.Columns.Add("ISBOLD", typeof(int));
            npaProformaOutDs.Tables.Add(npaProformaOutDt);
            //fill ln recovery code for all loans
            fillLNRecoveryCode(paraDataSet, loanFilterString, todate);


            if (paraDataSet != null && paraDataSet.Tables[0].Rows.Count > 0)
            {
                //Fill Outputs
                Object totAc;
                Object totAm;
                //set var for Sec & unsec amount
                int totalSecuredAc = 0;
                int totalUnSecuredAc = 0;
                int totalDoubtfulAc = 0;
                decimal totalSecuredAmt = 0;
                decimal totalUnSecuredAmt = 0;
                decimal totalDoubtfulAmt = 0;
                decimal totLnAmt = 0;
                //Total of Loans/advances
                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", "1=1");
                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", "1=1");
                totLnAmt = totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());

                setProformaRowold(npaProformaOutDs, (int)0, "Total Loans And Advances", totAc,
                    totAm, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                setProformaRowold(npaProformaOutDs, (int)0, "Of Which:", 0, 0,
                    (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                //Get PL Config to fetch Assets
                BusinessRules.PLCodeMast objPLCode = new BusinessRules.PLCodeMast();
                DataSet plslabDs = objPLCode.getPrdSlabTrSheduleSubCategory("PlCodeMastId <>'#LNSTSPRD1'");
                DataView paraTableView = plslabDs.Tables[0].DefaultView;
                paraTableView.Sort = "Intcode";

                string condiString;
                LnNPADB lnNPADb = new LnNPADB();
                // Builds "AcParentID IN(...)" from the first list, wrapping each AcmastId in
                // single quotes and joining them with commas. With no rows, fd stays null and
                // every secured line reports 0.
                DataSet repitDs = lnNPADb.getRepItemDetList("#167");
                string fd = null;
                foreach (DataRow drRepitDt in repitDs.Tables[0].Rows)
                {
                    if (fd == null)
                    {
                        fd = "'" + drRepitDt["AcmastId"] + "'";
                    }
                    else
                    {
                        fd = fd + ",'" + drRepitDt["AcmastId"] + "'";
                    }
                }
                if (fd != null)
                {
                    fd = "AcParentID IN(" + fd + ")";
                }


                // Builds the same kind of filter from the '#168' list for the unsecured lines.
                DataSet repitDs1 = lnNPADb.getRepItemDetList("#168");
                string fd1 = null;
                foreach (DataRow drRepitDt in repitDs1.Tables[0].Rows)
                {
                    if (fd1 == null)
                    {
                        fd1 = "'" + drRepitDt["AcmastId"] + "'";
                    }
                    else
                    {
                        fd1 = fd1 + ",'" + drRepitDt["AcmastId"] + "'";
                    }
                }
                if (fd1 != null)
                {
                    fd1 = "AcParentID IN(" + fd1 + ")";
                }


                foreach (DataRowView drPlCode in plslabDs.Tables[0].DefaultView)
                {
                    condiString = "PrdSlabSubId ='" + drPlCode["IntCode"] +
                        "'";
                    string intCode = drPlCode["IntCode"].ToString().Trim();
                    // Every code except 1 excludes loss rows.
                    if (intCode != "1")
                    {
                        condiString = condiString + " AND PrdSlabID <>'#LOSSAC'";
                    }
                    // Totals are computed here only for codes 1 and 2; codes 3 to 5 compute their
                    // own filtered totals inside their branches.
                    if ((intCode == "1") || (intCode == "2"))
                    {
                        totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString);
                        totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString);
                    }
                    switch (intCode)
                    {
                        case "1":
                            //Total of Std Assets
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.StandardAssets,
                                drPlCode["PLCODENAME"].ToString(), totAc, totAm, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.StandardAssets, "Non Performing Assets",
                                0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                            break;
                        case "2":
                            //Total of Non Performing Asset(Doubtful +Loss)
                            totalDoubtfulAc = totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                            totalDoubtfulAmt = totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.DoubtfulAssets,
                                drPlCode["PLCODENAME"].ToString(), totAc, totAm, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);
                            //Total of Non Performing Asset(Doubtful +Loss)
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.DoubtfulAssets,
                                "Doubtful", 0, 0, 0, 0);
                            break;

                        //get No of Ac in Secured and UnSecured
                        case "3":
                            //Doubtful
                            //Total of Up to 1 yr doubtful assets
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Upto1Year,
                                "(1) Up to 1 Year", 0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);

                            // Without a secured list, the band reports 0 accounts and amount 0,
                            // and nothing is added to the totals.
                            if (fd == null)
                            {
                                totAc = 0;
                                totAm = 0;
                            }
                            else
                            {
                                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                    fd);
                                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                    fd);
                                totalSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                                totalSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            }
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Upto1Year,
                                "(a)Secured", totAc, totAm, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);

                            if (fd1 == null)
                            {
                                totAc = 0;
                                totAm = 0;
                            }
                            else
                            {
                                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                    fd1);
                                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                    fd1);
                                totalUnSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                                totalUnSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            }
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Upto1Year,
                                "(b)UnSecured", totAc, totAm, (int)CommonConstants.NpaProformaRowType.DataRow, totLnAmt);
                            break;

                        case "4":
                            //1-3 Yrs
                            //Total of 1-3 yr doubtful assets
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.From1to3Year,
                                "(2) Above 1 year And Up to 3 Year", 0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);

                            if (fd == null)
                            {
                                totAc = 0;
                                totAm = 0;
                            }
                            else
                            {
                                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                    fd);
                                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                    fd);
                                totalSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                                totalSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            }
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.From1to3Year,
                                "(a)Secured", totAc, totAm, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);

                            if (fd1 == null)
                            {
                                totAc = 0;
                                totAm = 0;
                            }
                            else
                            {
                                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                    fd1);
                                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                    fd1);
                                totalUnSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                                totalUnSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            }
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.From1to3Year,
                                "(b)UnSecured", totAc, totAm, (int)CommonConstants.NpaProformaRowType.DataRow, totLnAmt);

                            break;

                        case "5":
                            // above 3 YRS
                            //Total of  > 3 yr doubtful assets
                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Above3Year,
                                "(3) Above 3 years", 0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);

                            if (fd == null)
                            {
                                totAc = 0;
                                totAm = 0;
                            }
                            else
                            {
                                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                    fd);
                                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                    fd);
                                totalSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                                totalSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            }

                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Above3Year,
                                "(a)Secured", totAc, totAm, (int)CommonConstants.NpaProformaRowType.DataRow, totLnAmt);

                            if (fd1 == null)
                            {
                                totAc = 0;
                                totAm = 0;
                            }
                            else
                            {
                                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", condiString + " AND " +
                                    fd1);
                                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", condiString + " AND " +
                                    fd1);
                                totalUnSecuredAc += totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                                totalUnSecuredAmt += totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                            }

                            setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.Above3Year,
                                "(b)UnSecured", totAc, totAm, (int)CommonConstants.NpaProformaRowType.DataRow,
                                totLnAmt);

                            break;

                    }
                }

                setProformaRowold(npaProformaOutDs, (int)CommonConstants.NpaProformaRow.TotalDoubtful,
                    "Total Doubtful Assets", 0, 0, (int)CommonConstants.NpaProformaRowType.TotalRow, 0);
                DataRow outputRow = npaProformaOutDs.Tables[0].NewRow();
                outputRow["SLABCODE"] = (int)CommonConstants.NpaProformaRow.DoubtfulSecured;
                outputRow["PARTICULARS"] = "(a)Secured";
                outputRow["TOTACS"] = totalSecuredAc;
                outputRow["TOTAMOUNT"] = totalSecuredAmt;
                npaProformaOutDs.Tables[0].Rows.Add(outputRow);

                outputRow = npaProformaOutDs.Tables[0].NewRow();
                outputRow["SLABCODE"] = (int)CommonConstants.NpaProformaRow.DoubtfulUnSecured;
                outputRow["PARTICULARS"] = "(b)UnSecured";
                outputRow["TOTACS"] = totalUnSecuredAc;
                outputRow["TOTAMOUNT"] = totalUnSecuredAmt;
                npaProformaOutDs.Tables[0].Rows.Add(outputRow);

                //set Loss Items
                totAc = paraDataSet.Tables[0].Compute("COUNT(BAL)", "PrdSlabID = '#LOSSAC'");
                totAm = paraDataSet.Tables[0].Compute("SUM(BAL)", "PrdSlabID = '#LOSSAC'");
                outputRow = npaProformaOutDs.Tables[0].NewRow();
                outputRow["SLABCODE"] = (int)CommonConstants.NpaProformaRow.LossAssets;
                outputRow["PARTICULARS"] = "9.Loss Assets";
                outputRow["TOTACS"] = totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString());
                decimal lossAmt = totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString());
                outputRow["TOTAMOUNT"] = lossAmt;
                if (lossAmt > 0)
                {
                    outputRow["AMOUNTPRCNT"] = (lossAmt * 100) / totLnAmt;
                }
                outputRow["PROVPRCNT"] = 100;
                outputRow["PROVAMOUNT"] = outputRow["TOTAMOUNT"];
                outputRow["IsBold"] = (int)CommonConstants.NpaProformaRowType.TotalRow;
                npaProformaOutDs.Tables[0].Rows.Add(outputRow);
                // 220608 while calc Gross NPA 9.Loss is not adding upto totalDoubtful hence ++
                outputRow = npaProformaOutDs.Tables[0].NewRow();
                outputRow["SLABCODE"] = (int)CommonConstants.NpaProformaRow.LossAssets + 1;
                outputRow["PARTICULARS"] = "Gross Npa";
                outputRow["TOTACS"] = (totalDoubtfulAc + totalSecuredAc + totalUnSecuredAc + (totAc == DBNull.Value ? 0 : int.Parse(totAc.ToString())));
                outputRow["TOTAMOUNT"] = (totalDoubtfulAmt + totalSecuredAmt + totalUnSecuredAmt + (totAm == DBNull.Value ? 0 : decimal.Parse(totAm.ToString())));
                outputRow["PROVPRCNT"] = 0;
                outputRow["PROVAMOUNT"] = 0;
                outputRow["IsBold"] = (int)CommonConstants.NpaProformaRowType.TotalRow;
                npaProformaOutDs.Tables[0].Rows.Add(outputRow);
            }
            return npaProformaOutDs;
        }

        /// <summary>
        /// Adds one proforma row. The provision percentage comes from objProvPercent, with DBNull
        /// counting as 0, and the provision is amount times percentage divided by 100, computed
        /// only for slab codes 1 to 5 and a nonzero amount. AMOUNTPRCNT is amount times 100 divided
        /// by totLnAmount when both are nonzero. Example: an amount of 200000, a percentage of 0.4
        /// and total loans of 1000000 give a provision of 800 and a share of 20.
        /// </summary>
        private void setProformaRow(DataSet paraProformaDs, int paraSlabCode,
            string paraParticulars, Object objTotAc,
            Object objTotAmt, Object objProvPercent, int isBold, decimal totLnAmount)
        {
            DataRow tmpDr = paraProformaDs.Tables[0].NewRow();
            tmpDr["SLABCODE"] = paraSlabCode;
            tmpDr["PARTICULARS"] = paraParticulars;
            tmpDr["TOTACS"] = objTotAc;
            tmpDr["TOTAMOUNT"] = objTotAmt;
            tmpDr["IsBold"] = isBold;


            decimal provisionAmount = 0;
            decimal percentAssetAsParOnTotalLn = 0;
            decimal totAmount = objTotAmt == DBNull.Value ? 0 : decimal.Parse(objTotAmt.ToString());

            // The percentage is parsed as a double and cast to decimal for the multiplication.
            // PROVPRCNT is written even when the amount is zero.
            double provisionPercent = (objProvPercent == DBNull.Value ? 0 : double.Parse(objProvPercent.ToString()));
            if (totAmount != 0)
            {
                switch (paraSlabCode)
                {
                    case 1:
                        provisionAmount = (totAmount * (decimal)provisionPercent) / 100;
                        break;
                    case 2:
                        provisionAmount = (totAmount * (decimal)provisionPercent) / 100;
                        break;
                    case 3:
                        provisionAmount = (totAmount * (decimal)provisionPercent) / 100;
                        break;
                    case 4:
                        provisionAmount = (totAmount * (decimal)provisionPercent) / 100;
                        break;
                    case 5:
                        provisionAmount = (totAmount * (decimal)provisionPercent) / 100;
                        break;
                }
                if (totLnAmount != 0)
                {
                    percentAssetAsParOnTotalLn = (totAmount * 100) / totLnAmount;
                }
            }

            tmpDr["AMOUNTPRCNT"] = percentAssetAsParOnTotalLn;
            tmpDr["PROVPRCNT"] = provisionPercent;
            tmpDr["PROVAMOUNT"] = provisionAmount;
            tmpDr["PROVEDMOUNT"] = provisionAmount;
            paraProformaDs.Tables[0].Rows.Add(tmpDr);

        }

        /// <summary>
        /// Works like setProformaRow, but the percentage depends only on the slab code: 1 gives
        /// 0.25, 2 gives 10, 3 gives 20, 4 gives 30, and 5 gives 100, where the provision is the
        /// whole amount. Other codes, or a zero amount, leave both percentage and provision at 0.
        /// Example: an amount of 5000 with code 3 gives a provision of 1000 and a PROVPRCNT of 20.
        /// </summary>
        private void setProformaRowold(DataSet paraProformaDs, int paraSlabCode,
            string paraParticulars, Object objTotAc,
            Object objTotAmt, int isBold, decimal totLnAmount)
        {
            DataRow tmpDr = paraProformaDs.Tables[0].NewRow();
            tmpDr["SLABCODE"] = paraSlabCode;
            tmpDr["PARTICULARS"] = paraParticulars;
            tmpDr["TOTACS"] = objTotAc;
            tmpDr["TOTAMOUNT"] = objTotAmt;
            tmpDr["IsBold"] = isBold;


            decimal provision = 0;
            decimal percentAssetAsParOnTotalLn = 0;
            double provisionPercent = 0;
            decimal totAmount = objTotAmt == DBNull.Value ? 0 : decimal.Parse(objTotAmt.ToString());
            if (totAmount != 0)
            {
                switch (paraSlabCode)
                {
                    case 1:
                        provisionPercent = 0.25;
                        provision = (totAmount * (decimal)provisionPercent) / 100;
                        break;
                    case 2:
                        provisionPercent = 10;
                        provision = (totAmount * (decimal)provisionPercent) / 100;
                        break;
                    case 3:
                        provisionPercent = 20;
                        provision = (totAmount * (decimal)provisionPercent) / 100;
                        break;
                    case 4:
                        provisionPercent = 30;
                        provision = (totAmount * (decimal)provisionPercent) / 100;
                        break;
                    case 5:
                        provisionPercent = 100;
                        provision = totAmount;
                        break;
                }
                if (totLnAmount != 0)
                {
                    percentAssetAsParOnTotalLn = (totAmount * 100) / totLnAmount;
                }
            }

            tmpDr["AMOUNTPRCNT"] = percentAssetAsParOnTotalLn;
            tmpDr["PROVPRCNT"] = provisionPercent;
            tmpDr["PROVAMOUNT"] = provision;
            paraProformaDs.Tables[0].Rows.Add(tmpDr);

        }

        /// <summary>
        /// Builds a DCB status for the loans matched by filterString and then classifies them. The
        /// order matters: slab fields are added, recovery codes written, balances filled, DCB
        /// columns appended for lnDcbFromDate to lnDcbToDate, and only then does
        /// fillVaidyaNathaNPAStatus run. Because it passes a null slab type, the slab transaction
        /// is looked up by the prdSlabTrID the caller supplies in lnStatusConfig.
        /// </summary>
        public DataSet getNonRBINpaWithDCBList(string filterString, string orderString, LnStatusConfig lnStatusConfig, string strLocID,
             string yrStartDt, string bookBeginDT)
        {
            LoanMast LoanMast = new LoanMast();
            // The master query takes lnStatusUpToDate as its status date and lnDcbFromDate as the
            // start of the period.
            DataSet outputDs = LoanMast.getLoanMastStatusForDCBWithNPAByCondi(filterString, lnStatusConfig.lnStatusUpToDate, lnStatusConfig.lnDcbFromDate, orderString, lnStatusConfig, yrStartDt);
            LnStatus objLnDcbStatus = new LnStatus();
            objLnDcbStatus.addPeriodSlabFields(outputDs.Tables[0]);

            //fill ln recovery code for all loans
            fillLNRecoveryCode(outputDs, filterString, lnStatusConfig.lnStatusUpToDate);

            //Fill DCB Balance
            objLnDcbStatus.fillLoanStatus(outputDs, lnStatusConfig, strLocID, bookBeginDT);

            //Fill LnDcb
            LnDcB objLnDcB = new LnDcB();
            //append 4 cols MtdDemand,MtdRcvpt,FtdDemand,FtdRecpt
            objLnDcB.fillDCBStatus(outputDs, lnStatusConfig.lnDcbFromDate, lnStatusConfig.lnDcbToDate);


            //Fill NPA Status
            LnNpa npaObj = new LnNpa();
            // A separate LnNpa instance is used here; because the class has no fields, this
            // behaves the same as calling the method on the current instance.
            npaObj.fillVaidyaNathaNPAStatus(outputDs, lnStatusConfig, null);

            return outputDs;
        }

    }
}
