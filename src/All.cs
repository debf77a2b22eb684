/*
 * Prepares and saves loan opening-balance entries, and serves the queries that loan status screens
 * use for other charges and weaker-section flags. In LnOpBal, insert and update run three steps in
 * a fixed order. First, setData fills the Billmast, BillOp, Vomast, Voucher, VoLoanDet, DispTrack
 * and VoLnUsedDet tables from the first Billmast and BillOp rows. Next, validate checks the entry
 * and prunes empty rows. Only then does LnOpBalDB.post write the dataset. LnOtherCharges turns
 * LnStatusConfig values or plain arguments into quoted filter strings for LnOtherChargesDB.
 * LnPriority adds an isweeker flag to each row of a table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BusinessRules;
using Common;
using DataAccess;
using SmUtils;
namespace Loan
{	
 	#region LnOpBal

	///<summary>
	/// Business Logic for LnOpBal.
	///</summary>
	public class LnOpBal
	{
		//------------------------------
		#region Class Level Declarations
			private bool isValidated;			
        #endregion //End of Class Level Declarations

		//------------------------------
		#region Public Function 
			/// <summary>
			/// function to insert new entry
			/// </summary>
			public bool insert(Loan.DS.LnOpBalDS lnOpBalDS,ErrorData errorData,string strLocID)
			{
				// setData must run before validate. That way validation sees the derived NoMastId,
				// the cleaned date and the rebuilt Voucher and VoLoanDet rows, and validate's
				// pruning acts on the rows setData has just filled.
				setData(lnOpBalDS,EntryEnum.New);
				// The outcome is kept in the isValidated field, so each insert or update call
				// overwrites the value left by the previous call on this instance.
				isValidated=validate(lnOpBalDS,errorData,EntryEnum.New,strLocID);
				if (isValidated)
				{
					Loan.DAL.LnOpBalDB lnOpBalDB = new Loan.DAL.LnOpBalDB() ;
					// The post result replaces the validation result, so insert returns true only
					// when validation and posting both succeed; a failed validation returns false
					// without touching the database.
					isValidated=lnOpBalDB.post(lnOpBalDS,EntryEnum.New);				
				}
				return(isValidated);	
			}
			/// <summary>
			/// function to Update the existing entry
			/// </summary>
			public bool update(Loan.DS.LnOpBalDS lnOpBalDS,ErrorData errorData,string strLocID)
			{			
				// The steps match insert but use EntryEnum.Modify. In setDataToBillmast,
				// noEntryType is set only for new entries, so an update keeps the stored
				// noEntryType.
				setData(lnOpBalDS,EntryEnum.Modify);
				isValidated=validate(lnOpBalDS,errorData,EntryEnum.Modify,strLocID);							
				if(isValidated)
				{	
					Loan.DAL.LnOpBalDB lnOpBalDB = new Loan.DAL.LnOpBalDB();					
					isValidated=lnOpBalDB.post(lnOpBalDS,EntryEnum.Modify);					
				}
				return (isValidated);
			}
			/// <summary>
			/// function to Delete the existing entry
			/// </summary>
			public bool delete(Loan.DS.LnOpBalDS lnOpBalDS,ErrorData errorData)
			{		
				// delete skips setData and validate. Any exception from flag filling or posting is
				// caught and reported only as false, and nothing is written to errorData.
				try
				{
					// Prepares the dataset for deletion, keyed on the Billmast table and its
					// BillmastId column, before it is posted with EntryEnum.Delete.
					BusinessHelper.FillDeleteFlag(lnOpBalDS,"Billmast","BillmastId");					
					Loan.DAL.LnOpBalDB lnOpBalDB = new Loan.DAL.LnOpBalDB();					
					return lnOpBalDB.post(lnOpBalDS,EntryEnum.Delete);
				}
				catch
				{
					return false;
				}
			}	 	
			/// <summary>
			/// function for posting anyway		
			/// </summary>
			public bool postAnyWay(Loan.DS.LnOpBalDS lnOpBalDS, EntryEnum entry)
			{
				// Writes the dataset through the generic DataBase.postanyway with no setData or
				// validate step. It returns true whenever no exception is thrown.
				try
				{
					DataAccess.DataBase data = new DataAccess.DataBase();
					data.postanyway(lnOpBalDS, entry);
					return(true);
				}
				catch
				{
					return(false);
				}
			}
		#endregion //End of Public Function

		//------------------------------
		#region  Private Functions
			
		/// <summary>
		/// function to set the default values before adding a record or editing the existing record.
		/// </summary>
		private void setData(Loan.DS.LnOpBalDS lnOpBalDS, EntryEnum entry)
		{
			// Billmast is filled first. Its NoMastId, cleaned Dt and nulled account columns are
			// read by every later step that copies from the first Billmast row.
			setDataToBillmast(lnOpBalDS.Tables["Billmast"],entry);
            // Requires at least one BillOp row. The account properties fetched here pick the
            // credit-limit branch below and are passed on to setDataToDispTrack.
            Common.Model.Account objaccount1 = new BusinessRules.Account().getAcProperties(lnOpBalDS.Tables["BillOp"].Rows[0]["AcmastId"].ToString());
            // Amount must hold a parsable decimal; a null cell gives an empty string, and
            // Decimal.Parse throws on it.
            decimal dcIssAmt = Decimal.Parse(lnOpBalDS.Tables["BillOp"].Rows[0]["Amount"].ToString());
            // Only for #LCCL and #LBCCL accounts: IssueBalAmt becomes the smaller of the credit
            // limit and the drawing limit on the Billmast date, minus Amount, and never drops
            // below zero.
            if (objaccount1.acactid == "#LCCL" || objaccount1.acactid == "#LBCCL")
            {
                string StrAcSubID = lnOpBalDS.Tables["BillOp"].Rows[0]["AcSubId"].ToString();
                string strBillOpDt = Utility.CleanDate(lnOpBalDS.Tables["Billmast"].Rows[0]["Dt"].ToString());
                LimitCCL objCCLLimit = new LimitCCL();
                decimal dcCCLLimit = objCCLLimit.getCCLLimitAmount(StrAcSubID, strBillOpDt);
                DrawCCL objDrawCCLLimit = new DrawCCL();
                decimal dcDrawCCLLimit = objDrawCCLLimit.getCCLDrawLimitAmount(StrAcSubID, strBillOpDt);
                decimal dcCCLLimitAmt = 0;
                // Takes the smaller limit. Example: limit 500000 and drawing limit 300000 give
                // 300000. With Amount 120000, IssueBalAmt is 180000; with Amount 350000, the
                // result -50000 is stored as 0.
                if (dcCCLLimit > dcDrawCCLLimit)
                {
                    dcCCLLimitAmt = dcDrawCCLLimit;
                }
                else
                {
                    dcCCLLimitAmt = dcCCLLimit;
                }
                decimal dcIssueBalAmt = dcCCLLimitAmt - dcIssAmt;
                lnOpBalDS.Tables["BillOp"].Rows[0]["IssueBalAmt"] = dcIssueBalAmt > 0 ? dcIssueBalAmt : 0;             
            }
            // IssueAmt must also parse, because Decimal.Parse runs on it directly.
            decimal dcIssueAmt = Decimal.Parse(lnOpBalDS.Tables["BillOp"].Rows[0]["IssueAmt"].ToString());
            // IssueAmt is raised to Amount when it is lower and is never lowered. Example: Amount
            // 80000 and IssueAmt 50000 make IssueAmt 80000. This keeps IssueAmt at least Amount,
            // so the receipt amount computed later is not negative.
            if (dcIssAmt > dcIssueAmt)
            {
                lnOpBalDS.Tables["BillOp"].Rows[0]["IssueAmt"] = dcIssAmt;
            }
            // Vomast is filled before the voucher step, because Voucher and VoLoanDet rows copy
            // VoTrTypeId, Remark and VoMastId from the first Vomast row.
            setDataToVoMast(lnOpBalDS,entry);		
			setDataToVoLoanDetAndVoucher(lnOpBalDS,entry);
			setDataToDispTrack(lnOpBalDS,entry,objaccount1);
            // Runs last. It copies VoMastId and the Billmast Dt into the used-detail rows after
            // both have been set.
            setDataLnUsedDet(lnOpBalDS);
			}
		
		/// <summary>
		/// Works only on the first Billmast row and changes it in place.
		/// </summary>
		private void setDataToBillmast(DataTable dtbBillmast,EntryEnum entry)
		{
			//Billmast Table			
			DataRow billmastdr=dtbBillmast.Rows[0];
			Allmast objAllmast=new Allmast();
			// NoMastId is derived from VcTypeSubId, so VcTypeSubId must be filled before saving.
			billmastdr["NoMastId"]=objAllmast.getNOID(billmastdr["VcTypeSubId"].ToString());
			billmastdr["dt"]=Utility.CleanDate(billmastdr["dt"].ToString());
			// An empty string and a DBNull both give an empty ToString, so either one ends up
			// stored as DBNull.
			if(billmastdr["AcHeadId"].ToString()==string.Empty)
			{
				billmastdr["AcHeadId"]=System.DBNull.Value;
			}
			if(billmastdr["AcSubId"].ToString()==string.Empty)
			{
				billmastdr["AcSubId"]=System.DBNull.Value;
			}
			// Only new entries look up the numbering configuration, using the NoMastId set above
			// and the entry date.
			if(entry==EntryEnum.New)
            {
                Nomast objNo = new Nomast();
                // DateTime.Parse reads the cleaned Dt in the current culture; a date it cannot
                // read throws and stops the save.
                Common.Model.Number objNum = objNo.getNoConfig(billmastdr["NoMastId"].ToString(), DateTime.Parse(billmastdr["Dt"].ToString()));
                billmastdr["noEntryType"] = objNum.noEntryType;
			}		

		}

		/// <summary>
		/// Mirrors the BillOp row into the first Vomast row. AcMastId and AcHeadId both take
		/// BillOp's AcmastId, Amount comes from Billmast TotDr, and AcSubBal comes from BillOp
		/// Amount.
		/// </summary>
		private void setDataToVoMast(Loan.DS.LnOpBalDS lnOpBalDS,EntryEnum entry)
		{
			DataRow billopdr=lnOpBalDS.Tables["BillOp"].Rows[0];
			DataRow vomastdr=lnOpBalDS.Tables["Vomast"].Rows[0];

			vomastdr["AcMastId"]=billopdr["AcmastId"];
			vomastdr["AcHeadId"]=billopdr["AcmastId"];
			vomastdr["AcSubId"]=billopdr["Acsubid"];
			vomastdr["VoTrTypeId"]="#ACOP";
			vomastdr["VoTrTypeSubID"]=System.DBNull.Value;
			vomastdr["Amount"]=lnOpBalDS.Tables["Billmast"].Rows[0]["TotDr"];
			vomastdr["DrCrType"]=billopdr["DrCrType"];
			vomastdr["Dt"]=lnOpBalDS.Tables["Billmast"].Rows[0]["Dt"];
			vomastdr["UptoIntdt"]=billopdr["UptoIntdt"];
			vomastdr["Remark"]="Opening Balance";
			vomastdr["AcSubBal"]=billopdr["Amount"];
			vomastdr["ElementId"]="#PRINCIPLE";
			
			// Links the Vomast row to the Billmast record by BillmastId. Voucher, principal
			// VoLoanDet and DispTrack rows pass 1 as the last argument, while the normal, penal
			// and rebate interest rows pass 2, 3 and 4.
			Utility.FillLink(vomastdr,lnOpBalDS.Tables["Billmast"].Rows[0],"BILLMASTID",lnOpBalDS.Tables["Billmast"].Rows[0]["BillmastId"].ToString(),1);
		}

		/// <summary>
		/// Rebuilds the single Voucher row and replaces the principal VoLoanDet rows with an issue
		/// row and a receipt row. It reuses or creates one row each for normal, penal and rebate
		/// interest, and refreshes any other-charge rows.
		/// </summary>
		private void setDataToVoLoanDetAndVoucher(Loan.DS.LnOpBalDS lnOpBalDS, EntryEnum entry)
		{
			DataRow BillmastDR=lnOpBalDS.Tables["BillMast"].Rows[0];
			DataRow BillopDR=lnOpBalDS.Tables["BillOp"].Rows[0];
			DataRow VomastDR=lnOpBalDS.Tables["Vomast"].Rows[0];
            
			DataRow VoucherDR,VoLoanDetDR;
			DataRow[] voLoanDetDrs;

			// DrCrType must parse as an integer. A value of 1 puts principal and interest on the
			// debit side; any other value is treated as credit.
			int drcrtype=int.Parse(BillopDR["DrCrType"].ToString());

			Element objelement=new Element();
            // All existing Voucher rows are deleted, and one fresh row with a new primary ID is
            // added on every save.
            TableHelper.deleteRows(lnOpBalDS.Tables["Voucher"]);
            //Setting the Dataset of Voucher
			VoucherDR=lnOpBalDS.Tables["Voucher"].NewRow();
			VoucherDR["VoucherId"]=BusinessHelper.NewPrimaryID("Voucher");
			VoucherDR["Dt"]=BillmastDR["Dt"];
            VoucherDR["VcTypeSubId"]=BillmastDR["VcTypeSubId"];
			VoucherDR["VoTrTypeId"]=VomastDR["VoTrTypeId"];
			VoucherDR["AcMastId"]=BillopDR["AcmastId"];
			VoucherDR["AcHeadId"]=BillopDR["AcmastId"];
			VoucherDR["AcSubId"]=BillopDR["AcSubId"];
			// For DrCrType 1, the voucher carries Amount in Dr with prefix #BY; otherwise it
			// carries Amount in Cr with prefix #TO.
			if(drcrtype==1)
			{
				VoucherDR["Dr"]=BillopDR["Amount"];
				VoucherDR["Cr"]=0;
				VoucherDR["PrefixId"]="#BY";
			}
			else
			{
				VoucherDR["Dr"]=0;
				VoucherDR["Cr"]=BillopDR["Amount"];
				VoucherDR["PrefixId"]="#TO";
			}
			VoucherDR["DescAcMastId"]=System.DBNull.Value;
			VoucherDR["descAcSubId"]=System.DBNull.Value;
			VoucherDR["SecId"]=BillmastDR["SecId"];
			VoucherDR["VcTypeId"]=BillmastDR["VCtYPEiD"];
			VoucherDR["remark"]=VomastDR["Remark"];
			VoucherDR["VoMastId"]=VomastDR["VomastId"];
			// FillLink Manually Overriding
			Utility.FillLink(VoucherDR,BillmastDR,"BILLMASTID",BillmastDR["BillmastId"].ToString(),1);
			lnOpBalDS.Tables["Voucher"].Rows.Add(VoucherDR);

			//Getting the Total Issue Amount
			decimal issueamt=BillopDR.IsNull("Amount")?0:decimal.Parse(BillopDR["Amount"].ToString());

			//Delete Total Issue Amount from VoLoanDet
			voLoanDetDrs=lnOpBalDS.Tables["VoLoanDet"].Select("ElementId ='#PRINCIPLE'");
			// Previous principal rows are always removed, so the principal pair below is
			// regenerated from BillOp each time.
			if(voLoanDetDrs.Length>0)
			{
				TableHelper.deleteRows(voLoanDetDrs);
			}
			
			//Filling Total Issue Amount
			if(issueamt!=0)
			{
				// Filling Total Issue Amount in VoLoanDet
				VoLoanDetDR=lnOpBalDS.Tables["VoLoanDet"].NewRow();
				// Added only when Amount is not zero. This issue row carries IssueAmt as total
				// issue, demand and amount, with Issuetype 2 and IsFinalIssue 1.
				VoLoanDetDR["VoLoanDetId"]=BusinessHelper.NewPrimaryID("VoLoanDet");
				Utility.FillLink(VoLoanDetDR,BillmastDR,"BILLMASTID",BillmastDR["BillmastId"].ToString(),1);
				VoLoanDetDR["VoucherID"]=VoucherDR["VoucherId"];
				VoLoanDetDR["AcMastID"]=BillopDR["AcmastId"];
				VoLoanDetDR["AcHeadID"]=BillopDR["AcmastId"];
				VoLoanDetDR["AcSubID"]=BillopDR["AcSubId"];
				VoLoanDetDR["VoMastId"]=VomastDR["VoMastId"];
				VoLoanDetDR["ElementID"]= "#PRINCIPLE";
				VoLoanDetDR["SecId"]=BillmastDR["SecId"];
				VoLoanDetDR["IsManualFed"]=0;
                LoanBase loanBase = new LoanBase();
                // The effective date is the loan sanction date for the sub-account. When no date
                // is returned, the column is set to DBNull.
                string EffectDt = loanBase.getLoanSancDate(BillopDR["AcSubId"].ToString());
                if (string.IsNullOrEmpty(EffectDt))
                {
                    VoLoanDetDR["EffectDt"] = System.DBNull.Value;
                }
                else
                {
                    VoLoanDetDR["EffectDt"] = EffectDt;
                }
				VoLoanDetDR["TotIssue"]=BillopDR["IssueAmt"];
				VoLoanDetDR["TotDmd"]=BillopDR["IssueAmt"];
				VoLoanDetDR["Amount"]=BillopDR["IssueAmt"];
				if(drcrtype==1)
				{
					VoLoanDetDR["Dr"]=BillopDR["IssueAmt"];
					VoLoanDetDR["Cr"]=0;
				}
				else
				{
					VoLoanDetDR["Cr"]=BillopDR["IssueAmt"];
					VoLoanDetDR["Dr"]=0;
				}
				//Issuetype Flag For Issue Record=2
				
                VoLoanDetDR["Issuetype"]=2;
				VoLoanDetDR["IsFinalIssue"]=1;
				VoLoanDetDR["Remark"]="Opening Balance Total Issue Amount";
				VoLoanDetDR["IsOpBal"]=1;				
				lnOpBalDS.Tables["VoLoanDet"].Rows.Add(VoLoanDetDR);
				
				//Filling Total Receipt Amount
				decimal receiptamt=(BillopDR.IsNull("IssueAmt")?0:decimal.Parse(BillopDR["IssueAmt"].ToString()))-issueamt;
				// Receipt equals IssueAmt minus Amount, clamped at zero. Example: IssueAmt 100000
				// and Amount 60000 give a receipt of 40000, posted on the side opposite the issue.
				receiptamt=receiptamt<0?0:receiptamt;
				
				// Filling Total Receipt Amount in VoLoanDet
				VoLoanDetDR=lnOpBalDS.Tables["VoLoanDet"].NewRow();
				VoLoanDetDR["VoLoanDetId"]=BusinessHelper.NewPrimaryID("VoLoanDet");
				Utility.FillLink(VoLoanDetDR,BillmastDR,"BILLMASTID",BillmastDR["BillmastId"].ToString(),1);
				VoLoanDetDR["VoucherID"]=VoucherDR["VoucherId"];
				VoLoanDetDR["AcMastID"]=BillopDR["AcmastId"];
				VoLoanDetDR["AcHeadID"]=BillopDR["AcmastId"];
				VoLoanDetDR["AcSubID"]=BillopDR["AcSubId"];
				VoLoanDetDR["VoMastId"]=VomastDR["VoMastId"];
				VoLoanDetDR["ElementID"]= "#PRINCIPLE";
				VoLoanDetDR["SecId"]=BillmastDR["SecId"];
				VoLoanDetDR["IsManualFed"]=0;
                // Unlike the issue row, the receipt row takes its effective date from Billmast Dt.
                // Its TillDt comes from BillOp LastTranDt.
                VoLoanDetDR["EffectDt"] = BillmastDR["dT"];
				VoLoanDetDR["TotIssue"]=0;
                VoLoanDetDR["TotDmd"] = BillopDR["IssueAmt"];
				VoLoanDetDR["Amount"]=receiptamt;
				// The receipt sides are the reverse of the issue row: for DrCrType 1 the receipt
				// goes to Cr.
				if(drcrtype==1)
				{
					VoLoanDetDR["Dr"]=0;
					VoLoanDetDR["Cr"]=receiptamt;
				}
				else
				{
					VoLoanDetDR["Dr"]=receiptamt;
					VoLoanDetDR["Cr"]=0;
				}
				//Issuetype Flag For Receipts=0, IsFinalIssue Flag For All=0


                VoLoanDetDR["Issuetype"] = 0;
				VoLoanDetDR["IsFinalIssue"]=0; 
				VoLoanDetDR["Remark"]="Opening Balance Total Receipt Amount";
				VoLoanDetDR["IsOpBal"]=1;
                VoLoanDetDR["Tilldt"] = BillopDR["LastTranDt"];
				lnOpBalDS.Tables["VoLoanDet"].Rows.Add(VoLoanDetDR);
			}	
			
			//Getting the Normal Int Amount
			decimal IntDueAmt=BillopDR.IsNull("IntAmt")?0:decimal.Parse(BillopDR["IntAmt"].ToString());
			// If IntAmt is zero and rows exist, they are deleted. Otherwise the first matching row
			// is reused or a new one is created. When IntAmt is zero and no row exists, a
			// zero-amount row is still created here, and validate later removes it if its
			// ActionCode is empty.
			voLoanDetDrs=lnOpBalDS.Tables["VoLoanDet"].Select("ElementId = '#INT-NORMAL'");
			if(IntDueAmt==0 && voLoanDetDrs.Length>0)
			{
				TableHelper.deleteRows(voLoanDetDrs);
			}
			else
			{

				if(voLoanDetDrs.Length>0)
				{
					VoLoanDetDR=voLoanDetDrs[0];
				}
				else
				{

					// This lookup uses "voLoanDet" while the others use "VoLoanDet"; DataSet table
					// lookup ignores case when only one table matches.
					VoLoanDetDR=lnOpBalDS.Tables["voLoanDet"].NewRow();
					VoLoanDetDR["VoLoanDetId"]=BusinessHelper.NewPrimaryID("VoLoanDet");					
					Utility.FillLink(VoLoanDetDR,BillmastDR,"BILLMASTID",BillmastDR["BillmastId"].ToString(),2);
					lnOpBalDS.Tables["VoLoanDet"].Rows.Add(VoLoanDetDR);
				}
				// AcMastID is the account mapped to the #INT-NORMAL element for the loan account,
				// while AcHeadID stays the loan account itself.
				VoLoanDetDR["AcMastID"]=objelement.getElementAccount(BillopDR["AcmastId"].ToString(),"#INT-NORMAL");
				VoLoanDetDR["AcHeadID"]=BillopDR["AcmastId"];
				VoLoanDetDR["AcSubID"]=BillopDR["AcSubId"];
				VoLoanDetDR["VoMastId"]=VomastDR["VoMastId"];
				VoLoanDetDR["ElementID"]="#INT-NORMAL";
				VoLoanDetDR["SecId"]=BillmastDR["SecId"];
				VoLoanDetDR["IsManualFed"]=0;
				VoLoanDetDR["EffectDt"]=BillmastDR["Dt"];
				VoLoanDetDR["Amount"]=BillopDR["IntAmt"];
				if(drcrtype==1)
				{
					VoLoanDetDR["Dr"]=VoLoanDetDR["Amount"];
					VoLoanDetDR["Cr"]=0;
				}
				else
				{
					VoLoanDetDR["Dr"]=0;
					VoLoanDetDR["Cr"]=VoLoanDetDR["Amount"];
				}
				// Normal interest runs until BillOp UptoIntdt, while the penal and rebate rows use
				// the Billmast date as TillDt.
				VoLoanDetDR["TillDt"]=BillopDR["UptoIntdt"];
				VoLoanDetDR["Remark"]="Opening Int.Due";
				VoLoanDetDR["Ismemo"]=0;
				VoLoanDetDR["IsOpBal"]=1;
			}
			//Getting the Penal Int Amount
			decimal PIntDueAmt=BillopDR.IsNull("PIntAmt")?0:decimal.Parse(BillopDR["PIntAmt"].ToString());
			// Penal interest follows the same delete, reuse or create rule as normal interest,
			// keyed on #INT-PENAL and the PIntAmt value.
			voLoanDetDrs=lnOpBalDS.Tables["VoLoanDet"].Select("ElementId ='#INT-PENAL'");
			if(PIntDueAmt==0 && voLoanDetDrs.Length>0)
			{
				TableHelper.deleteRows(voLoanDetDrs);
			}
			else
			{
				if(voLoanDetDrs.Length>0)
				{
					VoLoanDetDR=voLoanDetDrs[0];
				}
				else
				{

					VoLoanDetDR=lnOpBalDS.Tables["VoLoanDet"].NewRow();
					VoLoanDetDR["VoLoanDetId"]=BusinessHelper.NewPrimaryID("VoLoanDet");					
					Utility.FillLink(VoLoanDetDR,BillmastDR,"BILLMASTID",BillmastDR["BillmastId"].ToString(),3);
					lnOpBalDS.Tables["VoLoanDet"].Rows.Add(VoLoanDetDR);
				}
				VoLoanDetDR["AcMastID"]=objelement.getElementAccount(BillopDR["AcmastId"].ToString(),"#INT-PENAL");
				VoLoanDetDR["AcHeadID"]=BillopDR["AcmastId"];
				VoLoanDetDR["AcSubID"]=BillopDR["AcSubId"];
				VoLoanDetDR["VoMastId"]=VomastDR["VoMastId"];
				VoLoanDetDR["ElementID"]="#INT-PENAL";
				VoLoanDetDR["SecId"]=BillmastDR["SecId"];
				VoLoanDetDR["IsManualFed"]=0;
				VoLoanDetDR["EffectDt"]=BillmastDR["Dt"];
				VoLoanDetDR["Amount"]=BillopDR["PIntAmt"];
				if(drcrtype==1)
				{
					VoLoanDetDR["Dr"]=VoLoanDetDR["Amount"];
					VoLoanDetDR["Cr"]=0;
				}
				else
				{
					VoLoanDetDR["Dr"]=0;
					VoLoanDetDR["Cr"]=VoLoanDetDR["Amount"];
				}
				VoLoanDetDR["TillDt"]=BillmastDR["Dt"];
				VoLoanDetDR["Remark"]="Opening Penal Int.Due";
				VoLoanDetDR["Ismemo"]=0;
				VoLoanDetDR["IsOpBal"]=1;
			}
			//Getting the Rebateable Int Amount
			decimal RIntDueAmt=BillopDR.IsNull("RIntAmt")?0:decimal.Parse(BillopDR["RIntAmt"].ToString());
			// Rebate interest follows the same rule, keyed on #INT-REBATE and the RIntAmt value.
			voLoanDetDrs=lnOpBalDS.Tables["VoLoanDet"].Select("ElementId ='#INT-REBATE'");
			if(RIntDueAmt==0 && voLoanDetDrs.Length>0)
			{
				TableHelper.deleteRows(voLoanDetDrs);
			}
			else
			{
				if(voLoanDetDrs.Length>0)
				{
					VoLoanDetDR=voLoanDetDrs[0];
				}
				else
				{

					VoLoanDetDR=lnOpBalDS.Tables["VoLoanDet"].NewRow();
					VoLoanDetDR["VoLoanDetId"]=BusinessHelper.NewPrimaryID("VoLoanDet");					
					Utility.FillLink(VoLoanDetDR,BillmastDR,"BILLMASTID",BillmastDR["BillmastId"].ToString(),4);
					lnOpBalDS.Tables["VoLoanDet"].Rows.Add(VoLoanDetDR);
				}
				VoLoanDetDR["AcMastID"]=objelement.getElementAccount(BillopDR["AcmastId"].ToString(),"#INT-REBATE");
				VoLoanDetDR["AcHeadID"]=BillopDR["AcmastId"];
				VoLoanDetDR["AcSubID"]=BillopDR["AcSubId"];
				VoLoanDetDR["VoMastId"]=VomastDR["VoMastId"];
				VoLoanDetDR["ElementID"]="#INT-REBATE";
				VoLoanDetDR["SecId"]=BillmastDR["SecId"];
				VoLoanDetDR["IsManualFed"]=0;
				VoLoanDetDR["EffectDt"]=BillmastDR["Dt"];
				VoLoanDetDR["Amount"]=BillopDR["RIntAmt"];
				// Rebate sides are the reverse of the normal and penal rows: for DrCrType 1 the
				// amount goes to Cr.
				if(drcrtype==1)
				{
					VoLoanDetDR["Cr"]=VoLoanDetDR["Amount"];
					VoLoanDetDR["Dr"]=0;
				}
				else
				{
					VoLoanDetDR["Cr"]=0;
					VoLoanDetDR["Dr"]=VoLoanDetDR["Amount"];
				}
				VoLoanDetDR["TillDt"]=BillmastDR["Dt"];
				VoLoanDetDR["Remark"]="Opening Rebateal Int.Due";
				VoLoanDetDR["Ismemo"]=0;
				VoLoanDetDR["IsOpBal"]=1;
			}

			// Other-charge rows keep the Amount already entered. This loop only links them to the
			// current Vomast, account, section and date and sets the Dr or Cr side.
			voLoanDetDrs=lnOpBalDS.Tables["VoLoanDet"].Select("ElementId = '#OTHER-CH'");
			if(voLoanDetDrs.Length>0)
			{	
				foreach(DataRow dr in voLoanDetDrs)
				{
					// Rows already marked deleted are skipped; writing to a deleted DataRow
					// throws.
					if(dr.RowState==DataRowState.Deleted)
						continue;
					dr["VomastId"]=VomastDR["VomastId"];
					dr["AcHeadID"]=BillopDR["AcmastId"];
					dr["AcSubID"]=BillopDR["AcSubId"];
					dr["SecId"]=BillmastDR["SecId"];
					dr["EffectDt"]=BillmastDR["Dt"];
					if(drcrtype==1)
					{
						dr["Dr"]=dr["Amount"];
						dr["Cr"]=0;
					}
					else
					{
						dr["Dr"]=0;
						dr["Cr"]=dr["Amount"];
					}					
					dr["TillDt"]=BillmastDR["Dt"];
					dr["Ismemo"]=0;
					dr["IsOpbal"]=1;

				}
			}
			

		}

		/// <summary>
		/// For #LCCL accounts, all DispTrack rows are deleted; #LBCCL is not matched here and takes
		/// the allocation path. Otherwise the DispTrack rows are rebuilt by spreading IssueAmt over
		/// the disbursement records returned for the sub-account, in the order they are returned.
		/// </summary>
		private void setDataToDispTrack(Loan.DS.LnOpBalDS lnOpBalDS, EntryEnum entry,Common.Model.Account acProperty)
		{
			// This Function Fills the Loan Opening Balance Statement Data to DispTrack
            if (acProperty.acactid == "#LCCL")
			{
				// Deleting All DispTrack Rows as LCCL AsId cant have DispTrack Rows
				TableHelper.deleteRows(lnOpBalDS.Tables["DispTrack"]);
			}
			else
			{
			
				DataRow BillopDR=lnOpBalDS.Tables["BillOp"].Rows[0];
				// Getting the Table of all DispTrack records for that Acsubid
				DispTrack objDispTrack=new DispTrack();
				DataSet dsDispTrack=objDispTrack.getDispTrackByFactAcmastID(BillopDR["AcSubId"].ToString());

				decimal issueamt=(BillopDR.IsNull("IssueAmt")?0:decimal.Parse(BillopDR["IssueAmt"].ToString()));
				decimal dispAmt=0;

				// Deleting All DispTrack Rows
				TableHelper.deleteRows(lnOpBalDS.Tables["DispTrack"]);
				DataRow dispTrackDR;
				
				decimal currFulFillAmt=0;
				decimal balIssueAmt=issueamt; 
				decimal temp=0;

				// Example: IssueAmt 150000 with disbursements of 100000, 80000 and 50000. The
				// first gets 100000 and the second gets the remaining 50000. After that the
				// running total of 180000 reaches 150000, so the third is never reached.
				foreach(DataRow drrDsDispTrack in dsDispTrack.Tables[0].Rows)
				{
					// temp sums the disbursement amounts seen so far. Once it reaches the original
					// IssueAmt, the remaining balance would be zero or negative, so the loop
					// stops.
					if(temp>=balIssueAmt)
						break;
					dispAmt=decimal.Parse(drrDsDispTrack["Amount"].ToString());

					if(issueamt>=dispAmt)
					{
						currFulFillAmt=dispAmt;
					}
					else
					{
						currFulFillAmt=issueamt;
					}
					// A zero allocation, such as a disbursement with amount 0, adds no row.
					if(currFulFillAmt!=0)
					{
						// Filling Loan Opening Balance into Disp Track
						dispTrackDR=lnOpBalDS.Tables["DispTrack"].NewRow();
						dispTrackDR["DispTrackId"]=BusinessHelper.NewPrimaryID("DISPTRACK");
						dispTrackDR["DispMastId"]=drrDsDispTrack["DispMastId"];
						dispTrackDR["AcmastId"]=BillopDR["AcSubId"];
						dispTrackDR["FactAcmastId"]=System.DBNull.Value;
						dispTrackDR["VoMastID"]=lnOpBalDS.Tables["Vomast"].Rows[0]["VoMastId"];
						// The allocated part goes in FulfillAmount, and Amount stays 0 on these
						// rows.
						dispTrackDR["Amount"]=0;
						dispTrackDR["FulfillAmount"]=currFulFillAmt;
						// Uses BillOp IssueDt when present and falls back to the Billmast date
						// when it is null.
						if(BillopDR.IsNull("IssueDt"))
                        {
                            dispTrackDR["Dt"] = lnOpBalDS.Tables["Billmast"].Rows[0]["Dt"];
                        }
                        else
                        {
                            dispTrackDR["Dt"] = BillopDR["IssueDt"];
                        }
						Utility.FillLink(dispTrackDR,lnOpBalDS.Tables["Billmast"].Rows[0],"BILLMASTID",lnOpBalDS.Tables["Billmast"].Rows[0]["BillmastId"].ToString(),1);
						lnOpBalDS.Tables["DispTrack"].Rows.Add(dispTrackDR);
				
					}
					issueamt=issueamt-dispAmt;
				    temp=temp+dispAmt;
                }

			}
		}

        /// <summary>
        /// Drops used-detail rows whose Dr and Cr are both null or zero. It then stamps each
        /// remaining row with the BillOp account, the Billmast date and the Vomast ID.
        /// </summary>
        private void setDataLnUsedDet(Loan.DS.LnOpBalDS lnOpBalDS)
        {
           DataRow[] drrNullUsed= lnOpBalDS.Tables["VoLnUsedDet"].Select("(Dr is null or Dr = 0) AND (Cr is null or Cr =0)");
           if (drrNullUsed.Length > 0)
           {
               TableHelper.deleteRows(drrNullUsed);
           }
            DataRow opDr = lnOpBalDS.Tables["BillOp"].Rows[0];
            foreach(DataRow dr in lnOpBalDS.Tables["VoLnUsedDet"].Rows)
            {
                if(dr.RowState!=DataRowState.Deleted)
                {
                dr["AcmastId"] = opDr["AcMastId"];
                dr["AcSubId"] = opDr["AcSubId"];
                dr["Dt"] = lnOpBalDS.Tables["Billmast"].Rows[0]["Dt"];
                dr["VoMastID"] = lnOpBalDS.Tables["Vomast"].Rows[0]["VoMastId"];
                }

            }
            

        }

		#endregion //End of Private Functions

		//------------------------------
		  
			#region Validating
			private bool validate(Loan.DS.LnOpBalDS lnOpBalDS,ErrorData errorData,EntryEnum entry,string strLocID)
			{
				// Checks are combined with &=, so every check runs and logs its error even after
				// an earlier one fails; the method returns false if any check fails.
				bool returnValue=true;	
				
				DataRow bill=lnOpBalDS.Tables["Billmast"].Rows[0];	
				Voucher objVoucher=new Voucher();
				// Shared Billmast validation also reads the Voucher table and the first BillExtra
				// row, which must exist.
				returnValue &= objVoucher.commonValidateBillmast(bill, lnOpBalDS.Tables["Voucher"], 
                    lnOpBalDS.Tables["BillExtra"].Rows[0], errorData, entry);

				DataRow billopDr=lnOpBalDS.Tables["BillOp"].Rows[0];

				string acsubid=billopDr["AcSubId"].ToString();
				SubAccount objSubAccount = new SubAccount();
				string locId=objSubAccount.getLocID(acsubid);
				// The sub-account's location must equal the caller's location exactly; the string
				// comparison is case-sensitive.
				if(!strLocID.Equals(locId))
				{
					returnValue &= BusinessHelper.logerror(string.Empty," Other Locations Sub.Account Opening Loan Balance Entry Restrincted, You have change the Currenct Location/Section",errorData);
				}

				// Removes non-principal VoLoanDet rows with a null or zero Amount and no
				// ActionCode, including the zero interest rows created by setData. This pruning
				// happens even when validation fails.
				DataRow[] drrEmptyVoLoanDet=lnOpBalDS.Tables["VoloanDet"].Select("(AMOUNT IS NULL OR AMOUNT = 0) AND ELEMENTID <> '#PRINCIPLE' AND (ActionCode IS NULL OR ActionCode ='')");
				if(drrEmptyVoLoanDet.Length > 0)
				{
					TableHelper.deleteRows(drrEmptyVoLoanDet);
				}
				return returnValue;
			}			
			#endregion
		//------------------------
		//Function to Fill Value Into TypedDataSet
		public void fillByID(Loan.DS.LnOpBalDS lnOpBalDS ,string billMastID)
		{
			// Loads the dataset for one Billmast ID through the data layer.
			Loan.DAL.LnOpBalDB lnOpBalDB = new Loan.DAL.LnOpBalDB();
			lnOpBalDB.fillByID(lnOpBalDS,billMastID);
		}
        /// <summary>
        /// Passes straight through to the data layer for the given Billmast ID.
        /// </summary>
        public DataSet getEntityProperty(string billmastId)
        {
            Loan.DAL.LnOpBalDB lnOpBalDB = new Loan.DAL.LnOpBalDB();
            return lnOpBalDB.getEntityProperty(billmastId);
        }
        /// <summary>
        /// Returns the Billmast ID that the data layer finds for the account.
        /// </summary>
        public string getBillMastID(string acmastId)
        {
            Loan.DAL.LnOpBalDB lnOpBalDB = new Loan.DAL.LnOpBalDB();
            return lnOpBalDB.getBillMastID(acmastId);
        }
        //Gets the Loan Opening Balance Status by AcmastId or AcsubId
        public DataSet getLoanOpStatus(string acmastID, string acSubID)
        {
            // Passes both IDs to the data layer unchanged.
            Loan.DAL.LnOpBalDB lnOpBalDB = new Loan.DAL.LnOpBalDB();
            return lnOpBalDB.getLoanOpStatus(acmastID, acSubID);
        }
		//Gets the List data based on the filterstring
		public DataSet getlnOpBalList(string filterString)
		{
			// The filter string is handed to the data layer as given.
			Loan.DAL.LnOpBalDB lnOpBalDB = new Loan.DAL.LnOpBalDB();
			return(lnOpBalDB.getlnOpBalList(filterString));
		}
	}
	#endregion //End of LnOpBal Class
	//************************************************--------------------------***********************************************

	#region LnOtherCharges
	public class LnOtherCharges
	{
        /// <summary>
        /// Works only when user configuration #CM436 has rows with NumValue 1. Their AcmastId
        /// values form an IN list, combined with the loan head, sub-account, date and exclusion
        /// filters. If no such row exists, the result is a DataSet with no tables.
        /// </summary>
        public DataSet getLoanOtherChargesIntApplicableAcTotIntTranDayWise(LnStatusConfig lnStatusConfig)
        {
            DataSet dsLoanStatNewTranDayWse = new DataSet();
            UserConfig objUserConfig = new UserConfig();
            DataSet ds = objUserConfig.getUserConfigByConfigMastID("#CM436");
            if (ds != null && ds.Tables[0].Rows.Count != 0)
            {
                DataRow[] dwRows = ds.Tables[0].Select("NumValue =1");
                if (dwRows.Length > 0)
                {
                    // Null IDs become empty strings, and single quotes are doubled so each value
                    // stays inside its quoted literal.
                    string condition = "AcHeadId ='" + (lnStatusConfig.lnAcmastId ?? string.Empty).Replace("'", "''") + "'";
                    condition = condition + " AND AcSubId ='" + (lnStatusConfig.lnAcSubId ?? string.Empty).Replace("'", "''") + "'";
                    DateTime dtStatUpto = DateTime.Parse(lnStatusConfig.lnStatusUpToDate);
                    DateTime dtIntUpto = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
                    // Uses the later of the status date and the interest date. Example: if the
                    // interest date is after the status date, the interest date bounds EffectDt.
                    DateTime dtComparisonDate = (dtIntUpto > dtStatUpto) ? dtIntUpto : dtStatUpto;
                    condition = condition + " AND EffectDt <='" + Utility.CleanDate(dtComparisonDate.ToString()) + "'";
                    if (lnStatusConfig.lnExcludingBillMastId != null)
                    {
                        condition = condition + " AND BillMastId <>'" + lnStatusConfig.lnExcludingBillMastId.Replace("'", "''") + "'";
                    }

                    string strAcMastIdCondi = string.Empty;
                    int j = 0;
                    // j marks the first item so that no leading comma is written. Example:
                    // AcmastId values A and B give 'A','B'.
                    foreach (DataRow dr in dwRows)
                    {
                        if (j==0)
                        {
                            strAcMastIdCondi = "'" + dr["AcmastId"].ToString().Replace("'", "''") + "'";
                        }
                        else
                        {
                            strAcMastIdCondi = strAcMastIdCondi + ",'" + dr["AcmastId"].ToString().Replace("'", "''") + "'";
                        }
                        j++;
                    }
                    condition = condition + " AND AcmastId IN(" + strAcMastIdCondi + ")";
                    Loan.DAL.LnOtherChargesDB lnOtherChargesDB = new Loan.DAL.LnOtherChargesDB();
                    dsLoanStatNewTranDayWse = lnOtherChargesDB.getLoanOtherChargesIntApplicableAcTotIntTranDayWiseByCondi(condition, string.Empty);
                    
                    // BALANCE and DRCR columns are always added, but the running balance, starting
                    // from 0, is computed only when rows exist.
                    BusinessHelper.createColumn(dsLoanStatNewTranDayWse, "BALANCE", "DECIMAL");
                    BusinessHelper.createColumn(dsLoanStatNewTranDayWse, "DRCR", "STRING");
                    if (dsLoanStatNewTranDayWse.Tables[0].Rows.Count != 0)
                    {
                        UDF objUdf = new UDF();
                        decimal dcBalance = 0;
                        objUdf.runningBal(dsLoanStatNewTranDayWse, "BALANCE", "DRCR", dcBalance);
                    }
                }
            }
            return dsLoanStatNewTranDayWse;
        }
		
			
		//Gets the LoanStatus Based on the Tranasaction
		public DataSet getLoanOtherChargesTransaction(string paraCondition)
		{		
			Loan.DAL.LnOtherChargesDB lnOtherChargesDB = new Loan.DAL.LnOtherChargesDB();
			return(lnOtherChargesDB.getLoanOtherChargesTransaction(paraCondition));
		}
		

		//Gets the LoanStatus Based on the Tranasaction
		public DataSet getLoanOtherChargesTransactionWithMemo(string paraCondition)
		{		
			Loan.DAL.LnOtherChargesDB lnOtherChargesDB = new Loan.DAL.LnOtherChargesDB();
			return(lnOtherChargesDB.getLoanOtherChargesTransactionWithMemo(paraCondition));
		}

		//Gets the LoanStatus Based on the Tranasaction
		public DataSet getLoanOtherChargesALLTransactionWithMemo(string paraCondition)
		{		
			Loan.DAL.LnOtherChargesDB lnOtherChargesDB = new Loan.DAL.LnOtherChargesDB();
			return(lnOtherChargesDB.getLoanOtherChargesALLTransactionWithMemo(paraCondition));
		}

		#region functions which is used by Loan Status

		//Function to Get the OtherCharges 
        public DataSet getOtherCharges(LnStatusConfig lnStatusConfig)
        {
            // Quotes are doubled in each value. lnStatusUpToDate is used as given here;
            // getLnOthrChargeStatusByID cleans it before calling.
            string condition = "AcHeadId ='" + (lnStatusConfig.lnAcmastId ?? string.Empty).Replace("'", "''") + "'";
            condition = condition + " AND AcSubId ='" + (lnStatusConfig.lnAcSubId ?? string.Empty).Replace("'", "''") + "'";
            condition = condition + " AND EffectDt <='" + (lnStatusConfig.lnStatusUpToDate ?? string.Empty).Replace("'", "''") + "'";
            if (lnStatusConfig.lnExcludingBillMastId != null)
            {
                condition = condition + " AND BillmastID <>'" + lnStatusConfig.lnExcludingBillMastId.Replace("'", "''") + "'";
            }

            string balCondiString = "<>0";
            // The balance filter is ">0" for #ACMASLOANSBORROWINGS and "<0" for every other super
            // ID.
            if (lnStatusConfig.lnAcSuperId == "#ACMASLOANSBORROWINGS")
            {
                balCondiString = ">0";
            }
            else
            {
                balCondiString = "<0";
            }
            return (getOtherChargesByCondi(condition, balCondiString));
        }

		private DataSet getOtherChargesByCondi(string paraCondition, string balCondiString)
		{		
			Loan.DAL.LnOtherChargesDB lnOtherChargesDB = new Loan.DAL.LnOtherChargesDB();
			return (lnOtherChargesDB.getVoLoanDetOthChargeByCondi(paraCondition, balCondiString));

		}

				/// <summary>
				/// Both the date bound and the Billmast exclusion are optional: a null or empty dt
				/// or excludingBillmastid adds no clause.
				/// </summary>
				public decimal getTotOthChargeReceived(string acsubId,string dt, string excludingBillmastid)
				{
					string condition = "AcSubId ='" + (acsubId ?? string.Empty).Replace("'", "''") + "'";
					if(!string.IsNullOrEmpty(dt))
					{
						condition = condition + " AND EffectDt <='" + (Utility.CleanDate(dt) ?? string.Empty).Replace("'", "''") + "'";
					}						
					if(!string.IsNullOrEmpty(excludingBillmastid))
					{
						condition = condition + " AND BillmastID <>'" + excludingBillmastid.Replace("'", "''") + "'";
					}	
		
					Loan.DAL.LnOtherChargesDB lnOtherChargesDB = new Loan.DAL.LnOtherChargesDB();
					return(lnOtherChargesDB.getTotOthChargeReceived(condition));
				}

				/// <summary>
				/// Passes the sub-account and date to the data layer unchanged.
				/// </summary>
				public DataSet getVoLoanDetSUBSIDY(string acSubID, string dt)
				{
					Loan.DAL.LnOtherChargesDB lnOtherChargesDB = new Loan.DAL.LnOtherChargesDB();
					return(lnOtherChargesDB.getVoLoanDetSUBSIDY(acSubID,dt));
				}
				//Single Fill
				public DataSet getLnOthrChargeStatusByID(string acmastID,string acSubID, string date,string excludeBillMastID)
				{
					// Only four config fields are set here. lnAcSuperId keeps its default value,
					// which decides the balance filter in getOtherCharges.
					LnStatusConfig lnStatusConfig = new LnStatusConfig();
					lnStatusConfig.lnAcmastId = acmastID;
					lnStatusConfig.lnAcSubId = acSubID;
					lnStatusConfig.lnStatusUpToDate = Utility.CleanDate(date);
					lnStatusConfig.lnExcludingBillMastId = excludeBillMastID;
					return (getOtherCharges(lnStatusConfig));
				}

				public DataSet getVoLoanDetOthDueStatusByCondi(string filterCondiString)
				{
					// The filter string is handed to the data layer as given.
					Loan.DAL.LnOtherChargesDB lnOtherChargesDB = new Loan.DAL.LnOtherChargesDB();
					return (lnOtherChargesDB.getVoLoanDetOthDueStatusByCondi(filterCondiString));
				}
		
			#endregion
	}
	#endregion //End of LnOtherCharges
		
	//************************************************--------------------------***********************************************

	#region LnPriority
	public class LnPriority
	{
		/// <summary>
		/// A function to get the sc,st,female condition
		/// </summary>
		public void FillWeakerSection(DataSet ds)
		{
			// Adds an integer isweeker column to the first table when it is missing; other tables
			// are not touched.
			if(ds.Tables[0].Columns.Contains("isweeker"))
			{

			}
			else
			{
				ds.Tables[0].Columns.Add("isweeker",typeof(int));
			}
			Allmast objAllmast=new Allmast();
			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				// Every row starts at 0. A sex value of "F" sets 1; otherwise the caste action ID
				// is compared, ignoring case, with #sc and #st, and a match sets 1.
				dr["isweeker"]=0;
				if (dr["sex"].ToString() == "F")
				{
					dr["isweeker"]=1;
				}
				else
				{
					if(dr["Casteid"] != null)
					{
						string castid = string.Empty;
						castid=objAllmast.getActIdByID(dr["casteid"].ToString());
						if(castid.ToLower()== "#sc" || castid.ToLower()== "#st")
						{
							dr["isweeker"]=1;
						}
						else
						{
							dr["isweeker"]=0;
						}
					}
				}
			}
		}
	}
	#endregion //End of LnPriority

	
}
