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
      Loans.Loan(db, "B6L1", more: ds => Loans.Add(ds, "RPayDet", "B6L1R3", "B6L1", "RPayMastId", "B6L1", "Dt", new DateTime(2024, 4, 15), "Amount", 1000m));
      Loans.Voucher(db, "B6L1BC", "B6L1", new DateTime(2024, 4, 20), "#LNRECEIPT", 0, 2500);

      LnStatusConfig cfg = Loans.Config("2024-04-30");
      DataRow r = Assert.Single(new LnDcB().getDCB("LoanViewAll.AcParentId='B6L1H'", "2024-04-01", "2024-04-30", "1=1", "1=1", cfg,
        DbFixture.Location, "2024-04-01", "2020-04-01").Tables[0].Rows.Cast<DataRow>());
      Assert.Equal(2000m, Convert.ToDecimal(r["DEMANDOD"]));
      Assert.Equal(1000m, Convert.ToDecimal(r["DEMANDCUR"]));
      Assert.Equal(2000m, Convert.ToDecimal(r["COLLECTIONOD"]));
      Assert.Equal(500m, Convert.ToDecimal(r["COLLECTIONCUR"]));
      Assert.Equal(500m, Convert.ToDecimal(r["BALANCECUR"]));
    }
  }
}
