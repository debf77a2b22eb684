using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A6: a loan's disbursement tranches still to be paid out.</summary>
  [Collection("db")]
  public class TrancheTests
  {
    readonly DbFixture db;
    public TrancheTests(DbFixture db) { this.db = db; }

    [Fact]
    public void PendingTranchesUpToADate()
    {
      // Two tranches of the sanction, 6000 and 4000; the second paid out by voucher A6V1.
      Loans.Loan(db, "A6L1", sancDt: new DateTime(2024, 4, 1), more: ds =>
      {
        ds.Tables["DispMast"].Rows[0]["Amount"] = 6000m;
        Loans.Add(ds, "DispMast", "A6L1D2", "A6L1", "DispName", "2", "Amount", 4000m, "SlNo", 2);
      });
      db.Sql("INSERT INTO DispTrack (DispTrackId, DispMastId, AcmastId, FactAcmastId, Amount, FulfillAmount, VoMastId, LocId, EDT, PhId) VALUES ('A6T2', 'A6L1D2', 'A6L1', 'A6L1', 0, 4000, 'A6V1', 'LOC1', now(), 'LOC1')");
      // A further tranche of 2000 sanctioned on 01/07/2024.
      Assert.True(new LnAddsancM().insert(AddSanctionTests.amendment("A6A1", "A6L1", new DateTime(2024, 7, 1), 2000m, new DateTime(2024, 12, 31)), new ErrorData()));

      LoanMast loan = new LoanMast();
      DataTable pending = loan.getPendingDispTrackList("A6L1", "2024-06-01").Tables[0];
      Assert.Single(pending.Rows);
      Assert.Equal("A6L1D", pending.Rows[0]["DispMastID"]);
      Assert.Equal(6000m, pending.Rows[0]["BALANCE"]);

      // Cash credit: the latest tranche up to the date, in full.
      DataTable ccl = loan.getPendingCCLDispTrackList("A6L1", "2024-08-01").Tables[0];
      Assert.Single(ccl.Rows);
      Assert.Equal(2000m, ccl.Rows[0]["BALANCE"]);

      DataTable byVoucher = loan.getDispTrackListByVoMastId("A6V1").Tables[0];
      Assert.Single(byVoucher.Rows);
      Assert.Equal(4000m, byVoucher.Rows[0]["FulfillAmount"]);
      Assert.Single(loan.getDispMastIdListFromDispTrack("A6L1D").Tables[0].Rows);
    }

    [Fact]
    public void ATrancheTakenOutBeforeSavingAgainIsNotTracked()
    {
      // Tranches of 6000 and 5000 exceed the sanction of 10000, so the first save fails.
      LoanMastDS ds = Loans.NewLoan(db, "A6L2", sancDt: new DateTime(2024, 4, 1));
      ds.Tables["DispMast"].Rows[0]["Amount"] = 6000m;
      DataRow second = Loans.Add(ds, "DispMast", "A6L2D2", "A6L2", "DispName", "2", "Amount", 5000m, "SlNo", 2);
      LoanMast loan = new LoanMast();
      Assert.False(loan.insert(ds, new ErrorData(), DbFixture.Location, "2024-01-01", 1, "2020-04-01"));

      // The second tranche is taken out and the first raised to the sanction.
      second.Delete();
      ds.Tables["DispMast"].Rows[0]["Amount"] = 10000m;
      ErrorData errorData = new ErrorData();
      Assert.True(loan.insert(ds, errorData, DbFixture.Location, "2024-01-01", 1, "2020-04-01"), errorData.errorMessages);
      Assert.Equal(1, Convert.ToInt32(DbFixture.Value("SELECT COUNT(*) FROM DispTrack WHERE AcmastId = @p0", "A6L2")));
    }
  }
}
