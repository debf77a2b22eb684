using Loan.DAL;
using Loan.DS;
using Common;


namespace Loan
{
  public partial class RepayMast
  {
    public bool post(RepayMastDS repayMastDS, EntryEnum entry)
    {

      RepayMastDB repayMastDB = new RepayMastDB();

      return (repayMastDB.post(repayMastDS, entry));

    }/* end of method post */


    public void fillByID(RepayMastDS repayMastDS, string rPayMastID)
    {
      RepayMastDB repayMastDB = new RepayMastDB();
      repayMastDB.fillByID(repayMastDS, rPayMastID);

    }/* end of method fillByID */


    public void fillBylnAddsancMID(RepayMastDS repayMastDS, string lnmastID,string acmastID)
    {
      RepayMastDB repayMastDB = new RepayMastDB();
      repayMastDB.fillBylnAddsancMID(repayMastDS, lnmastID, acmastID);

    }/* end of method fillBylnAddsancMID */

  }/* end of biz class RepayMast */
}
