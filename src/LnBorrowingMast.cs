/*
 * Builds LoanBorrowingAct settings for one account from numeric per-account configuration values
 * read through ConfigMast. The data-setting and validation overrides pass straight through to
 * LoanBase. The account id is upper-cased before any lookup.
 */
using System;

namespace Loan
{
	/// <summary>
	/// Summary description for LnBorrowingMast.
	/// </summary>
	public class LnBorrowingMast:LoanBase
	{
		/// <summary>
		/// Adds nothing to LoanBase; all data setting happens in the base implementation.
		/// </summary>
		protected override void setData(Loan.DS.LoanMastDS loanMastDS,Common.EntryEnum entry)
		{
			base.setData(loanMastDS,entry);
		}

		/// <summary>
		/// The result is whatever LoanBase.validate decides for the same arguments.
		/// </summary>
		protected override bool validate(Loan.DS.LoanMastDS loanMastDS,Common.ErrorData errorData,Common.EntryEnum entry,string strLocId,string yrStartDt,int isOnline,string bookBeginDt)
		{
			return base.validate(loanMastDS,errorData,entry,strLocId,yrStartDt,isOnline,bookBeginDt);
		}

		/// <summary>
		/// Fills only intToPr; every other field keeps its default from the LoanBorrowingAct
		/// constructor.
		/// </summary>
		public Loan.Model.LoanAct getLnBorrowingActByAcmastID(string acmastID)
		{
			
			// A null acmastID throws NullReferenceException here, before any configuration lookup.
			string acmastID_temp=acmastID.ToUpper();		

			Loan.Model.LoanBorrowingAct lnAct=new Loan.Model.LoanBorrowingAct();
			BusinessRules.ConfigMast configMast=new BusinessRules.ConfigMast();
			lnAct.intToPr=(int)configMast.getAcConfigNByAcMastID("#CM266",acmastID_temp);
			return lnAct;
		}
		public Loan.Model.LoanBorrowingAct getLnBorrowingAct(string paraAcmastID)
		{
			
			string acmastID=paraAcmastID.ToUpper();		

            Loan.Model.LoanBorrowingAct lnAct = new Loan.Model.LoanBorrowingAct();
			BusinessRules.ConfigMast configMast=new BusinessRules.ConfigMast();
			// Each value is turned to text and parsed again as decimal, so text that decimal.Parse
			// rejects throws FormatException.
			lnAct.intRate=decimal.Parse(configMast.getAcConfigNByAcMastID("#CM237",acmastID).ToString());
			lnAct.pintRate=decimal.Parse(configMast.getAcConfigNByAcMastID("#CM238",acmastID).ToString());
			// Casting a decimal to int drops the fraction toward zero, e.g. 2.7 becomes 2 and -2.7
			// becomes -2.
			lnAct.intType=(int)decimal.Parse(configMast.getAcConfigNByAcMastID("#CM239",acmastID).ToString());
			lnAct.lnPriorityType=(int)decimal.Parse(configMast.getAcConfigNByAcMastID("#CM240",acmastID).ToString());
			lnAct.lnTermType=(int)decimal.Parse(configMast.getAcConfigNByAcMastID("#CM241",acmastID).ToString());
			lnAct.rpayType=(int)decimal.Parse(configMast.getAcConfigNByAcMastID("#CM242",acmastID).ToString());
			lnAct.intwlPrd=(int)decimal.Parse(configMast.getAcConfigNByAcMastID("#CM243",acmastID).ToString());
			lnAct.intwlPrdtype=(int)decimal.Parse(configMast.getAcConfigNByAcMastID("#CM244",acmastID).ToString());
			lnAct.isMultiRepay=(int)decimal.Parse(configMast.getAcConfigNByAcMastID("#CM245",acmastID).ToString());
			lnAct.allowZeroIntRate=(int)decimal.Parse(configMast.getAcConfigNByAcMastID("#CM820",acmastID).ToString());
			// Always 0; this flag is not read from configuration.
			lnAct.isDiscreationInterest=0;
			return lnAct;
		}
	}
}
