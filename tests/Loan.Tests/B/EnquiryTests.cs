/*
 * Checks the single totals that LnStatus gives a loan enquiry, and the legal action in force at a
 * date. The totals come from principal and interest receipts and from a disbursement-track row.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B11: the totals a loan enquiry shows (issued, repaid, charges, issue date, legal action).</summary>
  [Collection("db")]
  public class EnquiryTests
  {
    readonly DbFixture db;
    public EnquiryTests(DbFixture db) { this.db = db; }

    [Fact]
    public void LoanTotals()
    {
      Loans.Loan(db, "B11L1");
      Loans.Voucher(db, "B11E2", "B11L1", new DateTime(2024, 2, 1), "#LNRECEIPT", 0, 500);
      Loans.Voucher(db, "B11E3", "B11L1", new DateTime(2024, 3, 1), "#LNRECEIPT", 0, 300);
      Loans.Voucher(db, "B11E4", "B11L1", new DateTime(2024, 3, 1), "#LNRECEIPT", 0, 120, "#INT-NORMAL");
      db.Sql("INSERT INTO DispTrack (DispTrackId, DispMastId, AcmastId, FactAcmastId, Amount, FulfillAmount, LocId, EDT, PhId) VALUES ('B11T1', 'B11M1', 'B11L1', 'B11L1', 10000, 10000, 'LOC1', now(), 'LOC1')");

      LnStatus st = new LnStatus();
      Assert.Equal(800m, st.getTotLoanCr("B11L1"));
      // The condition keeps receipts after 01/02/2024, which drops the 500 and leaves 300.
      Assert.Equal(300m, st.getTotLoanCr("B11L1", null, "VoLoanDetPr.VoDt >'02/01/2024'"));
      Assert.Equal(10000m, st.getTotLoanDr("B11L1"));
      // The charges total takes the principal and interest receipts together: 500 + 300 + 120 =
      // 920.
      Assert.Equal(920m, st.getLoanChargesCr("B11L1"));
      // Taken from the DispTrack row's amount of 10000.
      Assert.Equal(10000m, st.getTotDispAmount("B11L1"));
      Assert.Equal("2024-01-01", st.getLoanIssueDate("B11L1", "03/31/2024"));
    }

    [Fact]
    public void LatestLegalActionAsOnADate()
    {
      Loans.Loan(db, "B11L2");
      db.Sql("INSERT INTO LnLegalAction (LnLegalActionId, AcmastId, ActionDt, ActionNo, ActionCode) VALUES ('B11A1', 'B11L2', '2024-02-10', '1', 'NOTICE'), ('B11A2', 'B11L2', '2024-05-10', '2', 'SUIT')");

      // As on 31/03/2024 only the February notice has been taken; the May suit comes later.
      DataTable t = new LnStatus().getLastLoanActionCodeList("LoanViewAll.AcmastId='B11L2'", "03/31/2024").Tables[0];
      Assert.Equal("NOTICE", t.Rows[0]["LnActionCode"]);
    }
  }
}
