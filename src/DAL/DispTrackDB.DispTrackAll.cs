/*
 * Reads dispatch tracking rows from the DispTrackAll view. Each method opens its own connection
 * and returns either the rows for one account or a summed fulfilled amount.
 */
using Loan.DS;
using System;
using System.Data;
using DataAccess;
using Common;

namespace Loan.DAL
{


  public partial class DispTrackDB
  {
    public DataSet getDispTrackByFactAcmastID(string acmastID)
    {

      DataBase dataBase = new DataBase();

      using (IDbConnection dbConnection = dataBase.GetConnection())
      {
        // The account ID is inserted between quotes with each quote doubled, so a value like
        // O'Neil stays one literal; rows come back in SlNo order.
        string strSQL = "SELECT * FROM DispTrackAll " + Settings.dbNoLockString + " WHERE FactAcmastId  ='" + ((acmastID == null) ? null : acmastID.Replace("'", "''")) + "' ORDER BY SlNo";
        return (dataBase.ExecuteDataset(dbConnection, CommandType.Text, strSQL));
      }


    }/* end of method getDispTrackByFactAcmastID */

    public decimal getTotFulFillAmount(string filterCondiString)
    {
      DataBase dataBase = new DataBase();

      using (IDbConnection dbConnection = dataBase.GetConnection())
      {
        string strSQL = "SELECT SUM(FulFillAmt) AS FulFillAmt FROM DispTrackAll " + Settings.dbNoLockString + " WHERE " + filterCondiString;
       object returnValue = dataBase.ExecuteScalar(dbConnection, CommandType.Text, strSQL);
       // SUM over no matching rows gives SQL NULL, which maps to 0 here. Otherwise the scalar's
       // text is parsed back into a decimal.
       return (returnValue==DBNull.Value)?0:decimal.Parse(returnValue.ToString());
      }


    }




  }/* end of class DispTrackDB */
}
