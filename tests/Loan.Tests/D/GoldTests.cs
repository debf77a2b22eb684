/*
 * Checks the gold-loan reports of PledgeGoldBL against loans built by Loans.Loan, with PledgeGold
 * rows added in its more callback. Each test puts its loans under one head id (D4H1, D5H1) so the
 * report conditions pick out only those rows, then compares counts, balances and weights. The
 * stock test repays one loan by voucher before reading, so the reports see one outstanding loan
 * and one cleared loan.
 */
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

    /// <summary>A gold loan paid out on its sanction date, pledged with chains of the given net weight and value.</summary>
    void goldLoan(string id, string head, DateTime sancDt, decimal amount, params (int netWt, decimal value)[] chains)
    {
      // Each chain's row id is the loan id plus "G" and the chain index. Gross weight is set one
      // above net weight, so a sum of gross weights would differ from the asserted NetWt totals:
      // for D4 the nets 6+4+2 give 10, while the grosses give 13.
      Loans.Loan(db, id, head: head, sancDt: sancDt, amount: amount, more: ds =>
      {
        for (int i = 0; i < chains.Length; i++)
          Loans.Add(ds, "PledgeGold", id + "G" + i, id, "GoldDesc", "Chain", "GrossWt", chains[i].netWt + 1, "NetWt", chains[i].netWt, "Amount", chains[i].value);
      });
    }

    [Fact]
    public void GoldStockOfOutstandingLoans()
    {
      goldLoan("D4L1", "D4H1", new DateTime(2024, 4, 2), 8000m, (6, 5000m), (4, 3000m));
      goldLoan("D4L2", "D4H1", new DateTime(2024, 4, 3), 2000m, (2, 2000m));
      // The receipt of 2000 equals D4L2's amount, so its balance on 2024-04-30 is 0 while D4L1
      // still owes 8000.
      Loans.Voucher(db, "D4V3", "D4L2", new DateTime(2024, 4, 20), "#LNRECEIPT", 0, 2000);

      PledgeGoldBL gold = new PledgeGoldBL();
      // 8000 is the sum of D4L1's two chain values, 5000 + 3000.
      Assert.Equal(8000m, gold.getPledgeGoldValue("D4L1"));

      DataTable stock = gold.jlStockReport("D4H1", "2024-04-30", "#ALL", "", "2024-04-01").Tables[0];
      Assert.Equal(2, stock.Rows.Count);
      Assert.Equal(8000m, stock.Rows[0]["BAL"]);
      Assert.Equal(0m, stock.Rows[1]["BAL"]);

      DataSet ds = gold.fillClStock(new DataSet(), "2024-04-30", "D4H1", "#ALL", "", "2024-04-01");
      DataRow cl = ds.Tables["CLSTOCK"].Rows[0];
      // OPNo counts both loans and NetWt is 6 + 4 + 2 = 10, so the repaid D4L2's chain is still
      // included at this date.
      Assert.Equal(2, Convert.ToInt32(cl["OPNo"]));
      Assert.Equal(10m, cl["NetWt"]);

      // With BAL <> 0 the list gives two rows, one per chain of D4L1, and the summary folds them
      // into one row with NetWt 6 + 4 = 10.
      DataTable list = gold.getGoldStockList("LoanViewAll.AcParentId = 'D4H1'", "LEDGBALANCE.BAL <> 0", "2024-04-30", "", "2024-04-01").Tables[0];
      Assert.Equal(2, list.Rows.Count);
      DataTable summary = gold.getGoldSummerisedStockList("LoanViewAll.AcParentId = 'D4H1'", "LEDGBALANCE.BAL <> 0", "2024-04-30", "", "2024-04-01").Tables[0];
      Assert.Equal(1, summary.Rows.Count);
      Assert.Equal(10m, summary.Rows[0]["NetWt"]);
    }

    [Fact]
    public void ControlRegisterCountsPacketsInAndOut()
    {
      // D5L0 is pledged before the 2024-04-01 start, giving op 1. D5L1 within the period is the
      // one issue, giving CL 2 and ClWt 5 + 9 = 14.
      goldLoan("D5L0", "D5H1", new DateTime(2024, 3, 20), 500m, (5, 500m));
      goldLoan("D5L1", "D5H1", new DateTime(2024, 4, 2), 1000m, (9, 1000m));

      // Every branch ("#ALL") counts as the one branch that holds all the packets.
      foreach (string loc in new[] { "LOC1", "#ALL" })
      {
        DataTable register = new PledgeGoldBL().getControlRegister("GldInOutView.AcParentId = 'D5H1'", "2024-04-01", "2024-04-30", loc, "").Tables[0];
        Assert.Equal(1, register.Rows.Count);
        DataRow r = register.Rows[0];
        // Issue is compared as a long through Convert.ToInt64, while op, CL and ClWt are compared
        // as decimals.
        Assert.Equal(1L, Convert.ToInt64(r["Issue"]));
        Assert.Equal(1m, r["op"]);
        Assert.Equal(2m, r["CL"]);
        Assert.Equal(14m, r["ClWt"]);
      }
    }
  }
}
