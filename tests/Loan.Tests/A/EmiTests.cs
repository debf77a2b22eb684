/*
 * Checks the EMI and schedule arithmetic of LoanHelper and LoanXtn in memory, with no database
 * fixture. It covers EMI amounts, the instalment count between two dates, a generated EMI list,
 * and the EMI and flat schedules filled into a RepayMastDS from its RPayMast row, which master
 * builds for both schedule checks.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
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
      // 100000 at 1% a month for 12 months: 100000 * 0.01 * 1.01^12 / (1.01^12 - 1) = 8884.88, so
      // 8885.
      Assert.Equal(8885m, helper.getEMI(100000, 12, 12));
      // An interest-free loan is split evenly.
      Assert.Equal(10000m, helper.getEMI(120000, 12, 0));
      // Every 3 months from 01/01/2024 to 01/01/2025 counts both ends: Jan, Apr, Jul, Oct and Jan,
      // so 5.
      Assert.Equal(5, helper.getTotNoOfInsatllments("2024-01-01", "2025-01-01", 3, 1));

      DataTable list = helper.getEMIList(100000, 0, 12, "2024-01-01", "2024-02-01", 1, 12).Tables[0];
      Assert.Equal(12, list.Rows.Count);
      Assert.Equal(100000m, list.Compute("SUM(PrinceAmt)", ""));
      Assert.Equal(0m, list.Rows[11]["Balance"]);
      // The first due date is 2024-02-01 and instalments are monthly, so the second row falls on
      // 01/03/2024.
      Assert.Equal(new DateTime(2024, 3, 1), list.Rows[1]["Dt"]);
      // 31 days on 100000 at 12%: 1019.18, so 1019 charged.
      Assert.Equal(1019m, list.Rows[0]["IntAmt"]);
    }

    [Fact]
    public void EmiIsReckonedByTheDayFromTheRateAsPercent()
    {
      // 1000 over 10 days at 1% a day: 1000 * 0.01 * 1.01^10 / (1.01^10 - 1) = 105.58, rounded up.
      Assert.Equal(106m, LoanXtn.calculateEMI(1000, 1, RateTypeEnum.Daily, 10, TermEnum.Days));
      // A yearly rate over 365 days a year, a monthly one over 30 days a month.
      Assert.Equal(185m, LoanXtn.calculateEMI(120000, 12, RateTypeEnum.Yearly, 2, TermEnum.Years));
      // 1.5% a month over 30 days is 0.05% a day for 180 days: 30000 * 0.0005 * 1.0005^180 /
      // (1.0005^180 - 1) = 174.32, rounded up to 175.
      Assert.Equal(175m, LoanXtn.calculateEMI(30000, 1.5m, RateTypeEnum.Monthly, 6, TermEnum.Months));
      // At a zero rate the 1000 is split evenly over 10 days.
      Assert.Equal(100m, LoanXtn.calculateEMI(1000, 0, RateTypeEnum.Daily, 10, TermEnum.Days));
    }

    /// <summary>
    /// Builds the RPayMast row both schedule checks share: dated 01/01/2024, first due 01/02/2024,
    /// 12%, and 12 instalments of 1 period of type 1; the caller sets the amounts.
    /// </summary>
    static DataRow master(RepayMastDS ds)
    {
      DataRow m = ds.Tables["RPayMast"].NewRow();
      m["RPayMastID"] = "A13R1"; m["AcmastId"] = "A13L1"; m["AcParentId"] = "A13H1"; m["Mid"] = "M";
      m["LocId"] = m["PhId"] = "LOC1"; m["EDT"] = m["Dt"] = new DateTime(2024, 1, 1);
      m["FirstDt"] = new DateTime(2024, 2, 1); m["IntRate"] = 12m;
      m["IntwlPrd"] = 1; m["IntwlPrdtype"] = 1; m["NoOfInstment"] = 12;
      ds.Tables["RPayMast"].Rows.Add(m);
      return m;
    }

    [Fact]
    public void EmiAndFlatSchedulesOfARepaymentMaster()
    {
      RepayMastDS ds = new RepayMastDS();
      DataRow m = master(ds);
      m["RPayAmt"] = 100000m; m["EmiAmt"] = 8885m;
      new LoanHelper().fillEMIShedule(ds, "2024-01-01", 0);
      DataTable rows = ds.Tables["RPayDet"];
      Assert.Equal(12, rows.Rows.Count);
      Assert.Equal(100000m, rows.Compute("SUM(Amount)", ""));
      Assert.Equal(1019m, rows.Rows[0]["IntAmt"]);
      Assert.Equal(8885m, rows.Rows[0]["EmiAmt"]);
      // Every detail row carries its master's RPayMastID.
      Assert.Equal("A13R1", rows.Rows[11]["RPayMastId"]);
      // Twelve monthly instalments from 01-Feb-2024 end on the last one's date.
      Assert.Equal(new DateTime(2025, 1, 1), m["EndDt"]);

      // Flat: 1000 a month with a fixed 100 interest on the instalments dated in 2024.
      ds = new RepayMastDS();
      m = master(ds);
      // With FirstAmt and IntwlAmt both 1000, twelve instalments make up the 12000 asserted at
      // 438.
      m["RpayType"] = 2; m["RPayAmt"] = 12000m; m["FirstAmt"] = m["IntwlAmt"] = 1000m; m["IntAmount"] = 100m;
      m["IntFromDt"] = new DateTime(2024, 1, 1); m["IntToDt"] = new DateTime(2024, 12, 31);
      new LoanHelper().fillNORMALFLATShedule(ds, "2024-01-01");
      rows = ds.Tables["RPayDet"];
      Assert.Equal(12000m, rows.Compute("SUM(Amount)", ""));
      // Eleven instalments, 01/02 to 01/12/2024, fall within IntFromDt..IntToDt at 100 each
      // (1100); the one on 01/01/2025 gets none.
      Assert.Equal(1100m, rows.Compute("SUM(IntAmt)", ""));
      Assert.Equal("A13R1", rows.Rows[0]["RPayMastId"]);
      Assert.Equal(new DateTime(2025, 1, 1), m["EndDt"]);
    }
  }
}
