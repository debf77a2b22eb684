using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D23: the disbursement-tracking rows of a loan and the fulfilled total.</summary>
  [Collection("db")]
  public class DisbursementTests
  {
    readonly DbFixture db;
    public DisbursementTests(DbFixture db) { this.db = db; }

    void track(string id, string mastId, decimal amount, decimal fulfilled, int r)
    {
      db.Sql("INSERT INTO DispTrack (DispTrackId, DispMastId, AcmastId, FactAcmastId, Amount, FulfillAmount, R, LocId, EDT, PhId) VALUES (@p0, @p1, 'D23L1', 'D23L1', @p2, @p3, @p4, 'LOC1', now(), 'LOC1')",
        id, mastId, amount, fulfilled, (short)r);
    }

    [Fact]
    public void TrackingRowsAndFulfilledTotal()
    {
      foreach (string m in new[] { "D23M1", "D23M2" })
        db.Sql("INSERT INTO DispMast (DispMastID, AcmastId, FactAcmastId, DispName, Dt, Amount, LocId, EDT, PhId) VALUES (@p0, 'D23L1', 'D23L1', @p0, @p1, 5000, 'LOC1', @p1, 'LOC1')",
          m, new DateTime(2024, 4, 1));
      track("D23T1", "D23M1", 6000, 1500, 0);
      track("D23T2", "D23M2", 4000, 4000, 0);
      track("D23T3", "D23M2", 900, 900, 5);

      DataSet rows = new DispTrack().getDispTrackByFactAcmastID("D23L1");
      Assert.Equal(2, rows.Tables[0].Rows.Count);
      Assert.Equal(10000m, rows.Tables[0].Compute("SUM(Amount)", ""));

      Assert.Equal(5500m, new DispTrack().getTotFulFillAmount("AcmastId = 'D23L1'"));
      Assert.Equal(0m, new DispTrack().getTotFulFillAmount("AcmastId = 'NONE'"));
    }
  }
}
