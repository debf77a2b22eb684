/*
 * Builds loan status DataSets for reports. Each public method fetches rows through a data-access
 * class, then hands that same DataSet to fillLoanStatus with an LnStatusConfig, which adds status
 * columns in place. Charge credit lookups pass straight through to LoanStatusDB.
 */
using System.Data;
using BusinessRules;
using Common;
using Loan.DAL;


namespace Loan
{
    //Loan Status Base is the base class
    public abstract partial class LnStatusBase 
    {
        public DataSet getLoanStatusWithPartyMemByCondi(string filterCondiString, string balCondiString, string statusDate, string orderString, LnStatusConfig lnStatusConfig, string strLocID, string yrStartDt, string bookBeginDT)
        {
            LoanMast loanMast = new LoanMast();

            DataSet dataSetLnStatus = loanMast.getLoanMastStatusByCondi(filterCondiString, balCondiString, statusDate, orderString, lnStatusConfig, yrStartDt);

            // Runs with the caller's config before party members are added, so both steps work on
            // the one DataSet that is returned.
            fillLoanStatus(dataSetLnStatus, lnStatusConfig, strLocID, bookBeginDT);

            loanMast.fillLoanPartyMemByCondi(dataSetLnStatus, filterCondiString, orderString);
      
            return dataSetLnStatus;
        }

        public decimal getLoanChargesCr(string acsubID)
        {
            // A null extra filter leaves the account ID as the only constraint on the lookup.
            return getLoanChargesCr(acsubID, null);
        }

        public decimal getLoanChargesCr(string acsubID, string extrafilterstring)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanChargesCr(acsubID, extrafilterstring);
        }

        public DataSet getLoanStatementStatus(string filterstring, string strFromDt, string strToDt, string strLocID, string strOdSlabId, string yrStartDt, string bookBeginDT)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            DataSet ds = loanStatusDB.getLoanStatementBalStatus(filterstring, strFromDt, strToDt, strLocID, yrStartDt);

            // Interest is not processed here and lnIntUpToDate stays null; only the status date
            // and the OD period slab are set.
            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            lnStatusConfig.processInterest = false;
            lnStatusConfig.lnStatusUpToDate = strToDt;
            lnStatusConfig.showLnODPeriodSlab = true;
            PrdSlabTr prdSlabTr = new PrdSlabTr();
            lnStatusConfig.prdSlabTrID = strOdSlabId;

            LnStatus lnStatus = new LnStatus();
            lnStatus.fillLoanStatus(ds, lnStatusConfig, strLocID, bookBeginDT);

            return ds;
        }
 
    }
}
