using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D6: the stock, rate, item and details of a pledge-loan (produce) pledge.</summary>
  [Collection("db")]
  public class PledgePLTests
  {
    readonly DbFixture db;
    public PledgePLTests(DbFixture db) { this.db = db; }

    [Fact]
    public void PledgeLookupsOfAnAccount()
    {
      db.Sql("INSERT INTO PledgePL (PledgePLID, LocID, EDt, PhID, MID, AcmastId, ItMastId, PledgePLBaseId, FactAcmastId) VALUES ('D6P1', 'LOC1', now(), 'LOC1', 'M', 'D6L1', 'D6I1', 'D6P1', 'D6L1')");
      db.Sql("INSERT INTO PledgePlDet (PledgePLDetID, LocID, EDt, PhID, PledgePLId, AcmastId, FactAcmastId, PledgePLbaseId, Rate, Qty, PurchQty, SalesQty) VALUES "
        + "('D6Q1', 'LOC1', now(), 'LOC1', 'D6P1', 'D6L1', 'D6L1', 'D6P1', 25, 10, 10, 0), "
        + "('D6Q2', 'LOC1', now(), 'LOC1', 'D6P2', 'D6L1', 'D6L2', 'D6P1', 25, 4, 0, 4)");

      PledgePLBL pl = new PledgePLBL();
      Assert.Equal(6m, pl.getCurPLStock("D6L1"));
      Assert.Equal(25m, pl.getPLItemRate("D6L1"));
      Assert.Equal("D6I1", pl.getPledgeItMastID("D6L1"));
      DataTable property = pl.getPledgePLProperty("D6L1").Tables[0];
      Assert.Single(property.Rows);
      Assert.Equal(10m, property.Rows[0]["Qty"]);
    }
  }
}
