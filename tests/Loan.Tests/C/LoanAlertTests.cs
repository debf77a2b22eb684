using System;
using System.Data;
using System.Globalization;
using Common;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C11: the lists of loans to send an SMS about: instalments due and interest due.</summary>
  [Collection("db")]
  public class LoanAlertTests
  {
    readonly DbFixture db;
    public LoanAlertTests(DbFixture db) { this.db = db; }

    /// <summary>A loan of 10000 at 12% issued on its sanction date, on a customer's mobile,
    /// flagged for SMS or IVR, with one instalment of 5000 on 10-Jun-2024.</summary>
    void alertLoan(string id, DateTime sancDt, string flag)
    {
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name, MobileNo) VALUES (@p0, 'Borrower', '9900000011')", id + "P");
      Loans.Loan(db, id, head: "C11H1", party: id + "P", sancDt: sancDt, more: ds =>
      {
        ds.Tables["RPayDet"].Clear();
        Loans.Add(ds, "RPayDet", id + "R", id, "RPayMastId", id, "Dt", new DateTime(2024, 6, 10), "Amount", 5000m);
      });
      db.Sql("UPDATE AcExtra SET " + flag + " = 1 WHERE AcMastId = @p0", id);
    }

    [Fact]
    public void InstalmentAndInterestDueAlerts()
    {
      alertLoan("C11L1", new DateTime(2024, 1, 15), "IsSms");

      // The due date comes back as dd/mm/yyyy text and is read back in the session's culture:
      // the bank's, day first.
      CultureInfo culture = CultureInfo.CurrentCulture;
      CultureInfo.CurrentCulture = new CultureInfo("en-GB");
      DataRow[] due;
      try
      {
        due = new LoanAlert().getLoanSMSAlertList("LoanViewAll.AcmastId = 'C11L1'", "2024-06-01", "2024-06-30").Tables[0].Select();
      }
      finally
      {
        CultureInfo.CurrentCulture = culture;
      }
      Assert.Single(due);
      Assert.Equal("10/06/2024", due[0]["Dt"]);
      Assert.Equal(5000m, due[0]["TOTPRINCE"]);
      Assert.Equal(483m, Math.Round((decimal)due[0]["TOTINT"]));

      DataRow[] intDue = new LoanAlert().getLoanIntDueSMSAlertList("LoanViewAll.AcmastId = 'C11L1'", "2024-06-15", "2024-06-15").Tables[0].Select();
      Assert.Single(intDue);
      Assert.Equal(10000m, intDue[0]["BAL"]);
      Assert.Equal(2, new LoanAlert().getLoanIntDueSMSAlertList("LoanViewAll.AcmastId = 'C11L1'", "2024-06-14", "2024-07-16").Tables[0].Select().Length);
      Assert.Empty(new LoanAlert().getLoanIntDueSMSAlertList("LoanViewAll.AcmastId = 'C11L1'", "2024-06-16", "2024-06-30").Tables[0].Select());

      Assert.Single(new LoanAlert().getLoanIntDueListPeriodWise("LoanViewAll.AcmastId = 'C11L1'", "2024-02-01", "2024-02-29", "1").Tables[0].Select());
      Assert.Empty(new LoanAlert().getLoanIntDueListPeriodWise("LoanViewAll.AcmastId = 'C11L1'", "2024-02-01", "2024-02-29", "2").Tables[0].Select());

      DataRow[] overdue = new LoanAlert().getLoanInstallmentDueSMSAlertList("LoanViewAll.AcmastId = 'C11L1'", "2024-06-30", 1).Tables[0].Select();
      Assert.Single(overdue);
      Assert.Empty(new LoanAlert().getLoanInstallmentDueSMSAlertList("LoanViewAll.AcmastId = 'C11L1'", "2024-06-30", 2).Tables[0].Select());
    }
  
    [Fact]
    public void InterestDueOnMonthEnd()
    {
      alertLoan("C11L2", new DateTime(2024, 1, 31), "IsIVR");
      DataRow[] intDue = new LoanAlert().getLoanIntDueIVRAlertList("LoanViewAll.AcmastId = 'C11L2'", "2024-06-30", "2024-06-30").Tables[0].Select();
      Assert.Single(intDue);
      Assert.Equal(10000m, intDue[0]["BAL"]);
      Assert.Empty(new LoanAlert().getLoanIntDueSMSAlertList("LoanViewAll.AcmastId = 'C11L2'", "2024-06-30", "2024-06-30").Tables[0].Select());

      // A loan sanctioned on the 30th falls due on the last day of a shorter month.
      alertLoan("C11L3", new DateTime(2024, 1, 30), "IsIVR");
      Assert.Single(new LoanAlert().getLoanIntDueIVRAlertList("LoanViewAll.AcmastId = 'C11L3'", "2024-02-29", "2024-02-29").Tables[0].Select());
    }
  }
}
