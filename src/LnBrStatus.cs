/*
 * Builds borrowing-side loan reports as DataSets by passing condition strings down to the data
 * layer. The balance register uses the caller's LnStatusConfig, or a fresh default one, and hands
 * off to LoanMast. The received and payment lists each append their own voucher-type and
 * principal-element filter to the transaction condition. They then fill one DataSet, first with
 * the master list and then with the transactions, both using that extended condition.
 */
using System.Data;
using Loan.DAL;
using BusinessRules;

namespace Loan
{
	public class LnBrStatus
	{
		public DataSet getLoanBorrowingBalanceRegister(string paraCondi,
			string paraBalCondi,string paraClBalDate,string paraOrderString,string yrStartDt)
		{
			// Default configuration for callers that have none; the overload below does the work.
			LnStatusConfig lnStatusConfig = new LnStatusConfig();
			return getLoanBorrowingBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString,
				lnStatusConfig,yrStartDt);
		}
		/// <summary>
		/// Get the loan Balance register with summerised information
		/// </summary>
		public DataSet getLoanBorrowingBalanceRegister(string paraCondi,
			string paraBalCondi,string paraClBalDate,string paraOrderString,LnStatusConfig lnStatusConfig,string yrStartDt)
		{
			
			LoanMast loanMast = new LoanMast();
			return loanMast.getLoanMastStatusByCondi(paraCondi,paraBalCondi,paraClBalDate,paraOrderString,lnStatusConfig,yrStartDt);

		}


		public DataSet loanBorrowingReceivedList(string paraCondi,
			string paraTranCondi,string paraDtCondi,string paraBalCondi,string paraClBalDate,
			string paraOrderString,string yrStartDt)
		{
			// Appended with a leading AND, so it narrows whatever transaction condition the caller
			// passed.
			paraTranCondi +=" AND VoLoanDetAll.VoTrTypeId ='#LNBRPAYMENT' AND ElementID ='#PRINCIPLE'";
			DataSet outputDs = new DataSet();
			LoanMastDB loanMastDB = new LoanMastDB();
			loanMastDB.fillLnMastTranList(outputDs,  paraCondi,paraTranCondi,paraDtCondi,paraBalCondi,paraClBalDate,paraOrderString,
				      yrStartDt);
			// Fills the same DataSet after fillLnMastTranList, with the same extended transaction
			// condition.
			loanMastDB.fillTransactionList(outputDs,paraCondi,paraTranCondi,paraDtCondi,paraClBalDate,paraOrderString);
			return outputDs;
		}

		public DataSet loanBorrowingPaymentList(string paraCondi,
			string paraTranCondi,string paraDtCondi,string paraBalCondi,string paraClBalDate,
			string paraOrderString,string yrStartDt)
		{
			paraTranCondi +=" AND VoLoanDetAll.VoTrTypeId ='#LNBRRECEIPT' AND ElementID ='#PRINCIPLE'";
			DataSet outputDs = new DataSet();
			LoanMastDB loanMastDB = new LoanMastDB();
			loanMastDB.fillLnMastTranList(outputDs,  paraCondi,paraTranCondi,paraDtCondi,paraBalCondi,paraClBalDate,paraOrderString,
				yrStartDt);
			loanMastDB.fillTransactionList(outputDs,paraCondi,paraTranCondi,paraDtCondi,paraClBalDate,paraOrderString);
			return outputDs;
		}
	}

}
