/*
 * Builds loan report DataSets by appending fixed conditions to caller-supplied filter strings and
 * handing them to LoanMastDB and LoanStatusDB. dlIssueList and dlReceivedList differ only in the
 * voucher type they add, and each fills one DataSet through three calls in a fixed order. The
 * balance methods pass straight through to LoanStatusDB. getDpLeanedLoanAllStatus also drops
 * zero-balance accounts and then runs LnStatus.fillLoanStatus over the result. Values embedded
 * inside quoted conditions go through escapeQuote, while the filter strings themselves are used as
 * given.
 */
using System;
using System.Data;
using Common;
using Loan.DAL;


namespace Loan
{
	/// <summary>
	/// Summary description for PledgedDPBL.
	/// </summary>
	public class PledgeDPBL
	{
		public DataSet dlIssueList(string paraCondi, string paraTranCondi, string paraDtCondi,
			string paraBalCondi,string paraClBalDate, string paraOrderString, string yrStartDt)
		{
			// The fixed conditions start with AND, so paraTranCondi must already hold a condition.
			// The extended string goes to all three fill calls below.
			paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNISSUE' AND ElementID ='#PRINCIPLE'";
			DataSet lnMastTran = new DataSet();
            LoanMastDB loanMastDB = new LoanMastDB();
            LoanStatusDB loanStatusDB = new LoanStatusDB();
			// All three calls fill the same DataSet in this order, adding their tables to
			// lnMastTran, which is returned as filled.
			loanMastDB.fillLnMastTranList(lnMastTran,paraCondi,paraTranCondi,paraDtCondi,
				paraBalCondi,paraClBalDate,paraOrderString, yrStartDt);

			loanStatusDB.fillPledgeDepositTranList(lnMastTran,paraCondi,paraTranCondi,paraDtCondi,
				paraClBalDate,paraOrderString);

            loanMastDB.fillTransactionList(lnMastTran, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);

			return lnMastTran;
		}


		public DataSet dlReceivedList(string paraCondi, string paraTranCondi, string paraDtCondi,
			string paraBalCondi,string paraClBalDate, string paraOrderString, string yrStartDt)
		{
			// Same as dlIssueList except that the voucher type is #LNRECEIPT.
			paraTranCondi += " AND VoLoanDetAll.VoTrTypeId " +
				" ='#LNRECEIPT' AND ElementID ='#PRINCIPLE'";
			DataSet lnMastTran = new DataSet();
            LoanMastDB loanMastDB = new LoanMastDB();
            LoanStatusDB loanStatusDB = new LoanStatusDB();
			loanMastDB.fillLnMastTranList(lnMastTran,paraCondi,paraTranCondi,paraDtCondi,
				paraBalCondi,paraClBalDate,paraOrderString, yrStartDt);

			loanStatusDB.fillPledgeDepositTranList(lnMastTran,paraCondi,paraTranCondi,paraDtCondi,
				paraClBalDate,paraOrderString);

            loanMastDB.fillTransactionList(lnMastTran, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);

			return lnMastTran;
		}


		public DataSet dlBalanceRegister(string paraCondi, string paraBalCondi,
			string paraClBalDate, string paraOrderString, string yrStartDt)
		{
			// Uses a default LnStatusConfig and a null pledgedlcondi.
			LnStatusConfig lnStatusConfig = new LnStatusConfig();
			return dlBalanceRegister(paraCondi ,paraBalCondi,paraClBalDate, 
				paraOrderString,lnStatusConfig, null, yrStartDt);
		}

		public DataSet dlBalanceRegister(string paraCondi, string paraBalCondi,
			string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig, string pledgedlcondi, string yrStartDt)
		{
            LoanStatusDB loanStatusDB = new LoanStatusDB();
			return loanStatusDB.dlBalanceRegister(paraCondi ,paraBalCondi,
				paraClBalDate, paraOrderString,lnStatusConfig, pledgedlcondi, yrStartDt);
		}

		public DataSet getDpLeanedLoanBalStatus(string paraAcmastID, string paraAcSubID, 
			string paraClBalDate, string yrStartDt)
		{
			// Both IDs are escaped before quoting. A null ID escapes to null and concatenates as
			// nothing, giving an empty '' comparison.
			string paraCondition = "PledgeDpAll.DpAcHeadId ='" + escapeQuote(paraAcmastID) + "'";
			paraCondition +=" AND PledgeDpAll.DpAcSubId ='" + escapeQuote(paraAcSubID) + "'";
			return getDpLeanedLoanBalStatus(paraCondition,paraClBalDate, yrStartDt);
		}

		public DataSet getDpLeanedLoanBalStatus(string paraCondition, string paraClBalDate, string yrStartDt)
		{
            LoanStatusDB loanStatus = new LoanStatusDB();
			return loanStatus.getDpLeanedLoanBalStatus(paraCondition,paraClBalDate, yrStartDt);
		}

		public DataSet getDpLeanedLoanQuery(string filterConditions, string paraClBalDate, string yrStartDt)
		{
            LoanStatusDB loanStatusDB = new LoanStatusDB();
			return loanStatusDB.getDpLeanedLoanQuery(filterConditions,paraClBalDate, yrStartDt);
		}
        
		public DataSet getDpLeanedOtherAcQuery(string filterConditions, string paraClBalDate, string yrStartDt)
		{
            LoanStatusDB loanStatusDB = new LoanStatusDB();
			return loanStatusDB.getDpLeanedOtherAcQuery(filterConditions, paraClBalDate, yrStartDt);
		}


		public DataSet getDpLeanedLoanAllStatus(string filterConditions, 
			string paraClBalDate, string strLocID, string yrStartDt, string bookBeginDT)
		{
			// The date is cleaned before it is escaped, embedded in the balance filter and passed
			// on.
			paraClBalDate = Utility.CleanDate(paraClBalDate);
			
			// Keeps only accounts whose SubAcClBal on that date is non-zero, with a null balance
			// treated as 0. The function name is prefixed with Settings.dbFuncPfix.
			filterConditions += " AND  ISNULL(" + Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + escapeQuote(paraClBalDate) + "','" + escapeQuote(yrStartDt) + "','#ALL','#ALL'),0) <> 0";
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            DataSet lnMastDs = loanStatusDB.getDpLeanedLoanQuery(filterConditions, paraClBalDate, yrStartDt);

			LnStatusConfig lnStatusConfig = new LnStatusConfig();
			// Interest is not processed, the status runs up to the cleaned date, and
			// fillLoanStatus writes its results into lnMastDs itself.
			lnStatusConfig.processInterest =false;
			lnStatusConfig.lnStatusUpToDate =paraClBalDate;


			LnStatus lnStatus = new LnStatus();
			lnStatus.fillLoanStatus(lnMastDs,lnStatusConfig, strLocID, bookBeginDT);
			return lnMastDs;
		}

		/// <summary>
		/// Doubles single quotes of a value placed inside a quoted condition
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string escapeQuote(string value)
		{
			// Example: it's becomes it''s, so the quote stays inside the SQL string literal.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
