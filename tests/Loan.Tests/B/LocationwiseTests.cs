/*
 * Checks the location-wise receipts and disbursements of loan head B12H1 for 01/04/2024 to
 * 30/06/2024. It seeds two locations that user B12U1 may view and four vouchers, then expects a
 * single row. That row is for B12BR1, because the only B12BR2 voucher is dated July, after the
 * period.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B12: receipts and disbursements of loan heads, per location the user may view.</summary>
  [Collection("db")]
  public class LocationwiseTests
  {
    readonly DbFixture db;
    public LocationwiseTests(DbFixture db) { this.db = db; }

    /// <summary>
    /// Writes a voucher straight into the Voucher table, with loc used as both LocID and PhID and
    /// dt as both Dt and EDt. Every voucher posts to head B12H1, sub-account B12L1.
    /// </summary>
    void voucher(string id, string loc, DateTime dt, decimal dr, decimal cr)
    {
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p2, 'B12H1', 'B12H1', 'B12L1', @p3, @p4)",
        id, loc, dt, dr, cr);
    }

    [Fact]
    public void ReceiptsAndDisbursementsPerLocation()
    {
      db.Sql("INSERT INTO LocSec (LocSecId, BrName, BrPfix, PrintOrder) VALUES ('B12BR1', 'Main', 'M', 1), ('B12BR2', 'Town', 'T', 2)");
      db.Sql("INSERT INTO UserViewLoc (UserId, ViewLocId) VALUES ('B12U1', 'B12BR1'), ('B12U1', 'B12BR2')");
      voucher("B12V1", "B12BR1", new DateTime(2024, 3, 10), 4000, 0);
      voucher("B12V2", "B12BR1", new DateTime(2024, 5, 2), 10000, 0);
      voucher("B12V3", "B12BR1", new DateTime(2024, 6, 2), 0, 2500);
      voucher("B12V4", "B12BR2", new DateTime(2024, 7, 1), 700, 0);

      // The head list is passed already quoted for SQL, and the dates as mm/dd/yyyy text. The
      // expected row works out as OpBal 4000 from the March voucher, period Dr 10000 and Cr 2500,
      // so ClBal = 4000 + 10000 − 2500 = 11500.
      DataSet ds = new LnStatus().getLocationwiseLoanRandD("'B12H1'", "03/31/2024", "04/01/2024", "06/30/2024", "B12U1");
      DataTable t = ds.Tables[0];
      Assert.Single(t.Rows);
      DataRow r = t.Rows[0];
      Assert.Equal("B12BR1", r["LocID"]);
      Assert.Equal(4000m, r["OpBal"]);
      Assert.Equal(10000m, r["TotDr"]);
      Assert.Equal(2500m, r["TotCr"]);
      Assert.Equal(11500m, r["ClBal"]);
      Assert.Equal(10000m, r["TotAdvFromFyr"]);
      Assert.Equal("B12BR1", r["BrPFix"]);
      Assert.Equal("Main", r["BrName"]);
    }
  }
}
