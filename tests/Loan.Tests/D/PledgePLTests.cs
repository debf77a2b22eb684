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
      // 10 of item D6I1 at 25 pledged to loan D6L1; 4 of it since sold under entry D6L2.
      Loans.Loan(db, "D6L1", amount: 250m, more: ds =>
      {
        Loans.Add(ds, "PledgePL", "D6P1", "D6L1", "MID", "M", "ItMastId", "D6I1", "PledgePLBaseId", "D6P1");
        Loans.Add(ds, "PledgePlDet", "D6Q1", "D6L1", "PledgePLId", "D6P1", "PledgePLbaseId", "D6P1", "Rate", 25, "Qty", 10, "Amount", 250m);
      });
      db.Sql("INSERT INTO PledgePlDet (PledgePLDetID, LocID, EDt, PhID, PledgePLId, AcmastId, FactAcmastId, PledgePLbaseId, Rate, Qty, PurchQty, SalesQty) VALUES "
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
