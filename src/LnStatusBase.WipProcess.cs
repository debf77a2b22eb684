/*
 * Builds running principal, interest, penal-interest and rebate-interest columns for a loan's WIP
 * table, working row by row in date order and writing results back into the same DataSet.
 * processWIPData may first insert extra dated rows: the day after an over-limit #LCCL row, and
 * #CM508 config dates for this account. Each of those rows then starts its own period. A first
 * pass carries rates forward, sets each row's ToDt to the next row's Dt and accumulates principal
 * totals. When interest is enabled, a second pass over rows from the day before book beginning
 * accrues interest, penal and rebate amounts per row, pushing accrual back onto a preceding
 * IntType 2 row, with month-rounded penal amounts from getMonthRoundedInterest and rebate typing
 * from fillRebateApplicableData. The method also writes processRebateInterest, lnLastRenewDt and
 * lnAcSubLocID onto lnStatusConfig, so later checks in the same call see those values.
 */
using System;
using System.Data;
using System.Data.Common;
using Common;
using BusinessRules;

namespace Loan
{
    public abstract partial class LnStatusBase
    {

        /// <summary>
        /// Works on wipDataSet.Tables[0] in place and does nothing when the set is null or its
        /// first table has no rows. Whenever interest is processed, lnIntUpToDate goes through
        /// DateTime.Parse many times and must be a parseable date. bookBeginDT is used as the book
        /// beginning date only when strLocID equals the sub-account's location.
        /// </summary>
        private void processWIPData(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig, string strLocID, string bookBeginDT)
        {
            if (wipDataSet != null && wipDataSet.Tables[0].Rows.Count != 0)
            {
                BusinessRules.UserConfig userConfig;
                DataRow[] dr;
                DataSet rebateconfigds = null;
                string strIntDateFilterTemp;
                DataRow drRow, drTemp;
                object maxDtObj;
                // Extra rows are added only when interest is processed, because they matter only
                // as period boundaries for the interest pass further down.
                if (lnStatusConfig.processInterest)
                {
                    if (lnStatusConfig.lnAcActId == "#LCCL")
                    {
                        // Selects rows whose PrDr exceeds Bal, in date order. Each one gets a row
                        // dated one day later unless the table already holds a row on that date,
                        // so a new period begins the day after the over-limit row.
                        dr = wipDataSet.Tables[0].Select("PrDr > Bal", "Dt");
                        if (dr.Length > 0)
                        {
                            for (int i = 0; i < dr.Length; i++) //Check for available credit limit
                            {
                                drRow = dr[i];
                                // The next-day date passes through CleanDate, and that same string
                                // is used both in the Select filter and as the new row's Dt.
                                strIntDateFilterTemp = Common.Utility.CleanDate(System.DateTime.Parse(drRow["Dt"].ToString()).AddDays(1).ToString());
                                if (wipDataSet.Tables[0].Select("Dt ='" + strIntDateFilterTemp + "'").Length == 0)
                                {
                                    // The new row gets only the four account keys and Dt. The
                                    // first pass below fills its ToDt and running totals like any
                                    // other row.
                                    drTemp = wipDataSet.Tables[0].NewRow();
                                    drTemp["AcSuperId"] = lnStatusConfig.lnAcSuperId;
                                    drTemp["AcActId"] = lnStatusConfig.lnAcActId;
                                    drTemp["AcmastId"] = lnStatusConfig.lnAcmastId;
                                    drTemp["AcSubId"] = lnStatusConfig.lnAcSubId;
                                    drTemp["Dt"] = strIntDateFilterTemp;
                                    wipDataSet.Tables[0].Rows.Add(drTemp);
                                }
                            }
                        }
                    }
                    // Rebate handling can be switched off here for the rest of the call.
                    // processRebateInterest is reset on lnStatusConfig itself, so the checks
                    // before fillRebateApplicableData and inside the second pass skip rebate work
                    // as well.
                    if (lnStatusConfig.processRebateInterest == 1 && lnStatusConfig.rebateIntCalcType != 3) //3 indicate Do not process Rebate
                    {
                        if (lnStatusConfig.rebateIntCalcType == 4) //Process Till 4 Day From maxRepay Date
                        {
                            if (lnStatusConfig.lnVoTrTypeID == "#ACCLOSE")
                            {
                                // Compute returns DBNull when no row has a RepayDt, which falls to
                                // the else branch and turns rebate off. Rebate stays on only when
                                // lnIntUpToDate lies from the latest RepayDt through that date
                                // plus rebateCalcOdGraceDays, both ends inclusive. With a latest
                                // RepayDt of day D and 5 grace days, an up-to date of D to D+5
                                // keeps it, and D+6 resets it.
                                maxDtObj = wipDataSet.Tables[0].Compute("max(RepayDt)", null);
                                if (maxDtObj != DBNull.Value && (System.DateTime.Parse(lnStatusConfig.lnIntUpToDate) >= System.DateTime.Parse(maxDtObj.ToString()))
                                    && System.DateTime.Compare(System.DateTime.Parse(lnStatusConfig.lnIntUpToDate),System.DateTime.Parse(maxDtObj.ToString()).AddDays(lnStatusConfig.rebateCalcOdGraceDays)) <= 0
                                    )
                                {
                                    //Do Process Interest
                                }
                                else
                                {
                                    lnStatusConfig.processRebateInterest = 0; //Exit. To Return Access After last Repayment
                                }
                            }
                            else
                            {
                                lnStatusConfig.processRebateInterest = 0; //Exit. To Return Access After last Repayment
                            }
                        }
                        if (lnStatusConfig.processRebateInterest == 1) //Continue rebatae Process
                        {
                            // rebateconfigds is loaded only on this path and stays null otherwise.
                            // fillRebateApplicableData checks for null before reading it.
                            userConfig = new BusinessRules.UserConfig();
                            rebateconfigds = userConfig.getUserConfigByConfigMastID("#CM508");
                            foreach (DataRow ucRow in rebateconfigds.Tables[0].Rows)
                            {
                                // Only config rows for this account's AcmastId add a row at their
                                // ConfigDt, and existing dates are skipped. This way a rebate rule
                                // change starts a fresh period in the interest pass.
                                if (ucRow["AcmastId"].Equals(lnStatusConfig.lnAcmastId))
                                {
                                    strIntDateFilterTemp = "Dt ='" + ucRow["ConfigDt"] + "'";
                                    if (wipDataSet.Tables[0].Select(strIntDateFilterTemp).Length == 0)
                                    {
                                        drTemp = wipDataSet.Tables[0].NewRow();
                                        drTemp["AcSuperId"] = lnStatusConfig.lnAcSuperId;
                                        drTemp["AcActId"] = lnStatusConfig.lnAcActId;
                                        drTemp["AcmastId"] = lnStatusConfig.lnAcmastId;
                                        drTemp["AcSubId"] = lnStatusConfig.lnAcSubId;
                                        drTemp["Dt"] = ucRow["ConfigDt"];
                                        wipDataSet.Tables[0].Rows.Add(drTemp);
                                    }
                                }
                            }
                        }
                    }

                }
                // Both passes iterate this view sorted by Dt, and it includes the rows added
                // above. In the second pass the same view is narrowed by RowFilter, so that pass
                // sees only rows from the day before book beginning onward.
                DataView dv = wipDataSet.Tables[0].DefaultView;
                dv.Sort = "Dt";
                // lastRow is the previous row in date order. The first row has none, so it keeps
                // its own rates and gets its ToDt only from the row after it.
                DataRowView lastRow = null;
                // Running state for the first pass: DisPAmt and RepaidAmt accumulate over all
                // rows, and RunRPayable accumulates payable but is capped at the disbursed total.
                // The other values are recomputed for each row.
                decimal DisPAmt = 0;
                decimal RepaidAmt = 0;
                decimal PRepayable = 0;
                decimal RunRPayable = 0;
                decimal Od = 0;
                decimal AdvRpayable = 0;
                decimal CurDmdWithOD = 0;
                decimal CurDmd = 0;
                decimal subsidyBal = 0;
                int IntChanged=0;
                int PIntChanged=0;
                int RIntChanged=0;

                decimal IntRate = 0;
                decimal PIntRate = 0;
                decimal RIntRate = 0;

                foreach (DataRowView wipRow in dv)
                {
                    // The change flags go through int.Parse, so each row must hold a numeric value
                    // in these three columns.
                    IntChanged = int.Parse(wipRow["IntChanged"].ToString());
                    PIntChanged = int.Parse(wipRow["PintChanged"].ToString());
                    RIntChanged = int.Parse(wipRow["RintChanged"].ToString());

                    IntRate = (wipRow["IntRate"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["IntRate"].ToString());
                    PIntRate = (wipRow["PIntRate"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["PIntRate"].ToString());
                    RIntRate = (wipRow["RIntRate"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RIntRate"].ToString());
                    
                    // A zero rate with its change flag unset means the row has no rate of its own,
                    // so it inherits the previous row's rate. With the flag set, a zero rate is
                    // kept as a real change. Because lastRow already holds the inherited value, a
                    // rate carries through any run of consecutive rows without rates.
                    if (IntRate == 0 &&  IntChanged == 0)
                    {
                        if (lastRow != null)
                        {
                            wipRow["IntRate"] = lastRow["IntRate"];
                        }
                    }
                    if (PIntRate == 0 && PIntChanged == 0)
                    {
                        if (lastRow != null)
                        {
                            wipRow["PintRate"] = lastRow["PintRate"];
                        }
                    }
                    if (RIntRate == 0 && RIntChanged == 0)
                    {
                        if (lastRow != null)
                        {
                            wipRow["RintRate"] = lastRow["RintRate"];
                        }
                    }
                    if (lastRow != null)
                    {
                        // Each row's period ends where the next row begins. The last row in the
                        // view keeps whatever ToDt it already had, and when that is null the
                        // interest pass uses its own Dt.
                        lastRow["ToDt"] = wipRow["Dt"];
                    }
                    lastRow = wipRow;
                    DisPAmt += (wipRow["DisPAmt"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["DisPAmt"].ToString());
                    RepaidAmt += (wipRow["RepaidAmt"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RepaidAmt"].ToString());
                    // Payable may not run past what has been disbursed, so any excess is taken off
                    // this row's PRepayable. Example: DisPAmt 1000, RunRPayable 900 before this
                    // row, row RpaybleAmt 200. RunRPayable becomes 1100, the excess is 100,
                    // PRepayable drops to 100 and RunRPayable ends at 1000.
                    PRepayable = (wipRow["RpaybleAmt"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RpaybleAmt"].ToString());
                    RunRPayable += PRepayable;
                    if ((RunRPayable - DisPAmt) > 0)
                    {
                        PRepayable = PRepayable - (RunRPayable - DisPAmt);
                        RunRPayable = RunRPayable - (RunRPayable - DisPAmt);
                    }

                    // Od is payable before this row that is still unpaid, and AdvRpayable is
                    // repayment beyond everything payable so far. Either can be negative, and the
                    // stored columns clamp negatives to zero.
                    Od = RunRPayable - PRepayable - RepaidAmt;
                    AdvRpayable = RepaidAmt - RunRPayable;

                    wipRow["RunDispAmt"] = Math.Abs(DisPAmt);
                    wipRow["RunRepaidAmt"] = Math.Abs(RepaidAmt);
                    wipRow["RunRpayableAmt"] = Math.Abs(RunRPayable);
                    wipRow["AdvRpaidAmt"] = AdvRpayable > 0 ? Math.Abs(AdvRpayable) : 0;
                    wipRow["ODWithoutCurDmd"] = Od > 0 ? Math.Abs(Od) : 0;

                    // Trace: RunRPayable 600, this row's PRepayable 300, RepaidAmt 100. That gives
                    // ODWithoutCurDmd 200, CurDmdWithOd 500, CurDmd 300, and Od 500 after the
                    // addition below.
                    CurDmdWithOD = (RunRPayable - RepaidAmt);
                    wipRow["CurDmdWithOd"] = CurDmdWithOD > 0 ? Math.Abs(CurDmdWithOD) : 0;

                    // CurDmd comes from the clamped stored columns rather than the locals.
                    // ODWithoutCurDmd is never negative, so CurDmd never exceeds CurDmdWithOd.
                    CurDmd = decimal.Parse(wipRow["CurDmdWithOd"].ToString()) - decimal.Parse(wipRow["ODWithoutCurDmd"].ToString());
                    wipRow["CurDmd"] = CurDmd;

                    // Adding this row's PRepayable back makes Od equal RunRPayable minus
                    // RepaidAmt, the whole unpaid payable including the current row.
                    Od += PRepayable;
                    wipRow["Od"] = Od > 0 ? Math.Abs(Od) : 0;
                    if (lnStatusConfig.processInterest)
                    {
                        // subsidyBal runs unclamped across rows as credits minus debits, while the
                        // stored SubSidyBal is floored at zero. The second pass subtracts
                        // SubSidyBal from Bal to get BalForInt. SubSidyCr and SubSidyDr are parsed
                        // without a DBNull check, so they must hold numbers.
                        subsidyBal = (subsidyBal + decimal.Parse(wipRow["SubSidyCr"].ToString()) - decimal.Parse(wipRow["SubSidyDr"].ToString()));
                        wipRow["SubSidyBal"] = (subsidyBal > 0) ? subsidyBal : 0;
                    }
                }
                if (lnStatusConfig.processInterest)
                {
                    RepayMast repayMast;
                    // lnLastRenewDt is fetched from RepayMast for the sub-account and up-to date.
                    // Later in the loop it picks the row where a negative penal balance is
                    // absorbed.
                    if (lnStatusConfig.isRenwalEnabled == 1)
                    {
                        repayMast = new RepayMast();
                        lnStatusConfig.lnLastRenewDt = repayMast.getLastRenewalDate(lnStatusConfig.lnAcSubId, lnStatusConfig.lnIntUpToDate);
                    }

                    // Accumulators for the second pass. The run totals hold what has accrued and
                    // the deducted totals hold what has been received or paid. There is one set
                    // each for interest, penal interest (P prefix) and rebate interest (R prefix).
                    decimal bal = 0, runIntAmount = 0, curIntVoucher = 0, runDeductedInt = 0, dayBook = 0;
                    decimal PRunIntAmount = 0, PRunDeductedInt = 0, curPIntVoucher = 0, PCurInt = 0;
                    decimal RRunIntAmount = 0, RRunDeductedInt = 0, curRIntVoucher = 0, RCurInt = 0, RBal = 0;
                    decimal intBal = 0, PintBal = 0;
                    int mnts, days;
                    DateTime dtFromDate, dtToDate;
                    DataSet pintWIPDs = null;
                    DataRow[] pintWIPDr;
                    bool isEMIType = false;
                    // Penal system 1 with an EMI repay type reads penal amounts from a separate
                    // dataset instead of computing them. Every later use of pintWIPDs checks
                    // isEMIType, and pintWIPDs stays null otherwise.
                    if (lnStatusConfig.lnPenalIntCalcSystem == 1)
                    {
                        repayMast = new RepayMast();
                        isEMIType = repayMast.isEMIRepayType(lnStatusConfig.lnAcSubId);
                        if (isEMIType)
                        {
                            pintWIPDs = getEMIPIntWIPDSByID(lnStatusConfig.lnAcmastId, lnStatusConfig.lnAcSubId, lnStatusConfig.lnAcSubLocID, lnStatusConfig.lnIntUpToDate, lnStatusConfig.lnExcludingBillMastId);
                        }
                    }
                    // A missing sub-account location is looked up and stored on lnStatusConfig,
                    // and the book beginning date just below depends on it.
                    if (string.IsNullOrEmpty(lnStatusConfig.lnAcSubLocID))
                    {
                        SubAccount subAccount = new SubAccount();
                        lnStatusConfig.lnAcSubLocID = subAccount.getLocID(lnStatusConfig.lnAcSubId);
                    }
                    // strIntDateFilterTemp now holds the book beginning date for the sub-account's
                    // location: the passed bookBeginDT when the locations match, otherwise a value
                    // looked up through Loc. In the loop below it limits fixed-schedule interest
                    // and the EMI penal lookup.
                    if (strLocID.Equals(lnStatusConfig.lnAcSubLocID))
                    {
                        strIntDateFilterTemp = bookBeginDT;
                    }
                    else
                    {
                        Loc loc = new Loc();
                        strIntDateFilterTemp = Common.Utility.CleanDate(loc.getBookBeginingDate(lnStatusConfig.lnAcSubLocID));
                    }
                    //for PIntCalcOpeningReverse(Interest Last Computed Date) Rows are 1 date less  of  Book beginning date;
                    dv.RowFilter = "Dt >='" + Utility.CleanDate(DateTime.Parse(strIntDateFilterTemp).AddDays(-1).ToString()) + "'";
                    // lastProcRow is the previous row in the filtered view. The loop uses it to
                    // push accrual back onto a preceding IntType 2 row.
                    DataRowView lastProcRow = null;

                    // Runs after the first pass and after the row filter is set.
                    // fillRebateApplicableData selects rows from the whole table, not just the
                    // filtered view.
                    if (lnStatusConfig.processRebateInterest == 1 && lnStatusConfig.rebateIntCalcType != 3) //3 indicate Do not process Rebate
                    {
                        fillRebateApplicableData(wipDataSet, lnStatusConfig, rebateconfigds);
                    }

                    // Anchor dates for month-rounded penal interest. dtPintMonthRoundofDt serves
                    // accrual on each row's own span, and dtLastPintMonthRoundofDt serves accrual
                    // pushed back onto a preceding IntType 2 row. Both persist across rows and are
                    // set back to null when the penal base ends.
                    string dtPintMonthRoundofDt = null;
                    string dtLastPintMonthRoundofDt = null;

                    foreach (DataRowView wipRow in dv)
                    {
                        // BalForInt is normally Bal less SubSidyBal. For an over-limit #LCCL row
                        // (PrDr > Bal), PrDr equal to RvdIntEntry keeps Bal less subsidy.
                        // Otherwise a positive Bal makes BalForInt the PrDr value, and a
                        // non-positive Bal falls back to Bal less subsidy.
                        if (lnStatusConfig.lnAcActId == "#LCCL")
                        {
                            if (decimal.Parse(wipRow["PrDr"].ToString()) > decimal.Parse(wipRow["Bal"].ToString()))
                            {
                                //credit limit exeeded
                                if (decimal.Parse(wipRow["PrDr"].ToString()).Equals(decimal.Parse(wipRow["RvdIntEntry"].ToString())))
                                {
                                    //current date row and interest charged before sanctioned limit
                                    wipRow["BalForInt"] = decimal.Parse(wipRow["Bal"].ToString()) - decimal.Parse(wipRow["SubSidyBal"].ToString());
                                }
                                else
                                {
                                    if (decimal.Parse(wipRow["Bal"].ToString()) > 0)
                                    {
                                        wipRow["BalForInt"] = wipRow["PrDr"];
                                    }
                                    else
                                    {
                                        wipRow["BalForInt"] = decimal.Parse(wipRow["Bal"].ToString()) - decimal.Parse(wipRow["SubSidyBal"].ToString());
                                    }
                                }
                            }
                            else
                            {
                                wipRow["BalForInt"] = decimal.Parse(wipRow["Bal"].ToString()) - decimal.Parse(wipRow["SubSidyBal"].ToString());
                            }
                        }
                        else
                        {
                            wipRow["BalForInt"] = decimal.Parse(wipRow["Bal"].ToString()) - decimal.Parse(wipRow["SubSidyBal"].ToString());
                        }
                        // days and dayBook are reset for each row because the interest, penal and
                        // rebate blocks below all share them.
                        days = 0;
                        dayBook = 0;

                        // IntType 2 rows do not accrue by days over their own span. They take
                        // IntAsPerShedule, but only when Bal is positive and the row is on or
                        // after the book beginning date; otherwise they get 0.
                        if (int.Parse(wipRow["IntType"].ToString()) == 2)
                        {//fixed int for pervious row and only VO 
                            if (decimal.Parse(wipRow["Bal"].ToString()) > 0 && DateTime.Parse(wipRow["Dt"].ToString()) >= DateTime.Parse(strIntDateFilterTemp))//Only Vo dr/cr is getting Interest
                            {
                                wipRow["CurInt"] = wipRow["IntAsPerShedule"];
                            }
                            else
                            {
                                wipRow["CurInt"] = 0;
                            }
                        }
                        else
                        {
                            //Interest
                            if (lastProcRow != null)
                            {
                                // When the previous row was IntType 2, interest on its BalForInt
                                // from its Dt to this row's Dt is added to that row, but only if
                                // this row falls on or before lnIntUpToDate. The amount also joins
                                // runIntAmount, which already holds that row's own total.
                                if (int.Parse(lastProcRow["IntType"].ToString()) == 2)
                                {
                                    bal = (lastProcRow["BalForInt"] == DBNull.Value) ? 0 : decimal.Parse(lastProcRow["BalForInt"].ToString());
                                    if (bal > 0 && DateTime.Parse(wipRow["Dt"].ToString()) <= DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                    {
                                        IntRate = (lastProcRow["IntRate"] == DBNull.Value) ? 0 : decimal.Parse(lastProcRow["IntRate"].ToString());
                                        dtFromDate = DateTime.Parse(lastProcRow["Dt"].ToString());
                                        dtToDate = DateTime.Parse(wipRow["Dt"].ToString());
                                        // loanIntCalcPrdType 1 charges whole months and, when
                                        // there are any, moves the start to the end date, so the
                                        // day part spans nothing. Type 2 charges whole months and
                                        // then the leftover days from start plus months. Any other
                                        // value, or zero whole months, counts days on a 365-day
                                        // basis. Type 2 example with bal 10000 and rate 12, 2
                                        // months and 10 leftover days: 200 + 32.876, rounded to
                                        // 232.88.
                                        if (lnStatusConfig.loanIntCalcPrdType == 1)
                                        {
                                            mnts = Common.Utility.monthDifference(dtFromDate, dtToDate);
                                            if (mnts != 0)
                                            {
                                                dayBook = bal * IntRate * mnts / (12 * 100);
                                                dtFromDate = dtToDate;
                                            }
                                        }
                                        else if (lnStatusConfig.loanIntCalcPrdType == 2)
                                        {

                                            mnts = Common.Utility.monthDifference(dtFromDate, dtToDate);
                                            if (mnts != 0)
                                            {
                                                dayBook = bal * IntRate * mnts / (12 * 100);
                                                dtFromDate = dtFromDate.AddMonths(mnts);
                                            }
                                        }

                                        days = Common.Utility.dayDifference(dtFromDate, dtToDate);
                                        dayBook = dayBook + (bal * IntRate * (decimal)(days) / (365 * 100));
                                        dayBook = Math.Round(dayBook, 2);
                                        // The pushed-back amount is rounded to 2 places before it
                                        // is added to the previous row's CurInt and running
                                        // totals.
                                        lastProcRow["CurInt"] = decimal.Parse(lastProcRow["CurInt"].ToString()) + dayBook;
                                        lastProcRow["CurTotInt"] = (decimal.Parse(lastProcRow["CurInt"].ToString())) + decimal.Parse(lastProcRow["CurIntVo"].ToString()) + decimal.Parse(wipRow["CurAdjInt"].ToString());
                                        runIntAmount = runIntAmount + dayBook;
                                        lastProcRow["RunCurTotInt"] = runIntAmount;
                                        lastProcRow["IntBal"] = runIntAmount - runDeductedInt;
                                    }
                                }
                            }
                            // Interest on the row's own span. A non-positive BalForInt gives 0.
                            // Otherwise only rows strictly before lnIntUpToDate accrue, over Dt to
                            // ToDt (Dt when ToDt is null), with the end capped at lnIntUpToDate. A
                            // row on or after that date keeps whatever CurInt it already had.
                            bal = (wipRow["BalForInt"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["BalForInt"].ToString());
                            if (bal <= 0)
                            {
                                wipRow["CurInt"] = 0;
                            }
                            else
                            {
                                if (DateTime.Parse(wipRow["Dt"].ToString()) < DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                {
                                    IntRate = (wipRow["IntRate"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["IntRate"].ToString());
                                    dtToDate = (wipRow["ToDt"] == DBNull.Value) ? DateTime.Parse(wipRow["Dt"].ToString()) : DateTime.Parse(wipRow["ToDt"].ToString());
                                    if (dtToDate > DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                    {
                                        dtToDate = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
                                    }
                                    dayBook = 0;
                                    dtFromDate = DateTime.Parse(wipRow["Dt"].ToString());
                                    // Same month and day split as the pushed-back case, with a
                                    // single rounding of the combined amount at the end.
                                    if (lnStatusConfig.loanIntCalcPrdType == 1)
                                    {
                                        mnts = Common.Utility.monthDifference(dtFromDate, dtToDate);
                                        if (mnts != 0)
                                        {
                                            dayBook = bal * IntRate * mnts / (12 * 100);
                                            dtFromDate = dtToDate;
                                        }
                                    }
                                    else if (lnStatusConfig.loanIntCalcPrdType == 2)
                                    {
                                        mnts = Common.Utility.monthDifference(dtFromDate, dtToDate);
                                        if (mnts != 0)
                                        {
                                            dayBook = bal * IntRate * mnts / (12 * 100);
                                            dtFromDate = dtFromDate.AddMonths(mnts);
                                        }
                                    }
                                    days = Common.Utility.dayDifference(dtFromDate, dtToDate);
                                    dayBook = dayBook + (bal * IntRate * (decimal)(days) / (365 * 100));
                                    wipRow["CurInt"] = Math.Round(dayBook, 2);

                                }
                            }
                        }
                        // CurIntRound and CurAdjInt are reset on every row, so any adjustment
                        // comes only from the write-off step below. CurTotInt is CurInt plus
                        // voucher interest, both defaulting to zero when null.
                        curIntVoucher = (wipRow["CurIntVo"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["CurIntVo"].ToString());
                        wipRow["CurIntRound"] = 0;
                        wipRow["CurAdjInt"] = 0;
                        wipRow["CurTotInt"] = ((wipRow["Curint"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["CurInt"].ToString())) + curIntVoucher + decimal.Parse(wipRow["CurAdjInt"].ToString());
                        runIntAmount = runIntAmount + decimal.Parse(wipRow["CurtotInt"].ToString());
                        wipRow["RunCurTotInt"] = runIntAmount;
                        // RvdInt is RvdIntEntry plus RvdAdjInt, with nulls taken as zero.
                        // runDeductedInt accumulates it, and IntBal is the run total minus that
                        // sum.
                        wipRow["RvdInt"] = ((wipRow["RvdIntEntry"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RvdIntEntry"].ToString())) + ((wipRow["RvdAdjInt"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RvdAdjInt"].ToString()));
                        runDeductedInt = runDeductedInt + decimal.Parse(wipRow["RvdInt"].ToString());
                        wipRow["RunRvdInt"] = runDeductedInt;


                        intBal = runIntAmount - runDeductedInt;
                        // On the row whose ToDt equals lnIntIgnoreExcessMinIntDt, a negative
                        // interest balance is written off: its size goes into CurAdjInt and
                        // runIntAmount, bringing IntBal to zero. Example: 500 accrued and 520
                        // received gives CurAdjInt 20 and IntBal 0.
                        if ((lnStatusConfig.lnIntIgnoreExcessMinIntDt != null) && (lnStatusConfig.lnIntIgnoreExcessMinIntDt != string.Empty) && (wipRow["ToDt"] != DBNull.Value) && DateTime.Parse(lnStatusConfig.lnIntIgnoreExcessMinIntDt).Equals(DateTime.Parse(wipRow["ToDt"].ToString())))
                        {
                            if (intBal < 0)
                            {
                                intBal = Math.Abs(intBal);
                                wipRow["CurAdjInt"] = intBal;
                                runIntAmount = runIntAmount + intBal;
                            }
                        }

                        intBal = runIntAmount - runDeductedInt;
                        wipRow["IntBal"] = intBal;

                        //peanl Interest
                        if ((int.Parse(wipRow["IntType"].ToString()) == 0) || (int.Parse(wipRow["IntType"].ToString()) == 1) || (int.Parse(wipRow["IntType"].ToString()) == 2)) //0 = Debit 1 = Creadit
                        {
                            // Rows of any other IntType skip the penal and rebate work but still
                            // become lastProcRow at the end of the loop.
                            if (lnStatusConfig.lnPenalIntCalcSystem == 1 && isEMIType) //1 = MIS System
                            {
                                // EMI path: CurPint is PIntAmt from the first pintWIPDs row with
                                // this row's date that is on or after the book beginning date. No
                                // match gives 0.
                                pintWIPDr = pintWIPDs.Tables[0].Select("Dt>= '" + strIntDateFilterTemp + "' AND Dt ='" + wipRow["DT"] + "'");
                                if (pintWIPDr.Length > 0)
                                {
                                    wipRow["CurPint"] = pintWIPDr[0].IsNull("PintAmt") ? 0 : decimal.Parse(pintWIPDr[0]["PIntAmt"].ToString());
                                }
                                else
                                {
                                    wipRow["CurPint"] = 0;
                                }
                            }
                            else
                            {
                                //fixed int for pervious row and only VO 
                                if (lastProcRow != null)
                                {
                                    // When the previous row was IntType 2, its penal base is its
                                    // RunRpayableAmt less RunRepaidAmt. If that base is positive
                                    // and this row is on or before lnIntUpToDate, penal interest
                                    // from its Dt to this Dt is added to it. Otherwise the
                                    // pushed-back anchor is cleared, so the next such stretch
                                    // starts again from its own row's Dt.
                                    if (int.Parse(lastProcRow["IntType"].ToString()) == 2)
                                    {
                                        PintBal = (lastProcRow["RunRpayableAmt"] == DBNull.Value ? 0 : decimal.Parse(lastProcRow["RunRpayableAmt"].ToString())) - (lastProcRow["RunRepaidAmt"] == DBNull.Value ? 0 : decimal.Parse(lastProcRow["RunRepaidAmt"].ToString()));
                                        if (PintBal > 0 && DateTime.Parse(wipRow["Dt"].ToString()) <= DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                        {
                                            lastProcRow["BalForPint"] = PintBal;
                                            PIntRate = (lastProcRow["PIntRate"] == DBNull.Value) ? 0 : decimal.Parse(lastProcRow["PIntRate"].ToString());
                                            // Penal system 2 charges whole months through
                                            // getMonthRoundedInterest, which moves the anchor
                                            // forward by the months charged so the next call
                                            // continues from there. Other systems count days on a
                                            // 365-day basis, rounded to 2 places.
                                            if (lnStatusConfig.lnPenalIntCalcSystem == 2) //2 = Month Rounded
                                            {
                                                if (dtLastPintMonthRoundofDt == null)
                                                {
                                                    dtLastPintMonthRoundofDt = lastProcRow["Dt"].ToString();
                                                }
                                                PCurInt = getMonthRoundedInterest(ref dtLastPintMonthRoundofDt, DateTime.Parse(wipRow["Dt"].ToString()), PintBal, PIntRate);
                                            }
                                            else
                                            {
                                                days = Common.Utility.dayDifference(DateTime.Parse(lastProcRow["Dt"].ToString()), DateTime.Parse(wipRow["Dt"].ToString()));
                                                PCurInt = Math.Round(PintBal * PIntRate * days / (365 * 100), 2);
                                            }
                                            lastProcRow["CurPint"] = decimal.Parse(lastProcRow["CurPint"].ToString()) + PCurInt;
                                            lastProcRow["CurTotPint"] = (decimal.Parse(lastProcRow["CurPint"].ToString())) + decimal.Parse(lastProcRow["CurPintVo"].ToString()) + decimal.Parse(lastProcRow["CurAdjPint"].ToString());
                                            PRunIntAmount = PRunIntAmount + PCurInt;
                                            lastProcRow["RunCurPint"] = PRunIntAmount;
                                            lastProcRow["PintBal"] = PRunIntAmount - PRunDeductedInt;
                                        }
                                        else
                                        {
                                            dtLastPintMonthRoundofDt = null;
                                        }
                                    }
                                }
                                // Penal interest on the row's own span uses payable so far less
                                // repaid so far as its base. Only rows before lnIntUpToDate
                                // accrue, over Dt to ToDt capped at that date. A non-positive base
                                // sets CurPint to 0 and clears the anchor, so the next positive
                                // stretch anchors at its first row.
                                PintBal = ((wipRow["RunRpayableAmt"] == DBNull.Value ? 0 : decimal.Parse(wipRow["RunRpayableAmt"].ToString())) - (wipRow["RunRepaidAmt"] == DBNull.Value ? 0 : decimal.Parse(wipRow["RunRepaidAmt"].ToString())));
                                if (PintBal > 0)
                                {
                                    if (DateTime.Parse(wipRow["Dt"].ToString()) < DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                    {
                                        wipRow["BalForPint"] = PintBal;
                                        PIntRate = wipRow["PIntRate"] == DBNull.Value ? 0 : decimal.Parse(wipRow["PIntRate"].ToString());
                                        dtToDate = wipRow["ToDt"] == DBNull.Value ? DateTime.Parse(wipRow["Dt"].ToString()) : DateTime.Parse(wipRow["ToDt"].ToString());
                                        if (dtToDate > DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                        {
                                            dtToDate = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
                                        }
                                        if (lnStatusConfig.lnPenalIntCalcSystem == 2) //2 = Month Rounded
                                        {
                                            // The anchor is set only on the first row of a
                                            // positive stretch and then carried along. Within a
                                            // stretch, month-rounded amounts depend on months
                                            // counted from that anchor rather than from each row's
                                            // Dt.
                                            if (dtPintMonthRoundofDt == null)
                                            {
                                                dtPintMonthRoundofDt = wipRow["Dt"].ToString();
                                            }
                                            PCurInt = getMonthRoundedInterest(ref dtPintMonthRoundofDt, dtToDate, PintBal, PIntRate);
                                        }
                                        else
                                        {
                                            days = Common.Utility.dayDifference(DateTime.Parse(wipRow["Dt"].ToString()), dtToDate);
                                            PCurInt = PintBal * PIntRate * days / (365 * 100);
                                        }
                                        wipRow["CurPint"] = Math.Round(PCurInt, 2);
                                    }
                                }
                                else
                                {
                                    wipRow["CurPint"] = 0;
                                    dtPintMonthRoundofDt = null;
                                }
                            }
                            // Totalling mirrors interest: CurTotPint is CurPint plus voucher, the
                            // run totals grow, RvdPint is entry plus adjustment, and PintBal is
                            // the run total less what was received.
                            curPIntVoucher = (wipRow["CurPintVo"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["CurPintVo"].ToString());
                            wipRow["CurPintRound"] = 0;
                            wipRow["CurAdjPint"] = 0;
                            wipRow["CurTotPint"] = ((wipRow["CurPint"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["CurPint"].ToString())) + curPIntVoucher + decimal.Parse(wipRow["CurAdjPint"].ToString());
                            PRunIntAmount = PRunIntAmount + decimal.Parse(wipRow["CurTotPint"].ToString());
                            wipRow["RunCurPint"] = PRunIntAmount;
                            wipRow["RvdPint"] = ((wipRow["RvdPintEntry"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RvdPintEntry"].ToString())) + ((wipRow["RvdAdjPint"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RvdAdjPint"].ToString()));
                            PRunDeductedInt = PRunDeductedInt + decimal.Parse(wipRow["RvdPint"].ToString());
                            wipRow["RunRvdPint"] = PRunDeductedInt;
                            wipRow["PintBal"] = PRunIntAmount - PRunDeductedInt;

                            // On the last renewal date, a negative penal balance is absorbed: its
                            // size is added to CurPintVo and to PRunIntAmount, so PintBal ends at
                            // zero. Example: run 300 and received 350 gives PintBal -50, then
                            // CurPintVo gains 50, PRunIntAmount becomes 350 and PintBal 0.
                            if ((lnStatusConfig.lnLastRenewDt != null) && (lnStatusConfig.lnLastRenewDt != string.Empty) && decimal.Parse(wipRow["PintBal"].ToString()) < 0 && DateTime.Parse(lnStatusConfig.lnLastRenewDt).Equals(DateTime.Parse(wipRow["Dt"].ToString())))
                            {
                                curPIntVoucher = wipRow["CurPintVo"] == DBNull.Value ? 0 : decimal.Parse(wipRow["CurPintVo"].ToString());
                                curPIntVoucher = curPIntVoucher + (decimal.Parse(wipRow["PintBal"].ToString()) * -1);
                                wipRow["CurPintVo"] = curPIntVoucher;
                                wipRow["CurPintRound"] = 0;
                                wipRow["CurAdjPint"] = 0;
                                wipRow["CurTotPint"] = ((wipRow["CurPint"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["CurPint"].ToString())) + curPIntVoucher + decimal.Parse(wipRow["CurAdjPint"].ToString());
                                PRunIntAmount = PRunIntAmount - decimal.Parse(wipRow["PintBal"].ToString());
                                wipRow["RunCurPint"] = PRunIntAmount;
                                wipRow["RvdPint"] = ((wipRow["RvdPintEntry"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RvdPintEntry"].ToString())) + ((wipRow["RvdAdjPint"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RvdAdjPint"].ToString()));
                                wipRow["PintBal"] = PRunIntAmount - PRunDeductedInt;
                            }

                            // Rebate interest follows the same previous-row and own-span pattern
                            // as interest. It counts days only, with no month split, uses the
                            // BalForRInt value already present on each row, and stores accruals as
                            // negative amounts.
                            if (lnStatusConfig.processRebateInterest == 1 && lnStatusConfig.rebateIntCalcType != 3) //3 indicate Do not process Rebate
                            {
                                if (lastProcRow != null)
                                {
                                    //fixed int for pervious row and only VO 
                                    if (int.Parse(lastProcRow["IntType"].ToString()) == 2)
                                    {
                                        RBal = (lastProcRow["BalForRInt"] == DBNull.Value) ? 0 : decimal.Parse(lastProcRow["BalForRInt"].ToString());
                                        if (RBal > 0 && DateTime.Parse(wipRow["Dt"].ToString()) <= DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                        {
                                            RIntRate = (lastProcRow["RIntRate"] == DBNull.Value) ? 0 : decimal.Parse(lastProcRow["RIntRate"].ToString());
                                            days = Common.Utility.dayDifference(DateTime.Parse(lastProcRow["Dt"].ToString()), DateTime.Parse(wipRow["Dt"].ToString()));
                                            // Example: RBal 10000, rate 2, 73 days gives 10000 × 2
                                            // × 73 / 36500 = 40, stored as -40 on the previous
                                            // row.
                                            RCurInt = Math.Round(RBal * RIntRate * days / (365 * 100), 2) * -1;
                                            lastProcRow["CurRInt"] = decimal.Parse(lastProcRow["CurRInt"].ToString()) + RCurInt;
                                            lastProcRow["CurTotRInt"] = (decimal.Parse(lastProcRow["CurRInt"].ToString())) + decimal.Parse(lastProcRow["CurRIntVo"].ToString()) + decimal.Parse(wipRow["CurAdjRInt"].ToString());
                                            RRunIntAmount = RRunIntAmount + RCurInt;
                                            lastProcRow["RunCurRInt"] = RRunIntAmount;
                                            lastProcRow["RIntBal"] = RRunIntAmount - RRunDeductedInt;
                                        }
                                    }
                                }
                                // Only an RBal of exactly zero counts as having no base; any other
                                // value, positive or negative, goes through the calculation for
                                // rows before lnIntUpToDate.
                                RBal = (wipRow["BalForRInt"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["BalForRInt"].ToString());
                                if (RBal == 0)
                                {
                                    wipRow["CurRInt"] = 0;
                                }
                                else
                                {
                                    if (DateTime.Parse(wipRow["Dt"].ToString()) < DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                    {
                                        RIntRate = (wipRow["RIntRate"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["RIntRate"].ToString());
                                        dtToDate = wipRow["ToDt"] == DBNull.Value ? DateTime.Parse(wipRow["Dt"].ToString()) : DateTime.Parse(wipRow["ToDt"].ToString());
                                        if (dtToDate > DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                                        {
                                            dtToDate = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
                                        }
                                        days = Common.Utility.dayDifference(DateTime.Parse(wipRow["Dt"].ToString()), dtToDate);
                                        RCurInt = RBal * RIntRate * days / (365 * 100) * -1;
                                        wipRow["CurRInt"] = Math.Round(RCurInt, 2);
                                    }
                                }
                                curRIntVoucher = (wipRow["CurRIntVo"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["CurRIntVo"].ToString());
                                wipRow["CurRIntRound"] = 0;
                                wipRow["CurAdjRInt"] = 0;
                                wipRow["CurTotRInt"] = ((wipRow["CurRint"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["CurRint"].ToString())) + curRIntVoucher + decimal.Parse(wipRow["CurAdjRInt"].ToString());
                                RRunIntAmount = RRunIntAmount + decimal.Parse(wipRow["CurtotRInt"].ToString());
                                wipRow["RunCurRInt"] = RRunIntAmount;
                                // PaidRInt is entry plus adjustment. RIntBal adds the paid total
                                // to the accrued total, which is negative, rather than subtracting
                                // it as the interest and penal balances do.
                                wipRow["PaidRInt"] = ((wipRow["PaidRIntEntry"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["PaidRIntEntry"].ToString())) + ((wipRow["PaidAdjRInt"] == DBNull.Value) ? 0 : decimal.Parse(wipRow["PaidAdjRInt"].ToString()));
                                RRunDeductedInt = RRunDeductedInt + decimal.Parse(wipRow["PaidRInt"].ToString());
                                wipRow["RunPaidRInt"] = RRunDeductedInt;
                                wipRow["RIntBal"] = RRunIntAmount + RRunDeductedInt;
                            }

                        }
                        // Every row in the filtered view becomes lastProcRow, whatever its
                        // IntType, so pushed-back accrual only reaches the immediately preceding
                        // row.
                        lastProcRow = wipRow;
                    }
                }
            }
        }

        /// <summary>
        /// Returns interest for the whole months between the anchor and dtToDate, then moves the
        /// anchor forward by those months and writes it back through ref as DateTime.ToString text.
        /// An anchor on or after dtToDate yields 0 and is left as it was. An anchor for which
        /// isMonthEndDate holds is passed through getMonthEndDt after the months are added.
        /// Example: amount 5000, rate 24 and 3 months give 5000 × 24 × 3 / 1200 = 300, returned
        /// unrounded.
        /// </summary>
        private decimal getMonthRoundedInterest(ref string strMonthRoundedDate, DateTime dtToDate, decimal amount, decimal intRate)
        {
            DateTime dtMonthRounded = DateTime.Parse(strMonthRoundedDate);
            decimal curInt = 0;
            if (dtMonthRounded >= dtToDate)
            {
                curInt = 0;
            }
            else
            {
                int noofMnst = Common.Utility.monthDifferenceDayRoundToMonth(dtMonthRounded, dtToDate);
                if (Common.Utility.isMonthEndDate(dtMonthRounded))
                {
                    dtMonthRounded = Common.Utility.getMonthEndDt(dtMonthRounded.AddMonths(noofMnst));
                }
                else
                {
                    dtMonthRounded = dtMonthRounded.AddMonths(noofMnst);
                }
                curInt = amount * intRate * noofMnst / (12 * 100);
                strMonthRoundedDate = dtMonthRounded.ToString();
            }
            return curInt;
        }

        /// <summary>
        /// Adds RebateCalcType through createColumn, then takes this account's config rows that
        /// have a ConfigDt, newest first. Each rule assigns its NumValue to rows still at 0 dated
        /// from ConfigDt through lnIntUpToDate. Newer rules claim rows first, so each row ends with
        /// the latest rule dated on or before it. Example: a rule at D1 with value 1 and a later
        /// one at D2 with value 2 give 2 to rows from D2, 1 to rows from D1 to before D2, and leave
        /// earlier rows at 0.
        /// </summary>
        private void fillRebateApplicableData(DataSet wipDataSet, LnStatusConfig lnStatusConfig, DataSet rebateconfigds)
        {
            BusinessHelper.createColumn(wipDataSet, "RebateCalcType", "INTEGER");
            bool anyRowsexists = false;
            if (rebateconfigds != null && rebateconfigds.Tables[0].Rows.Count > 0)
            {
                DataRow[] riCfgRows = rebateconfigds.Tables[0].Select("AcMastID ='" + lnStatusConfig.lnAcmastId + "' AND ConfigDt IS NOT NULL", "ConfigDt DESC");
                if (riCfgRows.Length > 0)
                {
                    anyRowsexists = true;
                    foreach (DataRow wipRow in riCfgRows)
                    {
                        DataRow[] drWIPList = wipDataSet.Tables[0].Select("RebateCalcType = 0 AND DT >='" + Common.Utility.CleanDate(wipRow["ConfigDt"].ToString()) + "' AND DT <='" + lnStatusConfig.lnIntUpToDate + "'");
                        foreach (DataRow drWip in drWIPList)
                        {
                            drWip["RebateCalcType"] = wipRow["NumValue"];
                        }
                    }
                }

            }
            // The type-specific setup runs only when at least one dated rule exists for the
            // account. setRebateIntDataType1Or4 runs first with the up-to date and grace days,
            // then setRebateIntDataType2 with the up-to date.
            if (anyRowsexists)
            {
                setRebateIntDataType1Or4(wipDataSet, DateTime.Parse(lnStatusConfig.lnIntUpToDate), lnStatusConfig.rebateCalcOdGraceDays);
                setRebateIntDataType2(wipDataSet, DateTime.Parse(lnStatusConfig.lnIntUpToDate));
            }
        }
    }
}
