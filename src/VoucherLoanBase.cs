/*
 * Validates loan lines of a voucher dataset before posting. voucherLoanTranValidate groups
 * VoLoanDet lines by account, head and sub account, then checks each loan asset or borrowing line.
 * A closing voucher must leave a zero balance, and a receipt must not exceed the balance unless
 * config turns that check off. A disbursement must not exceed the sanctioned amount less amounts
 * already disbursed. A new asset disbursement must meet a minimum share holding, computed by
 * getRequiredShareAmount. Each failure is logged into errorData, and the method returns false if
 * any check failed.
 */
using System;
using Share;
using System.Data;
using Common;
using Loan.DS;
using Loan.DAL;
using DataAccess;

using BusinessRules ;

namespace Loan
{
	public abstract class VoucherLoanBase
	{
		
		//this function used for both Loan and Loan Branch
		public bool voucherLoanTranValidate(DataSet vLoanDS,IDbTransaction tran,EntryEnum entry,ErrorData errorData,string yrStartDt)
		{
			// Combined with non-short-circuit &, so every failing row still logs its error, and
			// once false the result stays false.
			bool isValid=true;

			Account account = new Account();
			Voucher voucher = new Voucher();			
			SubAccount subAccount = new SubAccount();
			ConfigMast configMast = new ConfigMast();
			VoucherLoanConfig voucherLoanConfig = new VoucherLoanConfig(); 
			LoanMast loanMast = new LoanMast();
			LnStatus lnStatus = new LnStatus();

			DataSetHelper dsHelper = new DataSetHelper();

			string newVoTrType=string.Empty;

			// BillMast row 0 supplies the issue date and form type for every line, so that row
			// must exist and VoFormType must parse as an int.
			string iSsueDate = vLoanDS.Tables["BillMast"].Rows[0]["Dt"].ToString();
			
			int voFormType = int.Parse( vLoanDS.Tables["BillMast"].Rows[0]["VoFormType"].ToString());

			string columnList = "AcmastId,AcHeadId,AcSubId";
			// Cr and Dr are summed per group, and the other listed columns are carried into the
			// summary rows.
			string selColList =  "SUM(Cr) Cr,SUM(Dr) Dr,AcmastId,AcHeadId,AcSubId,Billmastid,LocId,SecId,TrIntPrince,R";  //Cr and Dr are using in Dataset wise

			// Contra vouchers are also grouped by VoMastId, so each inner voucher keeps its own
			// totals and its transaction type can be looked up.
			if(voFormType ==(int)VoucherForm.Contra)
			{
				columnList += ",VoMastId";
				selColList += ",VoMastId";
			}
			

			// Keeps only lines with a nonzero Cr or Dr and an R that is null or 0.
			DataTable vLoanDetTable = dsHelper.SelectGroupByInto("VoLoanDetSummary",vLoanDS.Tables["VoLoanDet"],selColList,"(cr <> 0 OR dr <> 0) AND (R IS NULL OR R = 0)",columnList);									

			foreach(DataRow drHelp in vLoanDetTable.Rows)
			{
				string acmastId;
                string acSubId;
                string billMastId;
                string acHeadId;
                string locId;
                string secId;
                decimal decCr;
                decimal decDr;
                decimal decAcBalance;
								
				int intTranPrince;

				if(drHelp.RowState == DataRowState.Deleted)
					continue;

				//for adjustment transaction not required validation,adjustment amount already validated
				//while processing share surplus or deficit amount.

				if(drHelp["R"].ToString() == "5")
					continue;

				//this will check for loams sancation a/c itself validation is not required
				
				if(drHelp["AcmastId"].Equals(drHelp["AcSubId"]))
					continue;
				
				

				//Account filed for error message

				acmastId = drHelp["Acmastid"] == System.DBNull.Value ? string.Empty : drHelp["Acmastid"].ToString();

				// Summary rows with no account are skipped.
				if(acmastId == string.Empty)
					continue;

				Common.Model.Account accountProperty = account.getAcProperties(acmastId);
				 
				
				// Only loan asset and loan borrowing accounts are validated; every other account
				// passes untouched.
				if(accountProperty.acsuperid == "#ACMASLOANSASSET" || accountProperty.acsuperid == "#ACMASLOANSBORROWINGS")
				{
					acSubId = drHelp["AcSubId"] == System.DBNull.Value ? string.Empty : drHelp["AcSubId"].ToString();
				
					if(acSubId == null || acSubId == string.Empty)
						continue;
					
					billMastId = drHelp["BillmastId"].ToString();

					acHeadId = drHelp["AcHeadId"] == System.DBNull.Value ? string.Empty : drHelp["AcHeadId"].ToString();

					locId = drHelp["LocId"] == System.DBNull.Value ? string.Empty : drHelp["LocId"].ToString();
					secId = drHelp["SecId"] == System.DBNull.Value ? string.Empty : drHelp["SecId"].ToString();

					// Null sums count as 0; other values must parse as decimals.
					decCr = drHelp["cr"] == System.DBNull.Value ? 0 : decimal.Parse(drHelp["Cr"].ToString());

					decDr = drHelp["Dr"] == System.DBNull.Value ? 0 : decimal.Parse(drHelp["Dr"].ToString());

					int compRecValidation ;

					if(accountProperty.acsuperid == "#ACMASLOANSBORROWINGS")
					{
						// The receipt check below runs only when this per-head config value is 0.
						// Borrowings read #CM552 and assets read #CM328.
						compRecValidation = int.Parse(configMast.getAcConfigNByAcMastID("#CM552",acHeadId).ToString());
					}
					else
					{
						compRecValidation = int.Parse(configMast.getAcConfigNByAcMastID("#CM328",acHeadId).ToString());
					}

					DataSet lnDS = loanMast.getLoanMastFeature(acSubId);
						
					// Row 0 of the loan master feature set is read here, so the sub account must
					// have a loan master row. Its account number is used in every message.
					string accNo = lnDS.Tables[0].Rows[0]["Account"].ToString().Trim();

					if(voFormType ==(int)VoucherForm.Contra)
					{
						// For a Contra voucher, the transaction type comes from the Vomast row
						// with the same VoMastId, and #ACCLOSE selects the closing check.
						DataRow[] pmDr = vLoanDS.Tables["Vomast"].Select("VoMastId ='" + drHelp["VoMastId"] + "'");
						if(pmDr.Length >0)
						{
							newVoTrType = pmDr[0]["VoTrTypeId"].ToString();
						}
					}
					
					
					// prvAmt is the amount already held for this bill on the same account, head
					// and sub account, and is subtracted in the balance formulas below.
					decAcBalance = account.getTotAcBalance(acmastId,acHeadId,acSubId,locId,secId);
										
					decimal prvAmt = voucher.getCurVoucherBalance(billMastId,acmastId,acHeadId,acSubId);										

					if(accountProperty.acsuperid == "#ACMASLOANSBORROWINGS")
					{
						// Both values are negated for borrowings, and the formulas below swap Cr
						// and Dr per account kind.
						decAcBalance *=-1;
						prvAmt *=-1;
					}
					

					if(newVoTrType == "#ACCLOSE")
					{
						decimal clDif;
						if(accountProperty.acsuperid == "#ACMASLOANSASSET")
						{
							// A closing voucher must bring the result to exactly zero. For
							// example, an asset with balance -1000, Cr 1000, Dr 0 and prvAmt 0
							// gives 0 and passes.
							clDif = ((decAcBalance + decCr) - decDr) - prvAmt;
						}
						else
						{
							clDif = ((decAcBalance + decDr) - decCr) - prvAmt;
						}

						if(clDif != 0)
						{
							isValid = isValid & BusinessHelper.logerror("#CM326",errorData,true,"A/c No." + accNo.Trim());
						}

					}
					else
					{
						if(compRecValidation == 0)
						{

							// Logs an error when the new balance computed by
							// valiateLnReceiptAmount comes out positive.
							if(valiateLnReceiptAmount(decAcBalance,decCr,decDr,prvAmt,accountProperty) == false)
							{
							
								isValid = isValid & BusinessHelper.logerror(string.Empty,"Receipt Amount greater than Balance A/c : " + accNo.Trim(),errorData);
							}
						}
						intTranPrince = int.Parse(drHelp["TrIntPrince"].ToString());

						// this vadlidation for new sanction Loan not for Loan transfer.
						//Loan Closing A/c is also not validate.
						//intporcess is also not validate
						if(intTranPrince == 0 && lnDS != null && lnDS.Tables[0].Rows.Count != 0)
						{

							// Loan closing activities #LBCCL and #LCCL, and accounts with
							// interest-to-principal only, skip the sanction limit check.
							if(accountProperty.acactid != "#LBCCL" &&
								accountProperty.acactid != "#LCCL" && 
								accountProperty.intToPr != (int)toPrProcess.intToPrOnly)
							{

							decimal totSancAMt = decimal.Parse(lnDS.Tables[0].Rows[0]["TotSancAmt"].ToString());

							decimal issuedAmt;
							issuedAmt = lnStatus.getTotDispAmount(acSubId);

							// diff is the part of the sanction not yet disbursed. For example,
							// sanction 100000 less 60000 issued leaves 40000.
							decimal diff = totSancAMt - issuedAmt;

							decimal balAmount;
							if(accountProperty.acsuperid == "#ACMASLOANSASSET")
							{
								// For an asset with balance 0, Dr 50000 gives 50000. That is
								// greater than a diff of 40000, so an error is logged.
								balAmount = (decDr - decCr) +  decAcBalance ;
							}
							else
							{
								balAmount = (decCr - decDr) +  decAcBalance;
							}

							if(balAmount > diff)
							{
								isValid = isValid & BusinessHelper.logerror(string.Empty,"Current Loan Amount is greater than Total Demand(Verify Loan Sanction Amount),A/c No.:" + accNo.Trim(),errorData);
							}

							//validation for minimum shareholding %.
							if(entry == EntryEnum.Add && decDr > 0 && accountProperty.acsuperid == "#ACMASLOANSASSET")
							{
								bool isValidShareAmt = true;

								// isValidShareAmt starts true and becomes false only when a share
								// row was built and showed a shortfall, so row 0 exists whenever
								// it is read below.
								DataSet sagsDS = getRequiredShareAmount(acmastId,acSubId,iSsueDate,decDr,ref isValidShareAmt,yrStartDt);
								if(isValidShareAmt == false)
								{
									// DiffBal is negative on a shortfall, and negating it gives
									// the amount still needed. For example, ShareBal 2000 and
									// RequiredBal 5000 give 3000.
									decimal diffAmt = decimal.Parse(sagsDS.Tables[0].Rows[0]["DiffBal"].ToString()) * -1;
									// Credits in this same voucher to the member's share account
									// count toward the shortfall. An error is logged only when
									// there are none, or when they are less than the shortfall.
									object sumObj = vLoanDS.Tables["Voucher"].Compute("SUM(CR)","AcmastId ='" + 
										sagsDS.Tables[0].Rows[0]["ShareAcParentId"] + "' AND AcSubId ='" + 
										sagsDS.Tables[0].Rows[0]["ShareAcMastId"] + "'");
									
									if(sumObj == System.DBNull.Value || decimal.Parse(sumObj.ToString()) < diffAmt)
									{

										isValid =  isValid & BusinessHelper.logerror(string.Empty,"Loan A/c No.:" + accNo.Trim() + " is not fullfilling required percentage of Share Amount, First you have to Credit Rs."+ decimal.Parse(sagsDS.Tables[0].Rows[0]["DiffBal"].ToString()) * -1 + " to it's Share Account",errorData);
									}
								}
							}
						}
			
						}

					}					
				}
			}
			return isValid;
		}





		/// <summary>
		/// Applies the same formula as the closing check, but fails only when the result is
		/// positive; zero or negative passes. For example, an asset with balance -1000, Cr 1200, Dr
		/// 0 and old amount 0 gives 200, so the method returns false.
		/// </summary>
		private bool valiateLnReceiptAmount(decimal decAcBalance,decimal decCr,decimal decDr,decimal decOldBal,Common.Model.Account acProperty)
		{
			bool retValue = true;

			decimal newBal=0;

			if(acProperty.acsuperid == "#ACMASLOANSASSET")
			{
				newBal = (decAcBalance + decCr ) - decDr - decOldBal ;
			}
			else
			{
				newBal = (decAcBalance + decDr ) - decCr - decOldBal ;
			}

			if(newBal > 0)
			{
				retValue = false;
			}

			return retValue;

		}
		/// <summary>
		/// Returns a one-table dataset. A row is added, and isVAlidAmount set, only when config
		/// #CM650 lists acmastID, #CM651 names a share chart and #CM653 is above 0. Otherwise the
		/// table stays empty and the flag keeps the caller's value.
		/// </summary>
		public DataSet getRequiredShareAmount(string acmastID,string acSubID,string issuedate,decimal curLnIssueAmt,ref bool isVAlidAmount,string yrStartDt )
		{
			DataSet retDs = new DataSet();
			DataTable dtb = new DataTable();
			BusinessHelper.createColumn(dtb,"LoanAmt","DECIMAL");
			BusinessHelper.createColumn(dtb,"Percent","DECIMAL");
			
			BusinessHelper.createColumn(dtb,"ShareBal","DECIMAL");
			BusinessHelper.createColumn(dtb,"RequiredBal","DECIMAL");
			BusinessHelper.createColumn(dtb,"DiffBal","DECIMAL");
			BusinessHelper.createColumn(dtb,"ShareAcParentId","STRING");
			BusinessHelper.createColumn(dtb,"ShareAcMastId","STRING");

			retDs.Tables.Add(dtb);


			UserConfig userConfig = new UserConfig();

			DataSet uDs = userConfig.getUserConfigByConfigMastID("#CM650");


			if(uDs != null && uDs.Tables[0].Rows.Count != 0)
			{
				if(uDs.Tables[0].Select("AcmastId ='" + acmastID + "'").Length > 0)
				{

					ConfigMast configMast = new ConfigMast();

					string shareAcChartId = configMast.getConfigSByID("#CM651");
					decimal perAmt = (decimal)configMast.getConfigNByID("#CM653");


					if(shareAcChartId != null && shareAcChartId != string.Empty && perAmt > 0)
					{

						// #CM652 picks the base for the required share: total sanctioned, total
						// disbursed, or outstanding balance.
						int configShareLoanCalType = (int)configMast.getConfigNByID("#CM652");



						Party party = new Party();
						string partyMastID = party.getPartyMastIDbyAcmastID(acSubID);

						ShareMast shareMast = new ShareMast();
						string acSubIDSh = ((ShareBase)shareMast).getAcMastIDByPartyMastID(shareAcChartId,partyMastID);


						Account account = new Account();
						// The member's share balance is taken across all locations and sections
						// (#ALL).
						decimal shareBal = account.getTotAcBalance(shareAcChartId,shareAcChartId,acSubIDSh,"#ALL","#ALL");

						string whereString = BusinessHelper.getInListString(uDs.Tables[0],"AcmastId");


						LnStatus lnStatus = new LnStatus();
						// Only loans under the parent accounts listed in #CM650 count toward the
						// base.
						DataSet totLnDs = lnStatus.getLoanSancIssueAndBalAmtByParty(partyMastID,"LoanViewAll.AcParentId IN(" + whereString + ")",issuedate,yrStartDt);


						object sumAmt=null;

						decimal totAmt=0;



						switch(configShareLoanCalType)
						{
								//get only sanction amount and current Loan Amount passing for calculate %
							case ((int)ShareLoanCalType.Loan):
								sumAmt = totLnDs.Tables[0].Compute("SUM(TotSancAmt)",null);

								totAmt = (sumAmt == System.DBNull.Value) ? 0 :  decimal.Parse(sumAmt.ToString());

								// This loan's sanction is added only when it is not already in the
								// list, so it is never counted twice.
								if(totLnDs.Tables[0].Select("AcmastId ='" + acSubID + "'").Length == 0)
								{
									LoanMast loanMast = new LoanMast();
									totAmt += loanMast.getTotLoanSancAmt(acSubID);
								}
								break;

							case ((int)ShareLoanCalType.LoanDish):
								sumAmt = totLnDs.Tables[0].Compute("SUM(LnIssueAmt)",null);

								totAmt = (sumAmt == System.DBNull.Value) ? 0 :  decimal.Parse(sumAmt.ToString());
								// The current disbursement is not yet in the stored totals, so it
								// is added to them.
								totAmt += curLnIssueAmt;
								break;

							case ((int)ShareLoanCalType.LoanBal):

								sumAmt = totLnDs.Tables[0].Compute("SUM(Bal)",null);

								totAmt = (sumAmt == System.DBNull.Value) ? 0 :  decimal.Parse(sumAmt.ToString());
								totAmt += curLnIssueAmt;
								break;

						}

						// Any other #CM652 value matches no case and leaves totAmt at 0, so the
						// required balance is 0.
						DataRow newRow = retDs.Tables[0].NewRow();

						newRow["LoanAmt"] = totAmt;
						newRow["Percent"] = perAmt;

						// Math.Round on a decimal rounds halves to even. For example, 12345 at 2
						// percent gives 246.9, which rounds to 247, while 246.5 rounds to 246.
						totAmt = Math.Round(((totAmt * perAmt)/100));

						newRow["ShareBal"] = shareBal;
						newRow["RequiredBal"] = totAmt;
						decimal diff = shareBal - totAmt;
						newRow["DiffBal"] = diff;
						newRow["ShareAcParentId"] = shareAcChartId;
						newRow["ShareAcMastId"] = acSubIDSh;


						retDs.Tables[0].Rows.Add(newRow);

						// The amount counts as valid when the share balance meets or exceeds the
						// required balance.
						isVAlidAmount = diff >= 0 ? true : false;



					}
				}
			}

			return retDs;
		
		}

	}
}
