using System;
using System.Data;
using Common;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A13: EMI and schedule arithmetic (no database).</summary>
  public class EmiTests
  {
    [Fact]
    public void EmiInstalmentCountAndEmiList()
    {
      LoanHelper helper = new LoanHelper();
      Assert.Equal(8885m, helper.getEMI(100000, 12, 12));
      Assert.Equal(5, helper.getTotNoOfInsatllments("2024-01-01", "2025-01-01", 3, 1));

      DataTable list = helper.getEMIList(100000, 0, 12, "2024-01-01", "2024-02-01", 1, 12).Tables[0];
      Assert.Equal(12, list.Rows.Count);
      Assert.Equal(100000m, list.Compute("SUM(PrinceAmt)", ""));
      Assert.Equal(0m, list.Rows[11]["Balance"]);
      Assert.Equal(new DateTime(2024, 3, 1), list.Rows[1]["Dt"]);
      // 31 days on 100000 at 12%: 1019.18, so 1019 charged.
      Assert.Equal(1019m, list.Rows[0]["IntAmt"]);
    }

    [Fact]
    public void DailyEmiTakesTheRateAsPercent()
    {
      // 1000 over 10 days at 1% a day: 1000 * 0.01 * 1.01^10 / (1.01^10 - 1) = 105.58, rounded up.
      Assert.Equal(106m, LoanXtn.calculateEMI(1000, 1, RateTypeEnum.Daily, 10, TermEnum.Days));
    }
  }
}
