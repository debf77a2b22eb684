/*
 * Recomputes rebate-interest flags and overdue (OD) interest columns on the first table of a
 * work-in-progress loan DataSet, whose rows are dated by Dt. setRebateIntDataType1Or4 and
 * setRebateIntDataType2 decide through the Flag column which rows keep rebate interest, then copy
 * Bal into BalForRint on the rows still flagged. The four processOdIntWIPData methods each pick,
 * by their own rule, the rows and the balance on which OD interest runs, and write BalForOdInt and
 * CurODInt. They then rebuild the running totals RunCurOdInt, RunRvdOdInt and OdIntBal. Balances
 * come from getWIPTotalReceivableInt and getWIPTotalReceivedInt, which take a row filter string.
 * All changes are made in place on the rows, so callers see the updated table.
 */
using System;
using System.Data;
using Common;

namespace Loan
{
    public abstract partial class LnStatusBase
    {
        /// <summary>
        /// Walks rebate types 1 and 4 in date order and flags rows with Flag = 1 until it reaches
        /// the first row that still has an outstanding amount or reaches dt_IntUptoDate. If that
        /// stop was caused by an outstanding amount, it clears rebate interest on the latest
        /// flagged rows. The rows of types 1 and 4 that remain flagged then get BalForRint from
        /// Bal.
        /// </summary>
        private void setRebateIntDataType1Or4(DataSet wipDataset, DateTime dt_IntUptoDate, int odGraceDays)
        {
            DataRow[] rows_WipDs;
            DataRow row_WipDs;
            // Only rows with a positive rebate rate take part. Sorting by Dt ascending makes the
            // loop below stop at the earliest qualifying row.
            rows_WipDs = wipDataset.Tables[0].Select("(RebateCalcType = 1 OR RebateCalcType = 4) AND RintRate >0", "Dt");
            if ((rows_WipDs.Length > 0))
            {
                int int_RebateCalcType;
                // These start values are only placeholders. Each is overwritten in the loop before
                // it is read.
                DateTime dt_OdDt = System.DateTime.FromOADate(0);
                DateTime dtTo = System.DateTime.FromOADate(0);
                bool odCharge = false;
                decimal decAmt = default(decimal);
                foreach (DataRow row_WipDs_loopVariable in rows_WipDs)
                {
                    row_WipDs = row_WipDs_loopVariable;
                    dt_OdDt = System.DateTime.Parse(Convert.ToString(row_WipDs["Dt"]));
                    // On the interest-upto date itself, the amount used is the OD without the
                    // current demand. On earlier dates, the current demand is included.
                    decAmt = dt_IntUptoDate == dt_OdDt ? decimal.Parse(row_WipDs["OdWithoutCurDmd"].ToString()) : decimal.Parse(row_WipDs["CurDmdWithOd"].ToString());
                    int_RebateCalcType = int.Parse(row_WipDs["RebateCalcType"].ToString());
                    // The grace rule applies only to type 4 rows that are dated before the upto
                    // date, when grace days are set and something is outstanding. Type 1 rows keep
                    // the amount read above.
                    if ((int_RebateCalcType == 4 && odGraceDays > 0 && dt_OdDt < dt_IntUptoDate && decAmt > 0))
                    {
                        // Example: Dt = Jan 1 with 10 grace days gives dtTo = Jan 11.
                        dtTo = System.DateTime.Parse(row_WipDs["Dt"].ToString()).AddDays(odGraceDays);
                        // The test dt_IntUptoDate > dt_OdDt always holds here because of the outer
                        // condition, so this branch covers an upto date that falls inside the
                        // grace window. Example: Dt Jan 1, grace to Jan 11, upto Jan 8 gives
                        // amount 0, so nothing is overdue yet.
                        if ((dt_IntUptoDate > dt_OdDt && dt_IntUptoDate <= dtTo))
                        {
                            decAmt = 0;
                        }
                        else if ((dtTo <= dt_IntUptoDate))
                        {
                            // When the upto date is past the grace end, the principal credited
                            // from Dt through the grace end, both ends included, is summed to see
                            // whether it cleared the amount within grace.
                            string strFlt = "Dt >='" + Utility.CleanDate(dt_OdDt.ToString()) + "' AND Dt <='" + Utility.CleanDate(dtTo.ToString()) + "'";
                            object objPrAmt = wipDataset.Tables[0].Compute("SUM(PRCR)", strFlt);
                            // Compute returns DBNull when no row matches the filter, so that case
                            // counts as zero credit.
                            decimal decPrAmt = System.DBNull.Value == objPrAmt ? 0 : decimal.Parse(objPrAmt.ToString());

                            // The amount counts as paid in grace only if the credits at least
                            // equal it. A smaller credit leaves the full amount, not the
                            // difference.
                            if ((decPrAmt >= decAmt))
                            {
                                decAmt = 0;
                            }
                        }
                        // For type 4 with grace, the stop test below compares the grace end, not
                        // the row date, with the upto date. With the Jan 8 example, Jan 11 >= Jan
                        // 8 ends the walk with no OD charge.
                        dt_OdDt = dtTo;
                    }
                    // Every row visited is flagged, including the one that ends the walk.
                    row_WipDs["Flag"] = 1;
                    // The walk ends at the first row with an outstanding amount, or at the first
                    // row whose date (or grace end) reaches the upto date. Only the first case
                    // sets odCharge.
                    if ((dt_OdDt >= dt_IntUptoDate || decAmt > 0))
                    {
                        if ((decAmt > 0))
                            odCharge = true;
                        break;
                    }
                }
                if ((odCharge))
                {
                    // This reads Flag = 1 on every row of the table, not only types 1 and 4,
                    // newest first. A flag set before this method ran is included too.
                    rows_WipDs = wipDataset.Tables[0].Select("Flag = 1", "Dt DESC");
                    if ((rows_WipDs.Length > 0))
                    {
                        foreach (DataRow row_WipDs_loopVariable in rows_WipDs)
                        {
                            row_WipDs = row_WipDs_loopVariable;
                            // The flag is cleared before the stop test, so the row that stops the
                            // walk ends with Flag 0.
                            row_WipDs["Flag"] = 0;
                            int_RebateCalcType = int.Parse(row_WipDs["RebateCalcType"].ToString());
                            // The row that stops this walk keeps its rebate interest but not its
                            // flag. Older flagged rows keep both.
                            if ((int_RebateCalcType == 1 && (decimal.Parse(row_WipDs["PrCr"].ToString()) != 0 || decimal.Parse(row_WipDs["RvdIntEntry"].ToString()) != 0)))
                            {
                                break;
                            }
                            // Rows passed over before a type 1 row with principal credit or
                            // received interest lose their current and adjusted rebate interest.
                            row_WipDs["CurRIntVo"] = 0;
                            row_WipDs["CurAdjRInt"] = 0;
                        }
                    }
                }
                //--- Setting bal for receivable interest calculation for which rebate cal is set to 1 or 4
                rows_WipDs = wipDataset.Tables[0].Select("(RebateCalcType = 1 OR RebateCalcType  = 4) AND Flag = 1");
                // Only rows still flagged after the walk-back get a balance for rebate interest.
                // The others keep whatever BalForRint they already held.
                if ((rows_WipDs.Length > 0))
                {
                    foreach (DataRow row_WipDs_loopVariable in rows_WipDs)
                    {
                        row_WipDs = row_WipDs_loopVariable;
                        row_WipDs["BalForRint"] = row_WipDs["Bal"];
                    }
                }
            }
        }

        /// <summary>
        /// Flags type 2 rows by walking newest first. A row with zero OD is flagged only if the
        /// next later row also had zero OD. Flagged rows then get BalForRint from Bal.
        /// </summary>
        private void setRebateIntDataType2(DataSet wipDataset, DateTime dt_IntUptoDate)
        {
            DataRow[] rows_WipDs;
            DataRow row_WipDs;
            // The upto date is written into the filter with its default string form. Rows after
            // that date are left out, and the descending sort starts the walk at the latest row.
            rows_WipDs = wipDataset.Tables[0].Select("RebateCalcType = 2 AND RintRate >0 AND Dt <='" + dt_IntUptoDate + "'", "Dt DESC");

            if ((rows_WipDs.Length > 0))
            {
                decimal decAmt = 0;
                int lastFlag = 0;
                foreach (DataRow row_WipDs_loopVariable in rows_WipDs)
                {
                    row_WipDs = row_WipDs_loopVariable;
                    // This compares the boxed column value with the DateTime, so it matches only
                    // when Dt holds a DateTime equal to the upto date.
                    if ((row_WipDs["Dt"].Equals(dt_IntUptoDate)))
                    {
                        decAmt = decimal.Parse(Convert.ToString(row_WipDs["odwithoutcurdmd"]));
                    }
                    else
                    {
                        decAmt = decimal.Parse(Convert.ToString(row_WipDs["od"]));
                    }
                    // Example with three rows, newest first, OD 0, 5, 0: the first gets Flag 0 and
                    // lastFlag becomes 1, the second gets 0 and lastFlag becomes 0, the third gets
                    // 0. With OD 0, 0, 0 the flags are 0, 1, 1.
                    if ((decAmt == 0))
                    {
                        // The newest row always gets 0 here, because lastFlag starts at 0.
                        row_WipDs["flag"] = lastFlag;
                        lastFlag = 1;
                    }
                    else
                    {
                        // lastFlag only ever holds 0 or 1, so this expression always yields 0. A
                        // row with OD never keeps a flag.
                        row_WipDs["Flag"] = (lastFlag == 1 ? 0 : lastFlag);
                        lastFlag = 0;
                    }
                }
                //--- Setting bal for int
                rows_WipDs = wipDataset.Tables[0].Select("RebateCalcType = 2 AND Flag = 1");
                // Only flagged type 2 rows get a balance for rebate interest. Unflagged rows keep
                // their previous BalForRint.
                if ((rows_WipDs.Length > 0))
                {
                    foreach (DataRow row_WipDs_loopVariable in rows_WipDs)
                    {
                        row_WipDs = row_WipDs_loopVariable;
                        row_WipDs["BalForRint"] = row_WipDs["Bal"];
                    }
                }
            }
        }

        //--- This function basically re calculate the OD column for account with interest policy 5
        private void processOdIntWIPDataForCalendarQtrDt(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig)
        {
            // The || stops evaluation once the DataSet is null, so Tables[0] is read only when a
            // DataSet exists.
            if ((wipDataSet == null || wipDataSet.Tables[0].Rows.Count == 0))
                return;
            DataRow[] rows_WipDs;
            decimal decODAmt = 0;
            decimal decRvdODAmt = 0;
            decimal decRunODInt = 0;
            decimal decRunRvdODInt = 0;
            decimal recValue, payValue, balForOdint, rate;
            DateTime qtrGrace, periodTo;
            string strFilter;
            string periodFrm = null;
            int qtrLno, dayDiff;
            // Setting Sort on DefaultView sorts the table's shared default view, and it stays
            // sorted by Dt after this method returns.
            DataView dataView_WipDs = wipDataSet.Tables[0].DefaultView;
            dataView_WipDs.Sort = "Dt";
            foreach (DataRowView dataView_WipDs_loopVariable in dataView_WipDs)
            {
                DataRowView dv = dataView_WipDs_loopVariable;
                // A null QtrSlno counts as 0. Only rows carrying a quarter serial number start an
                // OD calculation.
                qtrLno = dv["QtrSlno"] == System.DBNull.Value ? 0 : int.Parse(Convert.ToString(dv["QtrSlno"]));
                //--- only if int. Slno col have the slno
                if (qtrLno == 0)
                {
                    continue;
                }

                //--- Finding the receivavle int till the date
                strFilter = "Dt<'" + dv["Dt"] + "'";
                // Receivable interest is summed over rows strictly before this row's date. This
                // row's own CurIntVo is then added to it.
                recValue = getWIPTotalReceivableInt(wipDataSet, strFilter);

                recValue = recValue + (dv["CurIntVo"] == System.DBNull.Value ? 0 : decimal.Parse(dv["CurIntVo"].ToString()));

                //--- finding the amt received till the current date
                strFilter = "Dt<='" + dv["Dt"] + "'";
                // Received interest includes this row's date, so a payment made on the due date
                // reduces the overdue balance.
                payValue = getWIPTotalReceivedInt(wipDataSet, strFilter);
                // A negative balance, meaning overpaid, also passes the != 0 test. It is then
                // stopped by the comparison with later payments below.
                balForOdint = recValue - payValue;
                if (balForOdint != 0)
                {
                    //--- we got only one qtr no . so find the start date of nexxt quarter by adding requuired months
                    //--- finding from start date of next quarter because till the date the entire interest will get adjusted
                    //--- there by it ill not appear in next quarter and interst run into next quarter of od interest will apply
                    rows_WipDs = wipDataSet.Tables[0].Select("QtrGraceSlno =" + qtrLno);
                    // The row sharing the same number in QtrGraceSlno marks the grace end. Without
                    // such a row, no OD interest is set for this quarter.
                    if ((rows_WipDs.Length > 0))
                    {
                        qtrGrace = Utility.getNextCalendarQuarter(DateTime.Parse(dv["Dt"].ToString()));

                        //--- finding the interst amt not yet adjust on the od
                        strFilter = "Dt > '" + dv["Dt"] + "' And Dt <='" + rows_WipDs[0]["Dt"] + "'";
                        // Interest received after the due date up to the grace row's date, with
                        // the grace date included, is compared with the outstanding balance.
                        payValue = getWIPTotalReceivedInt(wipDataSet, strFilter);
                        // OD interest starts only if the grace-period payments do not cover the
                        // balance. Example: balance 500 with 500 paid in grace gives no OD
                        // interest.
                        if (balForOdint > payValue)
                        {
                            //--- getting all row till the end of qtrgrace date of current date
                            strFilter = "Dt >= '" + dv["Dt"] + "' And Dt <'" + qtrGrace + "'";

                            // Select is given no sort, so the running totals below follow the
                            // order in which Select returns these rows.
                            rows_WipDs = wipDataSet.Tables[0].Select(strFilter);
                            if ((rows_WipDs.Length > 0))
                            {
                                foreach (DataRow row_WipDs in rows_WipDs)
                                {
                                    DataRow drw = row_WipDs;
                                    // BeginEdit and EndEdit wrap each row's updates, so they are
                                    // committed together.
                                    drw.BeginEdit();
                                    //--- if balance is zero no need to add the amount in interest column
                                    if (DateTime.Parse(drw["Dt"].ToString()) < DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                    {
                                        // Rows dated on or after the configured upto date skip the
                                        // interest step but still go through the running-total
                                        // update below.
                                        recValue = (drw.IsNull("RvdInt") ? 0 : decimal.Parse(drw["RvdInt"].ToString()));
                                        payValue = (drw.IsNull("RvdPInt") ? 0 : decimal.Parse(drw["RvdPInt"].ToString()));
                                        decRvdODAmt = ((drw["RvdOdIntEntry"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdOdIntEntry"].ToString())) + (drw["RvdAdjOdInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdAdjOdInt"].ToString())));
                                        decimal decOdIntLpf = (drw.IsNull("RvdOthrInt") ? 0 : decimal.Parse(drw["RvdOthrInt"].ToString()));
                                        // Each row's receipts reduce the same balance, carried
                                        // from row to row. Example: 1000 outstanding with 300 of
                                        // RvdInt on the first row leaves 700 for that row and for
                                        // the next one.
                                        balForOdint = balForOdint - (recValue + payValue + decRvdODAmt + decOdIntLpf);
                                        if (balForOdint > 0)
                                        {
                                            // lnIntOnODChargesIntType 1 uses IntRate, 2 uses
                                            // PIntRate, and any other value gives rate 0 and so
                                            // zero interest. A null rate counts as 0.
                                            rate = (lnStatusConfig.lnIntOnODChargesIntType == 1 ? (drw["IntRate"] == System.DBNull.Value ? 0 : decimal.Parse(drw["IntRate"].ToString())) : (lnStatusConfig.lnIntOnODChargesIntType == 2 ? (drw["PIntRate"] == System.DBNull.Value ? 0 : decimal.Parse(drw["PIntRate"].ToString())) : 0));
                                            if (drw["ToDt"] == System.DBNull.Value)
                                            {
                                                periodTo = DateTime.Parse(drw["Dt"].ToString());
                                            }
                                            else
                                            {
                                                periodTo = DateTime.Parse(drw["ToDt"].ToString());
                                            }
                                            // The interest period never runs past the configured
                                            // upto date.
                                            if (periodTo > DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                            {
                                                periodTo = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
                                            }
                                            // Calculation type 5 uses the month-rounded helper.
                                            // Every other type uses day-count interest on a
                                            // 365-day year.
                                            if (lnStatusConfig.lnIntOnODChargesCalcType == 5)
                                            {
                                                // periodFrm keeps its start date across rows until
                                                // the balance reaches zero, so month rounding spans
                                                // consecutive rows with a positive balance.
                                                if ((periodFrm == null))
                                                {
                                                    periodFrm = drw["Dt"].ToString();
                                                }
                                                // periodFrm is passed by reference, so any value the
                                                // call leaves in it becomes the start for the next
                                                // row.
                                                decODAmt = getMonthRoundedInterest(ref periodFrm, periodTo, balForOdint, rate);
                                            }
                                            else
                                            {
                                                dayDiff = Utility.dayDifference(DateTime.Parse(drw["Dt"].ToString()), periodTo);
                                                // The rate is a yearly percentage over a 365-day
                                                // year. Example: 10000 at 12% for 30 days is
                                                // 10000*12*30/36500 = 98.63 after rounding.
                                                decODAmt = (balForOdint * rate * dayDiff) / 36500;
                                            }
                                            drw["BalForOdInt"] = balForOdint;
                                            drw["CurODInt"] = Math.Round(decODAmt, 2);
                                        }
                                        else
                                        {
                                            drw["BalForOdInt"] = 0;
                                            drw["CurODInt"] = 0;
                                            // Once the balance is cleared, the next positive
                                            // balance starts a fresh month-rounding period.
                                            periodFrm = null;
                                        }
                                    }
                                    // CurODIntVo is the row's own voucher OD interest. It is added
                                    // to the computed interest to give the row total.
                                    payValue = (drw["CurODIntVo"] == System.DBNull.Value ? 0 : decimal.Parse(drw["CurODIntVo"].ToString()));
                                    drw["CurODIntRound"] = 0;
                                    drw["CurAdjODInt"] = 0;
                                    // Rounding and adjustment are reset to 0 first, so the total
                                    // is CurODInt plus CurODIntVo.
                                    drw["CurTotODInt"] = (drw["CurODInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["CurODInt"].ToString())) + payValue + decimal.Parse(drw["CurAdjODInt"].ToString());
                                    decRunODInt = decRunODInt + decimal.Parse(drw["CurTotOdInt"].ToString());
                                    drw["RunCurOdInt"] = decRunODInt;
                                    drw["RvdOdInt"] = (drw["RvdOdIntEntry"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdOdIntEntry"].ToString())) + (drw["RvdAdjOdInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdAdjOdInt"].ToString()));
                                    decRunRvdODInt = decRunRvdODInt + decimal.Parse(drw["RvdOdInt"].ToString());
                                    drw["RunRvdOdInt"] = decRunRvdODInt;
                                    // OdIntBal is cumulative OD interest charged minus cumulative
                                    // OD interest received, over the rows processed so far.
                                    drw["OdIntBal"] = decRunODInt - decRunRvdODInt;
                                    drw.EndEdit();
                                }
                            }
                        }
                    }
                }
            }
            //--- assigning previous total to the entry date if no rerecords exist in grid
            DataRowView prevdrw = null;
            // Rows never touched above keep 0 in the running columns. In date order, each such row
            // takes the previous row's value, so a run of zeros all inherit the last nonzero
            // total. The column must hold a number, because an empty value fails decimal.Parse.
            foreach (DataRowView dataView_WipDs_loopVariable in dataView_WipDs)
            {
                DataRowView drw = dataView_WipDs_loopVariable;
                if ((prevdrw != null))
                {
                    if (decimal.Parse(drw["RunCurOdInt"].ToString()) == 0)
                        drw["RunCurOdInt"] = prevdrw["RunCurOdInt"];
                    if (decimal.Parse(drw["RunRvdOdInt"].ToString()) == 0)
                        drw["RunRvdOdInt"] = prevdrw["RunRvdOdInt"];
                }
                prevdrw = drw;
            }
        }

        //--- This function basically re calculate the OD column for account with interest policy 3
        private void processOdIntWIPDataForSingleRepayDt(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig)
        {
            // The || stops evaluation once the DataSet is null, so Tables[0] is read only when a
            // DataSet exists.
            if ((wipDataSet == null || wipDataSet.Tables[0].Rows.Count == 0))
                return;

            decimal balToCalcOdInt = 0;
            decimal decODAmt = 0;
            decimal decRunODInt = 0;
            decimal decRunRvdODInt = 0;
            DateTime periodTo;
            decimal rate;
            int dayDiff;
            string tillDt = null;
            DataView dataView_WipDs = wipDataSet.Tables[0].DefaultView;
            dataView_WipDs.Sort = "Dt";
            // The grace period starts at the earliest row's date plus the configured due period in
            // months. Example: Jan 1 with 3 months gives Apr 1.
            DateTime gracePeriod = DateTime.Parse(dataView_WipDs[0]["Dt"].ToString()).AddMonths(lnStatusConfig.lnIntOnODChargesDuePeriod);
            // dtOdint is the date from which the next OD interest amount is counted. It starts at
            // the grace end.
            DateTime dtOdint = gracePeriod;
            foreach (DataRowView dataView_WipDs_loopVariable in dataView_WipDs)
            {
                DataRowView drw = dataView_WipDs_loopVariable;
                drw.BeginEdit();
                // Every row is reset, so rows that do not qualify end with no OD interest.
                drw["BalForOdInt"] = 0;
                drw["CurODInt"] = 0;
                tillDt = null;
                // Rows on their repayment date and rows on the upto date get no OD interest, but
                // still get running totals. A null RepayDt never equals Dt, so those rows are not
                // skipped.
                if (!drw["Dt"].Equals(drw["RepayDt"]) && !DateTime.Parse(drw["Dt"].ToString()).Equals(DateTime.Parse(lnStatusConfig.lnIntUpToDate)))
                {
                    // A TillDt on an opening-balance row, or on a row with interest received, can
                    // move the grace start. IsOpbal and RvdInt must hold numbers here.
                    if (drw["TillDt"] != System.DBNull.Value && (int.Parse(drw["IsOpbal"].ToString()) == 1 || decimal.Parse(drw["RvdInt"].ToString()) != 0))
                    {
                        //--- Min Paid dt. so grace will start from that date onwards if the repayment is done within that date not yet considered
                        periodTo = DateTime.Parse(drw["TillDt"].ToString());
                        tillDt = periodTo.ToString();
                        // A TillDt on or before the current grace end restarts grace from TillDt.
                        // Example: TillDt Mar 15 with 3 months moves grace to Jun 15.
                        if (periodTo <= gracePeriod)
                        {
                            gracePeriod = periodTo.AddMonths(lnStatusConfig.lnIntOnODChargesDuePeriod);
                            dtOdint = gracePeriod;
                        }
                    }
                    // The row's interest period ends at ToDt, or at Dt when ToDt is null.
                    if (drw["ToDt"] == System.DBNull.Value)
                    {
                        periodTo = DateTime.Parse(drw["Dt"].ToString());
                    }
                    else
                    {
                        periodTo = DateTime.Parse(drw["ToDt"].ToString());
                    }
                    // Interest is charged only for periods that end after the grace end.
                    if (periodTo > gracePeriod)
                    {
                        // lnIntOnODChargesForWhatBal 1 takes IntBal. Any other value takes
                        // BalForInt.
                        balToCalcOdInt = (lnStatusConfig.lnIntOnODChargesForWhatBal == 1 ? decimal.Parse(drw["IntBal"].ToString()) : decimal.Parse(drw["BalForInt"].ToString()));
                        if (balToCalcOdInt > 0)
                        {
                            rate = (lnStatusConfig.lnIntOnODChargesIntType == 1 ? decimal.Parse(drw["IntRate"].ToString()) : (lnStatusConfig.lnIntOnODChargesIntType == 2 ? decimal.Parse(drw["PIntRate"].ToString()) : 0));
                            // Math.Abs makes the day count non-negative whatever order the two
                            // dates are in.
                            dayDiff = Math.Abs(Utility.dayDifference(dtOdint, periodTo));
                            if (rate > 0 && dayDiff > 0)
                            {
                                // Example: 5000 at 10% over 29 days is 5000*10*29/36500 = 39.73.
                                decODAmt = (balToCalcOdInt * rate * dayDiff) / 36500;
                                drw["BalForOdInt"] = balToCalcOdInt;
                                drw["CurODInt"] = Math.Round(decODAmt, 2);
                            }
                        }
                        // The next row's interest counts from this period's end, so periods do not
                        // overlap. This applies even when no interest was charged.
                        dtOdint = periodTo;
                        if ((tillDt != null))
                        {
                            // A TillDt later than the grace end restarts grace after it, so the
                            // following rows wait for a new grace period before interest resumes.
                            periodTo = DateTime.Parse(tillDt);
                            if (periodTo > gracePeriod)
                            {
                                gracePeriod = periodTo.AddMonths(lnStatusConfig.lnIntOnODChargesDuePeriod);
                                dtOdint = gracePeriod;
                            }
                        }
                    }
                }
                // decODAmt is reused here to hold the row's voucher OD interest for the total.
                decODAmt = (drw["CurODIntVo"] == System.DBNull.Value ? 0 : decimal.Parse(drw["CurODIntVo"].ToString()));
                drw["CurODIntRound"] = 0;
                drw["CurAdjODInt"] = 0;
                drw["CurTotODInt"] = (drw["CurODInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["CurODInt"].ToString())) + decODAmt + decimal.Parse(drw["CurAdjODInt"].ToString());
                decRunODInt +=decimal.Parse(drw["CurTotOdInt"].ToString());
                drw["RunCurOdInt"] = decRunODInt;
                drw["RvdOdInt"] = (drw["RvdOdIntEntry"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdOdIntEntry"].ToString())) + (drw["RvdAdjOdInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdAdjOdInt"].ToString()));
                decRunRvdODInt = decRunRvdODInt + decimal.Parse(drw["RvdOdInt"].ToString());
                drw["RunRvdOdInt"] = decRunRvdODInt;
                drw["OdIntBal"] = decRunODInt - decRunRvdODInt;
                drw.EndEdit();
            }
            // Same carry-forward as the other methods: in date order, a zero running value takes
            // the previous row's value.
            DataRowView prevdrw = null;
            foreach (DataRowView dataView_WipDs_loopVariable in dataView_WipDs)
            {
                DataRowView drw = dataView_WipDs_loopVariable;
                if ((prevdrw != null))
                {
                    if (decimal.Parse(drw["RunCurOdInt"].ToString()) == 0)
                        drw["RunCurOdInt"] = prevdrw["RunCurOdInt"];
                    if (decimal.Parse(drw["RunRvdOdInt"].ToString()) == 0)
                        drw["RunRvdOdInt"] =prevdrw["RunRvdOdInt"];
                }
                prevdrw = drw;
            }
        }

        //--- This function basically re calculate the OD column for account with interest policy 4
        private void processOdIntWIPDataForRepayDt(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig)
        {
            // The || stops evaluation once the DataSet is null, so Tables[0] is read only when a
            // DataSet exists.
            if ((wipDataSet == null || wipDataSet.Tables[0].Rows.Count == 0))
                return;

            DataRow[] rows_WipDs;
            decimal decODAmt = 0;
            decimal decRvdODAmt = 0;
            decimal decRunODInt = 0;
            decimal decRunRvdODInt = 0;
            decimal recValue, payValue;
            DateTime periodTo;
            decimal rate;
            int dayDiff;
            decimal balToCalcOdInt = 0;
            // Each row that has a repayment date is treated as a due date from which OD interest
            // can start.
            rows_WipDs = wipDataSet.Tables[0].Select("RepayDt IS NOT NULL", "Dt");
            if ((rows_WipDs.Length > 0))
            {
                decimal totIntRcd;
                decimal totIntPayment;
                object minDt;
                DateTime gpPeriodTo;
                string strFilter;
                // foreach reads the array once, so assigning a new array to rows_WipDs inside the
                // loop does not change which due rows are walked.
                foreach (DataRow row_WipDs in rows_WipDs)
                {
                    strFilter = "Dt<'" + row_WipDs["Dt"] + "'";
                    // Outstanding interest on the due date is receivable before it, minus received
                    // up to and including it.
                    totIntRcd = getWIPTotalReceivableInt(wipDataSet, strFilter);

                    //--- Amt received till the od date less int. received till odv
                    strFilter = "Dt<='" + row_WipDs["Dt"] + "'";
                    totIntPayment = getWIPTotalReceivedInt(wipDataSet, strFilter);
                    balToCalcOdInt = totIntRcd - totIntPayment;
                    if (balToCalcOdInt != 0)
                    {
                        totIntPayment = 0;
                        // With a grace period in days, only receipts after the due date and up to
                        // the grace end count against the outstanding amount.
                        if (lnStatusConfig.lnIntOnOdChargesGracePeriod > 0)
                        {
                            gpPeriodTo = DateTime.Parse(row_WipDs["Dt"].ToString()).AddDays(lnStatusConfig.lnIntOnOdChargesGracePeriod);
                            strFilter = "Dt >'" + row_WipDs["Dt"] + "' AND Dt <='" + gpPeriodTo + "'";
                            totIntPayment = getWIPTotalReceivedInt(wipDataSet, strFilter);
                        }
                        // OD interest starts only if grace-period receipts do not cover the
                        // outstanding amount.
                        if (balToCalcOdInt > totIntPayment)
                        {
                            // This takes the smallest RepayDt value among rows dated after this
                            // one. Rows from this due date up to but not including that date get
                            // OD interest.
                            minDt = wipDataSet.Tables[0].Compute("MIN(RepayDt)", "Dt>'" + row_WipDs["Dt"] + "'");
                            strFilter = "Dt >='" + row_WipDs["Dt"] + "'";
                            if ((minDt != System.DBNull.Value))
                            {
                                // Without a later repayment date, the range runs to the last row.
                                strFilter += " AND DT <'" + minDt + "'";
                            }
                            // Select is given no sort, so the running totals below follow the
                            // order in which Select returns these rows.
                            rows_WipDs = wipDataSet.Tables[0].Select(strFilter);
                            if ((rows_WipDs.Length > 0))
                            {
                                foreach (DataRow row_WipDs_loopVariable in rows_WipDs)
                                {
                                    DataRow drw = row_WipDs_loopVariable;
                                    drw.BeginEdit();
                                    //--- if balance is zero no need to add the amount in interest column
                                    if (DateTime.Parse(drw["Dt"].ToString()) < DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                    {
                                        // Rows dated on or after the upto date skip the interest
                                        // step but still get running totals.
                                        recValue = (drw.IsNull("RvdInt") ? 0 : decimal.Parse(drw["RvdInt"].ToString()));
                                        payValue = (drw.IsNull("RvdPInt") ? 0 : decimal.Parse(drw["RvdPInt"].ToString()));
                                        // Unlike the calendar-quarter method, this uses RvdOdInt
                                        // as stored before it is rebuilt further down in this same
                                        // row.
                                        decRvdODAmt = (drw.IsNull("RvdOdInt") ? 0 : decimal.Parse(drw["RvdOdInt"].ToString()));
                                        decimal decOdIntLpf = (drw.IsNull("RvdOthrInt") ? 0 : decimal.Parse(drw["RvdOthrInt"].ToString()));
                                        // The receipts on each row reduce the outstanding balance
                                        // carried to the next row in the range.
                                        balToCalcOdInt = balToCalcOdInt - (recValue + payValue + decRvdODAmt + decOdIntLpf);
                                        if (balToCalcOdInt > 0)
                                        {
                                            rate = (lnStatusConfig.lnIntOnODChargesIntType == 1 ? (drw["IntRate"] == System.DBNull.Value ? 0 : decimal.Parse(drw["IntRate"].ToString())) : (lnStatusConfig.lnIntOnODChargesIntType == 2 ? (drw["PIntRate"] == System.DBNull.Value ? 0 : decimal.Parse(drw["PIntRate"].ToString())) : 0));
                                            if (drw["ToDt"] == System.DBNull.Value)
                                            {
                                                periodTo = DateTime.Parse(drw["Dt"].ToString());
                                            }
                                            else
                                            {
                                                periodTo = DateTime.Parse(drw["ToDt"].ToString());
                                            }
                                            if (periodTo > DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                            {
                                                periodTo = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
                                            }
                                            // The day count runs from the row date to ToDt or Dt,
                                            // capped at the upto date. Interest is the balance
                                            // times the yearly rate times the days, divided by
                                            // 36500.
                                            dayDiff = Utility.dayDifference(DateTime.Parse(drw["Dt"].ToString()), periodTo);
                                            drw["BalForOdInt"] = balToCalcOdInt;
                                            decODAmt = (balToCalcOdInt * rate * dayDiff) / 36500;
                                            drw["CurODInt"] = Math.Round(decODAmt, 2);
                                        }
                                        else
                                        {
                                            drw["BalForOdInt"] = 0;
                                            drw["CurODInt"] = 0;
                                        }
                                    }
                                    // The row total is computed interest plus the row's voucher OD
                                    // interest. Rounding and adjustment are reset to 0.
                                    decODAmt = (drw["CurODIntVo"] == System.DBNull.Value ? 0 : decimal.Parse(drw["CurODIntVo"].ToString()));
                                    drw["CurODIntRound"] = 0;
                                    drw["CurAdjODInt"] = 0;
                                    drw["CurTotODInt"] = (drw["CurODInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["CurODInt"].ToString())) + decODAmt + decimal.Parse(drw["CurAdjODInt"].ToString());
                                    decRunODInt = decRunODInt + decimal.Parse(drw["CurTotOdInt"].ToString());
                                    drw["RunCurOdInt"] = decRunODInt;
                                    drw["RvdOdInt"] = (drw["RvdOdIntEntry"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdOdIntEntry"].ToString())) + (drw["RvdAdjOdInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdAdjOdInt"].ToString()));
                                    decRunRvdODInt = decRunRvdODInt + decimal.Parse(drw["RvdOdInt"].ToString());
                                    drw["RunRvdOdInt"] = decRunRvdODInt;
                                    drw["OdIntBal"] = decRunODInt - decRunRvdODInt;
                                    drw.EndEdit();
                                }
                            }
                        }
                    }
                }
            }
            //--- assigning previous total to the entry date if no rerecords exist in grid
            DataRowView prevdrw = null;
            // The view is sorted here because this method did not sort it earlier. The
            // carry-forward pass needs date order.
            DataView dataView_WipDs = wipDataSet.Tables[0].DefaultView;
            dataView_WipDs.Sort = "Dt";
            foreach (DataRowView dataView_WipDs_loopVariable in dataView_WipDs)
            {
                DataRowView drw = dataView_WipDs_loopVariable;
                if ((prevdrw != null))
                {
                    if (decimal.Parse(drw["RunCurOdInt"].ToString()) == 0)
                        drw["RunCurOdInt"] = prevdrw["RunCurOdInt"];
                    if (decimal.Parse(drw["RunRvdOdInt"].ToString()) == 0)
                        drw["RunRvdOdInt"] = prevdrw["RunRvdOdInt"];
                }
                prevdrw = drw;
            }
        }

        //--- This function basically re calculate the OD column for account with interest policy 4
        private void processOdIntWIPDataForBalInt(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig)
        {
            // The work runs in two passes. The first pass sets BalForODInt on rows after overdue
            // due dates. The second pass turns every row's BalForODInt into CurODInt and rebuilds
            // the running totals.
            if ((wipDataSet == null || wipDataSet.Tables[0].Rows.Count == 0))
                return;

            DataRow[] rows_WipDs, rows_Wip_PrevUptodateDtDs;
            decimal decODAmt = 0;
            decimal decODInt = 0;
            decimal decRunODInt = 0;
            decimal decRunRvdODInt = 0;
            decimal rate;
            decimal recValue, payValue, balForOdint;
            DateTime periodTo;
            int dayDiff;
            object lastODDt = null;
            object firstEmiDet, minODDt;
            string strFilter;
            string txt_LastODDt = null;
            // Due rows, meaning those with a RepayDt, are walked in date order.
            rows_WipDs = wipDataSet.Tables[0].Select("RepayDt IS NOT NULL", "Dt");
            if ((rows_WipDs.Length > 0))
            {
                foreach (DataRow row_WipDs in rows_WipDs)
                {
                    // Due dates on or after the upto date end the first pass.
                    if ((DateTime.Parse(row_WipDs["Dt"].ToString()) >= DateTime.Parse(lnStatusConfig.lnIntUpToDate)))
                    {
                        break;
                    }
                    // After a due row sets lastODDt, the first later due row dated on or before
                    // that receipt date ends the whole pass, not just that iteration.
                    if ((lastODDt != null && lastODDt != System.DBNull.Value && (DateTime.Parse(lastODDt.ToString()) >= DateTime.Parse(row_WipDs["Dt"].ToString()))))
                    {
                        break;
                    }
                    // Outstanding interest is receivable before the due date minus received up to
                    // and including it.
                    strFilter = "Dt<'" + row_WipDs["Dt"] + "'";
                    recValue = getWIPTotalReceivableInt(wipDataSet, strFilter);
                    //--- Amt received till the od date less int. received till odv
                    strFilter = "Dt<='" + row_WipDs["Dt"] + "'";
                    payValue = getWIPTotalReceivedInt(wipDataSet, strFilter);
                    decODAmt = recValue - payValue;
                    // An outstanding amount of 1 or less is ignored.
                    if (decODAmt > 1)
                    {
                        payValue = 0;
                        //--- if grace period is there minus the amount payed within the grace period from the amt on which od charge applied
                        if (lnStatusConfig.lnIntOnOdChargesGracePeriod > 0)
                        {
                            // Receipts after the due date up to its grace end reduce the amount
                            // checked.
                            periodTo = DateTime.Parse(row_WipDs["Dt"].ToString()).AddDays(lnStatusConfig.lnIntOnOdChargesGracePeriod);
                            strFilter = "Dt >'" + row_WipDs["Dt"] + "' AND Dt <='" + periodTo + "'";
                            payValue = getWIPTotalReceivedInt(wipDataSet, strFilter);
                        }
                        //--- if the os amt is less than the amt received during the grace period then do nothing
                        //--- Else calculate the od interets
                        if (decODAmt > payValue)
                        {
                            //---getting min Odt transaction date for which int wil be calculated with different balance
                            lastODDt = wipDataSet.Tables[0].Compute("MIN(Dt)", "Dt>'" + row_WipDs["Dt"] + "' AND (RvdInt > 0 OR RvdPint > 0 OR RvdODInt >0 OR RvdOthrInt>0)");
                            // lastODDt becomes the first date after the due date with any receipt.
                            // With no such date, it becomes the upto date string.
                            if ((lastODDt == System.DBNull.Value))
                            {
                                lastODDt = lnStatusConfig.lnIntUpToDate;
                            }
                            // A row dated exactly on lastODDt is required. Without one, no balance
                            // is set for this due date.
                            rows_WipDs = wipDataSet.Tables[0].Select("Dt ='" + lastODDt + "'");
                            if (rows_WipDs.Length > 0)
                            {
                                //--- Calculating os from entry date to minumum payment date for calculutng Bal  
                                strFilter = "Dt<'" + lastODDt + "'";
                                // The balance is computed once at lastODDt and used for every row
                                // from the due date up to it.
                                recValue = getWIPTotalReceivableInt(wipDataSet, strFilter);
                                payValue = getWIPTotalReceivedInt(wipDataSet, strFilter);
                                balForOdint = recValue - payValue;
                                if ((balForOdint > 0))
                                {
                                    //--- for the period balnce is same untl next payment amt received get the min pay date
                                    rows_Wip_PrevUptodateDtDs = wipDataSet.Tables[0].Select("Dt >='" + row_WipDs["Dt"] + "' AND DT <'" + lastODDt + "'");
                                    if ((rows_Wip_PrevUptodateDtDs.Length > 0))
                                    {
                                        foreach (DataRow dr in rows_Wip_PrevUptodateDtDs)
                                        {
                                            DataRow drw = dr;
                                            // Every row from the due date up to, but not
                                            // including, the first receipt gets the same balance.
                                            drw["BalForODInt"] = balForOdint;
                                        }
                                        // If that receipt comes before the upto date, rows up to
                                        // the next due date or the upto date are given their own
                                        // balance.
                                        if (DateTime.Parse(lastODDt.ToString()) < DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                        {
                                            //--- find the next payement date and calc tot rcb and tot recd till that period and set the bal
                                            firstEmiDet = wipDataSet.Tables[0].Compute("MIN(RepayDt)", "Dt>'" + row_WipDs["Dt"] + "'");
                                            // The range ends at the next repayment date, or at the
                                            // upto date when there is none or it falls later.
                                            if ((firstEmiDet == System.DBNull.Value || DateTime.Parse(firstEmiDet.ToString()) > DateTime.Parse(lnStatusConfig.lnIntUpToDate)))
                                            {
                                                //--- get the min pay dt after the od date.. if passed upto dt if rcvd within upto date only 
                                                txt_LastODDt = lnStatusConfig.lnIntUpToDate;
                                            }
                                            else
                                            {
                                                txt_LastODDt = firstEmiDet.ToString();
                                            }
                                            // These rows start after the due date, so they
                                            // overwrite the balance just set on rows inside both
                                            // ranges.
                                            rows_Wip_PrevUptodateDtDs = wipDataSet.Tables[0].Select("Dt >'" + row_WipDs["Dt"] + "' AND DT <'" + txt_LastODDt + "'", "Dt");
                                            if ((rows_Wip_PrevUptodateDtDs != null))
                                            {
                                                foreach (DataRow drw in rows_Wip_PrevUptodateDtDs)
                                                {
                                                    DataRow drw1 = drw;
                                                    // Each row's outstanding amount is checked first.
                                                    // Only amounts above 1 lead to a new balance.
                                                    recValue = getWIPTotalReceivableInt(wipDataSet, "DT <'" + drw1["Dt"] + "'");
                                                    payValue = getWIPTotalReceivedInt(wipDataSet, "DT <='" + drw1["Dt"] + "'");
                                                    decODAmt = recValue - payValue;
                                                    if ((decODAmt > 1))
                                                    {
                                                        // The next receipt after this row fixes the date at
                                                        // which its balance is measured.
                                                        minODDt = wipDataSet.Tables[0].Compute("MIN(Dt)", "Dt>'" + drw1["Dt"] + "' AND (RvdInt > 0 OR RvdPint > 0 OR RvdODInt >0 OR RvdOthrInt>0)");
                                                        if ((minODDt == System.DBNull.Value || DateTime.Parse(minODDt.ToString()) > DateTime.Parse(lnStatusConfig.lnIntUpToDate)))
                                                        {
                                                            //--- If grace period till upto date od change compute balance till upto date
                                                            strFilter = "Dt <'" + lnStatusConfig.lnIntUpToDate + "'";
                                                            // With no receipt before the upto date, the balance
                                                            // is measured at the upto date.
                                                            recValue = getWIPTotalReceivableInt(wipDataSet, strFilter);
                                                            payValue = getWIPTotalReceivedInt(wipDataSet, strFilter);
                                                            decODAmt = recValue - payValue;
                                                        }
                                                        else
                                                        {
                                                            //--- If gracr period encounterd with the next payment date bal. trune appling the balance till the date
                                                            strFilter = "Dt <'" + minODDt + "'";
                                                            // Otherwise the balance is measured just before that
                                                            // next receipt, so the row carries what stays unpaid
                                                            // until then.
                                                            recValue = getWIPTotalReceivableInt(wipDataSet, strFilter);
                                                            payValue = getWIPTotalReceivedInt(wipDataSet, strFilter);
                                                            decODAmt = recValue - payValue;
                                                        }
                                                        //--- only if there is od amt to calc od interest 
                                                        drw1["BalForODInt"] = decODAmt;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //--- Finding od amt for all columns and setting it 
            DataView dataView_WipDs = wipDataSet.Tables[0].DefaultView;
            // Every row is processed in date order, whether or not the first pass set a balance on
            // it.
            dataView_WipDs.Sort = "Dt";
            foreach (DataRowView dataView_WipDs_loopVariable in dataView_WipDs)
            {
                DataRowView drw = dataView_WipDs_loopVariable;
                // lnIntOnODChargesIntType 1 uses IntRate, 2 uses PIntRate, and any other value
                // gives 0. A null rate counts as 0.
                rate = (lnStatusConfig.lnIntOnODChargesIntType == 1 ? (drw["IntRate"] == System.DBNull.Value ? 0 : decimal.Parse(drw["IntRate"].ToString())) : (lnStatusConfig.lnIntOnODChargesIntType == 2 ? (drw["PIntRate"] == System.DBNull.Value ? 0 : decimal.Parse(drw["PIntRate"].ToString())) : 0));
                if (drw["ToDt"] == System.DBNull.Value)
                {
                    periodTo = DateTime.Parse(drw["Dt"].ToString());
                }
                else
                {
                    periodTo = DateTime.Parse(drw["ToDt"].ToString());
                }
                if (periodTo > DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                {
                    periodTo = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
                }
                // The days run from Dt to ToDt, or to Dt when ToDt is null, capped at the upto
                // date.
                dayDiff = Utility.dayDifference(DateTime.Parse(drw["Dt"].ToString()), periodTo);
                // Only a positive BalForOdInt yields interest. A null, zero or negative balance is
                // stored as 0.
                decODAmt = (drw["BalForOdInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["BalForOdInt"].ToString()));
                if ((decODAmt > 0))
                {
                    // Example: 2000 at 18% over 10 days is 2000*18*10/36500 = 9.86 after rounding.
                    decODInt = (decODAmt * rate * dayDiff) / 36500;
                    drw["CurODInt"] = Math.Round(decODInt, 2);
                }
                else
                {
                    drw["BalForOdInt"] = 0;
                    drw["CurODInt"] = 0;
                }
                // The row total is CurODInt plus the row's voucher OD interest, with rounding and
                // adjustment reset to 0.
                decimal decOdIntLpfAmt = (drw["CurODIntVo"] == System.DBNull.Value ? 0 : decimal.Parse(drw["CurODIntVo"].ToString()));
                drw["CurODIntRound"] = 0;
                drw["CurAdjODInt"] = 0;
                drw["CurTotODInt"] = (drw["CurODInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["CurODInt"].ToString())) + decOdIntLpfAmt + decimal.Parse(drw["CurAdjODInt"].ToString());
                decRunODInt = decRunODInt + decimal.Parse(drw["CurTotOdInt"].ToString());
                drw["RunCurOdInt"] = decRunODInt;
                drw["RvdOdInt"] = (drw["RvdOdIntEntry"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdOdIntEntry"].ToString())) + (drw["RvdAdjOdInt"] == System.DBNull.Value ? 0 : decimal.Parse(drw["RvdAdjOdInt"].ToString()));
                decRunRvdODInt = decRunRvdODInt + decimal.Parse(drw["RvdOdInt"].ToString());
                drw["RunRvdOdInt"] = decRunRvdODInt;
                // Every row gets running totals in this pass, so there is no carry-forward step
                // afterwards.
                drw["OdIntBal"] = decRunODInt - decRunRvdODInt;
            }
        }
    }
}
