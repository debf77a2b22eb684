using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A6: a loan's disbursement tranches still to be paid out.</summary>
  [Collection("db")]
  public class TrancheTests
  {
    readonly DbFixture db;
    public TrancheTests(DbFixture db) { this.db = db; }

    void tranche(string id, int slNo, DateTime dt, decimal amount, decimal fulfilled, string voMastId)
    {
      db.Sql("INSERT INTO DispMast (DispMastID, AcmastId, FactAcmastId, DispName, Dt, Amount, SlNo, LocId, EDT, PhId) VALUES (@p0, 'A6L1', 'A6L1', @p0, @p1, @p2, @p3, 'LOC1', @p1, 'LOC1')",
        id, dt, amount, slNo);
      db.Sql("INSERT INTO DispTrack (DispTrackId, DispMastId, AcmastId, FactAcmastId, Amount, FulfillAmount, VoMastId, LocId, EDT, PhId) VALUES (@p0, @p1, 'A6L1', 'A6L1', @p2, @p3, @p4, 'LOC1', now(), 'LOC1')",
        id + "T", id, amount, fulfilled, (object)voMastId ?? DBNull.Value);
    }

    [Fact]
    public void PendingTranchesUpToADate()
    {
      tranche("A6M1", 1, new DateTime(2024, 4, 1), 6000, 0, null);
      tranche("A6M2", 2, new DateTime(2024, 5, 1), 4000, 4000, "A6V1");
      tranche("A6M3", 3, new DateTime(2024, 7, 1), 2000, 0, null);

      LoanMast loan = new LoanMast();
      DataTable pending = loan.getPendingDispTrackList("A6L1", "2024-06-01").Tables[0];
      Assert.Single(pending.Rows);
      Assert.Equal("A6M1", pending.Rows[0]["DispMastID"]);
      Assert.Equal(6000m, pending.Rows[0]["BALANCE"]);

      // Cash credit: the latest tranche up to the date, in full.
      DataTable ccl = loan.getPendingCCLDispTrackList("A6L1", "2024-06-01").Tables[0];
      Assert.Single(ccl.Rows);
      Assert.Equal("A6M2", ccl.Rows[0]["DispMastID"]);
      Assert.Equal(4000m, ccl.Rows[0]["BALANCE"]);

      DataTable byVoucher = loan.getDispTrackListByVoMastId("A6V1").Tables[0];
      Assert.Single(byVoucher.Rows);
      Assert.Equal(4000m, byVoucher.Rows[0]["FulfillAmount"]);
      Assert.Single(loan.getDispMastIdListFromDispTrack("A6M3").Tables[0].Rows);
    }
  }
}
