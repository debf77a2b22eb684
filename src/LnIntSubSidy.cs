/*
 * Computes interest rows for loan disbursements and appends them as a new table to the loan data
 * set it returns. Caller condition strings are rewritten to view and column names, and loans with
 * a principal element are fetched. For each loan, the principal transactions are loaded and the
 * opening balance is netted against the earliest credits. Each debit up to issueUptodate is then
 * matched against receipts up to rcptUptoDate, producing one row per receipt applied plus a row
 * for any balance left. The public fields must be set before the call, because they shape the
 * filters and the rate.
 */
using System;
using System.Data;
using Common;

namespace Loan
{
	/// <summary>
	/// Summary description for LnIntSubSidy.
	/// </summary>
	public class LnIntSubSidy
	{
		/// <summary>
		/// When 2, receipts are filtered by a plain EFFECTDT range from rcptFromDate to
		/// rcptUptoDate, and the caller's transaction condition is discarded.
		/// </summary>
		public int RecoverDtType;
		public string rcptFromDate;
		public string rcptUptoDate;
		/// <summary>
		/// Debits dated after this are ignored. When RecoverDtType is not 2, this and rcptUptoDate
		/// must parse with DateTime.Parse.
		/// </summary>
		public string issueUptodate;
		/// <summary>
		/// When 0, each row takes the loan's own IntRate column; any other value overrides the rate
		/// for every row.
		/// </summary>
		public decimal intRate = 0;
		public System.Data.DataSet loanIntSubSidyList(string mastCondi,string tranCondi,string oplBalDate,string orderString,string yrStartDt)
		{
            // Upper-casing first lets the upper-case Replace tokens match whatever case the caller
            // used.
            mastCondi = mastCondi.ToUpper();
            mastCondi = mastCondi.Replace("ACSUBSUM", "LoanViewAll");
            mastCondi = mastCondi.Replace("ACHEADID", "ACPARENTID");
            mastCondi = mastCondi.Replace("ACMASTID", "ACPARENTID");
            tranCondi = tranCondi.ToUpper();
            tranCondi = tranCondi.Replace("ACSUBSUM", "VOLOANDETALL");
            tranCondi=tranCondi.Replace("DT","VODT");
			Loan.DAL.LoanMastDB loanDB=new Loan.DAL.LoanMastDB();
			// Only principal entries are matched by the issue-list query.
			System.Data.DataSet loanData=loanDB.getloanIssueList(mastCondi,tranCondi + " AND ElementID ='#PRINCIPLE'",oplBalDate,orderString, yrStartDt);
			System.Data.DataTable tabInt=new System.Data.DataTable();
			BusinessRules.BusinessHelper.createColumn(tabInt,"AcParentId","STRING");
			BusinessRules.BusinessHelper.createColumn(tabInt,"AcMastId","STRING");
			BusinessRules.BusinessHelper.createColumn(tabInt,"Account","STRING");
			BusinessRules.BusinessHelper.createColumn(tabInt,"Name","STRING");
			BusinessRules.BusinessHelper.createColumn(tabInt,"Dt","DATETIME");
			BusinessRules.BusinessHelper.createColumn(tabInt,"IssueDt","DATETIME");
			BusinessRules.BusinessHelper.createColumn(tabInt,"Dr","DECIMAL");
			BusinessRules.BusinessHelper.createColumn(tabInt,"RcptDt","DATETIME");
			BusinessRules.BusinessHelper.createColumn(tabInt,"Cr","DECIMAL");
			BusinessRules.BusinessHelper.createColumn(tabInt,"AdjustedAmt","DECIMAL");
			BusinessRules.BusinessHelper.createColumn(tabInt,"FromDt","DATETIME");
			BusinessRules.BusinessHelper.createColumn(tabInt,"ToDt","DATETIME");
			BusinessRules.BusinessHelper.createColumn(tabInt,"Balance","DECIMAL");
			BusinessRules.BusinessHelper.createColumn(tabInt,"DiffDays","INTEGER");
			BusinessRules.BusinessHelper.createColumn(tabInt,"IntRate","DECIMAL");
			BusinessRules.BusinessHelper.createColumn(tabInt,"IntAmount","DECIMAL");
            BusinessRules.BusinessHelper.createColumn(tabInt,"VoTrTypeID","STRING");
            BusinessRules.BusinessHelper.createColumn(tabInt,"BillNo","STRING");
			loanData.Tables.Add(tabInt);
			System.Data.DataSet ds;
			decimal opbal=0;
			decimal drBal,crBal,amtTag;
			int days=0;
			Loan.LnStatus lnStatus=new Loan.LnStatus();
			// Per-loan queries below read the principal-detail view and filter on its effect date
			// instead.
			tranCondi=tranCondi.Replace("VOLOANDETALL","VOLOANDETPR");
			tranCondi=tranCondi.Replace("VODT","EFFECTDT");
			System.Data.DataRow[] tmpRows;
			System.Data.DataRow[] rcptRows;
			System.Data.DataRow tmpRow;

			DateTime drEffectDt,toDate,crEffectDt3,tmpDt;
            if (RecoverDtType == 2)
            {
                // Single quotes are doubled so the dates stay inside the SQL literals; a null date
                // becomes empty text.
                tranCondi = "VOLOANDETPR.EFFECTDT >= '" + (rcptFromDate ?? "").Replace("'", "''") + "' AND VOLOANDETPR.EFFECTDT <='" + (rcptUptoDate ?? "").Replace("'", "''") + "'";
            }
            else
            {
                if (DateTime.Parse(rcptUptoDate) > DateTime.Parse(issueUptodate))
                {
                    // The issue cutoff text inside the condition is replaced by the later receipt
                    // cutoff, so receipts after the last issue date are still fetched.
                    tranCondi = tranCondi.Replace(issueUptodate, rcptUptoDate);
                }
            }
			foreach(System.Data.DataRow row in loanData.Tables[0].Rows)
			{
				// The opening balance is consumed against credits in query order. Example: opbal
				// 500 against credits 200 then 400 zeroes the first credit and cuts the second to
				// 100.
				opbal=decimal.Parse(row["OPBAL"].ToString())*-1;
				ds=lnStatus.getVoLoanDetPrByCondi(tranCondi + " AND AcmastId ='" + row["AcParentid"].ToString().Replace("'", "''") + "' AND AcSubId ='" + row["AcmastId"].ToString().Replace("'", "''") + "'",null);
				if (opbal!=0)
				{
					foreach(System.Data.DataRow row2 in ds.Tables[0].Rows)
					{
						crBal=decimal.Parse(row2["Cr"].ToString());
						if(crBal==0)
							continue;
						if(crBal>opbal)
						{
							row2["Cr"]=crBal-opbal;
							opbal=0;
							break;
						}
						else
						{
							opbal=opbal-crBal;
							row2["Cr"]=0;
						}
					}
				}
                // Debits are taken in effect-date order, so each one is matched against receipts
                // in date order.
                tmpRows = ds.Tables[0].Select("Dr <> 0 And EffectDt <='" + issueUptodate + "'", "EffectDt");
				if(tmpRows.Length>0)
				{
					// drBal is set once per loan and carries between debits; it is cleared only
					// after a leftover row is written.
					drBal=0;
					foreach(System.Data.DataRow drsRow in tmpRows)
					{
						tmpRow=tabInt.NewRow();
						tmpRow["AcParentId"]=row["AcParentId"];
						tmpRow["AcMastId"]=row["AcMastId"];
						tmpRow["Account"]=row["Account"];
						tmpRow["Name"]=row["Name"];
						tmpRow["Dt"]=drsRow["VODT"];
                        tmpRow["BillNo"] = drsRow["BillNo"];
						tmpRow["IssueDt"]=drsRow["effectdt"];
						tmpRow["FromDt"]=drsRow["effectdt"];
						tmpRow["Dr"]=drsRow["Dr"];
						tmpRow["VoTrTypeID"]=drsRow["VoTrTypeID"];
                        
						tabInt.Rows.Add(tmpRow);

						drBal=drBal+decimal.Parse(drsRow["Dr"].ToString());
						tmpRow["Balance"]=drBal;
						drEffectDt=DateTime.Parse(drsRow["EffectDt"].ToString());
                        // Interest for a debit never runs more than 365 days past its effect date.
                        toDate = drEffectDt.AddDays(365);
                        // Re-selected for every debit. Receipts already used up have had Cr set to
                        // 0, so Select drops them.
                        rcptRows = ds.Tables[0].Select("Cr <> 0 AND EffectDt <='" + rcptUptoDate + "'", "EffectDt");
						if(rcptRows.Length>0)
						{
							foreach(System.Data.DataRow row3 in rcptRows)
							{
								crBal=decimal.Parse(row3["Cr"].ToString());
								// Applied amount is the smaller of the open balance and this
								// receipt.
								amtTag=drBal>crBal?crBal:drBal;
								
								// The first receipt fills the debit's own row; each later receipt
								// gets a fresh row.
								if(tmpRow==null)
								{
									tmpRow=tabInt.NewRow();
									tmpRow["AcParentId"]=row["AcParentId"];
									tmpRow["AcMastId"]=row["AcMastId"];
									tmpRow["Account"]=row["Account"];
									tmpRow["Name"]=row["Name"];
									tmpRow["Dt"]=drsRow["effectdt"];
                                    tmpRow["BillNo"] = drsRow["BillNo"];
									tmpRow["FROMDT"]=drEffectDt;
									tmpRow["Balance"]=drBal;
									tmpRow["VoTrTypeID"]=drsRow["VoTrTypeID"];
									tabInt.Rows.Add(tmpRow);
								}
								tmpRow["RcptDt"]=row3["effectdt"];
								crEffectDt3=DateTime.Parse(row3["EffectDt"].ToString());

								// A period ends at the receipt date, but no later than the 365-day
								// limit.
								tmpDt=crEffectDt3>toDate?toDate:crEffectDt3;
								
								tmpRow["TODT"]=tmpDt;
								
								tmpRow["Cr"]=row3["Cr"];
							
								tmpRow["AdjustedAmt"]=amtTag;
								days=Common.Utility.dayDifference(drEffectDt,tmpDt);
                                tmpRow["IntRate"] = intRate == 0 ? row["IntRate"] : intRate;
	  							if(days>0)
								{
                                    days = (days > 365 ? 365 : days);
                                    tmpRow["DiffDays"] = days;
									// Simple interest on a 365-day year. Example: 10000 at 12 for
									// 30 days gives 10000*12*30/36500 ≈ 98.63.
									tmpRow["IntAmount"]=drBal*decimal.Parse(tmpRow["IntRate"].ToString())*days/36500;
								}
								else
								{
									tmpRow["DiffDays"]=0;
									tmpRow["IntAmount"]=0;
								}
								// Clearing the reference forces a new row for the next receipt.
								tmpRow=null;

								drBal=drBal-amtTag;
								// The next period starts where this one ended.
								drEffectDt=tmpDt;
								// If balance remains, this receipt is fully used. Otherwise it
								// keeps its unused part for later debits, and matching stops.
								if(drBal>0)
								{
									row3["Cr"]=0;
								}
								else
								{
									row3["Cr"]=crBal-amtTag;
									break;
								}
							}
							// Unrecovered balance gets a closing row charged up to the 365-day
							// limit.
							if(drBal>0)
							{
								tmpRow=tabInt.NewRow();
								tmpRow["AcParentId"]=row["AcParentId"];
								tmpRow["AcMastId"]=row["AcMastId"];
								tmpRow["Account"]=row["Account"];
								tmpRow["Name"]=row["Name"];
								tmpRow["Dt"]=drsRow["effectdt"];
                                tmpRow["BillNo"] = drsRow["BillNo"];
								tmpRow["Balance"]=drBal;
								tmpRow["VoTrTypeID"]=drsRow["VoTrTypeID"];
								tmpRow["FromDt"]=drEffectDt;
								tmpRow["ToDt"]=toDate;
								tmpRow["AdjustedAmt"]=0;
                                tmpRow["IntRate"] = intRate == 0 ? row["IntRate"] : intRate;
								days=Common.Utility.dayDifference(drEffectDt,toDate);
								if(days>0)
								{
                                    days = (days > 365 ? 365 : days);
									tmpRow["DiffDays"]=days;
									tmpRow["IntAmount"]=drBal*decimal.Parse(tmpRow["IntRate"].ToString())*days/36500;
								}
								else
								{
									tmpRow["DiffDays"]=0;
									tmpRow["IntAmount"]=0;
								}
									
								tabInt.Rows.Add(tmpRow);
								drBal=0;
							}
						}
						else
						{
                            // With no receipts, the debit's own row runs from its effect date to
                            // the 365-day limit.
                            tmpRow["IntRate"] = intRate == 0 ? row["IntRate"] : intRate;
							days=Common.Utility.dayDifference(drEffectDt,toDate);
							if(days>0)
							{
                                days = (days > 365 ? 365 : days);
                                tmpRow["DiffDays"] = days;
                                tmpRow["IntAmount"] = drBal * decimal.Parse(tmpRow["IntRate"].ToString()) * days / 36500;
							}
							else
							{
								tmpRow["DiffDays"]=0;
								tmpRow["IntAmount"]=0;
							}
							tmpRow["ToDt"]=toDate;
						}
					}
				}
			}
			return loanData;
		}
	}
}
