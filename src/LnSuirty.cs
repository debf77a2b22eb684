/*
 * Looks up loan liabilities and counts tied to surety holders. The two single-ID methods build a
 * SQL condition from the ID and query rows with a nonzero ledger balance through
 * getLoanSurityHolderLiabiltyBalanceStatusByCondi. They then run fillLoanStatus with interest
 * processing on up to the status date. The non-member variant queries LoanStatusDB directly and
 * fills the result the same way. The other lookups and both count methods pass their arguments
 * straight to the data layer.
 */
using System;

using Loan.DAL;
using System.Data;
using BusinessRules;

namespace Loan
{
    public class LnSuirty
    {
        public DataSet getLoanSurityHolderLiabiltyBalanceStatusByCondi(string paraCondition, string paraStatusUpToDate, string paraBalCondi, string paraOrderCondition, string yrStartDt)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getLoanSurityHolderLiabiltyBalanceStatusByCondi(paraCondition, paraStatusUpToDate, paraBalCondi, paraOrderCondition, yrStartDt);
        }

        public DataSet getSurityLiabilityByPartyMastID(string partymastID, string statusUpToDate, string strLocId, string yrStartDt, string bookBeginDT) {
         
            // Single quotes in the ID are doubled and a null ID becomes empty, so ab'c yields
            // PartyMastId ='ab''c'. The balance filter drops zero-balance rows, and 1=1 is passed
            // as the order argument.
            DataSet liabilityds = getLoanSurityHolderLiabiltyBalanceStatusByCondi("SurityWithBaseLoan.PartyMastId ='" + (partymastID ?? String.Empty).Replace("'", "''") + "'", statusUpToDate, "LEDGBALANCE.BAL <> 0","1=1", yrStartDt);

            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            // Interest processing is on and both dates equal statusUpToDate, the same config the
            // other two liability methods build.
            lnStatusConfig.processInterest = true;

            lnStatusConfig.lnStatusUpToDate = statusUpToDate;
            lnStatusConfig.lnIntUpToDate = statusUpToDate;
           
            LnStatus lnStatus = new LnStatus();
            lnStatus.fillLoanStatus(liabilityds, lnStatusConfig, strLocId, bookBeginDT);

            return liabilityds;  
        }

        public DataSet getLoanSurityHolderNonMemLiabiltyBalanceStatusByCondi(string filterString, string dt, string filterBalCondi, string orderString, string strLocID, string yrStartDt, string bookBeginDT)
        {
            LoanStatusDB loanStatusDB = new LoanStatusDB();
            // Here the balance and order conditions come from the caller, whereas the ID-based
            // methods fix them.
            DataSet liabilityStatusds = loanStatusDB.getLoanSurityHolderNonMemLiabiltyBalanceStatusByCondi(filterString, dt, filterBalCondi, orderString, yrStartDt);
            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            lnStatusConfig.processInterest = true;

            lnStatusConfig.lnStatusUpToDate = dt;
            lnStatusConfig.lnIntUpToDate = dt;
           
            LnStatus lnStatus = new LnStatus();
            lnStatus.fillLoanStatus(liabilityStatusds, lnStatusConfig, strLocID, bookBeginDT);

            return liabilityStatusds;
        }

        public DataSet getNonLoanSurityHolderBalanceStatusByCondi(string filterString, string dt, string filterBalCondi, string orderString, string yrStartDt) {

            LoanStatusDB loanStatusDB = new LoanStatusDB();
            return loanStatusDB.getNonLoanSurityHolderBalanceStatusByCondi(filterString, dt, filterBalCondi, orderString, yrStartDt);
        }

        public DataSet getSurityLiabilityByMemID(string paraMemID, string statusUpToDate, string strLocID, string yrStartDt, string bookBeginDT)
        {

            // Same query as the party ID version but filtered on AcSubID, with the same quote
            // doubling and null handling.
            DataSet liabilityds = getLoanSurityHolderLiabiltyBalanceStatusByCondi("SurityWithBaseLoan.AcSubID ='" + (paraMemID ?? String.Empty).Replace("'", "''") + "'", statusUpToDate, "LEDGBALANCE.BAL <> 0","1=1", yrStartDt);

            LnStatusConfig lnStatusConfig = new LnStatusConfig();
            lnStatusConfig.processInterest = true;

            lnStatusConfig.lnStatusUpToDate = statusUpToDate;
            lnStatusConfig.lnIntUpToDate = statusUpToDate;
           
            LnStatus lnStatus = new LnStatus();

            lnStatus.fillLoanStatus(liabilityds, lnStatusConfig, strLocID, bookBeginDT);

            return liabilityds;  
        }

        public int getSurityCount(string strAcmastIdSurity, string strAcmastId) {
            LoanMastDB loanMastDB = new LoanMastDB();
           return  loanMastDB.getSurityCount(strAcmastIdSurity, strAcmastId);
        }

        public int getSurityMemberCount(string strAcmastIdSurity, string strAcmastId)
        {
            LoanMastDB loanMastDB = new LoanMastDB();
            SubAccount objSubAccount = new SubAccount();
            // The surety account ID is first turned into its party ID, so this counts by party;
            // getSurityCount passes the account ID through unchanged.
            string strAcmastIdSurityPartyMastid = objSubAccount.getPartyMastID(strAcmastIdSurity);
            return loanMastDB.getSurityMemberCount(strAcmastIdSurityPartyMastid, strAcmastId);
        }
    }
}
