using Loan.DS;
using DataAccess;
using Common;

namespace Loan.DAL
{
  public partial class DispTrackDB
  {

    #region Constructor
    /// <summary>
    /// Holds no state; each query method opens and disposes its own connection.
    /// </summary>
    public DispTrackDB()
    {
    }/* end of constructor */
    #endregion
  }/* end of class DispTrackDB */
}
