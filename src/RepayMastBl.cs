using Loan.DAL;
using Loan.DS;
using Common;


namespace Loan
{
  public partial class RepayMast
  {
    /// <summary>
    /// Delegates to the data layer; returns true once the transaction commits and lets exceptions
    /// propagate.
    /// </summary>
    public bool post(RepayMastDS repayMastDS, EntryEnum entry)
    {

      RepayMastDB repayMastDB = new RepayMastDB();

      return (repayMastDB.post(repayMastDS, entry));

    }/* end of method post */

  }/* end of biz class RepayMast */
}
