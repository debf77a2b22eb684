/*
 * Report methods for loans pledged against other securities, combining LoanMastDB and
 * LoanStatusDB. The issue and received lists narrow the caller's transaction condition to
 * principal entries of #LNISSUE or #LNRECEIPT vouchers. They then fill one DataSet in order: loan
 * master list, pledge details, then transactions. The balance register goes to LoanStatusDB, with
 * a default LnStatusConfig when none is given.
 */
using System.Data;
using Loan;
using Loan.DAL;
using BusinessRules;
using Common;
using DataAccess;
using Loan.DAL;

namespace Loan
{
public class PledgeOthrBL
{
        public DataSet nscIssueList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // The fragment is joined onto the caller's condition with a leading AND. The same
            // narrowed string then feeds all three fills.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNISSUE' AND ElementID ='#PRINCIPLE'"; ;
            DataSet dsIssueList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB();
            // The same DataSet is passed to every fill. paraBalCondi and yrStartDt are used only
            // by this first call.
            dbLoan.fillLnMastTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString, yrStartDt);
            itdbLoanStatus.fillPledgeOthrTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsIssueList;
        }
        public DataSet nscReceivedList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Receipts are limited to #LNRECEIPT principal entries; #ACCLOSE vouchers are not
            // included.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNRECEIPT' AND ElementID ='#PRINCIPLE'"; ;
            DataSet dsReceivedList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB();
            dbLoan.fillLnMastTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString, yrStartDt);
            itdbLoanStatus.fillPledgeOthrTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsReceivedList;
        }
        public DataSet nscBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Uses a default-constructed LnStatusConfig; the overload below accepts a specific
            // one.
            LnStatusConfig itLnStatus = new LnStatusConfig();
            return nscBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, itLnStatus, yrStartDt);
        }

        public DataSet nscBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB dbLoan = new LoanStatusDB();
            return dbLoan.nscBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, lnStatusConfig, yrStartDt);
        }

}
}
