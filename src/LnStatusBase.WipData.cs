/*
 * Merges a loan's source resultsets into one working table, wipDataSet.Tables[0], which holds a
 * row per date. Each method walks its source rows and uses Select to find the working row whose Dt
 * equals the cleaned source date. It reuses the first match, or adds a new row carrying the
 * account identifiers. It then adds to or overwrites its own group of columns: principal, subsidy,
 * repayment schedule, interest rates, interest transactions or other charges. DBNull amounts are
 * read as zero when summing, and changes are committed with AcceptChanges. Several methods write
 * the same columns, notably RepayAmount, RShdlAdj and RpaybleAmt, so the order in which they are
 * called changes the result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Inventory;
using Common;
using DataAccess;

namespace Loan
{
    /// <summary>
    /// Used to generate loan data into temporary WipTables
    /// </summary>
    public abstract partial class LnStatusBase
    {
        /// <summary>
        /// Inserts or Updates into WtpTables.dtLnIntData
        /// </summary>
        /// <param name="wipDataSet">WipDataSet dataSet to be updated</param>
        /// <param name="princeDs">Principal transactions, one row per effective date</param>
        /// <param name="acactID">must be supplied to avoid inconsistencies in Loan</param>
        /// <param name="intTrToPrinceODDtType">must be supplied to avoid inconsistencies in Loan</param>
        private void insertOrUpdatePrincipleData(ref DataSet wipDataSet, DataSet princeDs,
            string acactID, int intTrToPrinceODDtType)
        {
            // Each principal row's Dr and Cr are added onto PrDr and PrCr of the WIP row for its
            // EffectDt, then split into disbursed and repaid amounts by account side; rows with a
            // nonzero TrIntPrince also feed TrAmount and the repayment fields. Amounts accumulate,
            // so several principal rows with the same date end up summed in one WIP row.
            DataRow dr;
            DataRow[] drArr;
            decimal wtpPrcpDr = 0, wtpPrcpCr = 0;
            decimal wtpDisPAmt = 0, wtpRepaidAmt = 0;
            decimal fundPrinceDr = 0, fundPrinceCr = 0, fundTrAmount = 0;

            foreach (DataRow prinDr in princeDs.Tables[0].Rows)
            {
                // The filter is built from the cleaned date text and only the first matching row
                // is used; a second row with the same date would never receive these amounts.
                drArr = wipDataSet.Tables[0].Select("Dt ='"
                    + Utility.CleanDate(prinDr["EffectDt"].ToString()) + "'");

                if (drArr.Length > 0)
                {
                    dr = drArr[0];
                }
                else
                {
                    // A new row takes its account identifiers and TillDt from the principal row
                    // itself; its amount columns start at their defaults and are read as zero
                    // below when DBNull.
                    dr = wipDataSet.Tables[0].NewRow();

                    dr["AcSuperId"] = prinDr["ACSuperId"];
                    dr["AcActId"] = prinDr["AcActId"];
                    dr["AcMastID"] = prinDr["AcmastId"];
                    dr["AcSubId"] = prinDr["AcSubId"];
                    dr["DT"] = prinDr["EffectDt"];
                    dr["TillDt"] = prinDr["TillDt"];

                    wipDataSet.Tables[0].Rows.Add(dr);
                }
                // DBNull in the WIP row or in the source row reads as 0, so a freshly added row
                // starts each total from zero; any non-null value must be text that decimal.Parse
                // accepts.
                wtpPrcpDr = dr["PrDr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["PrDr"].ToString());
                wtpPrcpCr = dr["PrCr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["PrCr"].ToString());
                wtpDisPAmt = dr["DisPAmt"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["DisPAmt"].ToString());
                wtpRepaidAmt = dr["RepaidAmt"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["RepaidAmt"].ToString());
                fundPrinceDr = prinDr["Dr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(prinDr["Dr"].ToString());
                fundPrinceCr = prinDr["Cr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(prinDr["Cr"].ToString());

                // Worked example: a row already holding PrDr 100 that meets a principal row with
                // Dr 50 ends with PrDr 150.
                dr["PrDr"] = wtpPrcpDr + fundPrinceDr;
                dr["PrCr"] = wtpPrcpCr + fundPrinceCr;
                // Only the first nonzero TrIntPrince seen for a date is kept, and later rows for
                // that date do not replace it. This int.Parse needs the WIP column to already hold
                // a number, since DBNull converts to an empty string, which int.Parse rejects.
                if (int.Parse(dr["TrIntPrince"].ToString()) == 0)
                {
                    dr["TrIntPrince"] = prinDr["TrIntPrince"];
                }

                // On a #ACMASLOANSBORROWINGS account the credit side counts as disbursed and the
                // debit side as repaid; for any other AcSuperId the sides swap, so Dr 0 and Cr 500
                // adds 500 to DisPAmt here but 500 to RepaidAmt in the else branch.
                if (prinDr["AcSuperId"].ToString().ToUpper() == "#ACMASLOANSBORROWINGS")
                {
                    dr["DisPAmt"] = wtpDisPAmt + fundPrinceCr;
                    dr["RepaidAmt"] = wtpRepaidAmt + fundPrinceDr;
                    // fundTrAmount is set only in these nonzero TrIntPrince branches, and the
                    // repayment block below runs only under the same condition, so it always uses
                    // the current row's amount rather than one left from an earlier iteration.
                    if (int.Parse(prinDr["TrIntPrince"].ToString()) != 0)
                    {
                        fundTrAmount = fundPrinceCr;
                        dr["TrAmount"] = decimal.Parse(dr["TrAmount"].ToString()) + fundPrinceCr;
                    }
                }
                else
                {
                    dr["DisPAmt"] = wtpDisPAmt + fundPrinceDr;
                    dr["RepaidAmt"] = wtpRepaidAmt + fundPrinceCr;
                    if (int.Parse(prinDr["TrIntPrince"].ToString()) != 0)
                    {
                        fundTrAmount = fundPrinceDr;
                        dr["TrAmount"] = decimal.Parse(dr["TrAmount"].ToString()) + fundPrinceDr;
                    }
                }

                // Accounts #LCCL and #LBCCL skip this step, so principal transfers never touch
                // their repayment fields.
                if (acactID != "#LCCL" && acactID != "#LBCCL"
                    && int.Parse(prinDr["TrIntPrince"].ToString()) != 0)
                {
                    dr["RepayDt"] = dr["Dt"];
                    // Adds this posting's transferred amount to RepayAmount rather than replacing
                    // it, so repayment amounts already loaded for this date are kept.
                    dr["RepayAmount"] = decimal.Parse(dr["RepayAmount"].ToString()) +
                        fundTrAmount;

                    // With intTrToPrinceODDtType 1 only RepayDt and RepayAmount change; any other
                    // value also books the transfer as a schedule adjustment.
                    if (intTrToPrinceODDtType != 1)
                    {
                        dr["RShdlAdj"] =
                                decimal.Parse(dr["RShdlAdj"].ToString()) +
                                fundTrAmount;
                        // RpaybleAmt is recomputed as schedule plus adjustment, for example
                        // RShdlAmt 1000 with RShdlAdj raised from 0 to 200 gives 1200; RShdlAmt
                        // must already hold a number here.
                        dr["RpaybleAmt"] = decimal.Parse(dr["RShdlAmt"].ToString()) +
                            decimal.Parse(dr["RShdlAdj"].ToString());
                    }
                }
            }

            // AcceptChanges marks every row in the dataset as unchanged, including those added
            // above, so RowState no longer shows what this call inserted or modified.
            wipDataSet.AcceptChanges();
        }

        /// <summary>
        /// Same merge as insertOrUpdatePrincipleData, keyed and settled differently: the lookup
        /// also matches TrIntPrince, TrIntPrince is always overwritten, RepayAmount is set to the
        /// row's running TrAmount instead of being added to, and the schedule amount is cleared so
        /// that RpaybleAmt equals the adjustment alone.
        /// </summary>
        private void insertOrUpdatePrincipleDataold(ref DataSet wipDataSet, DataSet princeDs,
    string acactID, int intTrToPrinceODDtType)
        {
            DataRow dr;
            DataRow[] drArr;
            decimal wtpPrcpDr = 0, wtpPrcpCr = 0;
            decimal wtpDisPAmt = 0, wtpRepaidAmt = 0;
            decimal fundPrinceDr = 0, fundPrinceCr = 0;

            foreach (DataRow prinDr in princeDs.Tables[0].Rows)
            {
                // Adding trintprince to the filter keeps rows that share a date but differ in
                // TrIntPrince apart, so one date can get several WIP rows here; the value is
                // pasted unquoted and so must be numeric text.
                drArr = wipDataSet.Tables[0].Select("Dt ='"
                    + Utility.CleanDate(prinDr["EffectDt"].ToString()) + "' and trintprince = " + prinDr["trintprince"]);

                if (drArr.Length > 0)
                {
                    dr = drArr[0];
                }
                else
                {
                    dr = wipDataSet.Tables[0].NewRow();

                    dr["AcSuperId"] = prinDr["ACSuperId"];
                    dr["AcActId"] = prinDr["AcActId"];
                    dr["AcMastID"] = prinDr["AcmastId"];
                    dr["AcSubId"] = prinDr["AcSubId"];
                    dr["DT"] = prinDr["EffectDt"];
                    dr["TillDt"] = prinDr["TillDt"];

                    wipDataSet.Tables[0].Rows.Add(dr);
                }
                wtpPrcpDr = dr["PrDr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["PrDr"].ToString());
                wtpPrcpCr = dr["PrCr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["PrCr"].ToString());
                wtpDisPAmt = dr["DisPAmt"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["DisPAmt"].ToString());
                wtpRepaidAmt = dr["RepaidAmt"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["RepaidAmt"].ToString());
                fundPrinceDr = prinDr["Dr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(prinDr["Dr"].ToString());
                fundPrinceCr = prinDr["Cr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(prinDr["Cr"].ToString());

                dr["PrDr"] = wtpPrcpDr + fundPrinceDr;
                dr["PrCr"] = wtpPrcpCr + fundPrinceCr;
                dr["TrIntPrince"] = prinDr["TrIntPrince"];

                if (prinDr["AcSuperId"].ToString().ToUpper() == "#ACMASLOANSBORROWINGS")
                {
                    dr["DisPAmt"] = wtpDisPAmt + fundPrinceCr;
                    dr["RepaidAmt"] = wtpRepaidAmt + fundPrinceDr;
                    if (int.Parse(prinDr["TrIntPrince"].ToString()) != 0)
                    {
                        dr["TrAmount"] = decimal.Parse(dr["TrAmount"].ToString()) +
                            fundPrinceCr;
                    }
                }
                else
                {
                    dr["DisPAmt"] = wtpDisPAmt + fundPrinceDr;
                    dr["RepaidAmt"] = wtpRepaidAmt + fundPrinceCr;
                    if (int.Parse(prinDr["TrIntPrince"].ToString()) != 0)
                    {
                        dr["TrAmount"] = decimal.Parse(dr["TrAmount"].ToString()) +
                            fundPrinceDr;
                    }
                }

                if (acactID != "#LCCL" && acactID != "#LBCCL"
                    && int.Parse(prinDr["TrIntPrince"].ToString()) != 0)
                {
                    dr["RepayDt"] = dr["Dt"];
                    // TrAmount already holds the sum of all transfers booked on this row, so
                    // RepayAmount reflects that running total, not only the current posting.
                    dr["RepayAmount"] = dr["TrAmount"];
                    dr["TrIntPrince"] = prinDr["TrIntPrince"];

                    if (intTrToPrinceODDtType != 1)
                    {
                        // Clearing RShdlAmt makes RpaybleAmt equal RShdlAdj below; for example,
                        // RShdlAdj 0 plus TrAmount 300 gives RShdlAdj 300 and RpaybleAmt 300.
                        dr["RShdlAmt"] = 0;

                        dr["RShdlAdj"] =
                                decimal.Parse(dr["RShdlAdj"].ToString()) +
                                decimal.Parse(dr["TrAmount"].ToString());
                        dr["RpaybleAmt"] = dr["RShdlAdj"];
                    }
                }
            }

            wipDataSet.AcceptChanges();
        }

        /// <summary>
        /// Inserts or Updates into WtpTables.dtLnIntData
        /// </summary>
        /// <param name="wipDataSet">WipDataSet dataSet to be updated</param>
        /// <param name="lnStatusConfig">LnStatusConfig - any links to this class is avoided</param>
        /// <param name="subsidyDs">Subsidy transactions, one row per effective date</param>
        private void insertOrUpdateSubSidyData(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig,
            DataSet subsidyDs)
        {
            // Subsidy rows are summed per EffectDt into SubSidyDr and SubSidyCr. New rows take
            // AcSuperId, AcActId and AcMastID from the configuration and only AcSubId and Dt from
            // the subsidy row, leaving TillDt unset.
            DataRow dr;
            DataRow[] drArr;
            decimal wtpSubSidyDr = 0, wtpSubSidyCr = 0;
            decimal fundSubSidyDr = 0, fundSubsidyCr = 0;

            foreach (DataRow subDr in subsidyDs.Tables[0].Rows)
            {
                drArr = wipDataSet.Tables[0].Select("Dt ='"
                    + Utility.CleanDate(subDr["EffectDt"].ToString()) + "'");

                if (drArr.Length > 0)
                {
                    dr = drArr[0];
                }
                else
                {
                    dr = wipDataSet.Tables[0].NewRow();

                    dr["AcSuperId"] = lnStatusConfig.lnAcSuperId;
                    dr["AcActId"] = lnStatusConfig.lnAcActId;
                    dr["AcMastID"] = lnStatusConfig.lnAcmastId;
                    dr["AcSubId"] = subDr["AcSubId"];
                    dr["DT"] = subDr["EffectDt"];

                    wipDataSet.Tables[0].Rows.Add(dr);
                }

                // Existing totals are read with DBNull as zero and the row's Dr and Cr are added,
                // so SubSidyCr 40 and a row with Cr 60 gives 100.
                wtpSubSidyDr = dr["SubSidyDr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["SubSidyDr"].ToString());
                wtpSubSidyCr = dr["SubSidyCr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["SubSidyCr"].ToString());
                fundSubSidyDr = subDr["Dr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(subDr["Dr"].ToString());
                fundSubsidyCr = subDr["Cr"] == DBNull.Value
                                ? 0
                                : decimal.Parse(subDr["Cr"].ToString());

                dr["SubSidyDr"] = wtpSubSidyDr + fundSubSidyDr;
                dr["SubSidyCr"] = wtpSubSidyCr + fundSubsidyCr;
            }
            wipDataSet.AcceptChanges();
        }

        /// <summary>
        /// Inserts or Updates into WtpTables.dtLnIntData
        /// </summary>
        /// <param name="wipDataSet">WipDataSet dataSet to be updated</param>
        /// <param name="repayDs">To avoid resulstet structure inconsistencies
        /// RepayDs must be supplied with the columns Dt, Amount, IntAmt and AcmastId</param>
        /// <param name="lnStatusconfig">LnStatusConfig - any links to this class is avoided</param>
        private void insertOrUpdateRpaySheduleData(ref DataSet wipDataSet,
            DataSet repayDs, LnStatusConfig lnStatusconfig)
        {
            // Schedule instalments are placed on the WIP row for their Dt: RShdlAmt accumulates
            // instalment amounts, RShdlAdj is reset and RpaybleAmt is set to RShdlAmt. RepayAmount
            // is either added to or replaced, depending on lnIntTrToPrinceODDtType.
            DataRow dr;
            DataRow[] drArr;
            decimal wtpRpaySchduleAmt = 0, wtpRpaybleAmt = 0;
            decimal fundRepayAmt = 0;
            string tempLock = null;
            // DateTime.Parse runs before the loop, so a configuration date it cannot read throws
            // before any WIP row is changed.
            DateTime lnUpToDate = DateTime.Parse(lnStatusconfig.lnIntUpToDate);

            foreach (DataRow repayDr in repayDs.Tables[0].Rows)
            {
                // Rows without a date are skipped entirely and add nothing to any total.
                if (repayDr["Dt"] == DBNull.Value)
                {
                    continue;
                }

                drArr = wipDataSet.Tables[0].Select("Dt ='"
                    + Utility.CleanDate(repayDr["Dt"].ToString()) + "'");

                if (drArr.Length > 0)
                {
                    dr = drArr[0];
                }
                else
                {
                    dr = wipDataSet.Tables[0].NewRow();

                    dr["AcSuperId"] = lnStatusconfig.lnAcSuperId;
                    dr["AcActId"] = lnStatusconfig.lnAcActId;
                    dr["AcMastId"] = lnStatusconfig.lnAcmastId;
                    dr["AcSubId"] = repayDr["AcmastId"];
                    dr["Dt"] = repayDr["Dt"];

                    wipDataSet.Tables[0].Rows.Add(dr);
                }

                dr["RepayDt"] = repayDr["Dt"];
                // With type 1 the instalment adds to RepayAmount, keeping amounts already written
                // for the date such as principal transfers, and needs RepayAmount to hold a
                // number. Any other type replaces RepayAmount, dropping earlier values, including
                // an earlier instalment on the same date.
                if (lnStatusconfig.lnIntTrToPrinceODDtType == 1)
                {
                    dr["RepayAmount"] = decimal.Parse(dr["RepayAmount"].ToString()) +
                        decimal.Parse(repayDr["Amount"].ToString());
                }
                else
                {
                    dr["RepayAmount"] = repayDr["Amount"];
                }
                // IntAsPerShedule is overwritten, so with two instalments on one date only the
                // last one's interest remains.
                dr["IntAsPerShedule"] = repayDr["IntAmt"];

                wtpRpaySchduleAmt = dr["RShdlAmt"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["RShdlAmt"].ToString());
                wtpRpaybleAmt = dr["RpaybleAmt"] == DBNull.Value
                                ? 0
                                : decimal.Parse(dr["RpaybleAmt"].ToString());
                fundRepayAmt = repayDr["Amount"] == DBNull.Value
                                ? 0
                                : decimal.Parse(repayDr["Amount"].ToString());

                // Example: RShdlAmt 0 and an instalment of 2500 give RShdlAmt 2500, RShdlAdj 0 and
                // RpaybleAmt 2500; a second instalment of 500 on the same date raises both totals
                // to 3000.
                dr["RShdlAmt"] = wtpRpaySchduleAmt + fundRepayAmt;
                // Resetting RShdlAdj discards any adjustment already booked for this date by
                // insertOrUpdatePrincipleData, so the outcome depends on which of the two methods
                // runs first.
                dr["RShdlAdj"] = 0;
                dr["RpaybleAmt"] = decimal.Parse(dr["RShdlAmt"].ToString()) +
                                    decimal.Parse(dr["RShdlAdj"].ToString());
                tempLock = repayDr["Dt"].ToString();
            }

            wipDataSet.AcceptChanges();

        }

        /// <summary>
        /// Inserts or Updates into WtpTables.dtLnIntData
        /// </summary>
        /// <param name="wipDataSet">WipDataSet dataSet to be updated</param>
        /// <param name="repayDs">
        /// repayDs contains the loan charges resultset. The columns used are
        /// EffectDt, DueDt, DueAmount and Flag. The columns NextEffectDt and Amount
        /// are added here; the due date is used as the key to WipTables.Dt.
        /// </param>
        /// <param name="lnStatusconfig">LnStatusConfig - any links to this class is avoided</param>
        private void insertOrUpdateCCLSheduleData(ref DataSet wipDataSet,
            DataSet repayDs, LnStatusConfig lnStatusconfig)
        {
            // These columns are added to the caller's table, and DataColumnCollection.Add throws
            // on a duplicate name, so the same repayDs cannot be passed here twice.
            repayDs.Tables[0].Columns.Add("NextEffectDt", typeof(DateTime));
            repayDs.Tables[0].Columns.Add("Amount", typeof(decimal));
            DataRow dr;
            int intRowCount = repayDs.Tables[0].Rows.Count;
            object tempNextEffectDt = System.DBNull.Value;
            object tempLock = null;

            // Walking backwards lets each row take the EffectDt of the row after it: effect dates
            // A, B, C give NextEffectDt B, C and DBNull for the last row.
            for (int intCounter = intRowCount - 1; intCounter >= 0; intCounter--)
            {
                dr = repayDs.Tables[0].Rows[intCounter];
                dr["NextEffectDt"] = tempNextEffectDt;
                tempNextEffectDt = dr["EffectDt"];
            }

            decimal dispLessDtAmt = 0;
            decimal prepaidAmt;
            decimal wtpSchedAmt = 0;
            decimal intCutOffBal = 0;
            object intCutOffBalObj;
            object intDispLessDtAmtObj, intRepaidLessDtAmtObj;
            DataRow wtpRow;
            DataRow[] wtpRowArr;
            string dueDateStr;
            foreach (DataRow repaysDr in repayDs.Tables[0].Rows)
            {
                // With lnCCLRpaydtforeachIssue set to 1 the source DueAmount is used as is;
                // otherwise the amount is derived from running sums over the WIP table.
                if (lnStatusconfig.lnCCLRpaydtforeachIssue == 1)
                {
                    dispLessDtAmt = decimal.Parse(repaysDr["DueAmount"].ToString());
                }
                else
                {
                    dueDateStr = Utility.CleanDate(repaysDr["DueDt"].ToString());

                    // The cut-off balance is everything already scheduled up to and including the
                    // due date. Rows handled earlier in this loop have already added to RShdlAmt,
                    // so a later row whose due date is on or after theirs only gets the part not
                    // yet scheduled. Compute returns DBNull when nothing matches, which becomes 0.
                    intCutOffBalObj = wipDataSet.Tables[0].Compute("SUM(RShdlAmt)", "Dt <='" + dueDateStr + "'");

                    intCutOffBal = intCutOffBalObj == null || intCutOffBalObj == System.DBNull.Value
                    ? 0 : decimal.Parse(intCutOffBalObj.ToString());


                    // The first branch, taken when there is no next row or EffectDt is more than
                    // one day after NextEffectDt, sums disbursements. The else-if covers every
                    // other case and sums repaid amounts up to the due date.
                    if (repaysDr["NextEffectDt"] == null || repaysDr["NextEffectDt"] == System.DBNull.Value
                        || DateTime.Parse(repaysDr["effectDt"].ToString())
                            > DateTime.Parse(repaysDr["NextEffectDt"].ToString()).AddDays(1))
                    {
                        // Flag 1 leaves out disbursements dated on the due date itself; any other
                        // flag includes them.
                        if (int.Parse(repaysDr["Flag"].ToString()) == 1)
                        {
                            intDispLessDtAmtObj =
                                    wipDataSet.Tables[0].Compute("SUM(DispAmt)", "Dt <'" + dueDateStr + "'");
                        }
                        else
                        {
                            intDispLessDtAmtObj =
                                    wipDataSet.Tables[0].Compute("SUM(DispAmt)", "Dt <='" + dueDateStr + "'");
                        }

                        dispLessDtAmt = intDispLessDtAmtObj == null || intDispLessDtAmtObj == System.DBNull.Value
                            ? 0 : decimal.Parse(intDispLessDtAmtObj.ToString());
                    }
                    else if (DateTime.Parse(repaysDr["effectDt"].ToString())
                        <= DateTime.Parse(repaysDr["NextEffectDt"].ToString()).AddDays(1))
                    {
                        intRepaidLessDtAmtObj =
                                     wipDataSet.Tables[0].Compute("SUM(RepaidAmt)", "Dt <='" + dueDateStr + "'");

                        dispLessDtAmt = intRepaidLessDtAmtObj == null || intRepaidLessDtAmtObj == System.DBNull.Value
                            ? 0 : decimal.Parse(intRepaidLessDtAmtObj.ToString());
                    }

                    // Example: disbursements of 5000 up to the due date with 3000 already
                    // scheduled give an Amount of 2000. The result is negative when more is
                    // scheduled than was disbursed or repaid.
                    dispLessDtAmt = dispLessDtAmt - intCutOffBal;
                }

                repaysDr["Amount"] = dispLessDtAmt;

                // The WIP row is keyed by DueDt, not EffectDt, and a new row takes every
                // identifier, including AcSubId, from the configuration.
                wtpRowArr = wipDataSet.Tables[0].Select("Dt ='"
                        + Utility.CleanDate(repaysDr["DueDt"].ToString()) + "'");

                if (wtpRowArr.Length > 0)
                {
                    wtpRow = wtpRowArr[0];
                }
                else
                {
                    wtpRow = wipDataSet.Tables[0].NewRow();
                    wtpRow["AcSuperId"] = lnStatusconfig.lnAcSuperId;
                    wtpRow["AcActId"] = lnStatusconfig.lnAcActId;
                    wtpRow["AcMastId"] = lnStatusconfig.lnAcmastId;
                    wtpRow["AcSubId"] = lnStatusconfig.lnAcSubId;
                    wtpRow["Dt"] = repaysDr["DueDt"];
                    wipDataSet.Tables[0].Rows.Add(wtpRow);
                }

                // RepayAmount is replaced while RShdlAmt below is added to, so two charge rows
                // with the same due date leave the last amount in RepayAmount but their sum in
                // RShdlAmt.
                wtpRow["RepayDt"] = repaysDr["DueDt"];
                wtpRow["RepayAmount"] = repaysDr["Amount"];

                wtpSchedAmt = wtpRow["RShdlAmt"] == DBNull.Value
                                ? 0
                                : decimal.Parse(wtpRow["RShdlAmt"].ToString());

                prepaidAmt = repaysDr["Amount"] == DBNull.Value
                                ? 0
                                : decimal.Parse(repaysDr["Amount"].ToString());

                wtpRow["RShdlAmt"] = wtpSchedAmt + prepaidAmt;
                wtpRow["RShdlAdj"] = 0;
                wtpRow["RpaybleAmt"] = decimal.Parse(wtpRow["RShdlAmt"].ToString()) +
                                    decimal.Parse(wtpRow["RShdlAdj"].ToString());
                // Cleared so no amount carries into the next source row; tempLock keeps the DueDt
                // of the last row processed.
                dispLessDtAmt = 0;
                tempLock = repaysDr["DueDt"];
            }
            // With no source rows, or a null last DueDt, the tail adjustment is skipped.
            if (tempLock != null && tempLock != DBNull.Value)
            {
                // If the last due date falls before lnStatusUpToDate, every WIP row dated after it
                // gets its disbursed amount as schedule adjustment, so RpaybleAmt becomes RShdlAmt
                // plus DispAmt; RShdlAmt 0 and DispAmt 800 give 800.
                if (DateTime.Parse(tempLock.ToString()) < DateTime.Parse(lnStatusconfig.lnStatusUpToDate))
                {
                    wtpRowArr = wipDataSet.Tables[0].Select("Dt >'" + Utility.CleanDate(tempLock.ToString()) + "'");
                    if (wtpRowArr.Length > 0)
                    {
                        foreach (DataRow drC in wtpRowArr)
                        {
                            wtpRow = drC;
                            wtpRow["RShdlAdj"] = wtpRow["DispAmt"] == DBNull.Value
                                            ? 0
                                            : decimal.Parse(wtpRow["DispAmt"].ToString());
                            wtpRow["RpaybleAmt"] = (wtpRow["RShdlAmt"] == DBNull.Value
                                            ? 0
                                            : decimal.Parse(wtpRow["RShdlAmt"].ToString())) + decimal.Parse(wtpRow["RShdlAdj"].ToString());
                        }
                    }
                }
            }

            wipDataSet.AcceptChanges();
        }

        /// <summary>
        /// Inserts or Updates into WtpTables.dtLnIntData
        /// </summary>
        /// <param name="wipDataSet">WipDataSet dataSet to be updated</param>
        /// <param name="intRateDs">Interest rate changes with the columns WefDt, ElementID,
        /// IntRate, AcParentID and AcmastId</param>
        /// <param name="lnStatusConfig">LnStatusConfig - any links to this class is avoided</param>
        private void insertOrUpdateIntRateData(ref DataSet wipDataSet,
            DataSet intRateDs, LnStatusConfig lnStatusConfig)
        {
            // Rate changes are written onto the row for their WefDt, and new rows take AcMastId
            // from AcParentID and AcSubId from AcmastId of the rate row. Rates are overwritten,
            // not summed, so for two rows of the same element on one date the later one wins.
            DataRow dr;
            DataRow[] drArr;

            foreach (DataRow intDr in intRateDs.Tables[0].Rows)
            {
                drArr = wipDataSet.Tables[0].Select("Dt ='"
                     + Utility.CleanDate(intDr["WefDt"].ToString()) + "'");

                if (drArr.Length > 0)
                {
                    dr = drArr[0];
                }
                else
                {
                    dr = wipDataSet.Tables[0].NewRow();
                    dr["AcSuperId"] = lnStatusConfig.lnAcSuperId;
                    dr["AcActId"] = lnStatusConfig.lnAcActId;
                    dr["AcMastId"] = intDr["AcParentID"];
                    dr["AcSubId"] = intDr["AcmastId"];
                    dr["Dt"] = intDr["WefDt"];

                    wipDataSet.Tables[0].Rows.Add(dr);
                }

                // #INT-PENAL and #INT-REBATE set their own rate and changed flag, and any other
                // ElementID, including an empty one, counts as the normal interest rate. ElementID
                // is not trimmed here, so a padded value falls to the default.
                switch (intDr["ElementID"].ToString().ToUpper())
                {
                    case "#INT-PENAL":
                        dr["PintRate"] = intDr["IntRate"];
                        dr["PintChanged"] = 1;
                        break;
                    case "#INT-REBATE":
                        dr["RintRate"] = intDr["IntRate"];
                        dr["RintChanged"] = 1;
                        break;
                    default:
                        dr["IntRate"] = intDr["IntRate"];
                        dr["IntChanged"] = 1;
                        break;
                }
                // AcceptChanges runs once per rate row; with an empty intRateDs it never runs, and
                // changes pending from elsewhere stay pending.
                wipDataSet.AcceptChanges();
            }
        }

        /// <summary>
        /// Inserts or Updates into WtpTables.dtLnIntData
        /// </summary>
        /// <param name="wipDataSet">WipDataSet dataSet to be updated</param>
        /// <param name="intTranDs">intTranDs is the return value from 
        ///   PkgLnCommon.pFill_AcTranBalance</param>
        private void insertOrUpdateIntTranData(ref DataSet wipDataSet,
            DataSet intTranDs)
        {
            // Interest transactions are summed per EffectDt into a pair of columns chosen by
            // ElementID: a current voucher column and a received or paid entry column. The account
            // side decides which of Dr and Cr goes into which column, and every touched row has
            // its adjustment columns reset.
            DataRow dr;
            DataRow[] drArr;
            decimal wtpCurIntDonor = 0, wtpCurIntCr = 0;
            decimal wipRvdIntEntry = 0,
                wipRvdPintEntry = 0,
                wipPaidRintEntry = 0,
                wipRvdOthrIntEntry = 0,
                wipRvdODIntEntry = 0;
            decimal fundIntDonor = 0, fundIntCr = 0;

            foreach (DataRow intDr in intTranDs.Tables[0].Rows)
            {
                drArr = wipDataSet.Tables[0].Select("Dt ='"
                    + Utility.CleanDate(intDr["EffectDt"].ToString()) + "'");

                if (drArr.Length > 0)
                {
                    dr = drArr[0];
                }
                else
                {
                    // New rows copy identifiers, TillDt and IsOpBal from the transaction row, with
                    // AcMastId taken from AcHeadID.
                    dr = wipDataSet.Tables[0].NewRow();

                    dr["AcSuperId"] = intDr["AcSuperId"];
                    dr["AcActId"] = intDr["AcActId"];
                    dr["AcMastId"] = intDr["AcHeadID"];
                    dr["AcSubId"] = intDr["AcSubID"];
                    dr["Dt"] = intDr["EffectDt"];
                    dr["TillDt"] = intDr["TillDt"];
                    dr["IsOpBal"] = intDr["IsOpBal"];

                    wipDataSet.Tables[0].Rows.Add(dr);
                }
                fundIntDonor = intDr["Dr"] == DBNull.Value ? 0
                    : decimal.Parse(intDr["Dr"].ToString());
                fundIntCr = intDr["Cr"] == DBNull.Value ? 0
                    : decimal.Parse(intDr["Cr"].ToString());
                // A row created by another method may lack TillDt; it is filled from the first
                // transaction that carries one, and a TillDt already set is never overwritten.
                if (dr.IsNull("TillDt"))
                {
                    dr["TillDt"] = intDr["TillDt"];
                }

                // ElementID is trimmed and upper-cased, so padding and case do not affect the
                // match; unknown values fall to the normal-interest columns.
                switch (intDr["ElementID"].ToString().Trim().ToUpper())
                {
                    case "#INT-PENAL":
                        //Check for the balance out standing of penal charges
                        wtpCurIntDonor = dr["CurPintVo"] == System.DBNull.Value
                           ? 0 : decimal.Parse(dr["CurPintVo"].ToString());

                        wipRvdPintEntry = dr["RvdPintEntry"] == DBNull.Value
                            ? 0 : decimal.Parse(dr["RvdPintEntry"].ToString());

                        // For #ACMASLOANSBORROWINGS the credit goes to the voucher column and the
                        // debit to the received entry, and other accounts swap them; a penal Dr of
                        // 30 on another account raises CurPintVo by 30.
                        if (intDr["AcSuperId"].ToString().ToUpper() == "#ACMASLOANSBORROWINGS")
                        {
                            dr["CurPintVo"] = wtpCurIntDonor + fundIntCr;
                            dr["RvdPintEntry"] = wipRvdPintEntry + fundIntDonor;
                        }
                        else
                        {
                            dr["CurPintVo"] = wtpCurIntDonor + fundIntDonor;
                            dr["RvdPintEntry"] = wipRvdPintEntry + fundIntCr;
                        }
                        break;
                    case "#INT-REBATE":
                        wtpCurIntCr = dr["CurRintVo"] == System.DBNull.Value
                           ? 0 : decimal.Parse(dr["CurRintVo"].ToString());

                        wipPaidRintEntry = dr["PaidRintEntry"] == DBNull.Value
                            ? 0 : decimal.Parse(dr["PaidRintEntry"].ToString());
                        // Unlike the other elements, rebate on #ACMASLOANSBORROWINGS puts the
                        // debit into CurRintVo and the credit into PaidRintEntry.
                        if (intDr["AcSuperId"].ToString().ToUpper() == "#ACMASLOANSBORROWINGS")
                        {
                            dr["CurRintVo"] = wtpCurIntCr + fundIntDonor;
                            dr["PaidRintEntry"] = wipPaidRintEntry + fundIntCr;
                        }
                        else
                        {
                            // For rebate on any other account the credit is subtracted, so
                            // CurRintVo 10 with Cr 4 gives 6, while the debit is added to
                            // PaidRintEntry.
                            dr["CurRintVo"] = wtpCurIntCr +
                                fundIntCr * -1;
                            dr["PaidRintEntry"] = wipPaidRintEntry + fundIntDonor;
                        }
                        break;

                    case "#INT-ODINT":
                        wtpCurIntCr = dr["CurODIntVo"] == System.DBNull.Value
                           ? 0 : decimal.Parse(dr["CurODIntVo"].ToString());

                        wipRvdODIntEntry = dr["RvdODIntEntry"] == DBNull.Value
                            ? 0 : decimal.Parse(dr["RvdODIntEntry"].ToString());
                        if (intDr["AcSuperId"].ToString().ToUpper() == "#ACMASLOANSBORROWINGS")
                        {
                            dr["CurODIntVo"] = wtpCurIntCr + fundIntCr;
                            dr["RvdODIntEntry"] = wipRvdODIntEntry + fundIntDonor;
                        }
                        else
                        {
                            dr["CurODIntVo"] = wtpCurIntCr +
                                fundIntDonor;
                            dr["RvdODIntEntry"] = wipRvdODIntEntry + fundIntCr;
                        }
                        break;

                    case "#INT-OCHINT":

                        wtpCurIntCr = dr["CurOthrIntVo"] == System.DBNull.Value
                           ? 0 : decimal.Parse(dr["CurOthrIntVo"].ToString());

                        wipRvdOthrIntEntry = dr["RvdOthrIntEntry"] == DBNull.Value
                            ? 0 : decimal.Parse(dr["RvdOthrIntEntry"].ToString());
                        if (intDr["AcSuperId"].ToString().ToUpper() == "#ACMASLOANSBORROWINGS")
                        {
                            dr["CurOthrIntVo"] = wtpCurIntCr + fundIntCr;
                            dr["RvdOthrIntEntry"] = wipRvdOthrIntEntry + fundIntDonor;
                        }
                        else
                        {
                            dr["CurOthrIntVo"] = wtpCurIntCr +
                                fundIntDonor;
                            dr["RvdOthrIntEntry"] = wipRvdOthrIntEntry + fundIntCr;
                        }
                        break;

                    default:
                        wtpCurIntDonor = dr["CurIntVo"] == System.DBNull.Value
                           ? 0 : decimal.Parse(dr["CurIntVo"].ToString());

                        wipRvdIntEntry = dr["RvdIntEntry"] == DBNull.Value
                            ? 0 : decimal.Parse(dr["RvdIntEntry"].ToString());
                        if (intDr["AcSuperId"].ToString().ToUpper() == "#ACMASLOANSBORROWINGS")
                        {
                            dr["CurIntVo"] = wtpCurIntDonor + fundIntCr;
                            dr["RvdIntEntry"] = wipRvdIntEntry + fundIntDonor;
                        }
                        else
                        {
                            dr["CurIntVo"] = wtpCurIntDonor + fundIntDonor;
                            dr["RvdIntEntry"] = wipRvdIntEntry + fundIntCr;
                        }
                        break;
                }
                // The five adjustment columns are zeroed on every row this method touches,
                // whatever the element, so adjustments written earlier for these dates are lost;
                // untouched rows keep theirs.
                dr["RvdAdjInt"] = 0;
                dr["RvdAdjPint"] = 0;
                dr["PaidAdjRint"] = 0;
                dr["RvdAdjODInt"] = 0;
                dr["RvdAdjOthrInt"] = 0;
            }

            wipDataSet.AcceptChanges();
        }

        /// <summary>
        /// Inserts or Updates into WtpTables.dtLnIntData
        /// </summary>
        /// <param name="wipDataSet">WipDataSet dataSet to be updated</param>
        /// <param name="otherChargeAcTranDs">Is the return value from
        /// PkgLnCommon.pGetOthrChargesAcTran.
        /// This dataset is used to insert the calculation base for overdue
        /// int of other charges.</param>
        /// <param name="lnStatusConfig">LnStatusConfig - any links to this class is avoided</param>
        private void insertOrUpdateOtherChargesAcTranData(ref DataSet wipDataSet,
            DataSet otherChargeAcTranDs, LnStatusConfig lnStatusConfig)
        {
            // Other-charge balances are written per EffectDt as BalForOthrInt, and
            // BalForOthrIntFillFlag shows whether a usable balance was stored. Values overwrite
            // rather than sum, so with several rows on one date the last one wins.
            DataRow dr;
            DataRow[] drArr;
            string elementType;
            decimal othrChrBalance = 0;

            // A result with no tables leaves the WIP data untouched and skips AcceptChanges.
            if (otherChargeAcTranDs.Tables.Count > 0)
            {
                foreach (DataRow ochargeDr in otherChargeAcTranDs.Tables[0].Rows)
                {
                    drArr = wipDataSet.Tables[0].Select("Dt ='"
                        + Utility.CleanDate(ochargeDr["EffectDt"].ToString()) + "'");

                    if (drArr.Length > 0)
                    {
                        dr = drArr[0];
                    }
                    else
                    {
                        dr = wipDataSet.Tables[0].NewRow();

                        dr["AcSuperId"] = lnStatusConfig.lnAcSuperId;
                        dr["AcActId"] = lnStatusConfig.lnAcActId;
                        dr["AcMastId"] = lnStatusConfig.lnAcmastId;
                        dr["AcSubId"] = lnStatusConfig.lnAcSubId;
                        dr["Dt"] = ochargeDr["EffectDt"];

                        wipDataSet.Tables[0].Rows.Add(dr);
                    }

                    othrChrBalance = ochargeDr["Balance"] == System.DBNull.Value
                                   ? 0 : decimal.Parse(ochargeDr["Balance"].ToString());

                    elementType = ochargeDr["ElementID"].ToString().Trim();

                    //pAcTranBalance contains balance for CR Side negative balance.
                    othrChrBalance = othrChrBalance * -1;

                    // After the sign flip a balance of -750 becomes 750 and is stored with flag 1;
                    // a balance of 200 becomes -200 and is stored as 0 with flag 0; a zero balance
                    // stores 0 with flag 1.
                    if (othrChrBalance >= 0)
                    {
                        dr["BalForOthrInt"] = othrChrBalance;
                        dr["BalForOthrIntFillFlag"] = 1;
                    }
                    else
                    {
                        dr["BalForOthrInt"] = 0;
                        dr["BalForOthrIntFillFlag"] = 0;
                    }

                }
                wipDataSet.AcceptChanges();
            }
        }

        /// <summary>
        /// Inserts a row into WtpTables.dtLnIntData for the ignore-excess-minimum-interest
        /// date, unless a row for that date already exists
        /// </summary>
        /// <param name="wipDataSet">WipDataSet dataSet to be updated</param>
        /// <param name="lnStatusConfig">LnStatusConfig - any links to this class is avoided</param>
        private void insertIgnoreExcessMinIntRow(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig)
        {
            // The cleaned date text is used both as the lookup key and as the value stored in Dt.
            string lnIntIgnoreExcessMinIntDt = Utility.CleanDate(lnStatusConfig.lnIntIgnoreExcessMinIntDt);
            if (wipDataSet.Tables[0].Select("Dt ='" + lnIntIgnoreExcessMinIntDt + "'").Length != 0)
            {
                // When a row for the date already exists, the method returns without changing it
                // or calling AcceptChanges.
                return;
            }
            DataRow drTemp;
            drTemp = wipDataSet.Tables[0].NewRow();

            drTemp["AcSuperId"] = lnStatusConfig.lnAcSuperId;
            drTemp["AcActId"] = lnStatusConfig.lnAcActId;
            drTemp["AcmastId"] = lnStatusConfig.lnAcmastId;
            drTemp["AcSubId"] = lnStatusConfig.lnAcSubId;

            // The new row carries only identifiers and the date, and all other columns keep their
            // defaults, which the accumulating methods read as zero when DBNull.
            drTemp["Dt"] = lnIntIgnoreExcessMinIntDt;

            wipDataSet.Tables[0].Rows.Add(drTemp);

            wipDataSet.AcceptChanges();
        }
    }

}
