/*
 * Adds nothing to LoanAct and inherits every property and field unchanged.
 */
namespace Loan.Model
{
    public class LoanBorrowingAct : LoanAct
    {
        public LoanBorrowingAct(): base(){}
    }
}
