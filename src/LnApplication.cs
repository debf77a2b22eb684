/*
 * Passes an account id and a date string to LnApplicationDB and returns the DataSet it produces,
 * without processing it.
 */
using System.Data;
using Common;
using BusinessRules;
using SmUtils;


namespace Loan
{
    public class LnApplication
    {

        #region  ## Loan Ledger By AcMastId ##

        public DataSet getLoanApplicationDetailByAcMastId(string strAcMastID, string strDt)
        {
            Loan.DAL.LnApplicationDB objLnApplication = new Loan.DAL.LnApplicationDB();
            return objLnApplication.getLoanApplicationDetailByAcMastId(strAcMastID, strDt);
        }
        #endregion

    }
}
