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

    [Fact]
    public void InstalmentAndInterestDueAlerts()
    {
      DateTime sancDt = new DateTime(2024, 1, 15);
      CData.loan(db, "C11H1", "C11L1", 1, sancDt, 10000m, 12m);
      db.Sql("INSERT INTO LocSec (LocSecId, BrName, BookBeginDt) VALUES ('LOC1', 'Main', '2020-04-01') ON CONFLICT DO NOTHING");
      db.Sql("UPDATE Loan SET IsMultiRepay = 1 WHERE AcmastId = 'C11L1'");
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name, MobileNo) VALUES ('C11P1', 'Borrower', '9900000011')");
      db.Sql("UPDATE Acmast SET PartyMastId = 'C11P1' WHERE AcmastId = 'C11L1'");
      db.Sql("INSERT INTO AcExtra (AcExtraId, AcMastId, LocID, EDt, PhID, IsSms) VALUES ('C11X1', 'C11L1', 'LOC1', @p0, 'LOC1', 1)", sancDt);
      db.Sql("INSERT INTO IntTran (IntTranId, AcParentId, AcmastId, WefDt, IntRate, LocId, EDT, PhId, ElementID) VALUES ('C11I1', 'C11H1', 'C11L1', @p0, 12, 'LOC1', @p0, 'LOC1', '#INT-NORMAL')", sancDt);
      db.Sql("INSERT INTO RPayMast (RPayMastID, AcmastId, LocId, EDT, PhId, AcParentId, Mid) VALUES ('C11R1', 'C11L1', 'LOC1', @p0, 'LOC1', 'C11H1', 'U1')", sancDt);
      db.Sql("INSERT INTO RPayDet (RPayDetID, RPayMastId, AcmastId, Dt, Amount, LocId, EDT, PhId) VALUES ('C11R1D1', 'C11R1', 'C11L1', @p0, 5000, 'LOC1', @p0, 'LOC1')", new DateTime(2024, 6, 10));
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, Dt) VALUES ('C11B1', 'LOC1', @p0, 'LOC1', @p0)", sancDt);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, BillMastId, Dt, VoTrTypeId, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES ('C11B1', 'LOC1', @p0, 'LOC1', 'C11B1', @p0, '#LNISSUE', 'C11H1', 'C11H1', 'C11L1', 10000, 0)", sancDt);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, Dr, Cr) VALUES ('C11B1', 'LOC1', @p0, 'LOC1', 'C11B1', 'C11B1', 'C11H1', 'C11H1', 'C11L1', '#PRINCIPLE', @p0, 10000, 0)", sancDt);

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
  }
}
