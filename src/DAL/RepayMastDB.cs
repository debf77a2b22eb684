using Loan.DS;
using DataAccess;
using Common;

namespace Loan.DAL
{
  public partial class RepayMastDB
  {
    /// <summary>
    /// Holds no state; each method creates its own DataBase and connection.
    /// </summary>
    public RepayMastDB()
    {
    }/* end of constructor */
  }/* end of class RepayMastDB */
}
