// @(#) LnStatusBase.cs
using System;
using System.Data;
namespace Loan {
	public abstract partial class LnStatusBase {
		/// <summary>
		/// Adds the four current-interest columns over the rows that match filterExpr.
		/// DataTable.Compute returns DBNull for a SUM when no row matches, so each DBNull counts as
		/// 0 and an empty match gives 0 instead of throwing. Each result is parsed back through its
		/// string form because Compute returns an object.
		/// </summary>
		private decimal getWIPTotalReceivableInt(DataSet wipDataSet, string filterExpr) {
			object totCurTotInt = wipDataSet.Tables[0].Compute("SUM(CurTotInt)", filterExpr);
			object totCurTotPint = wipDataSet.Tables[0].Compute("SUM(CurTotPint)", filterExpr);
			object totCurTotODInt = wipDataSet.Tables[0].Compute("SUM(CurTotODInt)", filterExpr);
			object totCurTotOthrInt = wipDataSet.Tables[0].Compute("SUM(CurTotOthrInt)", filterExpr);
			decimal vtotCurTotInt = totCurTotInt == System.DBNull.Value ? 0 : Decimal.Parse(totCurTotInt.ToString());
			decimal vtotCurTotPint = totCurTotPint == System.DBNull.Value ? 0 : Decimal.Parse(totCurTotPint.ToString());
			decimal vtotCurTotODInt = totCurTotODInt == System.DBNull.Value ? 0 : Decimal.Parse(totCurTotODInt.ToString());
			decimal vtotCurTotOthrInt = totCurTotOthrInt == System.DBNull.Value ? 0 : Decimal.Parse(totCurTotOthrInt.ToString());
			return vtotCurTotInt + vtotCurTotPint + vtotCurTotODInt + vtotCurTotOthrInt;
		}
		/// <summary>
		/// Works like getWIPTotalReceivableInt, but adds the received-interest columns RvdInt,
		/// RvdPInt, RvdOdInt and RvdOthrInt. A filter that matches no row gives 0.
		/// </summary>
		private decimal getWIPTotalReceivedInt(DataSet wipDataSet, string filterExpr) {
			object totCurRvdInt = wipDataSet.Tables[0].Compute("SUM(RvdInt)", filterExpr);
			object totCurRvdPInt = wipDataSet.Tables[0].Compute("SUM(RvdPInt)", filterExpr);
			object totCurRvdOdInt = wipDataSet.Tables[0].Compute("SUM(RvdOdInt)", filterExpr);
			object totCurRvdOthrInt = wipDataSet.Tables[0].Compute("SUM(RvdOthrInt)", filterExpr);

			decimal vtotCurRvdInt = totCurRvdInt == System.DBNull.Value ? 0 : Decimal.Parse(totCurRvdInt.ToString());
			decimal vtotCurRvdPInt = totCurRvdPInt == System.DBNull.Value ? 0 : Decimal.Parse(totCurRvdPInt.ToString());
			decimal vtotCurRvdOdInt = totCurRvdOdInt == System.DBNull.Value ? 0 : Decimal.Parse(totCurRvdOdInt.ToString());
			decimal vtotCurRvdOthrInt = totCurRvdOthrInt == System.DBNull.Value ? 0 : Decimal.Parse(totCurRvdOthrInt.ToString());

			return vtotCurRvdInt + vtotCurRvdPInt + vtotCurRvdOdInt + vtotCurRvdOthrInt;
		}
		/// <summary>
		/// Recomputes other-interest accrual and the running other-interest balance in place on the
		/// first table. It walks the rows in date order and carries a balance from one row to the
		/// next. A null dataset or an empty first table leaves everything unchanged.
		/// </summary>
		private void processOthrIntWIPData(ref DataSet wipDataSet, LnStatusConfig lnStatusConfig) {
			if (wipDataSet == null || wipDataSet.Tables[0].Rows.Count == 0) return;
			decimal vInt = 0; decimal vTotInt = 0;
			decimal vIntRate;
			DateTime vToDt; int vNoOfDays;
			decimal vOthrInt = 0;
			decimal vRvdOthrInt = 0;
			decimal vOthrIntVo = 0;
			decimal vBalOthrInt = 0;
			// The flag is read again for each row: 1 means the row supplies its own BalForOthrInt,
			// which becomes the new carried balance. Any other value, or DBNull, means the row
			// receives the carried balance.
			int vBalOthrIntFillFlag = 0;		// 0 Balance fill , 1 no Bal fill

			DataView vDataView;
			vDataView = wipDataSet.Tables[0].DefaultView;
			// The carry-forward and every running total below depend on ascending Dt order. The
			// sort stays on the table's DefaultView after the method returns.
			vDataView.Sort = "Dt";
			foreach (DataRowView row in vDataView) {
				vBalOthrIntFillFlag = (row["BalForOthrIntFillFlag"] == DBNull.Value) ? 0
					: Int32.Parse(row["BalForOthrIntFillFlag"].ToString());
				if (vBalOthrIntFillFlag == 1) {
					vBalOthrInt = (row["BalForOthrInt"] == DBNull.Value) ? 0
						: Decimal.Parse(row["BalForOthrInt"].ToString());
				} else {
					row["BalForOthrInt"] = vBalOthrInt;
				}
				vOthrInt = (row["BalForOthrInt"] == DBNull.Value) ? 0
					: Decimal.Parse(row["BalForOthrInt"].ToString());
				row.BeginEdit();
				// Interest accrues only when this row's balance is positive; otherwise the balance
				// and the current other interest are both zeroed.
				if (vOthrInt > 0) {
					vIntRate = (row["IntRate"] == DBNull.Value) ? 0
							: Decimal.Parse(row["IntRate"].ToString());
					vToDt = (row["ToDt"] == DBNull.Value) ? DateTime.Parse(row["Dt"].ToString())
						: DateTime.Parse(row["ToDt"].ToString());
					// The accrual period runs from Dt to ToDt, or to Dt itself when ToDt is
					// DBNull. It is capped at lnIntUpToDate so that no interest is charged past
					// the configured cut-off.
					if (vToDt > DateTime.Parse(lnStatusConfig.lnIntUpToDate)) vToDt = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
					vNoOfDays = Common.Utility.dayDifference(DateTime.Parse(row["Dt"].ToString()), vToDt);
					row["BalForOthrInt"] = vBalOthrInt;
					// Simple interest on a 365-day year. For example, a balance of 10000 at rate
					// 12 for 30 days gives 10000*12*30/36500 = 98.630..., which is stored as
					// 98.63. Math.Round uses banker's rounding by default, so 98.625 would become
					// 98.62.
					vInt = (vBalOthrInt * vIntRate * vNoOfDays) / (100 * 365);
					row["CurOthrInt"] = Math.Round(vInt, 2);
				} else {
					row["BalForOthrInt"] = 0;
					row["CurOthrInt"] = 0;
				}
				// The row total is the computed interest plus any CurOthrIntVo amount.
				// CurOthrIntRound and CurAdjOthrInt are reset to 0 first, so the adjustment term
				// always adds nothing here.
				vOthrIntVo = ((row["CurOthrIntVo"] == DBNull.Value) ? 0
					: Decimal.Parse(row["CurOthrIntVo"].ToString()));
				row["CurOthrIntRound"] = 0;
				row["CurAdjOthrInt"] = 0;
				// Interest
				row["CurTotOthrInt"] = ((row["CurOthrInt"] == DBNull.Value) ? 0
					: Decimal.Parse(row["CurOthrInt"].ToString()))
					+ vOthrIntVo + Decimal.Parse(row["CurAdjOthrInt"].ToString());
				// The running totals accumulate across rows in date order. OthrIntBal is the
				// cumulative charged amount minus the cumulative received amount up to and
				// including this row. Example: charged 100 then 50, received 0 then 120, gives
				// balances 100 and 30.
				vTotInt = vTotInt + Decimal.Parse(row["CurTotOthrInt"].ToString());
				row["RunCurOthrInt"] = vTotInt;
				// Received other interest is the entry amount plus the adjustment amount, with
				// DBNull in either one taken as 0.
				row["RvdOthrInt"] = ((row["RvdOthrIntEntry"] == DBNull.Value) ? 0
					: Decimal.Parse(row["RvdOthrIntEntry"].ToString()))
					+ ((row["RvdAdjOthrInt"] == DBNull.Value) ? 0
					: Decimal.Parse(row["RvdAdjOthrInt"].ToString()));
				vRvdOthrInt = vRvdOthrInt + Decimal.Parse(row["RvdOthrInt"].ToString());
				row["RunRvdOthrInt"] = vRvdOthrInt;
				row["OthrIntBal"] = vTotInt - vRvdOthrInt;
				row.EndEdit();
			}
		}
		/// <summary>
		/// Returns the cleaned date of the most recent row, on or before statusDT, whose
		/// OdWithoutCurDmd is zero. The search runs only when the latest such row has a non-zero
		/// value; otherwise the result is an empty string.
		/// </summary>
		private string getODWithoutCurDmdDt(DataSet wipDateSet, string statusDT) {
			DataRow[] vRows = wipDateSet.Tables[0].Select("DT <='" + statusDT + "'", "DT DESC");
			decimal v = 0;
			if (vRows.Length > 0) {
				v = (vRows[0]["OdWithoutCurDmd"] == DBNull.Value) ? 0 : Decimal.Parse(vRows[0]["OdWithoutCurDmd"].ToString());
			}
			string vDt = string.Empty;
			if (v != 0) {
				// The rows are newest first. vDt is set before the zero check, so the row that
				// breaks the loop supplies the date. Example: values 500, 200, 0 on D3, D2, D1
				// return D1. If no row is zero, the date of the oldest row is returned.
				foreach (DataRow row in vRows) {
					vDt = row["DT"] == DBNull.Value ? string.Empty : Common.Utility.CleanDate(row["DT"].ToString());
					v = (row["OdWithoutCurDmd"] == DBNull.Value) ? 0 : Decimal.Parse(row["OdWithoutCurDmd"].ToString());
					if (v == 0) break;
				}
			}
			return vDt;
		}
		/// <summary>
		/// Finds the overdue start date by using up the latest row's Od against each earlier row's
		/// CurDmd, walking backwards in time. It writes Oddt, and possibly FullInstlOddt, into
		/// outputRow. When Od is zero or DBNull, or no row is at or before statusDT, outputRow is
		/// not touched.
		/// </summary>
		private void setODDt(DataRow outputRow, DataSet wipDateSet, string statusDT) {
			DataRow[] vRows = wipDateSet.Tables[0].Select("DT <='" + statusDT + "'", "DT DESC");
			decimal v = 0;
			if (vRows.Length > 0) {
				v = (vRows[0]["Od"] == DBNull.Value) ? 0 : Decimal.Parse(vRows[0]["Od"].ToString());
			}
			if (v != 0) {
				decimal curDmd;
				decimal rPayAmt;
				foreach (DataRow row in vRows) {
					// DataRow column lookup ignores case, so "CurDmd" and "Curdmd" refer to the
					// same column. RpaybleAmt is parsed without a DBNull check, so a null in that
					// column makes the parse throw.
					curDmd = (row["CurDmd"] == DBNull.Value) ? 0 : Decimal.Parse(row["Curdmd"].ToString());
					rPayAmt = Decimal.Parse(row["RpaybleAmt"].ToString());
					// FullInstlOddt is overwritten on each qualifying row, so the oldest row that
					// still has a remaining overdue of at least a full repayable amount wins.
					// Example: Od 300 with CurDmd and RpaybleAmt of 100 on three rows sets it on
					// each of the three in turn, and the third one stays.
					if (rPayAmt != 0 && v >= rPayAmt)
						outputRow["FullInstlOddt"] = row["Dt"];
					v = v - curDmd;
					// The row where the remaining overdue first reaches zero or below gives the
					// overdue date. Example: Od 300 with CurDmd 100 per row stops on the third row
					// back.
					if (v <= 0) {
						outputRow["Oddt"] = row["DT"];
						//	ineterst to principle transaction egulatiterm jodi line count egulo hoy tahole actual interest to principle transaction date dekhaite hobe
						if (Int32.Parse(row["TrIntPrince"].ToString()) == 1
							&& row["AcActId"].ToString() != "#LCCL" && row["AcActId"].ToString() != "#LBCCL") {
							// For an interest-to-principal transfer row, apart from the #LCCL and
							// #LBCCL activity IDs, the actual RepayDt is shown instead of the row
							// date, when RepayDt is present.
							if (!row.IsNull("RepayDt")) {
								outputRow["Oddt"] = row["RepayDt"];
							}
						}
						// The column name differs only in case from "Oddt", so this cleans the
						// date just written. If the loop ends without reaching zero, Oddt keeps
						// whatever value it had before.
						outputRow["oddt"] = Common.Utility.CleanDate(outputRow["oddt"].ToString());
						break;
					}
				}
			}
		}
		/// <summary>
		/// Returns the raw Dt text of the most recent row, on or before statusDT, that has a
		/// non-zero scheduled amount (RShdlAmt). It does this only when the latest row's Od plus
		/// CurDmd is positive; otherwise it returns an empty string. Unlike the other date lookups,
		/// the result is not passed through CleanDate.
		/// </summary>
		private string getDmdDate(DataSet wipDataSet, string statusDT) {
			DataRow[] vRows = wipDataSet.Tables[0].Select("DT <='" + statusDT + "'", "DT DESC");
			decimal vInst = 0;
			string vRetVal = string.Empty;
			if (vRows.Length > 0) {
				vInst = (vRows[0]["Od"] == System.DBNull.Value) ? 0 : Decimal.Parse(vRows[0]["OD"].ToString());
				vInst += (vRows[0]["CurDmd"] == System.DBNull.Value) ? 0 : Decimal.Parse(vRows[0]["CurDmd"].ToString());
			}
			if (vInst > 0) {
				decimal shdlAmt = 0;
				foreach (DataRow row in vRows) {
					shdlAmt = (row["RShdlAmt"] == DBNull.Value) ? 0 : Decimal.Parse(row["RShdlAmt"].ToString());
					if (shdlAmt != 0) {
						vRetVal = row["Dt"].ToString();
						break;
					}
				}
			}
			return vRetVal;
		}


		/// <summary>
		/// Counts the rows dated from odDt through statusDT, with both ends included, that have
		/// both a positive scheduled amount and a positive repay amount. The dates are placed into
		/// the filter as quoted text.
		/// </summary>
		private int getTotInstallmentDue(DataSet wipDataSet, string odDt, string statusDT) {
			string filterString = "DT >='" + odDt + "' AND DT <='" + statusDT + "'";
			filterString += " AND RshdlAmt > 0 AND RepayAmount >0";
			DataRow[] vdataRows = wipDataSet.Tables[0].Select(filterString);
			return vdataRows.Length;
		}

		/// <summary>
		/// Like getTotInstallmentDue, but drops the RshdlAmt condition, so every row with a
		/// positive RepayAmount in the date range is counted.
		/// </summary>
		private int getTotFullInstallmentDue(DataSet wipDataSet, string fullInstlOddt, string statusDT) {
			string filterString = "DT >='" + fullInstlOddt + "' AND DT <='" + statusDT + "'";
			filterString += " AND RepayAmount >0";
			DataRow[] vdataRows = wipDataSet.Tables[0].Select(filterString);
			return vdataRows.Length;
		}

		/// <summary>
		/// Adds the output columns that setStatusRow fills. Only INTTOPR, TillDt and the
		/// period-slab columns are checked first. DataColumnCollection.Add throws
		/// DuplicateNameException for any other name that already exists, so this must run at most
		/// once per table.
		/// </summary>
		private void addStattusFileds(DataTable paraTable) {
			if (!paraTable.Columns.Contains("INTTOPR")) paraTable.Columns.Add("INTTOPR", typeof(int));
			paraTable.Columns.Add("TOTDISPAMT", typeof(decimal));
			paraTable.Columns.Add("TOTREPAIDAMT", typeof(decimal));
			paraTable.Columns.Add("TOTCURDMD", typeof(decimal));
			paraTable.Columns.Add("TOTOPOD", typeof(decimal));
			paraTable.Columns.Add("TOTOD", typeof(decimal));
			paraTable.Columns.Add("ODDT", typeof(DateTime));
			//Full Installment Due : 28.06.2005[s]
			paraTable.Columns.Add("FullInstlOddt", typeof(DateTime));
			//Full Installment Due : 28.06.2005[e]
			paraTable.Columns.Add("TOTODWITHOUTCURDMD", typeof(decimal));
			paraTable.Columns.Add("ODWITHOUTCURDMDDT", typeof(DateTime));
			paraTable.Columns.Add("BALINSTALLMENT", typeof(Int32));
			paraTable.Columns.Add("BALFULLINSTALLMENT", typeof(Int32));
			paraTable.Columns.Add("TOTDMD", typeof(decimal));
			paraTable.Columns.Add("TOTADVRCVD", typeof(decimal));
			paraTable.Columns.Add("TOTINTOPDMD", typeof(decimal));
			paraTable.Columns.Add("LastPrinceRcptDt", typeof(DateTime));
			paraTable.Columns.Add("TOTINTCURDMD", typeof(decimal));
			paraTable.Columns.Add("TOTCURPAIDINT", typeof(decimal));
			paraTable.Columns.Add("TOTCURRVDINT", typeof(decimal));
			paraTable.Columns.Add("TOTADVANCERVDINT", typeof(decimal));
			paraTable.Columns.Add("OPDEMANDRCVDINT", typeof(decimal));
			paraTable.Columns.Add("CURDEMANDRCVDINT", typeof(decimal));
			paraTable.Columns.Add("TOTINTRATE", typeof(decimal));
			paraTable.Columns.Add("TOTPINTRATE", typeof(decimal));
			paraTable.Columns.Add("TOTRINTRATE", typeof(decimal));
			paraTable.Columns.Add("RUNCURTOTINT", typeof(decimal));
			paraTable.Columns.Add("TOTNINTRCV", typeof(decimal));
			paraTable.Columns.Add("TOTPINTRCV", typeof(decimal));
			paraTable.Columns.Add("TOTODINTRCV", typeof(decimal));
			paraTable.Columns.Add("TOTOTHRINTRCV", typeof(decimal));
			paraTable.Columns.Add("TOTINTRCV", typeof(decimal));

			paraTable.Columns.Add("BALINTB4ROUND", typeof(decimal));
			paraTable.Columns.Add("BALINT", typeof(decimal));
			paraTable.Columns.Add("BALPINTB4ROUND", typeof(decimal));
			paraTable.Columns.Add("BALPINT", typeof(decimal));
			paraTable.Columns.Add("BALRINTB4ROUND", typeof(decimal));
			paraTable.Columns.Add("BALRINT", typeof(decimal));
			paraTable.Columns.Add("BALODINTB4ROUND", typeof(decimal));
			paraTable.Columns.Add("BALODINT", typeof(decimal));
			paraTable.Columns.Add("BALOTHRINTB4ROUND", typeof(decimal));
			paraTable.Columns.Add("BALOTHRINT", typeof(decimal));
			paraTable.Columns.Add("TOTALINT", typeof(decimal));
			paraTable.Columns.Add("TOTALOTHERINT", typeof(decimal));

			paraTable.Columns.Add("LastIntRcptDt", typeof(DateTime));
			paraTable.Columns.Add("NEXTINSTDT", typeof(DateTime));
			paraTable.Columns.Add("NEXTINSTAMT", typeof(decimal));
			paraTable.Columns.Add("TOTOTHCHARGE", typeof(decimal));
			paraTable.Columns.Add("LastInstDt", typeof(DateTime));
			// The period-slab columns are added with existence checks, so this call is fine even
			// if the table already has them.
			addPeriodSlabFields(paraTable);

			// "TOTINSTALLMENT"	added  on 07.09.2004
			paraTable.Columns.Add("TotInstallment", typeof(Int32));

			if (!paraTable.Columns.Contains("TillDt"))
				paraTable.Columns.Add("TillDt", typeof(DateTime));  // added 18 12 2004 

			paraTable.Columns.Add("LastRcptDt", typeof(DateTime));
			paraTable.Columns.Add("LimitAmount", typeof(decimal));
			paraTable.Columns.Add("LimitCrossedDt", typeof(DateTime));
			paraTable.Columns.Add("NextDueDtAfterLastRcptDt", typeof(DateTime));
		}
		/// <summary>
		/// Convenience overload that works on the dataset's first table.
		/// </summary>
		private void addStattusFileds(DataSet paraDs) {
			addStattusFileds(paraDs.Tables[0]);
		}

		/// <summary>
		/// Adds the period-slab and provision columns only when they are missing, so repeated calls
		/// do nothing. The default values give new rows 0 or an empty string instead of DBNull.
		/// </summary>
		public void addPeriodSlabFields(DataTable sourceTable) {
			if (!sourceTable.Columns.Contains("PRDSLABSLNO")) {
				sourceTable.Columns.Add("PRDSLABSLNO", typeof(int));
				sourceTable.Columns["PRDSLABSLNO"].DefaultValue = 0;
			}
			if (!sourceTable.Columns.Contains("PRDSLABID")) {
				sourceTable.Columns.Add("PRDSLABID", typeof(string));
				sourceTable.Columns["PRDSLABID"].DefaultValue = string.Empty;
			}
			if (!sourceTable.Columns.Contains("PRDSLABNAME")) {
				sourceTable.Columns.Add("PRDSLABNAME", typeof(string));
				sourceTable.Columns["PRDSLABNAME"].DefaultValue = string.Empty;
			}
			if (!sourceTable.Columns.Contains("PRDSLABSUBID")) {
				sourceTable.Columns.Add("PRDSLABSUBID", typeof(string));
				sourceTable.Columns["PRDSLABSUBID"].DefaultValue = string.Empty;
			}
			if (!sourceTable.Columns.Contains("PRDSLABSUBNAME")) {
				sourceTable.Columns.Add("PRDSLABSUBNAME", typeof(string));
				sourceTable.Columns["PRDSLABSUBNAME"].DefaultValue = string.Empty;
			}
			if (!sourceTable.Columns.Contains("Provision1")) {
				sourceTable.Columns.Add("Provision1", typeof(decimal));
				sourceTable.Columns["Provision1"].DefaultValue = 0;
			}
			if (!sourceTable.Columns.Contains("Provision2")) {
				sourceTable.Columns.Add("Provision2", typeof(decimal));
				sourceTable.Columns["Provision2"].DefaultValue = 0;
			}
			if (!sourceTable.Columns.Contains("PrdPrintOrder")) {
				sourceTable.Columns.Add("PrdPrintOrder", typeof(int));
				sourceTable.Columns["PrdPrintOrder"].DefaultValue = 0;
			}
		}
		/// <summary>
		/// Copies the computed status values from myStatusRow into paraRow, whose columns must
		/// already exist, normally through addStattusFileds. Column names are matched without
		/// regard to case. Some names are mapped, for example TotAdvRcv to TOTADVRCVD and IntRate
		/// to TOTINTRATE.
		/// </summary>
		private void setStatusRow(DataRow myStatusRow, DataRow paraRow) {
			paraRow["IntToPr"] = myStatusRow["IntToPr"];
			paraRow["TOTDISPAMT"] = myStatusRow["TotDispAmt"];
			paraRow["TOTREPAIDAMT"] = myStatusRow["TotRepaidAmt"];
			paraRow["TOTCURDMD"] = myStatusRow["TotCurDmd"];
			paraRow["TOTOPOD"] = myStatusRow["TOTOPOD"];
			paraRow["TOTOD"] = myStatusRow["TotOD"];
			paraRow["ODDT"] = myStatusRow["Oddt"];
			//Full Installment Due :28.06.2005[s]
			paraRow["FullInstlOddt"] = myStatusRow["FullInstlOddt"];
			//Full Installment Due :28.06.2005[e]
			paraRow["TOTODWITHOUTCURDMD"] = myStatusRow["TotODWithoutCurDmd"];
			paraRow["ODWITHOUTCURDMDDT"] = myStatusRow["OdWithOutCurDmddt"];
			paraRow["BALINSTALLMENT"] = myStatusRow["BALINSTALLMENT"];
			paraRow["BALFULLINSTALLMENT"] = myStatusRow["BALFULLINSTALLMENT"];
			paraRow["TOTDMD"] = myStatusRow["TotDmd"];
			paraRow["TOTADVRCVD"] = myStatusRow["TotAdvRcv"];
			paraRow["TOTINTOPDMD"] = myStatusRow["TOTINTOPDMD"];
			paraRow["TOTINTCURDMD"] = myStatusRow["TOTINTCURDMD"];
			paraRow["TOTCURPAIDINT"] = myStatusRow["TOTCURPAIDINT"];
			paraRow["TOTCURRVDINT"] = myStatusRow["TOTCURRVDINT"];
			paraRow["TOTADVANCERVDINT"] = myStatusRow["TOTADVANCERVDINT"];
			paraRow["TOTINTRATE"] = myStatusRow["IntRate"];
			paraRow["TOTPINTRATE"] = myStatusRow["PintRate"];
			paraRow["TOTRINTRATE"] = myStatusRow["RintRate"];
			paraRow["RUNCURTOTINT"] = myStatusRow["RUNCURTOTINT"];
			paraRow["TOTNINTRCV"] = myStatusRow["TOTNINTRCV"];
			paraRow["TOTPINTRCV"] = myStatusRow["TOTPINTRCV"];
			paraRow["TotODIntRcv"] = myStatusRow["TotODIntRcv"];
			paraRow["TotOthrIntRcv"] = myStatusRow["TotOthrIntRcv"];
			paraRow["TOTINTRCV"] = myStatusRow["TOTINTRCV"];
			paraRow["BALINTB4ROUND"] = myStatusRow["BALINTB4ROUND"];
			paraRow["BALPINTB4ROUND"] = myStatusRow["BALPINTB4ROUND"];
			paraRow["BALRINTB4ROUND"] = myStatusRow["BALRINTB4ROUND"];
			paraRow["BALODINTB4ROUND"] = myStatusRow["BALODINTB4ROUND"];
			paraRow["BALOTHRINTB4ROUND"] = myStatusRow["BALOTHRINTB4ROUND"];

			// The *B4ROUND columns above keep the unrounded balances. The Bal* columns get the
			// same values passed through Common.Utility.roundToNearest with 0 as the second
			// argument, and DBNull is taken as 0 first.
			decimal vBalInt = myStatusRow["BalInt"] == System.DBNull.Value ? 0 : decimal.Parse(myStatusRow["BalInt"].ToString());
			decimal vBalPInt = myStatusRow["BalPInt"] == System.DBNull.Value ? 0 : decimal.Parse(myStatusRow["BalPInt"].ToString());
			decimal vBalRInt = myStatusRow["BalRInt"] == System.DBNull.Value ? 0 : decimal.Parse(myStatusRow["BalRInt"].ToString());
			decimal vBalODInt = myStatusRow["BalODInt"] == System.DBNull.Value ? 0 : decimal.Parse(myStatusRow["BalODInt"].ToString());
			decimal vBalOthrInt = myStatusRow["BalOthrInt"] == System.DBNull.Value ? 0 : decimal.Parse(myStatusRow["BalOthrInt"].ToString());

			paraRow["BALINT"] = Common.Utility.roundToNearest(vBalInt, 0);
			paraRow["BALPINT"] = Common.Utility.roundToNearest(vBalPInt,0);
			paraRow["BALRINT"] = Common.Utility.roundToNearest(vBalRInt, 0);
			paraRow["BALODINT"] = Common.Utility.roundToNearest(vBalODInt,0);
			paraRow["BalOthrInt"] = Common.Utility.roundToNearest(vBalOthrInt, 0);

			paraRow["TOTALINT"] = myStatusRow["TOTALINT"];
			paraRow["TOTALOTHERINT"] = myStatusRow["TOTALOTHERINT"];
			paraRow["NEXTINSTDT"] = myStatusRow["NextInstDt"];
			paraRow["NEXTINSTAMT"] = myStatusRow["NextInstAmt"];
			// "TOTINSTALLMENT"
			paraRow["TotInstallment"] = myStatusRow["TotInstallment"];
			paraRow["TillDt"] = myStatusRow["TillDt"];		// 18 12 2004


			// These interest demand columns are written a second time with the same source values,
			// so the result is the same as the first write.
			paraRow["TOTINTOPDMD"] = myStatusRow["TOTINTOPDMD"];
			paraRow["TOTINTCURDMD"] = myStatusRow["TOTINTCURDMD"];
			paraRow["TOTCURPAIDINT"] = myStatusRow["TOTCURPAIDINT"];
			paraRow["TOTCURRVDINT"] = myStatusRow["TOTCURRVDINT"];
			paraRow["TOTADVANCERVDINT"] = myStatusRow["TOTADVANCERVDINT"];
			paraRow["OPDEMANDRCVDINT"] = myStatusRow["OPDEMANDRCVDINT"];
			paraRow["CURDEMANDRCVDINT"] = myStatusRow["CURDEMANDRCVDINT"];
			paraRow["LastRcptDt"] = myStatusRow["LastRcptDt"];
			paraRow["LimitAmount"] = myStatusRow["LimitAmount"];
			paraRow["LimitCrossedDt"] = myStatusRow["LimitCrossedDt"];
			paraRow["NextDueDtAfterLastRcptDt"] = myStatusRow["NextDueDtAfterLastRcptDt"];
			paraRow["LastPrinceRcptDt"] = myStatusRow["LastPrinceRcptDt"];
			paraRow["LastIntRcptDt"] = myStatusRow["LastIntRcptDt"];
			paraRow["LastInstDt"] = myStatusRow["LastInstDt"];
		}

		/// <summary>
		/// Makes a value fit inside a single-quoted SQL string by doubling each apostrophe. For
		/// example, A'B becomes A''B. A null value becomes an empty string.
		/// </summary>
		private static string escapeSqlLiteral(object value) {
			string text = value == null ? string.Empty : value.ToString();
			return text.Replace("'", "''");
		}

		#region getLoanSQLDataSet
		/// <param name="paraCondition">
		///  SecurityType, (1 = Gold)
		///  MastId = 'Lnm-GJ-01-00000038'  
		/// </param>
		public DataSet getLoanPrincipleSummerisedTransaction(string paraCondition) {
			// Sends the condition text unchanged to the data layer.
			DAL.LoanStatusDB myData = new Loan.DAL.LoanStatusDB();
			return myData.getLoanPrincipleSummerisedTransaction(paraCondition);
		}
		/// <summary>
		/// Return loan mast ac status along with security details
		/// </summary>
		/// <param name="filterCondiString"> secrityid = lnm-jl-1 Ac ID = lnm-ln* Ln Ac Type = 01</param>
		/// <param name="balCondiString">
		/// AcFor 0 (1 = closed balance register, 2 = opening balance register, 0 = all balance)
		/// </param>
		/// <param name="lnStatusConfig"> status setup </param>
		public DataSet getLoanBalStatusWithSurityStatusByCondi(string filterCondiString, string balCondiString,
			string statusDate, string orderString, LnStatusConfig lnStatusConfig,string strLocID, string yrStartDt,
			string bookBeginDT) {
			// The order matters here. The master status rows are loaded first, then fillLoanStatus
			// adds the computed loan status to them, and finally the surety balances are filled
			// into the same dataset before it is returned.
			LoanMast vLoanMast = new LoanMast();
			DataSet outputDs = vLoanMast.getLoanMastStatusByCondi(filterCondiString,balCondiString,
				statusDate,orderString,lnStatusConfig,yrStartDt);
			fillLoanStatus(outputDs, lnStatusConfig,strLocID,bookBeginDT);
			vLoanMast.fillLoanSurityBalStatusByCondi(outputDs,
				filterCondiString,balCondiString,statusDate,orderString);
			return outputDs;
		}

		public DataSet getLoanBalStatusWithSecurityByCondi(string filterCondiString, 
			string balCondiString, string statusDate, 
			string orderString, 
			LnStatusConfig lnStatusConfig,
			int paraSecurityType,
			string pledgecondi, string strLocId,
			string yrStartDt,  string bookBeginDT) {

			DataSet outputDs = new DataSet();
			// Each security type code from 1 to 7 has its own pledge register builder. Only the
			// deposit case (2) uses pledgecondi. Any other code leaves the new, table-less DataSet
			// in outputDs, and that DataSet is still passed to fillLoanStatus.
			switch(paraSecurityType.ToString().Trim()) {
				// Gold Recp
				case "1": {
					PledgeGoldBL pledgeGoldBL = new PledgeGoldBL();
					outputDs = pledgeGoldBL.jlBalanceRegister(filterCondiString, balCondiString,statusDate,
						orderString,lnStatusConfig,yrStartDt);
					
					break;
				}

				// Deposit Recp
				case "2": {
					PledgeDPBL pledgeDPBL = new PledgeDPBL();
					outputDs = pledgeDPBL.dlBalanceRegister(filterCondiString,balCondiString,statusDate,
						orderString,lnStatusConfig,pledgecondi,yrStartDt);
					break;
				}

				// Non Scheduled
				case "3": {
					PledgeOthrBL pledgeOthrBL = new PledgeOthrBL();
					outputDs = pledgeOthrBL.nscBalanceRegister(filterCondiString,balCondiString,
						statusDate,orderString,lnStatusConfig,yrStartDt);
					break;
				}

				// Vehicle
				case "4": {
					PledgeVLBL pledgeVLBL = new PledgeVLBL();
					outputDs = pledgeVLBL.vlBalanceRegister(filterCondiString,balCondiString,
						statusDate,orderString,lnStatusConfig,yrStartDt);
					break;
				}

				// Plant Machineries
				case "5": {
					PledgePLBL pledgePLBL = new PledgePLBL();
					outputDs = pledgePLBL.plBalanceRegister(filterCondiString,balCondiString,
						statusDate,orderString,lnStatusConfig,yrStartDt);
					break;
				}
									
									// Land
				case "6": {
					PledgeLandBL pledgeLandBL = new PledgeLandBL();
					outputDs = pledgeLandBL.landPledgeLnBalanceRegister(filterCondiString,
						balCondiString,statusDate,orderString,lnStatusConfig,yrStartDt);
					break;
				}

				// Salary
				case "7": {
					PledgeSalaryBL pledgeSalaryBL = new PledgeSalaryBL();
					outputDs = pledgeSalaryBL.salaryPledgeLnBalanceRegister(filterCondiString,
						balCondiString,statusDate,orderString,lnStatusConfig,yrStartDt);
					break;
				}
					
			}


			// Whichever register was built, loan status figures are added to it using the same
			// configuration, location and book begin date.
			fillLoanStatus(outputDs,lnStatusConfig,strLocId,bookBeginDT);
			return outputDs;
		}
		
		/// <summary>
		/// For each loan-asset head row in outputDS, it runs a full status query over that head's
		/// accounts that have a non-zero ledger balance. It then writes the summed overdue (OD) and
		/// total interest due (TotIntDue) back into the head row.
		/// </summary>
		public void fillLnAcHeadWiseProgressRepStatus(DataSet outputDS, 
			string strToDate, 
			string strLocID,
			string yrStartDt, 
			string bookBeginDT, 
			bool withInt) {

			DataRow[] vrows=	outputDS.Tables[0].Select("AcParentId ='#ACMASLOANSASSET'");
			if(vrows.Length>0){
				// One config serves every head. Both the status date and the interest cut-off are
				// set to strToDate, and interest is processed only when withInt is true.
				LnStatusConfig vLnStatusConfig=new LnStatusConfig();
				vLnStatusConfig.processInterest = withInt;
				vLnStatusConfig.lnStatusUpToDate = strToDate;
				vLnStatusConfig.lnIntUpToDate = strToDate;
				string condition;
				string pCondiString = "LEDGBALANCE.BAL <>0";
				DataSet outputDs;
				object vTmpInt,vTmpTot;
				foreach(DataRow vrow in vrows){
					// Each head's ID and the location are escaped before they are placed in the
					// SQL condition. The #ALL location leaves out the location clause, so every
					// location is included.
					condition = "LoanViewAll.AcParentID ='" + escapeSqlLiteral(vrow["AcmastId"]) + "'";
					// Location
					if(strLocID!="#ALL")
						condition = condition + " AND LoanViewAll.LocId ='"+ escapeSqlLiteral(strLocID) +"'";

					outputDs = getLnStatusALL(condition,pCondiString,strToDate,"1=1",
						"1=1",vLnStatusConfig ,strLocID,yrStartDt,bookBeginDT);

					// When there is no result, OD is set to 0 but TotIntDue is left unchanged. SUM
					// over an empty table gives DBNull, which is also stored as 0.
					if(outputDs==null){
						vrow["OD"]=0;
					}else{
						vTmpTot = outputDs.Tables[0].Compute("Sum(TOTOD)","1=1");
						vrow["OD"] = (vTmpTot==System.DBNull.Value ? 0 : Decimal.Parse(vTmpTot.ToString()));
						
						vTmpInt = outputDs.Tables[0].Compute("Sum(TOTALINT)","1=1");
						vrow["TotIntDue"] = vTmpInt==System.DBNull.Value?0 : Decimal.Parse(vTmpInt.ToString());
					}
				}// foreach
			}
		}


		public string getLoanIssueDate(string paraAcMastID, string statusDate) {
			DAL.LoanStatusDB myData = new Loan.DAL.LoanStatusDB();
			return myData.getLoanIssueDate(paraAcMastID,statusDate);
		}

		public string getLoanIssueDate(string paraAcMastID) {
			// Passes a null status date to the two-argument overload.
			return getLoanIssueDate(paraAcMastID,null);
		}

		public DataSet getLastLoanActionCodeList(string filterString,string asonDate) {
			// The as-on date goes through CleanString before it is sent to the data layer.
			asonDate = Common.Utility.CleanString(asonDate);
			DAL.LoanStatusDB myData = new Loan.DAL.LoanStatusDB();
			return myData.getLastLoanActionCodeList(filterString,asonDate);
		}

		public decimal getLoanTotOD(string acsubID, LnStatusConfig lnStatusConfig, 
			string strLocID ,string bookBeginDT)
		{
			// The status result must contain at least one row, because the first row's TOTOD is
			// read and parsed directly.
			DataSet outputDS = getLnStatusByID(acsubID,lnStatusConfig,strLocID, bookBeginDT);
			return (decimal.Parse(outputDS.Tables[0].Rows[0]["TOTOD"].ToString()));
		}

		public DataSet getLnMultiAcSubLedger(string fromDate,string toDate,string strLocId,
			string strSecId,string condiString, string yrStartDt){
			DAL.LoanStatusDB vLoanStatusDb = new Loan.DAL.LoanStatusDB();
			return vLoanStatusDb.getLnMultiAcSubLedger(fromDate,toDate,strLocId,strSecId,condiString,
				yrStartDt);
		}

		/// <summary>
		/// Builds one combined dataset from a separate query for each location the user may view,
		/// and tags every row with that location's prefix and name.
		/// </summary>
		public DataSet getLocationwiseLoanRandD(string strAcHeadList,string strLastFyrEndDt,
			string strFDt,string strTDt,string strUserID) {
			DataSet outputDS = new DataSet();
			DataSet childDs;
			BusinessRules.Loc myLoc = new BusinessRules.Loc();
			DataSet viewLocationDS=myLoc.getViewLocationsByUserID(strUserID);

			foreach(DataRow viewLocRow in viewLocationDS.Tables[0].Rows ){
				DAL.LoanStatusDB myLoanStatusDB = new Loan.DAL.LoanStatusDB();
				childDs = myLoanStatusDB.getLocationwiseLoanRandD(strAcHeadList,
					strLastFyrEndDt,strFDt,strTDt,viewLocRow["ViewLocId"].ToString());
				// Giving the new columns a DefaultValue fills the location ID and name into the
				// rows this query has already returned. Merge then adds them to the accumulated
				// output.
				DataColumn locPrifix= new DataColumn();
				locPrifix.DataType=System.Type.GetType("System.String");
				locPrifix.ColumnName="BrPFix";
				locPrifix.DefaultValue=viewLocRow["ViewLocId"].ToString();
				childDs.Tables[0].Columns.Add(locPrifix);
				DataColumn locName= new DataColumn();
				locName.DataType=System.Type.GetType("System.String");
				locName.ColumnName="BrName";
				locName.DefaultValue=viewLocRow["name"].ToString();
				childDs.Tables[0].Columns.Add(locName);
				outputDS.Merge(childDs);
			}
			return outputDS;
		}

		public decimal getTotLoanCr(string acsubID) {
			// Passes a null bill master ID and then a null filter condition through to the data
			// layer.
			return getTotLoanCr(acsubID,null);
		}

		private decimal getTotLoanCr(string acsubID, string billMastID) {
			DAL.LoanStatusDB vLoanStatusDB = new Loan.DAL.LoanStatusDB();
			return vLoanStatusDB.getTotLoanCr(acsubID,billMastID,null);
		}

		public decimal getTotLoanCr(string acsubID, string billMastID,
			string filtercondistring) {
			DAL.LoanStatusDB vLoanStatusDB = new Loan.DAL.LoanStatusDB();
			return vLoanStatusDB.getTotLoanCr(acsubID,billMastID,filtercondistring);
		}

		public decimal getTotLoanIntTrtoPrinciple(string acsubID, string LastPrinceRcptDt){
			DAL.LoanStatusDB vLoanStatusDB = new Loan.DAL.LoanStatusDB();
			return vLoanStatusDB.getTotLoanIntTrtoPrinciple(acsubID,LastPrinceRcptDt);
		}

		public decimal getTotLoanDr(string acsubID) {
			DAL.LoanStatusDB vLoanStatusDB = new Loan.DAL.LoanStatusDB();
			return vLoanStatusDB.getTotLoanDr(acsubID);
		}


		public DataSet getLoanRenewalAccounts(string partyMastID, string acparentid,
			string statusDate, string yrStartDt) {

			DAL.LoanStatusDB vLoanStatusDB = new Loan.DAL.LoanStatusDB();
			return vLoanStatusDB.getLoanRenewalAccounts(partyMastID,acparentid,
				statusDate,yrStartDt);
		}

		#endregion



	}
}
