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

    /// <summary>A payment out of the tranche by voucher id (r 5: a payment since deleted).</summary>
    void fulfil(string id, string mastId, decimal fulfilled, int r)
    {
      db.Sql("INSERT INTO DispTrack (DispTrackId, DispMastId, AcmastId, VoMastId, Amount, FulfillAmount, R, LocId, EDT, PhId) VALUES (@p0, @p1, 'D23L1', @p0, 0, @p2, @p3, 'LOC1', now(), 'LOC1')",
        id, mastId, fulfilled, (short)r);
    }

    [Fact]
    public void TrackingRowsAndFulfilledTotal()
    {
      // Two tranches of 5000: 1500 of the first paid out, the second in full.
      Loans.Loan(db, "D23L1", sancDt: new DateTime(2024, 4, 1), more: ds =>
      {
        ds.Tables["DispMast"].Rows[0]["Amount"] = 5000m;
        Loans.Add(ds, "DispMast", "D23L1D2", "D23L1", "DispName", "2", "Amount", 5000m);
      });
      fulfil("D23V1", "D23L1D", 1500, 0);
      fulfil("D23V2", "D23L1D2", 5000, 0);
      fulfil("D23V3", "D23L1D2", 900, 5);

      DataSet rows = new DispTrack().getDispTrackByFactAcmastID("D23L1");
      Assert.Equal(2, rows.Tables[0].Rows.Count);
      Assert.Equal(10000m, rows.Tables[0].Compute("SUM(Amount)", ""));

      Assert.Equal(6500m, new DispTrack().getTotFulFillAmount("AcmastId = 'D23L1'"));
      Assert.Equal(0m, new DispTrack().getTotFulFillAmount("AcmastId = 'NONE'"));
    }
  }
}
