/*
 * Checks the interest chart that LnStatus builds for one loan up to 01/03/2024.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B5: the interest chart of one loan.</summary>
  [Collection("db")]
  public class InterestChartTests
  {
    readonly DbFixture db;
    public InterestChartTests(DbFixture db) { this.db = db; }

    [Fact]
    public void InterestChartOfOneLoan()
    {
      Loans.Loan(db, "B5L1");

      DataSet chart = new LnStatus().getLoanIntCalcChart("B5L1H", "B5L1", "2024-03-01", null, "2020-04-01");
      DataTable ic = chart.Tables["IntChart"];
      Assert.Equal(10000m, Convert.ToDecimal(ic.Rows[0]["Dr"]));
      Assert.Equal(12m, Convert.ToDecimal(ic.Rows[0]["IntRate"]));
      DataRow last = ic.Rows[ic.Rows.Count - 1];
      Assert.Equal(new DateTime(2024, 3, 1), Convert.ToDateTime(last["Dt"]));
      // Rounded to two places. 197.26 equals 10000 × 12 / 100 × 60 / 365.
      Assert.Equal(197.26m, Math.Round(Convert.ToDecimal(ic.Compute("SUM(TotIntAmt)", "")), 2));
    }
  }
}
