using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A8: the securities pledged to a loan (gold, vehicle, produce).</summary>
  [Collection("db")]
  public class PledgeTests
  {
    readonly DbFixture db;
    public PledgeTests(DbFixture db) { this.db = db; }

    [Fact]
    public void PledgedSecuritiesOfALoan()
    {
      DateTime d = new DateTime(2024, 4, 1);
      foreach (string item in new[] { "Chain", "Ring" })
        db.Sql("INSERT INTO PledgeGold (PledgeGoldId, AcmastId, GoldDesc, NetWt, LocId, EDT, PhId) VALUES (@p0, 'A8L1', @p1, 10, 'LOC1', @p2, 'LOC1')",
          "A8G" + item, " " + item + " ", d);
      db.Sql("INSERT INTO PledgeVL (PledgeVLId, AcmastId, VehicleName, VehicleNo, LocId, EDT, PhId) VALUES ('A8V1', 'A8L1', 'Tractor', 'KA01', 'LOC1', @p0, 'LOC1')", d);
      db.Sql("INSERT INTO ItMast (ItMastId, ItName, LocID, EDt, PhID) VALUES ('A8I1', 'Arecanut', 'LOC1', @p0, 'LOC1')", d);
      db.Sql("INSERT INTO pledgepl (PledgePLID, LocID, EDt, PhID, MID, AcmastId, ItMastId, PledgePLBaseId, GodownNo) VALUES ('A8P1', 'LOC1', @p0, 'LOC1', 'M', 'A8L2', 'A8I1', 'A8P1', 'G7')", d);
      db.Sql("INSERT INTO PledgePlDet (PledgePLDetID, LocID, EDt, PhID, PledgePLId, AcmastId, ItMastId, PledgePLbaseId, Qty, Rate, Amount) VALUES ('A8PD1', 'LOC1', @p0, 'LOC1', 'A8P1', 'A8L2', 'A8I1', 'A8P1', 5, 300, 1500)", d);

      LoanMast loan = new LoanMast();
      Assert.Equal(new[] { "Chain", "Ring" }, loan.getPledgeGoldParticulars("A8L1").Split(','));
      Assert.Equal(20m, loan.getPledgeGoldList("AcmastId = 'A8L1'").Tables[0].Compute("SUM(NetWt)", ""));
      Assert.Equal("KA01", loan.getPledgeVLParticularList("A8L1").Tables[0].Rows[0]["VehicleNo"]);

      DataTable produce = loan.getPledgePLList("PledgePL.AcmastId = 'A8L2'").Tables[0];
      Assert.Single(produce.Rows);
      Assert.Equal("Arecanut", produce.Rows[0]["ItName"]);
      Assert.Equal(1500m, produce.Rows[0]["Amount"]);
      Assert.Equal(1, loan.getTotPLPledgeTran("A8I1"));
    }
  }
}
