/*
 * Builds filter strings from account ids, dates and element codes, and hands them to InterestDB to
 * read interest rates, interest transactions, dates and totals for a loan account. Most methods
 * take the account from an LnStatusConfig (lnAcmastId as head or parent, lnAcSubId as sub-account)
 * or from plain ids. They add an element code such as #INT-NORMAL, #INT-ODINT, #INT-OCHINT or
 * #INT-REBATE and return whatever the data layer gives back. Each call creates its own InterestDB,
 * so no state is kept between calls. The class is abstract but declares no abstract members.
 */
using System;
using System.Data;
using Loan.DAL;
using Common;
using BusinessRules;

namespace Loan
{
	public abstract class LnInterestBase
	{
	
		public DataSet getIntRateTran(LnStatusConfig lnStatusConfig)
		{
			// Rate rows in force on or before lnIntUpToDate; a null order string leaves the
			// ordering to the data layer.
			string condiString = "AcParentID ='" +  lnStatusConfig.lnAcmastId + "'";
			condiString += " AND AcMastId ='"+ lnStatusConfig.lnAcSubId +"'";
			condiString += " AND WefDt <='"+ lnStatusConfig.lnIntUpToDate +"'";
            return getIntRateTranByCondi(condiString,null);
		}

		public DataSet getIntRateTranByCondi(string condiSTring,string orderString)
		{
			InterestDB loanMastDB = new InterestDB();
			return loanMastDB.getIntRateTranByCondi(condiSTring,orderString);
		}

		public DataSet getIntTran(LnStatusConfig lnStatusConfig)
		{
			string condiString = "AcHeadId ='" +  lnStatusConfig.lnAcmastId + "'";
			condiString += " AND AcSubId ='"+ lnStatusConfig.lnAcSubId +"'";
			DateTime statusUpToDate = DateTime.Parse( lnStatusConfig.lnStatusUpToDate);
			DateTime intUptoDate = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
			// The cutoff is the later of the two dates, so transactions up to whichever is further
			// are read. Both strings must parse as dates, or DateTime.Parse throws.
			DateTime effectUpToDate = (intUptoDate > statusUpToDate)?intUptoDate:statusUpToDate;

			condiString += " AND EffectDt <='"+ Utility.CleanDate(effectUpToDate.ToString()) +"'";
            // A set lnExcludingBillMastId leaves that bill's rows out; a null value adds no
            // filter.
            if (lnStatusConfig.lnExcludingBillMastId != null)
            {
                condiString += " AND BillMastId <>'" + lnStatusConfig.lnExcludingBillMastId + "'";
            }	
			return getIntTranByCondi(condiString,null);
		}

		public DataSet getIntTranByCondi(string condiString,string orderString)
		{
			InterestDB loanMastDB = new InterestDB();
			return loanMastDB.getIntTranByCondi(condiString,orderString);
		}

		/// <summary>
		/// Get for OD Interest Account
		/// </summary>
		public DataSet getODIntTran(LnStatusConfig lnStatusConfig)
		{
			// Same account, cutoff and bill filter as getIntTran, restricted to #INT-ODINT and
			// read through getLoanOtherIntTranByCondi with an empty order.
			string condiString = "AcHeadId ='" +  lnStatusConfig.lnAcmastId + "'";
			condiString += " AND AcSubId ='"+ lnStatusConfig.lnAcSubId +"'";
			DateTime statusUpToDate = DateTime.Parse( lnStatusConfig.lnStatusUpToDate);
			DateTime intUptoDate = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
			DateTime effectUpToDate = (intUptoDate > statusUpToDate)?intUptoDate:statusUpToDate;

			condiString += " AND EffectDt <='"+ Utility.CleanDate(effectUpToDate.ToString()) +"'";
			if (lnStatusConfig.lnExcludingBillMastId != null)
            {
                condiString += " AND BillMastId <>'" + lnStatusConfig.lnExcludingBillMastId + "'";
            }	
            condiString += " AND ElementID ='#INT-ODINT'";	
			InterestDB loanMastDB = new InterestDB();
			return loanMastDB.getLoanOtherIntTranByCondi(condiString,string.Empty);
		}

		/// <summary>
		/// Get for Other Charges Interest Account
		/// </summary>
		public DataSet getOtherChargesIntTran(LnStatusConfig lnStatusConfig)
		{
			// Same filter again, restricted to #INT-OCHINT.
			string condiString = "AcHeadId ='" +  lnStatusConfig.lnAcmastId + "'";
			condiString += " AND AcSubId ='"+ lnStatusConfig.lnAcSubId +"'";
			DateTime statusUpToDate = DateTime.Parse( lnStatusConfig.lnStatusUpToDate);
			DateTime intUptoDate = DateTime.Parse(lnStatusConfig.lnIntUpToDate);
			DateTime effectUpToDate = (intUptoDate > statusUpToDate)?intUptoDate:statusUpToDate;

			condiString += " AND EffectDt <='"+ Utility.CleanDate(effectUpToDate.ToString()) +"'";
			if (lnStatusConfig.lnExcludingBillMastId != null)
			{
				condiString += " AND BillMastId <>'"+ lnStatusConfig.lnExcludingBillMastId +"'";
			}	
			condiString += " AND ElementID ='#INT-OCHINT'";	
			InterestDB loanMastDB = new InterestDB();
			return loanMastDB.getLoanOtherIntTranByCondi(condiString,string.Empty);
		}

		public string getLastNormalIntUptoDate(string acheadId,string acSubId,string asonDate,string extraCondi)
		{
			InterestDB loanMastDB = new InterestDB();
			string condiString = "ElementID ='#INT-NORMAL' AND AcHeadId ='" +  acheadId + "' AND AcSubId ='"+ acSubId +"'";
			// A null or empty asonDate means no upper bound on TillDt.
			if (asonDate != null && asonDate != string.Empty)
				condiString += " AND TillDt <='"+ Utility.CleanDate(asonDate) +"'";
			// extraCondi is joined as raw filter text after AND.
			if (extraCondi != null && extraCondi != string.Empty)
				condiString += " AND " + extraCondi; 
			return loanMastDB.getLastIntUptoDate(condiString);
		}

		public string getIntRcptDate(string acheadId,string acSubId,string extraCondi)
		{
			InterestDB loanMastDB = new InterestDB();
			// Only rows with a credit count, so the result comes from interest receipts alone.
			string condiString = "Cr > 0 AND ElementID ='#INT-NORMAL' AND AcHeadId ='" +  acheadId + "' AND AcSubId ='"+ acSubId +"'";
			if (extraCondi != null && extraCondi != string.Empty)
				condiString += " AND " + extraCondi; 
			return loanMastDB.getIntRcptDate(condiString);
		}

		public decimal getTotReceivedNormalIntAmount(string acheadId,string acSubId,string extraCondi)
		{
			InterestDB loanMastDB = new InterestDB();
			// No date bound here, so the total spans every matching row unless extraCondi adds
			// one.
			string condiString = "ElementID ='#INT-NORMAL' AND AcHeadId ='" +  acheadId + "' AND AcSubId ='"+ acSubId +"'";
			if (extraCondi != null && extraCondi != string.Empty)
				condiString += " AND " + extraCondi; 
			return loanMastDB.getTotReceivedIntAmount(condiString);
		}

        public DataSet getLoanInterestTransaction(string paraCondition)
        {
            InterestDB loanMastDB = new InterestDB();
            return loanMastDB.getLoanInterestTransaction(paraCondition);
        }

        public DataSet getLoanOtherInterestTransaction(string paraCondition)
        {
            InterestDB loanMastDB = new InterestDB();
            return loanMastDB.getLoanOtherInterestTransaction(paraCondition);
        }

        public decimal getNormalIntRate(string acmastID, string asonDate)
        {
            InterestDB loanMastDB = new InterestDB();
            // Rate for the #INT-NORMAL element as of asonDate.
            return loanMastDB.getIntRate(acmastID, "#INT-NORMAL", asonDate);
        }

        public DataSet getLoanRebateAccountWiseSummerisedIntDrCrList(string filterCondiString)
        {
            // Appended with a leading AND to the caller's filter, so only rebate rows are listed.
            filterCondiString += " AND VoLoanDetInt.ElementID ='#INT-REBATE'";
            InterestDB loanMastDB = new InterestDB();
            return loanMastDB.getLoanRebateAccountWiseSummerisedIntDrCrList(filterCondiString);
        }

        public DataSet getLoanRebateAccountWiseDetailedIntDrCrList(string filterCondiString)
        {
            filterCondiString += " AND VoLoanDetInt.ElementID ='#INT-REBATE'";
            InterestDB loanMastDB = new InterestDB();
            return loanMastDB.getLoanRebateAccountWiseDetailedIntDrCrList(filterCondiString);
        }

        /// <summary>
        /// Gets the op receivable int.
        /// </summary>
        /// <param name="acheadId">The acheadId.</param>
        /// <param name="acsubid">The acsubid.</param>
        public decimal getOpReceivableInt(string acheadId, string acsubid)
        {
            // Limited to #INT-NORMAL rows of the given head and sub-account.
            string condiString = "AcHeadId ='" + acheadId + "' AND AcSubId ='" + acsubid + "' AND ElementID = '#INT-NORMAL'";
            InterestDB loanDB = new InterestDB();
            return loanDB.getOpReceivableInt(condiString); 
        }
            
    }
}
