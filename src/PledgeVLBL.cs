/*
 * Report methods for loans pledged against VL securities, combining LoanMastDB and LoanStatusDB.
 * The issue and received lists narrow the caller's transaction condition to principal entries of
 * #LNISSUE or #LNRECEIPT vouchers. They then fill one DataSet in order: loan master list, VL
 * pledge details, then transactions. The balance register is delegated to LoanStatusDB, with a
 * default LnStatusConfig when none is given.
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
    public class PledgeVLBL
    {
        public DataSet vlIssueList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // The fragment's leading AND joins it onto the caller's condition, and the same string
            // goes to all three fills.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNISSUE' AND ElementID ='#PRINCIPLE'"; ;
            DataSet dsIssueList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB();
            // All fills share one DataSet. paraBalCondi and yrStartDt are passed only to this
            // first call.
            dbLoan.fillLnMastTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString, yrStartDt);
            itdbLoanStatus.fillPledgeVLTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsIssueList;
        }
        public DataSet vlReceivedList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Only #LNRECEIPT principal entries are listed; #ACCLOSE vouchers are not added.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNRECEIPT' AND ElementID ='#PRINCIPLE'"; ;
            DataSet dsReceivedList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB();
            dbLoan.fillLnMastTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString, yrStartDt);
            itdbLoanStatus.fillPledgeVLTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsReceivedList;
        }
        public DataSet vlBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Supplies a default LnStatusConfig when the caller has none.
            LnStatusConfig itLnStatus = new LnStatusConfig();
            return vlBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, itLnStatus, yrStartDt);
        }

        public DataSet vlBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB dbLoan = new LoanStatusDB();
            return dbLoan.vlBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, lnStatusConfig, yrStartDt);
        }
    }
}
