/*
 * Report methods for loans pledged against salary, combining LoanMastDB and LoanStatusDB. The
 * issue and received lists narrow the caller's transaction condition to principal entries of
 * #LNISSUE or #LNRECEIPT vouchers. They then fill one DataSet in order: loan master list, salary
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
public class PledgeSalaryBL
{
        public DataSet pledgeSalaryLnIssueList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Joined onto the caller's condition with a leading AND; the narrowed string is then
            // shared by all three fills.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNISSUE' AND ElementID ='#PRINCIPLE'";
            DataSet dsIssueList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB();
            // Every fill receives the same DataSet. paraBalCondi and yrStartDt reach only this
            // first call.
            dbLoan.fillLnMastTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString, yrStartDt);
            itdbLoanStatus.fillPledgeSalaryTranList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsIssueList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsIssueList;
        }
        public DataSet pledgeSalaryLnReceivedList(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Only #LNRECEIPT principal entries are listed; #ACCLOSE vouchers are not included
            // here.
            paraTranCondi += " AND VoLoanDetAll.VoTrTypeId ='#LNRECEIPT' AND ElementID ='#PRINCIPLE'";
            DataSet dsReceivedList = new DataSet();
            LoanMastDB dbLoan = new LoanMastDB();
            LoanStatusDB itdbLoanStatus = new LoanStatusDB();
            dbLoan.fillLnMastTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraBalCondi, paraClBalDate, paraOrderString, yrStartDt);
            itdbLoanStatus.fillPledgeSalaryTranList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            dbLoan.fillTransactionList(dsReceivedList, paraCondi, paraTranCondi, paraDtCondi, paraClBalDate, paraOrderString);
            return dsReceivedList;
        }
        public DataSet salaryPledgeLnBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt)
        {
            // Builds a default LnStatusConfig; the overload below takes a specific one.
            LnStatusConfig itLnStatus = new LnStatusConfig();
            return salaryPledgeLnBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, itLnStatus, yrStartDt);
        }

        public DataSet salaryPledgeLnBalanceRegister(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, LnStatusConfig lnStatusConfig, string yrStartDt)
        {
            LoanStatusDB dbLoan = new LoanStatusDB();
            return dbLoan.salaryPledgeLnBalanceRegister(paraCondi, paraBalCondi, paraClBalDate, paraOrderString, lnStatusConfig, yrStartDt);
        }
}
}
