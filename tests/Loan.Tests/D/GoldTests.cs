using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D4, D5: gold stock and value, and the gold control register.</summary>
  [Collection("db")]
  public class GoldTests
  {
    readonly DbFixture db;
    public GoldTests(DbFixture db) { this.db = db; }

    [Fact]
    public void GoldStockOfOutstandingLoans()
    {
      LoanRows.loan(db, "D4L1", "D4H1", null, 8000, new DateTime(2024, 4, 2));
      LoanRows.loan(db, "D4L2", "D4H1", null, 2000, new DateTime(2024, 4, 3));
      DLoans.gold(db, "D4G1", "D4L1", 6, 5000);
      DLoans.gold(db, "D4G2", "D4L1", 4, 3000);
      DLoans.gold(db, "D4G3", "D4L2", 2, 2000);
      LoanRows.voucher(db, "D4V1", "D4L1", "D4H1", new DateTime(2024, 4, 2), 8000, 0, "#LNISSUE");
      LoanRows.voucher(db, "D4V2", "D4L2", "D4H1", new DateTime(2024, 4, 3), 2000, 0, "#LNISSUE");
      LoanRows.voucher(db, "D4V3", "D4L2", "D4H1", new DateTime(2024, 4, 20), 0, 2000, "#LNRECEIPT");

      PledgeGoldBL gold = new PledgeGoldBL();
      Assert.Equal(8000m, gold.getPledgeGoldValue("D4L1"));

      DataTable stock = gold.jlStockReport("D4H1", "2024-04-30", "#ALL", "", "2024-04-01").Tables[0];
      Assert.Equal(2, stock.Rows.Count);
      Assert.Equal(8000m, stock.Rows[0]["BAL"]);
      Assert.Equal(0m, stock.Rows[1]["BAL"]);

      DataSet ds = gold.fillClStock(new DataSet(), "2024-04-30", "D4H1", "#ALL", "", "2024-04-01");
      DataRow cl = ds.Tables["CLSTOCK"].Rows[0];
      Assert.Equal(2, Convert.ToInt32(cl["OPNo"]));
      Assert.Equal(10m, cl["NetWt"]);

      DataTable list = gold.getGoldStockList("LoanViewAll.AcParentId = 'D4H1'", "LEDGBALANCE.BAL <> 0", "2024-04-30", "", "2024-04-01").Tables[0];
      Assert.Equal(2, list.Rows.Count);
      DataTable summary = gold.getGoldSummerisedStockList("LoanViewAll.AcParentId = 'D4H1'", "LEDGBALANCE.BAL <> 0", "2024-04-30", "", "2024-04-01").Tables[0];
      Assert.Equal(1, summary.Rows.Count);
      Assert.Equal(10m, summary.Rows[0]["NetWt"]);
    }

    [Fact]
    public void ControlRegisterCountsPacketsInAndOut()
    {
      LoanRows.loan(db, "D5L0", "D5H1", null, 500, new DateTime(2024, 3, 20));
      DLoans.gold(db, "D5G0", "D5L0", 5, 500);
      LoanRows.loan(db, "D5L1", "D5H1", null, 1000, new DateTime(2024, 4, 2));
      DLoans.gold(db, "D5G1", "D5L1", 9, 1000);

      // Every branch ("#ALL") counts as the one branch that holds all the packets.
      foreach (string loc in new[] { "LOC1", "#ALL" })
      {
        DataTable register = new PledgeGoldBL().getControlRegister("GldInOutView.AcParentId = 'D5H1'", "2024-04-01", "2024-04-30", loc, "").Tables[0];
        Assert.Equal(1, register.Rows.Count);
        DataRow r = register.Rows[0];
        Assert.Equal(1L, Convert.ToInt64(r["Issue"]));
        Assert.Equal(1m, r["op"]);
        Assert.Equal(2m, r["CL"]);
        Assert.Equal(14m, r["ClWt"]);
      }
    }
  }
}
