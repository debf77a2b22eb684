using System.Data;
using Loan.DAL;
using Loan.DS;

namespace Loan
{
  /// <summary>
  /// Business-layer pass-through; every call builds a new DispTrackDB and returns its result
  /// unchanged.
  /// </summary>
  public class DispTrack
  {
    public DataSet getDispTrackByFactAcmastID(string acmastID)
    {

      DispTrackDB dispTrackDB = new DispTrackDB();
      return (dispTrackDB.getDispTrackByFactAcmastID(acmastID));

    }/* end of method getDispTrackByFactAcmastID */

    public decimal getTotFulFillAmount(string filterCondiString)
    {

      DispTrackDB dispTrackDB = new DispTrackDB();
      return (dispTrackDB.getTotFulFillAmount(filterCondiString));

    }/* end of method getTotFulFillAmount */

  }/* end of biz class DispTrack */
}
