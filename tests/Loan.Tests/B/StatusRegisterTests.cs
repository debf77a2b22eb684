using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B2: the status register of the loans a filter picks.</summary>
  [Collection("db")]
  public class StatusRegisterTests
  {
    readonly DbFixture db;
    public StatusRegisterTests(DbFixture db) { this.db = db; }

    [Fact]
    public void StatusRegisterForAFilter()
    {
      LoanStatusData.Loan(db, "B2L1");

      LnStatusConfig cfg = LoanStatusData.Config("2024-03-01");
      cfg.processOtherCharges = true;
      DataTable reg = new LnStatus().getLnStatusALL("LoanViewAll.AcParentId='B2L1H'", "LEDGBALANCE.BAL <> 0", "2024-03-01", "1=1", "1=1", cfg, DbFixture.Location, "2023-04-01", "2020-04-01").Tables[0];
      DataRow st = Assert.Single(reg.Rows.Cast<DataRow>());
      Assert.Equal(10000m, Convert.ToDecimal(st["BAL"]));
      Assert.Equal(2000m, Convert.ToDecimal(st["TOTOD"]));
      Assert.Equal(new DateTime(2024, 2, 1), Convert.ToDateTime(st["ODDT"]));
      Assert.Equal(197m, Convert.ToDecimal(st["BALINT"]));
      Assert.Equal(197.26m, Math.Round(Convert.ToDecimal(st["BALINTB4ROUND"]), 2));
      Assert.Equal(0m, Convert.ToDecimal(st["TOTOTHCHARGE"]));
    }
  }
}
