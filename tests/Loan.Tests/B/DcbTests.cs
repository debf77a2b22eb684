/*
 * Checks LnDcB.getDCB, the demand, collection and balance of one month, each split into an overdue
 * part and a current part. The first test adds an instalment of 1000 due in the month and a
 * receipt of 2500. The second builds a cash-credit loan whose limit fell due before the month, and
 * sets the DCB method #CM751 to 2 only for its own call.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B6: the demand / collection / balance report of a month.</summary>
  [Collection("db")]
  public class DcbTests
  {
    readonly DbFixture db;
    public DcbTests(DbFixture db) { this.db = db; }

    [Fact]
    public void DcbOfAMonth()
    {
      // The extra instalment on 15/04/2024 is the month's current demand of 1000.
      Loans.Loan(db, "B6L1", more: ds => Loans.Add(ds, "RPayDet", "B6L1R3", "B6L1", "RPayMastId", "B6L1", "Dt", new DateTime(2024, 4, 15), "Amount", 1000m));
      Loans.Voucher(db, "B6L1BC", "B6L1", new DateTime(2024, 4, 20), "#LNRECEIPT", 0, 2500);

      LnStatusConfig cfg = Loans.Config("2024-04-30");
      DataRow r = Assert.Single(new LnDcB().getDCB("LoanViewAll.AcParentId='B6L1H'", "2024-04-01", "2024-04-30", "1=1", "1=1", cfg,
        DbFixture.Location, "2024-04-01", "2020-04-01").Tables[0].Rows.Cast<DataRow>());
      Assert.Equal(2000m, Convert.ToDecimal(r["DEMANDOD"]));
      Assert.Equal(1000m, Convert.ToDecimal(r["DEMANDCUR"]));
      Assert.Equal(2000m, Convert.ToDecimal(r["COLLECTIONOD"]));
      // The 2500 collected clears the 2000 overdue first and leaves 500 for the current demand of
      // 1000, so 500 of it stays due.
      Assert.Equal(500m, Convert.ToDecimal(r["COLLECTIONCUR"]));
      Assert.Equal(500m, Convert.ToDecimal(r["BALANCECUR"]));
    }

    /// <summary>A cash credit under the DCB method #CM751 = 2.</summary>
    [Fact]
    public void DcbOfACashCredit()
    {
      Loans.Loan(db, "B6C1", "#LCCL", ds =>
      {
        Loans.Add(ds, "LimitCCLMast", "B6C1M", "B6C1", "MID", "U1", "Dt", Loans.Issued, "AcHeadId", "B6C1H");
        Loans.Add(ds, "LimitCCLDet", "B6C1A", "B6C1", "LimitCCLMastID", "B6C1M", "Dt", Loans.Issued, "EffectDt", Loans.Issued, "DueDt", new DateTime(2024, 3, 31), "Amount", 10000m);
      });
      Loans.Voucher(db, "B6C1BC", "B6C1", new DateTime(2024, 4, 10), "#LNRECEIPT", 0, 4000);
      // This ConfigMast row applies to every loan, so the finally block deletes it; the shared
      // database then returns to the default method for other tests.
      db.Sql("INSERT INTO ConfigMast (ConfigMastId, NumValue) VALUES ('#CM751', 2)");
      try
      {
        DataRow r = Assert.Single(new LnDcB().getDCB("LoanViewAll.AcParentId='B6C1H'", "2024-04-01", "2024-04-30", "1=1", "1=1", Loans.Config("2024-04-30"),
          DbFixture.Location, "2024-04-01", "2020-04-01").Tables[0].Rows.Cast<DataRow>());
        // The limit of 10000 fell due before the month; 4000 of it came in.
        Assert.Equal(10000m, Convert.ToDecimal(r["DEMANDOD"]));
        Assert.Equal(4000m, Convert.ToDecimal(r["COLLECTIONOD"]));
        // 10000 due less 4000 collected leaves 6000.
        Assert.Equal(6000m, Convert.ToDecimal(r["BALANCEOD"]));
      }
      finally
      {
        db.Sql("DELETE FROM ConfigMast WHERE ConfigMastId = '#CM751'");
      }
    }
  }
}
