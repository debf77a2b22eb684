/*
 * Loan calculations and schedule date lookups for the LoanXtn class. calculateEMI converts the
 * rate and the term to the same day-based unit, applies the equal-instalment formula, and rounds
 * any fractional result up to the next whole amount. The date lookups read the latest matching
 * RPayDetAll date through an IDataReader and close the reader before each return. They give null,
 * or 0 for the amount lookup, when no row or a NULL date comes back. getLastDueDateAmount passes
 * the date it finds to LoanRS.Instance.Inst_getLastDueDateAmount and parses the result.
 */
using System;
using System.Data;
using Loan;
using Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using ApplicationObject;
using DataAccess;
using SmUtils;
using BusinessRules;

namespace Loan
{
  public partial class LoanXtn
  {
     //NEW LOAN FUNCTION
    #region method calculateEMI
    public static decimal calculateEMI(decimal principalAmount, decimal rate, RateTypeEnum rateType, int term, TermEnum termType)
    {
      // Days per rate period: a yearly rate is split over 365 days and a monthly rate over 30.
      // Unknown types count as 1.
      int rateType365;
      if (rateType == RateTypeEnum.Yearly)
        rateType365 = 365;
      else if(rateType == RateTypeEnum.Monthly)
        rateType365 = 30;
      else if(rateType == RateTypeEnum.Daily)
        rateType365 = 1;
      else  rateType365 =1;
      
      // The term is turned into days with the same factors, so the exponent and the divided rate
      // share one unit.
      int termType365;
      if (termType == TermEnum.Years)
        termType365 = 365;
      else if(termType == TermEnum.Months)
        termType365 = 30;
      else if(termType == TermEnum.Days)
        termType365 = 1;
       else termType365 =1;
      

      // With rate r = rate / days / 100 per day and n = term days, the EMI is P·r·(1+r)^n /
      // ((1+r)^n − 1). For rate 0 it is simply P / n, which throws DivideByZeroException when the
      // term is 0.
      decimal emiAmount = rate == 0 ? principalAmount / (termType365 * term) : (principalAmount * rate / rateType365 / 100 * Convert.ToDecimal(System.Math.Pow(Convert.ToDouble(1 + ((rate / rateType365)/100)), (termType365 * term)))) /   ((Convert.ToDecimal(System.Math.Pow(Convert.ToDouble(1 + (rate / rateType365)/100), (termType365 * term)))) - 1);

      // Whole results are kept. Any fraction is rounded up: for rate 0, principal 1000 and 3
      // months, 1000/90 = 11.11, and 12.11 truncates to 12.
      if (System.Math.Round(emiAmount) == emiAmount)
      {
        return(System.Math.Round(emiAmount));
      }
      else
      {
        emiAmount = emiAmount + 1;
        return(System.Math.Truncate(emiAmount));
      }


    }
	  #endregion


    //LOAN REPAY SHEDULE FUNCTION
    #region method getLastIntSheduleDate
    public static DateTime? getLastIntSheduleDate(string acMastId)
    {
      string sqlCmd = "SELECT MAX(Dt) AS LastDt FROM RPayDetAll " + Settings.dbNoLockString + " WHERE IntAmt > 0 AND AcmastId = {0} GROUP BY AcmastId ";

      DataBase dataBase = new DataBase();
      Database database = dataBase.GetDatabase();

      // {0} has no quotes around it, so the text returned by Utility.dbNullCheck is inserted into
      // the SQL as-is.
      IDataReader returnReader = database.ExecuteReader(CommandType.Text, string.Format(sqlCmd, Utility.dbNullCheck(acMastId)));

      // GROUP BY returns no row when nothing matches, so both the no-row case and a NULL date give
      // null.
      if (returnReader.Read())
      {
        if (returnReader["LastDt"] == DBNull.Value)
        {
          returnReader.Close();
          return null;
        }
        else
        {
          string date = Utility.dbNullCheck(returnReader["LastDt"], QueryEnum.DateStr).ToString();
          returnReader.Close();
          return DateTime.Parse(date);
        }
      }
      else
      {
        returnReader.Close();
        return null;
      }

    }/* end of method getLastIntSheduleDate */
    #endregion

    #region method getLastDueDate
    public static DateTime? getLastDueDate(string acMastId)
    {
      string sqlCmd = "SELECT MAX(Dt) AS LastDt FROM RPayDetAll " + Settings.dbNoLockString + " WHERE Amount > 0 AND AcmastId = {0} GROUP BY AcmastId ";

      DataBase dataBase = new DataBase();
      Database database = dataBase.GetDatabase();

      IDataReader returnReader = database.ExecuteReader(CommandType.Text, string.Format(sqlCmd, Utility.dbNullCheck(acMastId)));

      if (returnReader.Read())
      {
        if (returnReader["LastDt"] == DBNull.Value)
        {
          returnReader.Close();
          return null;
        }
        else
        {
          string date = Utility.dbNullCheck(returnReader["LastDt"], QueryEnum.DateStr).ToString();
          returnReader.Close();
          return DateTime.Parse(date);
        }
      }
      else
      {
        returnReader.Close();
        return null;
      }

    }/* end of method getLastDueDate */
    #endregion

    #region method getLastDueRepaySchedule
    public static DateTime? getLastDueDate(string acMastId, DateTime date)
    {

      string sqlCmd = "SELECT MAX(Dt) AS LastDt FROM RPayDetAll WHERE Amount > 0 AND AcmastId = {0} AND Dt <= '{1}' GROUP BY AcmastId ";
      DataBase dataBase = new DataBase();
      Database database = dataBase.GetDatabase();

      // The date is formatted with Settings.queryDateFormat inside quotes and limits the search to
      // due dates on or before it.
      IDataReader returnReader = database.ExecuteReader(CommandType.Text, string.Format(sqlCmd, Utility.dbNullCheck(acMastId), date.ToString(Settings.queryDateFormat)));

      if (returnReader.Read())
      {
        if (returnReader["LastDt"] == DBNull.Value)
        {
          returnReader.Close();
          return null;
        }
        else
        {
          string returnDate = Utility.dbNullCheck(returnReader["LastDt"], QueryEnum.DateStr).ToString();
          returnReader.Close();
          return DateTime.Parse(returnDate);
        }
      }
      else
      {
        returnReader.Close();
        return null;
      }

    }/* end of method getLastDueDate */
    #endregion

    #region method getLastDueDateAmount
    /// <summary>
    /// Finds the latest due date on or before the given date, then asks LoanRS for that date's
    /// amount. It returns 0 when no due date exists.
    /// </summary>
    public static decimal getLastDueDateAmount(string acMastId, string date)
    {

      string sqlCmd = "SELECT MAX(Dt) FROM RPayDetAll WHERE Amount > 0 AND AcmastId = {0} AND Dt <= '{1}' GROUP BY AcmastId ";
      DataBase dataBase = new DataBase();
      Database database = dataBase.GetDatabase();

      // The date text is used with quotes doubled, not formatted, so the caller must pass it in
      // the database's date format.
      IDataReader returnReader = database.ExecuteReader(CommandType.Text, string.Format(sqlCmd, Utility.dbNullCheck(acMastId), (date == null) ? null : date.Replace("'", "''")));


      if (returnReader.Read())
      {

        if (returnReader.GetValue(0) == DBNull.Value)
        {
          returnReader.Close();
          return 0;
        }
        else
        {
          string returnDate = Utility.dbNullCheck(returnReader.GetValue(0), QueryEnum.DateStr).ToString();
          returnReader.Close();
          // The reader is closed before the LoanRS call, and the returned text must parse as a
          // decimal.
          return decimal.Parse(LoanRS.Instance.Inst_getLastDueDateAmount(acMastId,returnDate));
        }
      }
      else
      {
        returnReader.Close();
        return 0;
      }

    }/* end of method getLastDueDateAmount */
    #endregion
  }/* end of class LoanXtn */
}
