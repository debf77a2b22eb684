/*
 * Report methods for loans pledged against land, combining LoanMastDB and LoanStatusDB. The issue
 * and received lists narrow the caller's transaction condition to principal entries of one voucher
 * type. They then pass one DataSet through three fills: the loan master list, the land pledge
 * details, then the transactions. The balance register is delegated to LoanStatusDB, with a
 * default LnStatusConfig when the caller gives none.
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
    public class PledgeLandBL
    {
        public DataSet pledgeLandLnIssueList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // The fragment has a leading AND, so it is joined onto the caller's condition. The
            // narrowed string is shared by all three fills below.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNISSUE' AND ElementID ='#PRINCIPLE'"; ;
            DataSet dsIssueList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB(); 
            // Each fill receives the same DataSet. paraBalCondi and yrStartDt reach only this
            // call.
            dbLoan.fillLnMastTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString,yrStartDt); 
            itdbLoanStatus.fillPledgeLandTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsIssueList;
        }
        public DataSet pledgeLandLnReceivedList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Only #LNRECEIPT vouchers are taken here; #ACCLOSE entries are not added as they are
            // in the gold received list.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNRECEIPT' AND ElementID ='#PRINCIPLE'"; ;
            DataSet dsReceivedList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB(); 
            dbLoan.fillLnMastTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString,yrStartDt); 
            itdbLoanStatus.fillPledgeLandTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsReceivedList;
        }
        public DataSet landPledgeLnBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Builds a default LnStatusConfig for callers that do not supply one.
            LnStatusConfig itLnStatus = new LnStatusConfig();   
            return landPledgeLnBalanceRegister(paraCondi, paraBalCondi,paraClBalDate, paraOrderString, itLnStatus, yrStartDt);
        }

        public DataSet landPledgeLnBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB dbLoan = new LoanStatusDB();
            return dbLoan.landPledgeLnBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, lnStatusConfig, yrStartDt);
        }
    }
}
