/*
 * Produces a demand, collection and balance report for loan accounts over a period from a
 * from-date to an up-to-date. getDCB stores the period in the caller's LnStatusConfig and fetches
 * the account rows through LnStatus. fillDCBStatus then adds demand, collection, balance and
 * advance columns to that table and fills them row by row. Accounts whose AcActId is #LCCL are
 * worked out from their ledger running balance and limit, using formulas chosen by config #CM751.
 * Every other account has its receipts matched, oldest installment first, against its repayment
 * schedule. That schedule is then summed by due date and receipt date.
 */
using System;
using System.Data;
using Loan.DAL;
using BusinessRules;
using Common;
namespace Loan
{
	public class LnDcB
	{
		public DataSet getDCB(string condiString,string dcbFromDt,string dcbToDate,string statusCondi,string orderString,LnStatusConfig lnStatusConfig,string strLocID,string yrStartDt,string bookBeginDT)
		{
			LnStatus lnStatus = new LnStatus();
			// Writes the period into the caller's lnStatusConfig, so the object still holds these
			// dates after the call.
			lnStatusConfig.lnDcbFromDate = dcbFromDt;
			lnStatusConfig.lnDcbToDate = dcbToDate;
			DataSet outputDs = lnStatus.getDCBLnStatusALL(condiString,dcbFromDt,dcbToDate,statusCondi, orderString,lnStatusConfig,strLocID,yrStartDt,bookBeginDT);
			fillDCBStatus(outputDs,dcbFromDt,dcbToDate);
			return outputDs;
		}

		/// <summary>
		/// Works in place on outputDs.Tables[0], which must carry AcActId, AcmastId, AcParentId,
		/// TotOpOD and TotOD, plus Bal for the fallback #LCCL mode. Calling it twice on the same
		/// DataSet fails, because adding an existing column name throws DuplicateNameException.
		/// </summary>
		public void fillDCBStatus(DataSet outputDs,string paraFromDt,string paraStatusUpToDate)
		{
			LnStatus loanStatus = new LnStatus();
			RepayMast repayMast = new RepayMast();
			LimitCCL limitCCl = new LimitCCL();
			DataSet paraDs;
			DataRow[] drows;
			DataRow drowInsert;
			object objResult, objRcptDt;

			DateTime tempDt;

			string strCondition;
			SubAccount subAccount = new SubAccount();
            DataRow dr;
            UDF udf = new UDF();
			// DEMANDOD and the other plain columns are assigned per row below. TOTDEMAND,
			// TOTCOLLECTION, TOTDCBBAL and TOTCOLLECTIONWITHADVCOL are expression columns that
			// DataTable recomputes from their parts, and assigning to them throws.
			outputDs.Tables[0].Columns.Add("DEMANDOD",typeof(decimal));
			outputDs.Tables[0].Columns["DEMANDOD"].DefaultValue = 0;
			outputDs.Tables[0].Columns.Add("DEMANDCUR",typeof(decimal));
			outputDs.Tables[0].Columns["DEMANDCUR"].DefaultValue = 0;
			outputDs.Tables[0].Columns.Add("TOTDEMAND",typeof(decimal));
			outputDs.Tables[0].Columns["TOTDEMAND"].Expression =
				 "DEMANDOD + DEMANDCUR";
			outputDs.Tables[0].Columns.Add("COLLECTIONOD",typeof(decimal));
			outputDs.Tables[0].Columns["COLLECTIONOD"].DefaultValue = 0;
			outputDs.Tables[0].Columns.Add("COLLECTIONCUR",typeof(decimal));
			outputDs.Tables[0].Columns["COLLECTIONCUR"].DefaultValue = 0;
			outputDs.Tables[0].Columns.Add("TOTCOLLECTION",typeof(decimal));
			outputDs.Tables[0].Columns["TOTCOLLECTION"].Expression =
				"COLLECTIONOD+COLLECTIONCUR";
			outputDs.Tables[0].Columns.Add("BALANCEOD",typeof(decimal));
			outputDs.Tables[0].Columns["BALANCEOD"].DefaultValue = 0;
			outputDs.Tables[0].Columns.Add("BALANCECUR",typeof(decimal));
			outputDs.Tables[0].Columns["BALANCECUR"].DefaultValue = 0;
			outputDs.Tables[0].Columns.Add("TOTDCBBAL",typeof(decimal));
			outputDs.Tables[0].Columns["TOTDCBBAL"].Expression =
				"BALANCEOD+BALANCECUR";
			outputDs.Tables[0].Columns.Add("ADVANCECOL",typeof(decimal));
			outputDs.Tables[0].Columns["ADVANCECOL"].DefaultValue = 0;
			outputDs.Tables[0].Columns.Add("TOTCOLLECTIONWITHADVCOL",typeof(decimal));
			outputDs.Tables[0].Columns["TOTCOLLECTIONWITHADVCOL"].Expression =
				"COLLECTIONOD+COLLECTIONCUR + ADVANCECOL";
			outputDs.Tables[0].Columns.Add("TOTCURMNCOL",typeof(decimal));
			outputDs.Tables[0].Columns["TOTCURMNCOL"].DefaultValue = 0;
            object objMaxUnAdjLcr;
            decimal totaPplLcr, totalCcLcr, balancePa, totalPa, ccRecdPa, limitAmt, balAdjust, bal, minDrBal;
            object objMinBal;
			ConfigMast configMast= new ConfigMast();
			// Selects the #LCCL formulas: 0 and 1 share a base and differ only in the final
			// DEMANDCUR step, 3 uses the CCL schedule, and any other value takes the last else
			// branch.
			int paraCM751 =(int)configMast.getConfigNByID("#CM751");
            foreach (DataRow r1 in outputDs.Tables[0].Rows)
            {
                // Reset for each account because not every branch assigns every variable, so a
                // value from the previous row would otherwise carry over.
                totaPplLcr = 0;
                totalCcLcr = 0;
                balancePa = 0;
                totalPa = 0;
                ccRecdPa = 0;
                limitAmt = 0;
                balAdjust = 0;
                if (r1["AcActId"].ToString() == "#LCCL")
                {
                    // Ledger rows of this account inside the period: the row's AcParentId is
                    // matched to AcmastId and its own AcmastId to AcSubId.
                    strCondition = "AcmastId ='" + r1["AcParentId"] + "' AND AcSubId ='" + r1["AcmastId"] + "'";
                    strCondition += " AND EffectDt >='" + paraFromDt + "' AND EffectDt <='" + paraStatusUpToDate + "'";
                    paraDs = loanStatus.getSummerisedVoLoanDetPrByCondi(strCondition, string.Empty);
                    // Opening balance as of the from-date; it seeds the running balance and the
                    // from-date row added below.
                    balancePa = subAccount.getAcSubOpbal(r1["AcMastId"].ToString(),
                        r1["AcParentId"].ToString(), paraFromDt, "#ALL", "#ALL");
                    paraDs.Tables[0].Columns.Add("Balance", typeof(decimal));
                    paraDs.Tables[0].Columns.Add("DrCr", typeof(string));
                    // The Balance and DrCr columns must exist before runningBal fills them from
                    // the opening balance onward.
                    udf.runningBal(paraDs, "Balance", "DrCr", balancePa);
                    drows = paraDs.Tables[0].Select("EffectDt ='" + paraFromDt + "'");
                    // When nothing is posted on the from-date, a row with the opening balance is
                    // added, so the Min(Balance) over DR rows also weighs the opening position. A
                    // positive balance is marked CR; zero or negative is marked DR.
                    if (drows.Length <= 0)
                    {
                        dr = paraDs.Tables[0].NewRow();
                        dr["EffectDt"] = paraFromDt;
                        dr["Balance"] = balancePa;
                        dr["DrCr"] = (balancePa > 0) ? "CR" : "DR";
                        paraDs.Tables[0].Rows.Add(dr);
                    }

                    // Negated only after the seed row is written. From here it serves only as the
                    // fallback for minDrBal and totaPplLcr when no DR row exists.
                    balancePa *= -1;
                    if ((paraCM751 == 0) || (paraCM751 == 1))
                    {
                        // Total credits inside the period; Compute returns DBNull when no rows
                        // match, which is taken as 0.
                        objMaxUnAdjLcr = paraDs.Tables[0].Compute("Sum(cr)", null);
                        totalCcLcr = ((objMaxUnAdjLcr == System.DBNull.Value) ? 0 : decimal.Parse(objMaxUnAdjLcr.ToString()));

                        limitAmt = decimal.Parse(r1["TotOpOD"].ToString());
                        // Credits go to the opening overdue first, capped at the limit. Example:
                        // TotOpOD 100, credits 150 and TotOD 80 give COLLECTIONOD 100,
                        // COLLECTIONCUR 50, BALANCEOD 0, BALANCECUR 80, DEMANDOD 100 and DEMANDCUR
                        // 130.
                        balAdjust = (totalCcLcr >= limitAmt) ? limitAmt : totalCcLcr;
                        r1["COLLECTIONOD"] = balAdjust;
                        r1["COLLECTIONCUR"] = totalCcLcr - balAdjust;
                        r1["BALANCEOD"] = limitAmt - balAdjust;
                        r1["BALANCECUR"] = decimal.Parse(r1["TotOD"].ToString()) - decimal.Parse(r1["BALANCEOD"].ToString());
                        r1["DEMANDOD"] = limitAmt;
                        balAdjust = decimal.Parse(r1["COLLECTIONCUR"].ToString()) + decimal.Parse(r1["BALANCECUR"].ToString());
                        r1["DEMANDCUR"] = balAdjust;
                        r1["ADVANCECOL"] = 0;
                        r1["TOTCURMNCOL"] = 0;
                        // With the values just stored, this works out from the three columns; in
                        // the example above it is 130 - 50 - 80 = 0.
                        totalPa = decimal.Parse(r1["DEMANDCUR"].ToString()) - decimal.Parse(r1["COLLECTIONCUR"].ToString()) - decimal.Parse(r1["BALANCECUR"].ToString());

                        switch (paraCM751)
                        {
                            case 0:

                                // Absolute value of the smallest Balance among DR rows, falling
                                // back to the negated opening balance when there is none.
                                objMinBal = paraDs.Tables[0].Compute("Min(Balance)", "DrCr = 'DR'");

                                minDrBal = (objMinBal == System.DBNull.Value) ? balancePa : System.Math.Abs(decimal.Parse(objMinBal.ToString()));
                                // DEMANDCUR is capped by that balance. Example continued: with
                                // minDrBal 90, balAdjust becomes min(130, 90) = 90, so DEMANDCUR
                                // is 90 and COLLECTIONCUR is 90 - 80 = 10.
                                balAdjust = ((balAdjust - totalPa) > minDrBal) ? minDrBal : (balAdjust - totalPa);
                                r1["DEMANDCUR"] = balAdjust;
                                r1["COLLECTIONCUR"] = balAdjust - decimal.Parse(r1["BALANCECUR"].ToString());
                                break;
                            case 1:
                                // Mode 1 keeps the uncapped demand, less totalPa.
                                r1["DEMANDCUR"] = balAdjust - totalPa;
                                break;

                        }


                    }
                    else if (paraCM751 == 3)
                    {
                        limitAmt = decimal.Parse(r1["TotopOD"].ToString());
                        // Schedule issue amounts due inside the period, plus (next call) those due
                        // before it, are netted against loan credits posted before the from-date.
                        totaPplLcr = limitCCl.getCCLSheduleTranIssueAmount("LimitCClDetAll.AcmastId ='" + r1["AcmastId"] + "'" +
                            " AND LimitCClDetAll.DueDt >='" + paraFromDt + "' AND LimitCClDetAll.DueDt <='" + paraStatusUpToDate + "'");
                        ccRecdPa = limitCCl.getCCLSheduleTranIssueAmount("LimitCClDetAll.AcmastId ='" + r1["AcmastId"] + "'" +
                            " AND LimitCClDetAll.DueDt <'" + paraFromDt + "'");
                        totalPa = loanStatus.getTotLoanCr(r1["AcmastId"].ToString(), null, "VoLoanDetPr.VoDt <'" + paraFromDt + "'");

                        decimal paraDemandOD = decimal.Parse(r1["TotOd"].ToString());
                        // Example: 500 due inside the period, 200 due before and 150 credited
                        // before give 550. Any negative result is clamped to 0.
                        totaPplLcr = totaPplLcr - totalPa + ccRecdPa;
                        if (totaPplLcr < 0)
                            totaPplLcr = 0;

                        // With TotOd 300, the example gives COLLECTIONCUR 550 - 300 = 250.
                        balAdjust = totaPplLcr - paraDemandOD;
                        //COLLECTIONCUR
                        objMaxUnAdjLcr = paraDs.Tables[0].Compute("Sum(cr)", null);
                        totalCcLcr = ((objMaxUnAdjLcr == System.DBNull.Value) ? 0 : decimal.Parse(objMaxUnAdjLcr.ToString()));
                        r1["DEMANDOD"] = limitAmt;
                        r1["DEMANDCUR"] = totaPplLcr;
                        r1["COLLECTIONOD"] = 0;
                        r1["COLLECTIONCUR"] = balAdjust;
                        r1["BALANCEOD"] = 0;
                        r1["BALANCECUR"] = paraDemandOD;
                        // Period credits beyond that collection count as advance. In the example,
                        // credits of 400 give ADVANCECOL 150.
                        r1["ADVANCECOL"] = (totalCcLcr > balAdjust) ? (totalCcLcr - balAdjust) : 0;
                    }
                    else
                    {
                        // Fallback mode: demand comes from the largest debit exposure and the
                        // outstanding from TotOd, or from Bal when TotOd is null or zero.
                        objMinBal = paraDs.Tables[0].Compute("Min(Balance)", "DrCr = 'DR'");
                        totaPplLcr = (objMinBal == System.DBNull.Value) ? balancePa : System.Math.Abs(decimal.Parse(objMinBal.ToString()));
                        totalCcLcr = ((r1.IsNull("TotOd")) ? 0 : decimal.Parse(r1["TotOd"].ToString()));
                        if (totalCcLcr == 0)
                        {
                            totalCcLcr = decimal.Parse(r1["Bal"].ToString());
                        }
                        // Example: exposure 500, TotOd 300 and limit 100 give balAdjust 200.
                        // BALANCEOD is 0 since 200 > 100, BALANCECUR is 300, DEMANDCUR is 400,
                        // COLLECTIONOD is 100 and COLLECTIONCUR is 100.
                        balAdjust = (totaPplLcr - totalCcLcr);
                        limitAmt = decimal.Parse(r1["TotOpOd"].ToString());
                        r1["DEMANDOD"] = limitAmt;
                        r1["DEMANDCUR"] = totaPplLcr - limitAmt;
                        r1["BALANCEOD"] = (balAdjust > limitAmt) ? 0 : (limitAmt - balAdjust);
                        r1["BALANCECUR"] = totalCcLcr - decimal.Parse(r1["BALANCEOD"].ToString());
                        // With a zero limit and a negative balAdjust, BALANCEOD equals -balAdjust,
                        // so limit minus BALANCEOD would go negative; it is pinned to 0 instead.
                        if (limitAmt != 0)
                        {
                            r1["COLLECTIONOD"] = (limitAmt - decimal.Parse(r1["BALANCEOD"].ToString()));
                        }
                        else
                        {
                            r1["COLLECTIONOD"] = 0;
                        }
                        r1["COLLECTIONCUR"] = decimal.Parse(r1["DEMANDCUR"].ToString()) - decimal.Parse(r1["BALANCECUR"].ToString());
                        r1["ADVANCECOL"] = 0;
                    }

                   
                }
                else
                {
                    // Loan transactions for this account have no lower date bound. All receipts up
                    // to the status date are matched against the schedule from its first
                    // installment.
                    strCondition = "AcmastId ='" + r1["AcParentId"] + "' AND AcSubId ='" + r1["AcmastId"] + "'";

                    strCondition += " AND EffectDt <='" + paraStatusUpToDate + "'";
                    DataSet ldataset = loanStatus.getVoLoanDetPrByCondi(strCondition, string.Empty);
                    strCondition = "AcParentId ='" + r1["AcParentId"] + "'";
                    strCondition += " AND AcMastId ='" + r1["AcmastId"] + "'";
                    DataSet loanDs = repayMast.getRpaySheduleByCondi(strCondition, string.Empty);

                    // RcptDt and RcptAmount record which receipt settled each installment; a null
                    // RcptDt marks it as unpaid.
                    loanDs.Tables[0].Columns.Add("RcptDt", typeof(DateTime));
                    loanDs.Tables[0].Columns.Add("RcptAmount", typeof(decimal));
                    // Total principal debited to the account, compared with the schedule total
                    // below.
                    objResult = ldataset.Tables[0].Compute("SUM(DR)", "ELEMENTID ='#PRINCIPLE'");
                    totalPa = (objResult == System.DBNull.Value) ? 0 : decimal.Parse(objResult.ToString());
                    // Corrects under payments, since the first loan payment is also added to the repayment schedule
                    objResult = loanDs.Tables[0].Compute("SUM(AMOUNT)", null);
                    balancePa = (objResult == System.DBNull.Value) ? 0 : decimal.Parse(objResult.ToString());
                    if (balancePa > totalPa)
                    {

                        // The schedule total exceeds the principal debited, so the excess is
                        // removed from the latest installments backward. Example: excess 40 and a
                        // last installment of 60 leave that installment at 20; balAdjust goes to
                        // -20 and the loop stops.
                        drows = loanDs.Tables[0].Select(null, "Dt DESC");
                        balAdjust = (balancePa - totalPa);
                        bal = 0;
                        foreach (DataRow r in drows)
                        {
                            dr = r;

                            if (balAdjust <= 0)
                            {
                                break;
                            }

                            bal = decimal.Parse(dr["Amount"].ToString());
                            if (bal < balAdjust)
                                dr["Amount"] = 0;
                            else
                                dr["Amount"] = bal - balAdjust;
                            // Goes to zero or below once a row absorbs the rest, which ends the
                            // loop on the next pass.
                            balAdjust -= bal;
                        }
                    }
                    // Each credit (receipt) is applied to unpaid installments in the order the
                    // data layer returned the transactions, splitting an installment when the
                    // receipt falls short.
                    foreach (DataRow ldrTran in ldataset.Tables[0].Rows)
                    {
                        dr = ldrTran;

                        // Rows with no credit are debits or empty and settle nothing.
                        totalPa = dr["Cr"] == System.DBNull.Value ? 0 : decimal.Parse(dr["Cr"].ToString());
                        if (totalPa == 0)
                            continue;

                        while (totalPa > 0)
                        {
                            // Reselected on every pass: installments given a RcptDt drop out, so
                            // this is always the earliest unpaid one.
                            drows = loanDs.Tables[0].Select("RcptDt IS NULL", "Dt");
                            if (drows.Length > 0)
                            {
                                totaPplLcr = decimal.Parse(drows[0]["Amount"].ToString());

                                // Kept so a split remainder stays due on the same date.
                                tempDt = DateTime.Parse(drows[0]["Dt"].ToString());
                            }
                            else
                            {
                                totaPplLcr = 0;

                                tempDt = DateTime.Parse(paraStatusUpToDate).AddDays(1);
                            }

                            if (totalPa.Equals(totaPplLcr))
                            {
                                if (drows.Length > 0)
                                {
                                    drows[0]["RcptDt"] = dr["VoDt"];
                                    drows[0]["RcptAmount"] = totalPa;
                                    drows[0]["AcmastId"] = r1["AcmastId"];
                                }
                                else
                                {
                                    drowInsert = loanDs.Tables[0].NewRow();
                                    drowInsert["RcptDt"] = dr["VoDt"];
                                    drowInsert["RcptAmount"] = totalPa;
                                    drowInsert["AcmastId"] = r1["AcmastId"];
                                    loanDs.Tables[0].Rows.Add(drowInsert);
                                }

                                totalPa = 0;
                            }
                            else
                            {
                                // The receipt covers the whole installment, so it is marked paid
                                // at its full amount and the rest of the receipt carries on to the
                                // next one.
                                if (totalPa > totaPplLcr)
                                {
                                    if (drows.Length > 0)
                                    {
                                        drows[0]["RcptDt"] = dr["VoDt"];
                                        drows[0]["RcptAmount"] = totaPplLcr;
                                        drows[0]["AcmastId"] = r1["AcmastId"];
                                    }
                                    else
                                    {
                                        drowInsert = loanDs.Tables[0].NewRow();
                                        drowInsert["RcptDt"] = dr["VoDt"];
                                        drowInsert["RcptAmount"] = totaPplLcr;
                                        drowInsert["AcmastId"] = r1["AcmastId"];
                                        loanDs.Tables[0].Rows.Add(drowInsert);
                                    }

                                    // With no installment left, the leftover is recorded on a new
                                    // row and the receipt is zeroed, which ends the while loop
                                    // instead of spinning forever.
                                    totalPa -= (totaPplLcr == 0) ? totalPa : totaPplLcr;

                                }
                                else if (totalPa < totaPplLcr)
                                {
                                    if (drows.Length > 0)
                                    {
                                        drows[0]["RcptDt"] = dr["VoDt"];
                                        drows[0]["RcptAmount"] = totalPa;
                                        drows[0]["Amount"] = totalPa;
                                        drows[0]["AcmastId"] = r1["AcmastId"];
                                    }
                                    else
                                    {
                                        drowInsert = loanDs.Tables[0].NewRow();
                                        drowInsert["RcptDt"] = dr["VoDt"];
                                        drowInsert["RcptAmount"] = totalPa;
                                        drowInsert["AcmastId"] = r1["AcmastId"];
                                        drowInsert["Amount"] = totalPa;
                                        loanDs.Tables[0].Rows.Add(drowInsert);
                                    }
                                    bal = (totaPplLcr - totalPa);

                                    drowInsert = loanDs.Tables[0].NewRow();
                                    drowInsert["Dt"] = tempDt;
                                    drowInsert["Amount"] = bal;
                                    drowInsert["AcmastId"] = r1["AcmastId"];
                                    loanDs.Tables[0].Rows.Add(drowInsert);
                                    totalPa = 0;
                                }

                            }



                        }


                    }

                    loanDs.AcceptChanges();

                    // Due before the period and still unpaid at its start: unpaid ones, or ones
                    // paid on or after the from-date. Example: 100 due before and paid inside the
                    // period adds 100 to both DEMANDOD and COLLECTIONOD, leaving BALANCEOD 0.
                    strCondition = "Dt <'" + paraFromDt + "' AND (RcptDt IS NULL OR RcptDt>='" + paraFromDt + "')";
                    objResult = loanDs.Tables[0].Compute("SUM(Amount)", strCondition);
                    r1["DEMANDOD"] = (objResult == System.DBNull.Value) ?
                        0 : decimal.Parse(objResult.ToString());
                    // Due inside the period and either unpaid or paid inside it.
                    strCondition = "Dt >='" + paraFromDt + "' AND Dt <='" + paraStatusUpToDate + "' AND ( RcptDt IS NULL OR (RcptDt >='" + paraFromDt + "' AND RcptDt <='" + paraStatusUpToDate + "'))";
                    objRcptDt = loanDs.Tables[0].Compute("SUM(Amount)", strCondition);
                    r1["DEMANDCUR"] = (objRcptDt == System.DBNull.Value) ?
                        0 : decimal.Parse(objRcptDt.ToString());


                    // Earlier dues paid on or after the from-date.
                    strCondition = "Dt <'" + paraFromDt + "' AND RcptDt >='" + paraFromDt + "'";
                    objResult = loanDs.Tables[0].Compute("SUM(Amount)", strCondition);
                    r1["COLLECTIONOD"] = (objResult == System.DBNull.Value) ?
                        0 : decimal.Parse(objResult.ToString());
                    strCondition = "Dt >='" + paraFromDt + "' AND Dt <='" + paraStatusUpToDate + "' AND (RcptDt>='" + paraFromDt +
                        "' AND RcptDt <='" + paraStatusUpToDate + "')";
                    objRcptDt = loanDs.Tables[0].Compute("SUM(Amount)", strCondition);
                    r1["COLLECTIONCUR"] = (objRcptDt == System.DBNull.Value) ? 0 : decimal.Parse(objRcptDt.ToString());
                    // Receipts from the first day of the up-to-date's month through the
                    // up-to-date. Rows added only for leftover receipts have no Amount, so Sum
                    // skips them.
                    tempDt = Utility.getMonthStartDt(DateTime.Parse(paraStatusUpToDate));
                    strCondition = " RcptDt>='" + Utility.CleanDate(tempDt.ToString()) +
                        "' AND RcptDt <='" + paraStatusUpToDate + "'";
                    objRcptDt = loanDs.Tables[0].Compute("SUM(Amount)", strCondition);
                    r1["TOTCURMNCOL"] = (objRcptDt == System.DBNull.Value) ? 0 : decimal.Parse(objRcptDt.ToString());


                    r1["BALANCEOD"] = decimal.Parse(r1["DEMANDOD"].ToString()) - decimal.Parse(r1["COLLECTIONOD"].ToString());
                    r1["BALANCECUR"] = decimal.Parse(r1["DEMANDCUR"].ToString()) - decimal.Parse(r1["COLLECTIONCUR"].ToString());
                    // Installments due after the up-to-date but already paid inside the period
                    // count as advance collection.
                    strCondition = "Dt >'" + paraStatusUpToDate + "' AND (RcptDt >='" + paraFromDt + "' AND RcptDt <='" + paraStatusUpToDate + "')";
                    objResult = loanDs.Tables[0].Compute("SUM(Amount)", strCondition);
                    r1["ADVANCECOL"] = (objResult == System.DBNull.Value) ? 0 : decimal.Parse(objResult.ToString());
                }
            }
		}
	}
}
