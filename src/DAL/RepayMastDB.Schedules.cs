/*
 * Builds SQL text for repayment masters (RPayMast) and schedule detail rows (RPayDet, RPayDetAll),
 * runs it through the DataBase helper, and returns DataSets, scalar totals, dates or IDs. Single
 * IDs and dates go through escapeSql, which doubles quote marks so they stay inside their quoted
 * literal. Arguments named as filter, condition or order strings are appended as raw SQL, so they
 * must already be valid clauses. Each reading method creates its own DataBase and connection and
 * closes it with using. Only post writes: it runs four DataBase steps inside one transaction that
 * is committed only after all of them return.
 */
using Loan.DS;
using System;
using System.Data;
using DataAccess;
using Common;

namespace Loan.DAL
{
  public partial class RepayMastDB
  {
    /// <summary>
    /// Doubles every single quote, for example ab'c becomes ab''c, so the value cannot end the
    /// quoted literal it is placed in. A null value stays null and concatenates as empty text.
    /// </summary>
    private static string escapeSql(string value)
    {
      return (value == null) ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Saves the dataset's RPayMast table with RPayMastId as key. It returns true once the commit
    /// succeeds, and any exception is rethrown to the caller.
    /// </summary>
    public bool post(global::Loan.DS.RepayMastDS repayMastDS, EntryEnum entry)
    {
      DataBase dataBase = new DataBase();
      // Declared outside the try so the finally block can dispose it. It is still null if
      // GetConnection or BeginTransaction throws.
      System.Data.IDbTransaction dbTransaction = null;
      try
      {
        using (System.Data.IDbConnection dbConnection = dataBase.GetConnection())
        {
          // TrackUpdate, UpdateDataset and UpdateDataForHO all receive this same transaction, so
          // their writes are committed together. prepareDsForUpdation runs first and is not given
          // the transaction.
          dbTransaction = dbConnection.BeginTransaction(IsolationLevel.ReadCommitted);
          dataBase.prepareDsForUpdation(repayMastDS, "RPayMast", entry);
          dataBase.TrackUpdate(repayMastDS, entry, dbTransaction, "RPayMast", "RPayMastId");
          dataBase.UpdateDataset(repayMastDS, entry, dbTransaction, "RPayMast", "RPayMastId");
          dataBase.UpdateDataForHO(repayMastDS, entry, dbTransaction, "RPayMast", "RPayMastId");
          // Commit is reached only when all four steps return, so an exception from any of them
          // leaves this transaction uncommitted.
          dbTransaction.Commit();
          return (true);
        }
      }
      catch (Exception exception)
      {
        throw (exception);
      }
      finally
      {
        // The transaction is disposed whether or not it was committed. Disposal happens after the
        // using block has already closed the connection.
        if (dbTransaction != null)
        {
          dbTransaction.Dispose();
        }
      }


    }/* end of post */



    public void fillByID(global::Loan.DS.RepayMastDS repayMastDS, string rpayMastID)
    {

      DataBase dataBase = new DataBase();

      using (IDbConnection dbConnection = dataBase.GetConnection())
      {

        // Loads the master row whose RPayMastID column matches rpayMastID into repayMastDS through
        // the DataBase helper.
        dataBase.FillDatasetByID(repayMastDS, dbConnection, "RPayMastID", rpayMastID);

      }


    }/* end of method fillByID */


    /// <summary>
    /// Fills two tables of the same dataset, RpayMast and then RpayDet, with rows for one
    /// LnAddsancMID and account. Rows where r is 5 are excluded, and both tables are ordered by
    /// SlNo.
    /// </summary>
    public void fillBylnAddsancMID(RepayMastDS repayMastDS, string lnAddsancMID, string acmastID)
    {

      DataBase dataBase = new DataBase();
      // Only the command text is built here, and no connection is opened in this method.
      // FillDataSetByIDWithBlank receives the command, the target table name and the LnAddsancMID
      // key.
      string cmdText = "SELECT * FROM Rpaymast " + Settings.dbNoLockString + " WHERE LnAddsancMID = '" + escapeSql(lnAddsancMID) + "' AND r<>5 AND AcmastId ='" + escapeSql(acmastID) + "' order by SlNo ";
      IDbCommand dbCommand = dataBase.getSqlStringCommand(cmdText);
      dataBase.FillDataSetByIDWithBlank(dbCommand, repayMastDS, "RpayMast", "LnAddsancMID", lnAddsancMID);

      // The detail query reuses the exact filter of the master query, so both tables describe the
      // same LnAddsancMID and account.
      cmdText = "SELECT * FROM Rpaydet " + Settings.dbNoLockString + " WHERE LnAddsancMID = '" + escapeSql(lnAddsancMID) + "' AND r<>5 AND AcmastId ='" + escapeSql(acmastID) + "' order by SlNo ";
      dbCommand = dataBase.getSqlStringCommand(cmdText);
      dataBase.FillDataSetByIDWithBlank(dbCommand, repayMastDS, "RpayDet", "LnAddsancMID", lnAddsancMID);


    }/* end of method fillBylnAddsancMID */

    /// <summary>
    /// Returns the RPayMast row with this ID, but only where R is 0. Any other R value gives an
    /// empty table.
    /// </summary>
    public DataSet getentityproperty(string rPayMastID)
    {
      string strSQL = "SELECT RPayMast.* FROM RPayMast " + Settings.dbNoLockString +
                      " WHERE RPayMast.R = 0 AND RPayMast.RPayMastId ='" + escapeSql(rPayMastID) + "'";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    }/* end of method getentityproperty */
   
           
    public DataSet getRepayMastList(string filterCondiString)
    {
      // The filter is joined after "R = 0 AND", so it must be a complete boolean expression. An
      // empty filter leaves "AND ORDER BY" and the query fails.
      string strSQL = "SELECT RPayMast.* FROM RPayMast " + Settings.dbNoLockString + " WHERE R = 0 AND " + filterCondiString + " ORDER BY TNO" ;
      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    }/* end of method getRepayMastList */


    /// <summary>
    /// Lists masters joined to LoanViewAll for account name and number, newest TNO first. Masters
    /// without a matching LoanViewAll row are dropped by the inner join.
    /// </summary>
    public DataSet getRepayMastListByCondi(string filterCondiString)
    {
      string strSQL = "SELECT  RPayMast.RPayMastID,LoanViewAll.AcParentName, LoanViewAll.Account,RPayMast.RPayAmt, RPayMast.FirstDt ,RPayMast.AcmastId  FROM RPayMast "
                         + Settings.dbNoLockString +
                       " INNER JOIN  LoanViewAll "
                          + Settings.dbNoLockString +
                       " ON RPayMast.AcmastId = dbo.LoanViewAll.AcMastId  WHERE RPayMast.R = 0 AND " + filterCondiString + " ORDER BY TNO DESC";

      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }
    }



    /// <summary>
    /// Sums Amount over RPayDet rows with R = 0 for the account. It returns 0 when no row matches,
    /// because the SUM is then NULL.
    /// </summary>
    public decimal getRepayAmount(string paraAcmastID,string lnAddsancMId)
    {
      string strSQL = "SELECT SUM(Amount) AS AMOUNT FROM RPayDet " + Settings.dbNoLockString +
                      " WHERE R = 0 AND AcmastID ='" + escapeSql(paraAcmastID) + "'";


      // A null or empty lnAddsancMId widens the total to every schedule row of the account instead
      // of a single LnAddsancMID.
      if(!string.IsNullOrEmpty(lnAddsancMId))
      {
        strSQL = strSQL + " AND LnAddsancMId ='" + escapeSql(lnAddsancMId) + "'";
      }


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        return (returnValue == DBNull.Value) ? 0 : decimal.Parse(returnValue.ToString());
      }

    }



    /// <summary>
    /// Returns one row per schedule date with principal, interest and EMI totals for the account
    /// within the date range.
    /// </summary>
    public DataSet getRepayDetList(string paraAcmastID,string fdate,string tdate)
    {
      string strSQL = "SELECT Dt,SUM(Amount) As Amount, Sum(IntAmt) As IntAmt, SUM(EmiAmt) As EmiAmt ,AcmastId FROM " +
                        "RPayDet " + Settings.dbNoLockString +
                        " WHERE R = 0 AND AcmastID ='" + escapeSql(paraAcmastID) + "'";

      // The lower date bound is always applied after Utility.CleanDate. The upper bound below is
      // optional.
      strSQL = strSQL + " and dt >='" + escapeSql(Utility.CleanDate(fdate)) + "'";
      if (!string.IsNullOrEmpty(tdate))
      {
        strSQL = strSQL + " and dt <='" + escapeSql(Utility.CleanDate(tdate)) + "'";
      }

      // HAVING drops dates whose principal total is not above zero. For example, rows of 500 and 0
      // on one date give one row of 500, while a date with only 0 is left out.
      strSQL = strSQL + " GROUP BY ACMASTID,DT HAVING SUM(AMOUNT) > 0 ORDER BY Dt";

      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    }




     



    /// <summary>
    /// Returns the Amount of the RPayDet row whose FromDt is the latest one on or before paraDate.
    /// It returns 0 when none exists.
    /// </summary>
    public decimal getRepayLimitAmount(string paraAcmastID,string paraDate)
    {
      // paraDate is used as given, without Utility.CleanDate, so it must already be in the
      // database's date text format.
      string strSQL = "SELECT TOP 1 Amount FROM RPayDet " + Settings.dbNoLockString +
                      " WHERE R = 0 AND AcmastID = '" + escapeSql(paraAcmastID) + "' AND FromDt <='" + escapeSql(paraDate) + "' ORDER BY FromDt DESC";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        return ((returnValue != null) && (returnValue != DBNull.Value)) ? decimal.Parse(returnValue.ToString()) :  0;
      }

    }




    /// <summary>
    /// Groups RPayDetAll rows by account and date with the caller's condition, keeping only groups
    /// whose principal sum is above zero.
    /// </summary>
    public DataSet getRpaySheduleByCondi(string paraCondition,string paraOrderCondition)
    {
      string strSQL = "SELECT AcmastId, Dt,SUM(AMOUNT) AS AMOUNT, SUM(INTAMT) AS INTAMT , SUM(TotRPayAmt) AS TotRPayAmt  FROM RPayDetAll " + Settings.dbNoLockString + " WHERE "+
                        paraCondition + " GROUP BY AcmastId,DT HAVING SUM(AMOUNT) > 0";

      // A null or empty order string falls back to date order. Otherwise the caller's text follows
      // ORDER BY verbatim.
      if ((paraOrderCondition == null) || (paraOrderCondition == string.Empty))
      {
        strSQL = strSQL + " ORDER BY Dt ";
      }
      else
      {
        strSQL = strSQL + " ORDER BY " + paraOrderCondition; ;
      }

      DataBase dataBase = new DataBase();

      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    }



    /// <summary>
    /// Joins loan account details to each RPayDetAll schedule row for the caller's condition, for
    /// listing repayment schedules with customer contact data.
    /// </summary>
    public DataSet getLnRepaySheduleQuery(string condiString,string dtCondiString,string orderString)
    {
      if (string.IsNullOrEmpty(orderString))
      {
        // The default order groups rows by branch prefix and print order, then by voucher number
        // parts, and lists schedule dates within each account.
        orderString = "LoanViewAll.BrPfix,LoanViewAll.PrintOrder,LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix,RPayDetAll.Dt";
      }

      string strSQL = "SELECT LoanViewAll.AcMastId, LoanViewAll.Account, LoanViewAll.AcParentId, LoanViewAll.Pfix, LoanViewAll.Pzero, LoanViewAll.Vcno, " +
                        "LoanViewAll.Sfix, LoanViewAll.Name, LoanViewAll.Prelation," +
                         "LoanViewAll.Pname, LoanViewAll.DoorNo, LoanViewAll.Add1, LoanViewAll.Add2, LoanViewAll.Add3,LoanViewAll.Post, LoanViewAll.PinCode, LoanViewAll.LocId, LoanViewAll.AcOpenDt," +
                        "LoanViewAll.MobileCode,LoanViewAll.MobileNo, LoanViewAll.ResPhoneCode, LoanViewAll.ResPhoneNo, LoanViewAll.OfficePhoneCode, LoanViewAll.OfficePhoneNo, LoanViewAll.salute, LoanViewAll.ShortAc, LoanViewAll.MemAcPfix, " +
                        "LoanViewAll.MemShortAc, LoanViewAll.AcParentName, LoanViewAll.AcPfix, LoanViewAll.AcParentNameK, LoanViewAll.PartyNo,LoanViewAll.BrPfix, LoanViewAll.BrName,LoanViewAll.LocId,LoanViewAll.PrintOrder, RPayDetAll.Dt,RPayDetAll.Amount, RPayDetAll.EmiAmt,RPayDetAll.IntAmt,RPayDetAll.TotRpayAmt " +
                        " FROM LoanViewAll " + Settings.dbNoLockString + " INNER JOIN RPayDetAll " + Settings.dbNoLockString +
                          " ON LoanViewAll.AcMastId = RPayDetAll.AcmastId " +
                          " WHERE " + condiString;

      // The marker text "#ALL" means no date condition is added. Any other value is appended as an
      // extra AND clause.
      if (dtCondiString != "#ALL")
      {
        strSQL = strSQL + " AND " + dtCondiString;
      }
      strSQL = strSQL + " ORDER BY " + orderString;


      DataBase dataBase = new DataBase();

      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    }





    /// <summary>
    /// Lists accounts whose scheduled repayment total differs from the sanctioned total
    /// (TotSancAmt). Accounts with no schedule rows take a total of 0 through ISNULL and appear
    /// whenever TotSancAmt is not 0.
    /// </summary>
    public DataSet getInsuffiecientRepaySheduleAcsForSancAmt(string paraCondiString)
    {
      // The CASE sums LimitCCLDetAll amounts when AcActId equals '#LCCL' and RPayDetAll amounts
      // otherwise. The same CASE is repeated in HAVING because SELECT aliases cannot be referenced
      // there.
      string strSQL = "SELECT LoanViewAll.AcPfix, LoanViewAll.Account, LoanViewAll.Name, LoanViewAll.TotSancAmt, " +
                        "(CASE WHEN LoanViewAll.AcActId = '#LCCL' THEN ISNULL(SUM(LimitCCLDetAll.Amount),0) else ISNULL(SUM(RPayDetAll.Amount),0) END) AS RepayAmount  FROM LoanViewAll " + Settings.dbNoLockString +
                        " LEFT OUTER JOIN  RPayDetAll " + Settings.dbNoLockString +
                        " ON LoanViewAll.AcMastId = RPayDetAll.AcmastId " +
                        "LEFT OUTER JOIN  LimitCCLDetAll " + Settings.dbNoLockString +
                        " ON LoanViewAll.AcMastId = LimitCCLDetAll.AcmastId " +
                        " WHERE " + paraCondiString +
                        " GROUP BY LoanViewAll.AcmastId,LoanViewAll.Account,LoanViewAll.Name,LoanViewAll.TotSancAmt,LoanViewAll.AcPfix,LoanViewAll.AcActId " +
                        " HAVING LoanViewAll.TotSancAmt <>  (CASE WHEN LoanViewAll.AcActId = '#LCCL' THEN ISNULL(SUM(LimitCCLDetAll.Amount),0) else ISNULL(SUM(RPayDetAll.Amount),0) END)";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    }



    /// <summary>
    /// Same comparison as the sanction version, but against the issued amount as of the current
    /// user date.
    /// </summary>
    public DataSet getInsuffiecientRepaySheduleAcsForIssueAmt(string paraCondiString)
    {
      // The user's current date is cleaned once and embedded in both calls to the database
      // function, named Settings.dbFuncPfix plus LnIssueAmt, so SELECT and HAVING use the same
      // date.
      string dbCleanDate = Utility.CleanDate(Settings.userInfo.today);

      string strSQL = "SELECT LoanViewAll.AcPfix, LoanViewAll.Account, LoanViewAll.Name, ISNULL(" + Settings.dbFuncPfix + "LnIssueAmt(LoanViewAll.AcmastId,'" + dbCleanDate + "'),0) AS LnIssueAmt, " +
                        "(CASE WHEN LoanViewAll.AcActId = '#LCCL' THEN  ISNULL(SUM(LimitCCLDetAll.Amount),0) else ISNULL(SUM(RPayDetAll.Amount),0) END) AS RepayAmount " +
                        " FROM LoanViewAll " + Settings.dbNoLockString +
                        " LEFT OUTER JOIN  RPayDetAll " + Settings.dbNoLockString +
                        " ON LoanViewAll.AcMastId = RPayDetAll.AcmastId " +
                        "LEFT OUTER JOIN  LimitCCLDetAll " + Settings.dbNoLockString +
                        " ON LoanViewAll.AcMastId = LimitCCLDetAll.AcmastId " +
                        " WHERE " + paraCondiString +
                        " GROUP BY LoanViewAll.AcmastId,LoanViewAll.Account,LoanViewAll.Name,LoanViewAll.SancAmt,LoanViewAll.AcPfix,LoanViewAll.AcActId "+
                        " HAVING ISNULL(" + Settings.dbFuncPfix + "LnIssueAmt(LoanViewAll.AcmastId,'" + dbCleanDate + "'),0) <>  (CASE WHEN LoanViewAll.AcActId = '#LCCL' THEN ISNULL(SUM(LimitCCLDetAll.Amount),0) ELSE ISNULL(SUM(RPayDetAll.Amount),0) END)";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    }

    /// <summary>
    /// Returns the latest schedule date that carries interest, as text. It returns an empty string
    /// when MAX yields NULL.
    /// </summary>
    public string getLastIntSheduleDate(string filterConditions)
    {
      string strSQL = "SELECT MAX(Dt) AS Dt FROM RPayDetAll " + Settings.dbNoLockString + " WHERE IntAmt <> 0 AND " + filterConditions;


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        return ((returnValue != null) && (returnValue != DBNull.Value)) ? returnValue.ToString() : string.Empty;
      }

    }



    /// <summary>
    /// Returns the latest schedule date with R and T both 0 for the account, as text.
    /// </summary>
    public string getLastDueDate(string acmastID)
    {
      string strSQL ="SELECT TOP 1 Dt FROM  RPayDet " + Settings.dbNoLockString +
                      " WHERE AcmastId = '" + escapeSql(acmastID) + "' AND R = 0 AND T = 0  ORDER BY Dt DESC";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        // Only null is checked. A NULL column value becomes an empty string through
        // DBNull.ToString.
        return (returnValue == null) ? string.Empty : returnValue.ToString();
      }

    }

    /// <summary>
    /// Same filter as getLastDueDate, but returns the date together with its Amount as a DataSet,
    /// so an empty table means no schedule.
    /// </summary>
    public DataSet getLastDueDateAmount(string acmastID)
    {
      string strSQL = "SELECT TOP 1 Dt,Amount FROM  RPayDet " + Settings.dbNoLockString +
                      " WHERE AcmastId = '" + escapeSql(acmastID) + "' AND R = 0 AND T = 0  ORDER BY Dt DESC";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    } 

    /// <summary>
    /// Mirror of getLastDueDateAmount with ascending order, giving the earliest schedule row
    /// instead of the latest.
    /// </summary>
    public DataSet getFirstDueDateAmount(string acmastID)
    {
      string strSQL = "SELECT TOP 1 Dt,Amount FROM  RPayDet " + Settings.dbNoLockString +
                      " WHERE AcmastId = '" + escapeSql(acmastID) + "' AND R = 0 AND T = 0  ORDER BY Dt ";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    } 
    public DataSet getTopIntAmtList(string acmastID,int topNo)
    {
      // topNo is an int, so it goes into TOP directly; the query returns the interest of the first
      // topNo schedule rows by date.
      string strSQL = "SELECT TOP "+topNo+" IntAmt FROM  RPayDet " + Settings.dbNoLockString +
                      " WHERE AcmastId = '" + escapeSql(acmastID) + "' AND R = 0 AND T = 0  ORDER BY Dt";


    DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    } 




    /// <summary>
    /// Returns each account's latest schedule date. The filter may use columns of RPayDetAll and
    /// LoanViewAll because both tables are joined before WHERE.
    /// </summary>
    public DataSet getLastDueDateList(string filterCondiString)
    {
      string strSQL = "SELECT RPayDetAll.AcMastId, MAX(RPayDetAll.Dt) AS LastDueDt FROM "+
                      " RPayDetAll  INNER JOIN LoanViewAll ON RPayDetAll.AcmastId = LoanViewAll.AcMastId " +
                      " WHERE " + filterCondiString + " GROUP BY RPayDetAll.AcmastId";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    } 





    /// <summary>
    /// Returns the newest master (by DT) that is active with R and T both 0, optionally limited to
    /// masters dated on or before the given date.
    /// </summary>
    public DataSet getLastRepaySheduleMast(string acmastID,string date)
    {
      string strSQL = "SELECT TOP 1 DT,RPAYMASTID,FIRSTDT,ENDDT,INTWLPRD,INTWLPRDTYPE FROM RPAYMAST  WHERE R = 0 AND T = 0 AND ACMASTID ='" + escapeSql(acmastID) + "'";

      // A null date skips the limit and returns the newest master overall. A non-null date is
      // cleaned before comparison.
      if (date != null)
      {
        date=Utility.CleanDate(date);
        strSQL = strSQL + " AND DT<='" + escapeSql(date) + "'";
      }

      strSQL = strSQL + " ORDER BY DT DESC";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    }

    /// <summary>
    /// Same selection as getLastRepaySheduleMast, returning only the ID, or an empty string when
    /// none matches. Changes to one query's filter should be made to both.
    /// </summary>
    public string getLastRepaySheduleMastId(string acmastID, string date)
    {
      string strSQL = "SELECT TOP 1 RPAYMASTID FROM RPAYMAST  WHERE R = 0 AND T = 0 AND ACMASTID ='" + escapeSql(acmastID) + "'";

      if (date != null)
      {
        date = Utility.CleanDate(date);
        strSQL = strSQL + " AND DT<='" + escapeSql(date) + "'";
      }

      strSQL = strSQL + " ORDER BY DT DESC";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        return ((returnValue != null) && (returnValue != DBNull.Value)) ? returnValue.ToString() : string.Empty;
      }

    }

    /// <summary>
    /// Sums EmiAmt for the account plus the caller's condition, which must be a complete
    /// expression. It returns 0 when nothing matches.
    /// </summary>
    public decimal getTotEMIAmount(string acmastID, string filterCondiString)
    {
      string strSQL = "SELECT SUM(EmiAmt) AS EmiAmt FROM RPayDetAll " + Settings.dbNoLockString + " WHERE AcmastId ='" + escapeSql(acmastID) + "' AND " + filterCondiString;


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        return ((returnValue != null) && (returnValue != DBNull.Value)) ? decimal.Parse(returnValue.ToString()) : 0;
      }
    } 


    public decimal getTotInstlAmount(string acmastID, string filterCondiString)
    {
      // Each row contributes principal plus interest. A row where either column is NULL yields
      // NULL and is skipped by SUM.
      string strSQL = "SELECT SUM(Amount + IntAmt) AS TotInstlAmount FROM RPayDetAll " + Settings.dbNoLockString + " WHERE AcmastId ='" + escapeSql(acmastID) + "' AND " + filterCondiString;

      
      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        return ((returnValue != null) && (returnValue != DBNull.Value)) ? decimal.Parse(returnValue.ToString()) : 0;
      }
      
    }

    /// <summary>
    /// Latest date among all RPayDetAll rows of the account, with no R or T filter, or an empty
    /// string when there is none.
    /// </summary>
    public string getLastRepaySheduleDate(string acmastID)
    {
      string strSQL = "SELECT TOP 1 Dt FROM RPayDetAll " + Settings.dbNoLockString + " WHERE AcmastId ='" + escapeSql(acmastID) + "' ORDER BY Dt DESC";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        return ((returnValue != null) && (returnValue != DBNull.Value)) ? returnValue.ToString() : string.Empty;
      }


    }

    /// <summary>
    /// Returns the per-instalment amount of one master: EmiAmt for RpayType 1 or 2, IntwlAmt for
    /// other types. It returns 0 when the master is not found.
    /// </summary>
    public decimal getInstallmentOrEMIAmount(string rpayMastID)
    {
      decimal totalInstallmentAmount = 0;

      string strSQL = "SELECT  IntwlAmt, EmiAmt,RpayType FROM RPayMast " + Settings.dbNoLockString+"WHERE RPayMastID = '" + escapeSql(rpayMastID) + "'";


      DataBase dataBase = new DataBase();
      DataSet returnDataSet = null;

      using (IDbConnection connection = dataBase.GetConnection())
      {
        returnDataSet = dataBase.ExecuteDataset(connection, CommandType.Text, strSQL);
      }

      // Only the first row is read. The DataSet is filled and the connection closed before the row
      // is examined.
      if ((returnDataSet != null) && (returnDataSet.Tables[0].Rows.Count != 0))
      {
        int rpayType = int.Parse(returnDataSet.Tables[0].Rows[0]["RpayType"].ToString());
        if ((rpayType == 1) || (rpayType == 2))
        {
          totalInstallmentAmount = decimal.Parse(returnDataSet.Tables[0].Rows[0]["EmiAmt"].ToString());
        }
        else
        {
          totalInstallmentAmount = decimal.Parse(returnDataSet.Tables[0].Rows[0]["IntwlAmt"].ToString());
        }

      }

      return (totalInstallmentAmount);

    }

    /// <summary>
    /// Returns NoOfInstment of the master, or 0 when the row or value is missing.
    /// </summary>
    public int getTotInstallments(string rpayMastID)
    {
      string strSQL = "SELECT  NoOfInstment FROM RPayMast " + Settings.dbNoLockString + "WHERE RPayMastID = '" + escapeSql(rpayMastID) + "'";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        return (returnValue != null) && (returnValue != DBNull.Value) ? int.Parse(returnValue.ToString()) : 0;
      }



    }

    /// <summary>
    /// True when at least one active master of the account (R and T both 0) has EmiAmt above zero.
    /// </summary>
    public bool isEMIRepayType(string acmastID)
    {
      string strSQL = "SELECT COUNT(EmiAmt) AS EMICOUNT  FROM  RPayMast "+Settings.dbNoLockString+" WHERE R = 0 AND T = 0 AND AcmastId ='"+
                                  escapeSql(acmastID) + "' AND EmiAmt > 0";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue = dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        // COUNT always returns a number, 0 when nothing matches, so the result reduces to count
        // not equal to 0.
        return (returnValue != null && int.Parse(returnValue.ToString()) != 0) ? true : false;
      }

    }

    /// <summary>
    /// Returns the earliest schedule date strictly after the given date as the raw scalar. When no
    /// later date exists, MIN yields SQL NULL and no conversion is done here.
    /// </summary>
    public object getNextRepaySheduleDate(string acmastId, string date)
    {
      string strSQL = "SELECT MIN(dt) AS Date FROM RPayDetAll "+Settings.dbNoLockString+" WHERE AcmastId ='" + escapeSql(acmastId) + "' AND Dt >'" + escapeSql(date) + "'";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return (dataBase.ExecuteScalar(connection, CommandType.Text, strSQL));
      }

    }

    /// <summary>
    /// Latest IntFromDt among active masters of RpayType 1, or an empty string when MAX yields
    /// NULL.
    /// </summary>
    public string getEMIIntFromDt(string acmastID)
    {
      string strSQL = "select max(intfromdt) as IntFromDt from rpaymast where rpaytype = 1  AND Acmastid ='" + escapeSql(acmastID) + "' AND R = 0 AND T = 0";


      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
       object returnValue= dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
       return (returnValue != null) && (returnValue != DBNull.Value) ? returnValue.ToString() : string.Empty;
      }

    }


    /// <summary>
    /// Latest EffectDt of a renewal schedule row on or before the cleaned date. A NULL result
    /// reaches the caller as an empty string through DBNull.ToString.
    /// </summary>
    public string getLastRenewalDate(string acmastid,string date)
    {
      date=Utility.CleanDate(date);
      string strSQL = "select MAX(effectdt) as dt from rpaydetall where acmastid ='" + escapeSql(acmastid) + "' and IsRenewal = 1 and effectdt <='"+escapeSql(date)+"'";

      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        object returnValue=dataBase.ExecuteScalar(connection, CommandType.Text, strSQL);
        return (returnValue==null)?string.Empty:returnValue.ToString();
      }
    }



    /// <summary>
    /// Sums principal and interest for dates after fdate up to and including tdate, so a boundary
    /// date belongs only to the range that ends on it.
    /// </summary>
    public DataSet getTotAmountAndIntAmount(string acmastid,string fdate,string tdate)
    {
      fdate=Utility.CleanDate(fdate);
      tdate = Utility.CleanDate(tdate);

      string strSQL = "select SUM(amount) as amount,SUM(IntAmt) as IntAmt from rpaydetall " + Settings.dbNoLockString +
                       " where acmastid ='" + escapeSql(acmastid) + "' and  dt >'" + escapeSql(fdate) + "' AND DT <='" + escapeSql(tdate) + "'";

      DataBase dataBase = new DataBase();
      using (IDbConnection connection = dataBase.GetConnection())
      {
        return(dataBase.ExecuteDataset(connection, CommandType.Text, strSQL));
      }

    }



  }/* end of class RepayMastDB */
}
