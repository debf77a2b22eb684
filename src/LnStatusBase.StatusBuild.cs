/*
 * Builds a one-row loan status summary from a work-in-progress (WIP) table for a single loan
 * account. getLnStatusWIPDS creates the WIP DataSet and fills it through a fixed sequence of
 * helpers: status and date rows, principal vouchers, the repayment or CCL schedule, subsidy,
 * interest rates and transactions, then processWIPData and the other-charge and OD interest
 * passes. It also returns the installment count and the interest-up-to date through ref
 * parameters. getlnStatus takes the WIP row dated at the status date and copies or derives
 * balances, rounded interest, interest days, the next installment, DCB period interest figures and
 * NPA dates into a new row of outputDataSet. Dates are placed as quoted literals inside DataTable
 * filter and Compute expressions, so the date strings in LnStatusConfig must be in a form that the
 * DataTable expression engine can parse.
 */
using System;
using System.Data;
using System.Data.Common;
using DataAccess;
using BusinessRules;
using Share;
using Common;
namespace Loan
{
    public abstract partial class LnStatusBase
    {

        /// <summary>
        /// Appends a summary row only when the WIP table has a row whose DT equals lnStatusUpToDate
        /// exactly; otherwise outputDataSet is left unchanged. outputDataSet.Tables[0] must already
        /// have every column written below, for example one made by createOutputDataset.
        /// </summary>
        private void getlnStatus(LnStatusConfig lnStatusConfig, ref DataSet outputDataSet, string strLocId , string bookBeginDT)
        {
            int intTotInstallment = 0;
            object objIntUptoDt = null;


            DataSet dsData = null;


            // intTotInstallment and objIntUptoDt are filled by this call and are written later to
            // TotInstallment and TillDt.
            dsData = getLnStatusWIPDS(lnStatusConfig, ref intTotInstallment, ref objIntUptoDt, strLocId, bookBeginDT);
            // Only an exact date match counts, and the first matching row is used as the current
            // status row.
            string selString = "DT ='" + lnStatusConfig.lnStatusUpToDate + "'";
            DataRow[] drCurrent = dsData.Tables[0].Select(selString);

            if (drCurrent.Length > 0)
            {
                string strDmdDate;
                string stroDWithOutCurDmdDt;
                decimal intdecimalPintDrCr;
                decimal pintdecimalPintDrCr;

                decimal odintdecimalPintDrCr;
                decimal othrintdecimalPintDrCr;
                decimal rintdecimalPintDrCr;

                DataRow wipRow = drCurrent[0];

                DataRow outputRow = outputDataSet.Tables[0].NewRow();

                outputRow["AcSuperId"] = wipRow["AcSuperId"];
                outputRow["AcActId"] = wipRow["AcActId"];
                outputRow["AcMastId"] = wipRow["AcMastId"];
                outputRow["AcSubId"] = wipRow["AcSubId"];
                outputRow["DT"] = wipRow["DT"];

                // An empty result from getDmdDate is stored as DBNull, so the column stays null
                // rather than holding an empty string.
                strDmdDate = getDmdDate(dsData, lnStatusConfig.lnStatusUpToDate);

                if (strDmdDate == string.Empty)
                {
                    outputRow["DMDDT"] = DBNull.Value;
                }
                else
                {
                    outputRow["DMDDT"] = strDmdDate;
                }

                // AcBal is always zero here and does not come from the WIP row.
                outputRow["AcBal"] = 0;
                outputRow["TotDispAmt"] = wipRow["RunDispAmt"];
                outputRow["TotRepaidAmt"] = wipRow["RunRepaidAmt"];

                outputRow["Bal"] = wipRow["Bal"];

                outputRow["TotRepaybleAmt"] = wipRow["RunRpayableAmt"];
                outputRow["TotCurDmd"] = wipRow["CurDmd"];
                outputRow["TotOD"] = wipRow["Od"];
                outputRow["TotODWithoutCurDmd"] = wipRow["ODWithoutCurDmd"];



                // This uses the same empty-to-DBNull rule as the demand date above.
                stroDWithOutCurDmdDt = getODWithoutCurDmdDt(dsData, lnStatusConfig.lnStatusUpToDate);

                if (stroDWithOutCurDmdDt == string.Empty)
                {
                    outputRow["OdWithOutCurDmddt"] = DBNull.Value;
                }
                else
                {
                    outputRow["OdWithOutCurDmddt"] = stroDWithOutCurDmdDt;
                }

                // outputRow is passed to setODDt before Oddt and FullInstlOddt are tested, so any
                // values it writes there decide whether the two installment-due figures below are
                // computed.
                setODDt(outputRow, dsData, lnStatusConfig.lnStatusUpToDate);

                if (!outputRow.IsNull("Oddt"))
                {
                    // When Oddt is null, BALINSTALLMENT is not assigned and keeps its column
                    // default.
                    outputRow["BALINSTALLMENT"] = getTotInstallmentDue(dsData, outputRow["OdDt"].ToString(),
                        lnStatusConfig.lnStatusUpToDate);
                }
                if (!outputRow.IsNull("FullInstlOddt"))
                {
                    outputRow["BALFULLINSTALLMENT"] = getTotFullInstallmentDue(dsData, outputRow["FullInstlOddt"].ToString(),
                        lnStatusConfig.lnStatusUpToDate);
                }


                outputRow["TotDmd"] = wipRow["CurDmdWithOd"];
                outputRow["TotAdvRcv"] = wipRow["AdvRpaidAmt"];
                outputRow["IntRate"] = wipRow["IntRate"];
                outputRow["PintRate"] = wipRow["PintRate"];
                outputRow["RintRate"] = wipRow["RintRate"];
                outputRow["RunCurTotInt"] = wipRow["RunCurTotInt"];



                // Each received total treats DBNull as 0 and otherwise parses the cell's string
                // form. TotIntRcv adds normal, penal, OD and other interest, while RunPaidRint
                // goes only to TotRIntPaid.
                intdecimalPintDrCr = wipRow["RunRvdInt"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["RunRvdInt"].ToString());

                pintdecimalPintDrCr = wipRow["RunRvdPint"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["RunRvdPint"].ToString());

                odintdecimalPintDrCr = wipRow["RunRvdODInt"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["RunRvdODInt"].ToString());

                othrintdecimalPintDrCr = wipRow["RunRvdOthrInt"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["RunRvdOthrInt"].ToString());

                rintdecimalPintDrCr = wipRow["RunPaidRint"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["RunPaidRint"].ToString());


                outputRow["TotNIntRcv"] = intdecimalPintDrCr;
                outputRow["TotPIntRcv"] = pintdecimalPintDrCr;
                outputRow["TotOdIntRcv"] = odintdecimalPintDrCr;
                outputRow["TotOthrIntRcv"] = othrintdecimalPintDrCr;
                outputRow["TotIntRcv"] = intdecimalPintDrCr + pintdecimalPintDrCr + odintdecimalPintDrCr + othrintdecimalPintDrCr;
                outputRow["TotRIntPaid"] = rintdecimalPintDrCr;

                // The unrounded balances are stored first so that the B4ROUND columns keep their
                // exact values after rounding.
                outputRow["BALINTB4ROUND"] = wipRow["IntBal"];
                outputRow["BALPINTB4ROUND"] = wipRow["PIntBal"];
                outputRow["BALRINTB4ROUND"] = wipRow["RIntBal"];
                outputRow["BALODINTB4ROUND"] = wipRow["ODIntBal"];
                outputRow["BALOTHRINTB4ROUND"] = wipRow["OthrIntBal"];

                //Round BalInt, BalPInt, BalODInt, BalOthrInt
                decimal dBalInt = wipRow["IntBal"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["IntBal"].ToString());

                decimal dBalPInt = wipRow["PIntBal"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["PIntBal"].ToString());

                decimal dBalRInt = wipRow["RIntBal"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["RIntBal"].ToString());


                decimal dBalODInt = wipRow["ODIntBal"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["ODIntBal"].ToString());


                decimal dBalOthrInt = wipRow["OthrIntBal"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["OthrIntBal"].ToString());

                // Each balance is rounded with roundToNearest and precision 0 before it is
                // written. For example, an IntBal of 120.4 is stored unrounded in BALINTB4ROUND
                // and rounded in BalInt.
                dBalInt = Common.Utility.roundToNearest(dBalInt, 0);
                dBalPInt = Common.Utility.roundToNearest(dBalPInt, 0);
                dBalRInt = Common.Utility.roundToNearest(dBalRInt, 0);
                dBalODInt = Common.Utility.roundToNearest(dBalODInt, 0);
                dBalOthrInt = Common.Utility.roundToNearest(dBalOthrInt, 0);

                outputRow["BalInt"] = dBalInt;

                outputRow["BalPInt"] = dBalPInt;

                outputRow["BalRInt"] = dBalRInt;

                outputRow["BalODInt"] = dBalODInt;
                outputRow["BalOthrInt"] = dBalOthrInt;
                // TotalInt adds the rounded normal, penal, OD and other balances but leaves out
                // the RInt balance. TotalOtherInt is only the OD and other parts.
                outputRow["TotalInt"] = dBalInt + dBalPInt + dBalODInt + dBalOthrInt;
                outputRow["TotalOtherInt"] = dBalODInt + dBalOthrInt;



                // BALINTDAYS counts from the latest TillDt on rows before the status date. If
                // there is none, it counts from the earliest date with a principal debit (PrDr >
                // 0) before the status date. If neither exists, it is 0. Compute returns DBNull
                // when nothing matches, which is what the empty-string checks detect.
                object objMaxInttillDt = dsData.Tables[0].Compute("MAX(TillDt)", "Dt <'" + lnStatusConfig.lnStatusUpToDate + "'");

                string strMaxInttillDt = objMaxInttillDt == System.DBNull.Value ? string.Empty : objMaxInttillDt.ToString();

                if (strMaxInttillDt == string.Empty)
                {
                    objMaxInttillDt = dsData.Tables[0].Compute("MIN(Dt)", "PrDr >0 and Dt <'" + lnStatusConfig.lnStatusUpToDate + "'");

                    strMaxInttillDt = objMaxInttillDt == System.DBNull.Value ? string.Empty : objMaxInttillDt.ToString();
                }
                if (strMaxInttillDt == string.Empty)
                {
                    outputRow["BALINTDAYS"] = 0;
                }
                else
                {
                    outputRow["BALINTDAYS"] = Common.Utility.dayDifference(DateTime.Parse(strMaxInttillDt), DateTime.Parse(lnStatusConfig.lnStatusUpToDate));
                }

                // The next installment is looked for only when there is no overdue amount.
                decimal decOd = wipRow["Od"] == DBNull.Value ? 0 :
                    decimal.Parse(wipRow["OD"].ToString());


                if (decOd == 0)
                {
                    decimal decTotRepaybalAmt = drCurrent[0]["RunRpayableAmt"] == System.DBNull.Value ? 0 :
                                decimal.Parse(drCurrent[0]["RunRpayableAmt"].ToString());

                    decimal decTotRpaidAmt = drCurrent[0]["RunRepaidAmt"] == System.DBNull.Value ? 0 :
                        decimal.Parse(drCurrent[0]["RunRepaidAmt"].ToString());
                    // remAmt is the amount still repayable as of the status date; a negative value
                    // means repayments are ahead of the schedule. Later rows are walked in date
                    // order, and each RepayAmount is added until the running total first becomes
                    // positive.
                    decimal remAmt = decTotRepaybalAmt - decTotRpaidAmt;

                    decimal prevAmt1 = remAmt;
                    DataRow drWip = null;

                    selString = "DT >'" + lnStatusConfig.lnStatusUpToDate + "'";
                    drCurrent = dsData.Tables[0].Select(selString, "Dt");
                    if (drCurrent.Length > 0)
                    {
                        foreach (DataRow drWip1 in drCurrent)
                        {
                            drWip = drWip1;
                            decimal dShedAmt = drWip["RepayAmount"] == System.DBNull.Value ? 0 :
                                        decimal.Parse(drWip["RepayAmount"].ToString());

                            // Example with an advance: repayable 1000 and repaid 1200 give -200. A
                            // next RepayAmount of 500 gives 300, and because prevAmt1 is not
                            // positive, NextInstAmt is 300. Example with arrears: repaid 900 gives
                            // 100, and 100 + 500 = 600, minus the earlier 100, gives NextInstAmt
                            // 500.
                            remAmt += dShedAmt;
                            if (remAmt > 0)
                            {
                                outputRow["NextInstDt"] = drWip["RepayDt"];
                                if (prevAmt1 > 0)
                                    remAmt = remAmt - prevAmt1;


                                outputRow["NextInstAmt"] = Math.Abs(remAmt);

                                break;
                            }
                        }



                    }
                }


                // LastInstDt is the latest date of any row with a positive RShdlAmt in the whole
                // table, with no status-date limit. It is DBNull when no such row exists.
                outputRow["LastInstDt"] = dsData.Tables[0].Compute("Max(Dt)", "RShdlAmt > 0");



                outputRow["IntToPr"] = lnStatusConfig.lnIntTrToPrince;
                outputRow["TotInstallment"] = intTotInstallment;
                outputRow["TillDt"] = objIntUptoDt == null ? System.DBNull.Value : objIntUptoDt;
                // With no DCB from-date, all eight period interest figures are set to zero.
                if (lnStatusConfig.lnDcbFromDate == null || lnStatusConfig.lnDcbFromDate == string.Empty)
                {
                    outputRow["TotOpOD"] = 0;
                    outputRow["TOTINTOPDMD"] = 0;
                    outputRow["TOTINTCURDMD"] = 0;
                    outputRow["TOTCURPAIDINT"] = 0;
                    outputRow["TOTCURRVDINT"] = 0;
                    outputRow["TOTADVANCERVDINT"] = 0;
                    outputRow["OPDEMANDRCVDINT"] = 0;
                    outputRow["CURDEMANDRCVDINT"] = 0;
                }
                else
                {
                    decimal dECURINT, dECURPINT, dECUROINT, dECUROTHRINT;

                    // The opening demand comes from the WIP row dated exactly at the DCB
                    // from-date. Each interest balance on that row, minus that row's own
                    // current-period interest, is rounded and summed, with RInt left out. Example:
                    // IntBal 120 with CurInt 20 adds 100.
                    selString = "DT ='" + lnStatusConfig.lnDcbFromDate + "'";
                    drCurrent = dsData.Tables[0].Select(selString);
                    if (drCurrent.Length > 0)
                    {
                        outputRow["TotOpOD"] = drCurrent[0]["Od"];
                        dBalInt = drCurrent[0]["IntBal"] == DBNull.Value ? 0 :
                            decimal.Parse(drCurrent[0]["IntBal"].ToString());
                        dBalPInt = drCurrent[0]["PIntBal"] == DBNull.Value ? 0 :
                            decimal.Parse(drCurrent[0]["PIntBal"].ToString());


                        dBalODInt = drCurrent[0]["ODIntBal"] == DBNull.Value ? 0 :
                            decimal.Parse(drCurrent[0]["ODIntBal"].ToString());


                        dBalOthrInt = drCurrent[0]["OthrIntBal"] == DBNull.Value ? 0 :
                            decimal.Parse(drCurrent[0]["OthrIntBal"].ToString());

                        dECURINT = drCurrent[0]["CurInt"] == DBNull.Value ? 0 :
                            decimal.Parse(drCurrent[0]["CurInt"].ToString());

                        dECURPINT = drCurrent[0]["CurPint"] == DBNull.Value ? 0 :
                            decimal.Parse(drCurrent[0]["CurPint"].ToString());

                        dECUROINT = drCurrent[0]["CurOdInt"] == DBNull.Value ? 0 :
                            decimal.Parse(drCurrent[0]["CurOdInt"].ToString());

                        dECUROTHRINT = drCurrent[0]["CurOthrInt"] == DBNull.Value ? 0 :
                            decimal.Parse(drCurrent[0]["CurOthrInt"].ToString());

                        dBalInt = dBalInt - dECURINT;
                        dBalPInt = dBalPInt - dECURPINT;
                        dBalODInt = dBalODInt - dECUROINT;
                        dBalOthrInt = dBalOthrInt - dECUROTHRINT;


                        //Round BalInt, BalPInt, BalODInt, BalOthrInt
                        dBalInt = Common.Utility.roundToNearest(dBalInt, 0);
                        dBalPInt = Common.Utility.roundToNearest(dBalPInt, 0);
                        dBalODInt = Common.Utility.roundToNearest(dBalODInt, 0);
                        dBalOthrInt = Common.Utility.roundToNearest(dBalOthrInt, 0);
                        outputRow["TOTINTOPDMD"] = (dBalInt + dBalPInt + dBalODInt + dBalOthrInt);
                    }
                    else
                    {
                        outputRow["TotOpOD"] = 0;
                        outputRow["TOTINTOPDMD"] = 0;
                    }

                    // An empty to-date falls back to the status date. The value is assigned on
                    // lnStatusConfig itself.
                    if (lnStatusConfig.lnDcbToDate == null || lnStatusConfig.lnDcbToDate == string.Empty)
                    {
                        lnStatusConfig.lnDcbToDate = lnStatusConfig.lnStatusUpToDate;
                    }

                    // The period filter leaves out the from-date and includes the to-date, so the
                    // opening row's own receipts are not counted in the period.
                    selString = "Dt>'" + lnStatusConfig.lnDcbFromDate + "' AND DT<='" + lnStatusConfig.lnDcbToDate + "'";
                    // Interest received in the period is the sum of normal, penal, OD and other
                    // receipts. Current demand is the closing TotalInt plus receipts minus opening
                    // demand. Example: TotalInt 150, received 80 and opening 100 give TOTINTCURDMD
                    // 130.
                    object objIntRcvd = dsData.Tables[0].Compute("SUM(RvdInt)", selString);
                    decimal decIntRcvd = objIntRcvd == DBNull.Value ? 0 : decimal.Parse(objIntRcvd.ToString());

                    objIntRcvd = dsData.Tables[0].Compute("SUM(RvdPInt)", selString);
                    decIntRcvd += objIntRcvd == DBNull.Value ? 0 : decimal.Parse(objIntRcvd.ToString());

                    objIntRcvd = dsData.Tables[0].Compute("SUM(RvdOdInt)", selString);
                    decIntRcvd += objIntRcvd == DBNull.Value ? 0 : decimal.Parse(objIntRcvd.ToString());

                    objIntRcvd = dsData.Tables[0].Compute("SUM(RvdOthrInt)", selString);
                    decIntRcvd += objIntRcvd == DBNull.Value ? 0 : decimal.Parse(objIntRcvd.ToString());


                    outputRow["TOTINTCURDMD"] = decimal.Parse(outputRow["TotalInt"].ToString()) + decIntRcvd - decimal.Parse(outputRow["TOTINTOPDMD"].ToString());

                    // TOTCURPAIDINT sums the four CurIntVo-style columns over the same period.
                    object objIntdue = dsData.Tables[0].Compute("SUM(CurIntVo)", selString);
                    decimal decIntdue = objIntdue == DBNull.Value ? 0 : decimal.Parse(objIntdue.ToString());

                    objIntdue = dsData.Tables[0].Compute("SUM(CurPintVo)", selString);
                    decIntdue += objIntdue == DBNull.Value ? 0 : decimal.Parse(objIntdue.ToString());

                    objIntdue = dsData.Tables[0].Compute("SUM(CurODIntVo)", selString);
                    decIntdue += objIntdue == DBNull.Value ? 0 : decimal.Parse(objIntdue.ToString());

                    objIntdue = dsData.Tables[0].Compute("SUM(CurOthrIntVo)", selString);
                    decIntdue += objIntdue == DBNull.Value ? 0 : decimal.Parse(objIntdue.ToString());

                    outputRow["TOTCURPAIDINT"] = decIntdue;

                    // This sums the same four received columns over the same filter, giving the
                    // total used for the receipt split below.
                    object objIntRvd = dsData.Tables[0].Compute("SUM(RvdInt)", selString);
                    decimal decIntRvd = objIntRvd == DBNull.Value ? 0 : decimal.Parse(objIntRvd.ToString());
                    objIntRvd = dsData.Tables[0].Compute("SUM(RvdPInt)", selString);
                    decIntRvd += objIntRvd == DBNull.Value ? 0 : decimal.Parse(objIntRvd.ToString());
                    objIntRvd = dsData.Tables[0].Compute("SUM(RvdOdInt)", selString);
                    decIntRvd += objIntRvd == DBNull.Value ? 0 : decimal.Parse(objIntRvd.ToString());
                    objIntRvd = dsData.Tables[0].Compute("SUM(RvdOthrInt)", selString);
                    decIntRvd += objIntRvd == DBNull.Value ? 0 : decimal.Parse(objIntRvd.ToString());
                    outputRow["TOTCURRVDINT"] = decIntRvd;
                    // Receipts are applied to opening demand first. Example: with opening demand
                    // 100, receiving 130 gives 100 to the opening demand and 30 to current demand,
                    // while receiving 60 gives 60 and 0.
                    outputRow["OPDEMANDRCVDINT"] = decIntRvd >= decimal.Parse(outputRow["TOTINTOPDMD"].ToString()) ?
                        outputRow["TOTINTOPDMD"] : outputRow["TOTCURRVDINT"];
                    outputRow["CURDEMANDRCVDINT"] = decIntRvd - decimal.Parse(outputRow["OPDEMANDRCVDINT"].ToString());

                    // Anything received beyond opening plus current demand counts as advance
                    // interest. Example: 100 + 130 - 260 = -30, so TOTADVANCERVDINT is 30; a
                    // non-negative result gives 0.
                    decimal decTemp = decimal.Parse(outputRow["TOTINTOPDMD"].ToString()) +
                        decimal.Parse(outputRow["TOTINTCURDMD"].ToString()) - decIntRvd;
                    if (decTemp < 0)
                    {
                        outputRow["TOTADVANCERVDINT"] = Math.Abs(decTemp);
                    }
                    else
                    {
                        outputRow["TOTADVANCERVDINT"] = 0;
                    }
                }



                //Fill NPA Data
                if (lnStatusConfig.setVaidyanathaNPAData)
                {
                    // NPA fields are filled only when setVaidyanathaNPAData is set and the account
                    // type is not #LDL.
                    if (lnStatusConfig.lnAcActId != "#LDL")
                    {
                        // Rows with a principal credit are taken newest first. The first one dated
                        // on or before the status date gives LastRcptDt, and for loantype 0 the
                        // earliest scheduled row after it gives NextDueDtAfterLastRcptDt. For
                        // loantype 3, neither field is set.
                        drCurrent = dsData.Tables[0].Select("PrCr<>0", "DT DESC");

                        if (drCurrent.Length > 0)
                        {
                            if (lnStatusConfig.loantype == 3)
                            {
                            }
                            else
                            {
                                DateTime dtStBal = DateTime.Parse(lnStatusConfig.lnStatusUpToDate);

                                foreach (DataRow dr in drCurrent)
                                {
                                    DateTime dt1 = DateTime.Parse(dr["Dt"].ToString());
                                    if (dt1 <= dtStBal)
                                    {
                                        outputRow["LastRcptDt"] = dr["Dt"];

                                        if (lnStatusConfig.loantype == 0)
                                        {
                                            DataRow[] drDue = dsData.Tables[0].Select("RshdlAmt <> 0 AND Dt >'" + dt1 + "'", "Dt");
                                            if (drDue.Length > 0)
                                            {
                                                outputRow["NextDueDtAfterLastRcptDt"] = drDue[0]["Dt"];
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When there are no principal credits at all, the next due date for
                            // loantype 0 is the earliest row with a nonzero schedule amount.
                            if (lnStatusConfig.loantype == 0)
                            {
                                outputRow["NextDueDtAfterLastRcptDt"] = dsData.Tables[0].Compute("MIN(DT)", "RshdlAmt <> 0");
                            }
                        }

                        // For loantypes 1 and 2, the limit comes from DrawCCL for the status date.
                        // When the current balance is above the limit, rows with principal debits
                        // are walked newest first, and each date that is still above the limit is
                        // kept. The first row at or under the limit stores the oldest date in that
                        // latest run above the limit. If every row stays above the limit,
                        // LimitCrossedDt is left unset.
                        if (lnStatusConfig.loantype == 1 || lnStatusConfig.loantype == 2)
                        {
                            DrawCCL draw = new DrawCCL();
                            decimal decLimAmt = draw.getCCLDrawLimitAmount(lnStatusConfig.lnAcSubId, lnStatusConfig.lnStatusUpToDate);
                            outputRow["LimitAmount"] = draw.getCCLDrawLimitAmount(lnStatusConfig.lnAcSubId,
                                lnStatusConfig.lnStatusUpToDate);
                            if (decimal.Parse(outputRow["Bal"].ToString()) > decLimAmt)
                            {
                                drCurrent = dsData.Tables[0].Select("PRDR<>0", "DT DESC");

                                object objLimCrdt = null; 

                                foreach (DataRow dr in drCurrent)
                                {
                                    if (decimal.Parse(dr["Bal"].ToString()) > decLimAmt)
                                    {
                                        objLimCrdt = dr["Dt"];
                                    }
                                    else
                                    {
                                        outputRow["LimitCrossedDt"] = objLimCrdt;
                                        break;
                                    }
                                }

                            }


                        }



                    }
                    

                }

                // These are the last principal and interest receipt dates up to the status date;
                // each is DBNull when no receipt exists.
                outputRow["LastPrinceRcptDt"] = dsData.Tables[0].Compute("Max(Dt)", "PrCr >0 AND Dt <='" + lnStatusConfig.lnStatusUpToDate + "'");
                outputRow["LastIntRcptDt"] = dsData.Tables[0].Compute("Max(Dt)", "RvdInt >0 AND Dt <='" + lnStatusConfig.lnStatusUpToDate + "'");
                //Fill NPA Data


                outputDataSet.Tables[0].Rows.Add(outputRow);
                // AcceptChanges applies to the whole output DataSet, so every row in it, including
                // rows added before this call, is marked unchanged.
                outputDataSet.AcceptChanges();




            }
        }

        /// <summary>
        /// Fetches WIP data directly from the GetLoanWIP stored procedure for the account and dates
        /// in lnStatusConfig. The DCB from-date and the excluded bill id are passed as null, and
        /// processInterest is fixed at 1. The connection is disposed by the using block. Any
        /// failure reaches the caller as a plain Exception carrying only the original message.
        /// </summary>
        private DataSet getLnStatusWIPDSNEw(LnStatusConfig lnStatusConfig, string strUserID, string yrStartDt)
        {
            DataSet dsData = null;
            DataBase objDB = new DataBase();
            using (IDbConnection conn = objDB.GetConnection())
            {
                DbCommand cmd = objDB.getStoredProcCommand("[GetLoanWIP]");
                cmd.CommandType = CommandType.StoredProcedure;

                objDB.addInParameter(cmd, "@lnAcSubId", DbType.String, lnStatusConfig.lnAcSubId);
                objDB.addInParameter(cmd, "@lnStatusUpToDate", DbType.DateTime, lnStatusConfig.lnStatusUpToDate);
                objDB.addInParameter(cmd, "@lnIntUpToDate", DbType.DateTime, lnStatusConfig.lnIntUpToDate);
                objDB.addInParameter(cmd, "@lnDcbFromDate", DbType.DateTime, DBNull.Value);
                objDB.addInParameter(cmd, "@exclueBillmastid", DbType.String, DBNull.Value);
                objDB.addInParameter(cmd, "@processInterest", DbType.Int16, 1);
                objDB.addInParameter(cmd, "@yearstartdt", DbType.DateTime, yrStartDt);
                objDB.addInParameter(cmd, "@userid", DbType.String, strUserID);

                try
                {
                    dsData = objDB.ExecuteDataset(conn, cmd);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }

            }
            return dsData;
        }
        /// <summary>
        /// Builds the WIP DataSet in a set order: date and status rows are inserted first, then
        /// principal vouchers and schedules, subsidy and interest data. Only after that do
        /// processWIPData and the other-charge and OD interest passes run over the complete table.
        /// The ref parameters return the schedule item count and the latest normal-interest TillDt.
        /// </summary>
        private DataSet getLnStatusWIPDS(LnStatusConfig lnStatusConfig, ref int intTotInstallment,
            ref object objIntUptoDt, string strLocId, string bookBeginDT)
        {

            RepayMast objRpayMast = new RepayMast();
            LimitCCL objLimitCCL = new LimitCCL();
            LnOtherCharges lnotherCharges = new LnOtherCharges();

            DataSet wipDataSet = createWIPDataset();

            // The DCB opening row is inserted only when a from-date is given; getlnStatus later
            // looks for a row on exactly that date.
            if (lnStatusConfig.lnDcbFromDate != null && lnStatusConfig.lnDcbFromDate != string.Empty)
            {
                insertDCBOpStatusRow(ref wipDataSet, lnStatusConfig);
            }

            // getlnStatus selects its current row by DT = lnStatusUpToDate, so a row on that date
            // is needed.
            insertCurrentStatusRow(ref wipDataSet, lnStatusConfig);

            // OD-charge date rows are added only for calculation types 1 and 5, the same types
            // handled later by processOdIntWIPDataForCalendarQtrDt.
            if (lnStatusConfig.processLnIntOnOdCharges == 1 &&
                (lnStatusConfig.lnIntOnODChargesCalcType == 1 || lnStatusConfig.lnIntOnODChargesCalcType == 5))
            {
                insertIntOnODChargesDtRows(ref wipDataSet, lnStatusConfig);
            }

            DataSet dsVoLoanDetPr = getVoLoanDetPr(lnStatusConfig);

            //******************* GET THE INDV ITEM CALCULATION IN WIP*******************//
            insertOrUpdatePrincipleData(ref wipDataSet, dsVoLoanDetPr, lnStatusConfig.lnAcActId , lnStatusConfig.lnIntTrToPrinceODDtType);
            //******************* GET THE INDV ITEM CALCULATION IN WIP*******************//
            if (dsVoLoanDetPr != null && dsVoLoanDetPr.Tables[0].Rows.Count != 0)
            {
                DataSet dsItem = null;

                // #LCCL and #LBCCL accounts take their schedule from LimitCCL, using the
                // due-amount variant when a repayment date is kept per issue. All other accounts
                // use the RepayMast schedule.
                if (lnStatusConfig.lnAcActId == "#LCCL" || lnStatusConfig.lnAcActId == "#LBCCL")
                {
                    if (lnStatusConfig.lnCCLRpaydtforeachIssue == 1)
                    {
                        dsItem = objLimitCCL.getCCLSheduleWithDueAmt(lnStatusConfig.lnAcSubId, lnStatusConfig.lnStatusUpToDate);
                    }
                    else
                    {
                        dsItem = objLimitCCL.getCCLShedule(lnStatusConfig.lnAcSubId, lnStatusConfig.lnStatusUpToDate);
                    }

                    if (dsItem != null && dsItem.Tables[0].Rows.Count != 0)
                    {
                        BusinessHelper.createColumn(dsItem, "flag", "INTEGER");
                        // The installment count is the number of schedule rows with a non-null
                        // EffectDt.
                        object objIntTot = dsItem.Tables[0].Compute("COUNT(EffectDt)", "1=1");
                        intTotInstallment = objIntTot == DBNull.Value ? 0 : int.Parse(objIntTot.ToString());

                        // When schedules are not per issue, a renewal row (renwaltype 1) whose
                        // EffectDt falls on or before the previous row's DueDt pulls that DueDt
                        // back to the renewal's EffectDt and flags the previous row. Example: a
                        // previous due date one year out and a renewal effective two months
                        // earlier moves the previous due date to the renewal date.
                        if (intTotInstallment > 1 && lnStatusConfig.lnCCLRpaydtforeachIssue == 0)
                        {
                            DataRow drPrev = null;

                            foreach (DataRow dr in dsItem.Tables[0].Rows)
                            {
                                if (int.Parse(dr["renwaltype"].ToString()) == 1)
                                {
                                    if (drPrev != null)
                                    {
                                        if (DateTime.Parse(dr["EffectDt"].ToString()) <= DateTime.Parse(drPrev["DueDt"].ToString()))
                                        {
                                            drPrev["DueDt"] = dr["EffectDt"];
                                            drPrev["Flag"] = 1;
                                        }
                                    }
                                }
                                drPrev = dr;
                            }
                        }
                    }


                    // This merge is called whether or not dsItem holds rows.
                    insertOrUpdateCCLSheduleData(ref wipDataSet, dsItem, lnStatusConfig);

                }
                else
                {
                    dsItem = objRpayMast.getRpayShedule(lnStatusConfig);
                    if (dsItem != null && dsItem.Tables[0].Rows.Count != 0)
                    {
                        // For repayment schedules, the installment count is the number of rows
                        // with a non-null AcmastId.
                        object objIntTot = dsItem.Tables[0].Compute("COUNT(AcmastId)", "1=1");
                        intTotInstallment = objIntTot == DBNull.Value ? 0 : int.Parse(objIntTot.ToString());
                    }

                    // Unless the OD date type is 1, interest-to-principal transfer vouchers
                    // (#LNINTTOPRINCE with Trintprince = 1) are folded into the schedule. The Dr
                    // amount is added to an existing schedule row on the same date, or a new row
                    // is created. Either way IntAmt is set to 0 on that row.
                    if (lnStatusConfig.lnIntTrToPrinceODDtType != 1)
                    {
                        DataRow[] drRows = dsVoLoanDetPr.Tables[0].Select("VoTrTypeId='#LNINTTOPRINCE' AND Trintprince = 1");
                        if (drRows.Length > 0)
                        {
                            foreach (DataRow dr in drRows)
                            {
                                DataRow drItem;
                                DataRow[] dr1 = dsItem.Tables[0].Select("Dt ='" + Common.Utility.CleanDate(dr["VoDt"].ToString()) + "'");

                                if (dr1.Length > 0)
                                {
                                    drItem = dr1[0];
                                    drItem["Amount"] = decimal.Parse(drItem["Amount"].ToString()) + decimal.Parse(dr["Dr"].ToString());
                                }
                                else
                                {
                                    drItem = dsItem.Tables[0].NewRow();
                                    drItem["AcmastId"] = dr["AcSubId"];
                                    drItem["Dt"] = dr["VoDt"];
                                    drItem["Amount"] = dr["Dr"];
                                    dsItem.Tables[0].Rows.Add(drItem);
                                }
                                drItem["IntAmt"] = 0;

                            }


                        }

                    }



                    insertOrUpdateRpaySheduleData(ref wipDataSet, dsItem, lnStatusConfig);

                    // With OD date type 1, the transfers are applied to WIP rows after the
                    // schedule merge. Each flagged row has Rshdladj set to zero, and the next
                    // schedule date is requested from the day before the row's date.
                    if (lnStatusConfig.lnIntTrToPrinceODDtType == 1)
                    {

                        DataRow[] drWipRows = wipDataSet.Tables[0].Select("Trintprince = 1", "Dt");
                        if (drWipRows.Length > 0)
                        {
                            foreach (DataRow dr in drWipRows)
                            {
                                dr["Rshdladj"] = 0;
                                object objDue = objRpayMast.getNextRepaySheduleDate(lnStatusConfig.lnAcSubId,
                                        Common.Utility.CleanDate(DateTime.Parse(dr["Dt"].ToString()).AddDays(-1).ToString()));

                                // With no later schedule date, the transferred amount is added to
                                // the row's own schedule and repayable amounts, and RepayDt is set
                                // to the row's own date.
                                if (objDue == null || objDue == System.DBNull.Value)
                                {
                                    dr["Rshdlamt"] = decimal.Parse(dr["Rshdlamt"].ToString()) + decimal.Parse(dr["TrAmount"].ToString());
                                    dr["RpaybleAmt"] = decimal.Parse(dr["RpaybleAmt"].ToString()) + decimal.Parse(dr["TrAmount"].ToString());
                                    dr["RepayDt"] = dr["dt"];
                                }
                                else
                                {
                                    // Otherwise the amount is added to the WIP row on that due
                                    // date, if such a row exists, and RepayDt points to the due
                                    // date.
                                    DataRow[] dr1 = wipDataSet.Tables[0].Select("Dt ='" + Common.Utility.CleanDate(objDue.ToString()) + "'");
                                    if (dr1.Length > 0)
                                    {
                                        dr1[0]["Rshdlamt"] = decimal.Parse(dr1[0]["Rshdlamt"].ToString()) + decimal.Parse(dr["Tramount"].ToString());
                                        dr1[0]["RpaybleAmt"] = decimal.Parse(dr1[0]["RpaybleAmt"].ToString()) + decimal.Parse(dr["Tramount"].ToString());
                                    }
                                    dr["RepayDt"] = objDue;
                                }
                            }
                        }

                    }
                }

            }

            // Subsidy vouchers are merged whether or not principal data was found.
            DataSet dsVoLoanDetSubsidy = lnotherCharges.getVoLoanDetSUBSIDY(lnStatusConfig.lnAcSubId, lnStatusConfig.lnStatusUpToDate);

            insertOrUpdateSubSidyData(ref wipDataSet, lnStatusConfig,dsVoLoanDetSubsidy);

            if (lnStatusConfig.processInterest)
            {
                // Under these minimum-interest settings, the cutoff is the latest principal issue
                // effect date plus lnMinIntDays. Example: 90 days after the last issue date. If
                // that cutoff is on or before the interest up-to date, a row is inserted for it;
                // otherwise the config date is set to the interest up-to date.
                if (lnStatusConfig.lnIntIgnoreExcessMinInt == 1 && lnStatusConfig.lnMinIntEvent == 1 && lnStatusConfig.lnMinIntDays > 0)
                {
                    object objMaxdt = dsVoLoanDetPr.Tables[0].Compute("MAX(EFFECTDT)",
                        "Elementid ='#PRINCIPLE' AND VoTrTypeID ='#LNISSUE' AND DR >0");
                    if (objMaxdt != DBNull.Value)
                    {
                        lnStatusConfig.lnIntIgnoreExcessMinIntDt = Common.Utility.CleanDate((DateTime.Parse(objMaxdt.ToString())).AddDays((double)lnStatusConfig.lnMinIntDays).ToString());

                        if (DateTime.Parse(Common.Utility.CleanDate(lnStatusConfig.lnIntIgnoreExcessMinIntDt)) <= DateTime.Parse(lnStatusConfig.lnIntUpToDate))
                        {
                            insertIgnoreExcessMinIntRow(ref wipDataSet, lnStatusConfig);
                        }
                        else
                        {
                            lnStatusConfig.lnIntIgnoreExcessMinIntDt = lnStatusConfig.lnIntUpToDate;
                        }
                    }
                }

                // Rate rows are merged before interest transactions, and both are merged before
                // fillInterestType, which stamps every row present at that point.
                LnInterest objLnInterest = new LnInterest();
                DataSet dsIntRateTran = objLnInterest.getIntRateTran(lnStatusConfig);
                insertOrUpdateIntRateData(ref wipDataSet, dsIntRateTran, lnStatusConfig);

                DataSet dsIntTran = objLnInterest.getIntTran(lnStatusConfig);
                insertOrUpdateIntTranData(ref wipDataSet, dsIntTran);

                if (dsIntTran != null && dsIntTran.Tables[0].Rows.Count != 0)
                {
                    // objIntUptoDt becomes the latest TillDt among #INT-NORMAL transactions.
                    DataRow[] drIntTran = dsIntTran.Tables[0].Select("ElementID ='#INT-NORMAL'", "TillDt DESC");
                    if (drIntTran.Length > 0)
                    {
                        objIntUptoDt = drIntTran[0]["TillDt"];
                    }
                }




                if (lnStatusConfig.processLnIntOnOtherCharges == 1)
                {
                    DataSet dsloanOtherChargesIntApplicableAcTotIntTranDayWise = lnotherCharges.getLoanOtherChargesIntApplicableAcTotIntTranDayWise(lnStatusConfig);
                    insertOrUpdateOtherChargesAcTranData(ref wipDataSet, dsloanOtherChargesIntApplicableAcTotIntTranDayWise, lnStatusConfig);

                    DataSet dsOtherChargesIntTran = objLnInterest.getOtherChargesIntTran(lnStatusConfig);
                    insertOrUpdateIntTranData(ref wipDataSet, dsOtherChargesIntTran);
                }


                if (lnStatusConfig.processLnIntOnOdCharges == 1)
                {
                    DataSet dsODIntTran = objLnInterest.getODIntTran(lnStatusConfig);
                    insertOrUpdateIntTranData(ref wipDataSet, dsODIntTran);
                }

                fillInterestType(ref wipDataSet, lnStatusConfig);
            }

            // processWIPData runs only after every insert and merge above, so it works on the
            // complete table.
            processWIPData(ref wipDataSet, lnStatusConfig, strLocId, bookBeginDT);



            if (lnStatusConfig.processLnIntOnOtherCharges == 1)
            {
                processOthrIntWIPData(ref wipDataSet, lnStatusConfig);
            }

            // The OD interest pass is chosen by calculation type: 1 or 5 uses calendar quarter
            // dates, 2 only when lnRepayType is 0, 3 uses repayment dates, and 4 uses interest
            // balances. Any other type gets no OD pass.
            if (lnStatusConfig.processLnIntOnOdCharges == 1)
            {
                if (lnStatusConfig.lnIntOnODChargesCalcType == 1 || lnStatusConfig.lnIntOnODChargesCalcType == 5)
                {
                    processOdIntWIPDataForCalendarQtrDt(ref wipDataSet, lnStatusConfig);
                }
                else if (lnStatusConfig.lnIntOnODChargesCalcType == 2 && lnStatusConfig.lnRepayType == 0)
                {
                    processOdIntWIPDataForSingleRepayDt(ref wipDataSet, lnStatusConfig);
                }
                else if (lnStatusConfig.lnIntOnODChargesCalcType == 3)
                {
                    processOdIntWIPDataForRepayDt(ref wipDataSet, lnStatusConfig);
                }


                else if (lnStatusConfig.lnIntOnODChargesCalcType == 4)
                {
                    processOdIntWIPDataForBalInt(ref wipDataSet, lnStatusConfig);
                }


            }

            // All WIP rows are marked unchanged before the table is returned.
            wipDataSet.AcceptChanges();

            // When no normal-interest transaction set the date, the earliest EffectDt of a
            // principal voucher with a nonzero Dr is used instead.
            if (objIntUptoDt == null)
            {
                DataRow[] drIntTran = dsVoLoanDetPr.Tables[0].Select("Dr <> 0", "EffectDt");
                if (drIntTran.Length > 0)
                {
                    objIntUptoDt = drIntTran[0]["EffectDt"];
                }
            }

            return wipDataSet;

        }

        /// <summary>
        /// Sets IntType on every WIP row to lnIntType. For type 2, rows dated after the account's
        /// last interest schedule date are reset to 0, and when that date is empty every row is
        /// reset to 0. Example: with a last schedule date at month six, a row at month seven gets
        /// 0.
        /// </summary>
        private void fillInterestType(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig)
        {
            //   2 -> this is for interest type will apply upto last repayment shedule dt, a material change in int char. is done.
            string strlastIntSheduleDt = string.Empty; ;
            if (lnStatusConfig.lnIntType == 2)
            {
                RepayMast objRpayMast = new RepayMast();
                // The lookup receives a filter expression on AcmastId built from lnAcSubId, and a
                // non-empty result is normalised with CleanDate before comparison.
                strlastIntSheduleDt = objRpayMast.getLastIntSheduleDate("AcmastId ='" + lnStatusConfig.lnAcSubId + "'");
                if (!string.IsNullOrEmpty(strlastIntSheduleDt))
                {
                    strlastIntSheduleDt = Common.Utility.CleanDate(strlastIntSheduleDt);
                }
            }


            foreach (DataRow dr in wipDataSet.Tables[0].Rows)
            {
                dr["IntType"] = lnStatusConfig.lnIntType;


                if (lnStatusConfig.lnIntType == 2)
                {
                    if (string.IsNullOrEmpty(strlastIntSheduleDt) || DateTime.Parse(Common.Utility.CleanDate(dr["Dt"].ToString())) > DateTime.Parse(strlastIntSheduleDt))
                    {
                        dr["IntType"] = 0;
                    }
                }
            }

        }



        /// <summary>
        /// Returns a DataSet that holds one table, whose columns are added by
        /// addOutPutDataColumnsToTable.
        /// </summary>
        private DataSet createOutputDataset()
        {
            DataSet ds = new DataSet();
            addOutPutDataColumnsToDS(ds);
            return ds;

        }


        /// <summary>
        /// Columns are added before the table is attached to paraDs.
        /// </summary>
        private void addOutPutDataColumnsToDS(DataSet paraDs)
        {
            DataTable table = new DataTable();
            addOutPutDataColumnsToTable(table);
            paraDs.Tables.Add(table);
        }
    }
}
