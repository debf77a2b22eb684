/*
 * Builds two loans with pledged securities and reads them back through LoanMast's pledge queries.
 * The first loan has gold and a vehicle, and the second has a produce pledge with one detail line.
 */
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
      Loans.Loan(db, "A8L1", sancDt: d, more: ds =>
      {
        foreach (string item in new[] { "Chain", "Ring" })
          Loans.Add(ds, "PledgeGold", "A8G" + item, "A8L1", "GoldDesc", " " + item + " ", "NetWt", 10);
        Loans.Add(ds, "PledgeVL", "A8V1", "A8L1", "VehicleName", "Tractor", "VehicleNo", "KA01");
      });
      db.Sql("INSERT INTO ItMast (ItMastId, ItName, LocID, EDt, PhID) VALUES ('A8I1', 'Arecanut', 'LOC1', @p0, 'LOC1')", d);
      Loans.Loan(db, "A8L2", sancDt: d, amount: 1500m, more: ds =>
      {
        Loans.Add(ds, "PledgePL", "A8P1", "A8L2", "MID", "M", "ItMastId", "A8I1", "PledgePLBaseId", "A8P1", "GodownNo", "G7");
        Loans.Add(ds, "PledgePlDet", "A8PD1", "A8L2", "PledgePLId", "A8P1", "ItMastId", "A8I1", "PledgePLbaseId", "A8P1", "Qty", 5, "Rate", 300, "Amount", 1500m);
      });

      LoanMast loan = new LoanMast();
      // The particulars come as one comma-joined string, expected in the order Chain, Ring.
      Assert.Equal(new[] { "Chain", "Ring" }, loan.getPledgeGoldParticulars("A8L1").Split(','));
      Assert.Equal(20m, loan.getPledgeGoldList("AcmastId = 'A8L1'").Tables[0].Compute("SUM(NetWt)", ""));
      Assert.Equal("KA01", loan.getPledgeVLParticularList("A8L1").Tables[0].Rows[0]["VehicleNo"]);

      DataTable produce = loan.getPledgePLList("PledgePL.AcmastId = 'A8L2'").Tables[0];
      Assert.Single(produce.Rows);
      Assert.Equal("Arecanut", produce.Rows[0]["ItName"]);
      Assert.Equal(1500m, produce.Rows[0]["Amount"]);
      // The single produce pledge of item A8I1 gives a count of 1.
      Assert.Equal(1, loan.getTotPLPledgeTran("A8I1"));
    }
  }
}
