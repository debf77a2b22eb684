/*
 * Checks the figures LnStatus reports for single loans built by the shared Loans helpers, each
 * test using its own id prefix in the db collection's database. Each test sets up a loan,
 * sometimes adds per-head settings, vouchers or limit rows, then reads one status row for a date
 * with the same location and year start and compares its columns. Settings stored in ConfigMast
 * are not tied to a loan, so the test that adds one removes it in a finally block, keeping it from
 * later tests in the collection.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B1: the status of one loan on a date.</summary>
  [Collection("db")]
  public class LoanStatusTests
  {
    readonly DbFixture db;
    public LoanStatusTests(DbFixture db) { this.db = db; }

    [Fact]
    public void StatusOfOneLoanOnADate()
    {
      Loans.Loan(db, "B1L1");

      DataRow st = new LnStatus().getLnStatusByID("B1L1", Loans.Config("2024-03-01"), DbFixture.Location, "2020-04-01").Tables[0].Rows[0];
      Assert.Equal(10000m, Convert.ToDecimal(st["TotDispAmt"]));
      Assert.Equal(10000m, Convert.ToDecimal(st["Bal"]));
      Assert.Equal(2000m, Convert.ToDecimal(st["TotRepaybleAmt"]));
      Assert.Equal(1000m, Convert.ToDecimal(st["TotCurDmd"]));
      Assert.Equal(1000m, Convert.ToDecimal(st["TotODWithoutCurDmd"]));
      // TotOD of 2000 is the sum of the two parts above: the current demand of 1000 and the
      // earlier overdue of 1000.
      Assert.Equal(2000m, Convert.ToDecimal(st["TotOD"]));
      Assert.Equal(new DateTime(2024, 2, 1), Convert.ToDateTime(st["OdDt"]));
      Assert.Equal(2, Convert.ToInt32(st["BALINSTALLMENT"]));
      Assert.Equal(197.26m, Math.Round(Convert.ToDecimal(st["BALINTB4ROUND"]), 2));
      // BalInt is the unrounded 197.26 rounded to a whole 197.
      Assert.Equal(197m, Convert.ToDecimal(st["BalInt"]));

      // getLoanTotOD gives the same 2000 as the status row's TotOD for the same date.
      Assert.Equal(2000m, new LnStatus().getLoanTotOD("B1L1", Loans.Config("2024-03-01"), DbFixture.Location, "2020-04-01"));
    }

    [Fact]
    public void MinimumInterestCutOffLeavesAnUnpaidInterestBalanceAsItIs()
    {
      // Excess over the minimum interest is ignored up to 30 days after the issue, 31-Jan-2024.
      Loans.Loan(db, "B1M1");
      // Both settings are keyed to this loan's head, B1M1H, not to a global setting.
      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue) VALUES ('B1M1A', '#CM656', 'B1M1H', 1), ('B1M1B', '#CM251', 'B1M1H', 30)");
      db.Sql("INSERT INTO ConfigMast (ConfigMastId, NumValue) VALUES ('#CM514', 1)");
      try
      {
        DataRow st = new LnStatus().getLnStatusByID("B1M1", Loans.Config("2024-03-01"), DbFixture.Location, "2020-04-01").Tables[0].Rows[0];
        // The expected 197 is the same interest balance as the first test for an identically built
        // loan on the same date, so the cut-off leaves it unchanged.
        Assert.Equal(197m, Convert.ToDecimal(st["BalInt"]));
      }
      finally
      {
        // Removed even when the call or assertion fails, since the row is not tied to this loan.
        db.Sql("DELETE FROM ConfigMast WHERE ConfigMastId = '#CM514'");
      }
    }

    [Fact]
    public void InterestAfterTheScheduledInterestRunsFromEachRowOnce()
    {
      // Interest of 100 is scheduled with each instalment; a receipt of 500 on 01-Apr-2024 follows.
      Loans.Loan(db, "B1F1", more: ds =>
      {
        ds.Tables["Loan"].Rows[0]["IntType"] = 2;
        foreach (DataRow r in ds.Tables["RPayDet"].Rows) r["IntAmt"] = 100m;
      });
      // The 500 receipt brings the principal from 10000 to 9500, the base for the last 14 days.
      Loans.Voucher(db, "B1F1BR", "B1F1", new DateTime(2024, 4, 1), "#LNRECEIPT", 0, 500);

      DataRow st = new LnStatus().getLnStatusByID("B1F1", Loans.Config("2024-04-15"), DbFixture.Location, "2020-04-01").Tables[0].Rows[0];
      // 200 scheduled, then 31 days on 10000 (101.92) and 14 days on 9500 (43.73).
      Assert.Equal(346m, Convert.ToDecimal(st["BalInt"]));
    }

    [Fact]
    public void RenewedCashCreditIsNotOverdue()
    {
      Loans.Loan(db, "B1C1", "#LCCL", ds =>
      {
        Loans.Add(ds, "LimitCCLMast", "B1C1M", "B1C1", "MID", "U1", "Dt", Loans.Issued, "AcHeadId", "B1C1H");
        Loans.Add(ds, "LimitCCLDet", "B1C1A", "B1C1", "LimitCCLMastID", "B1C1M", "Dt", Loans.Issued, "EffectDt", Loans.Issued, "DueDt", new DateTime(2024, 6, 30), "Amount", 10000m);
        Loans.Add(ds, "LimitCCLDet", "B1C1B", "B1C1", "LimitCCLMastID", "B1C1M", "Dt", new DateTime(2024, 7, 1), "EffectDt", new DateTime(2024, 7, 1), "DueDt", new DateTime(2024, 12, 31), "Amount", 10000m);
      });

      // On 2024-08-01 the first limit fell due on 2024-06-30, but the second, effective from
      // 2024-07-01, runs to 2024-12-31, so nothing is overdue.
      DataRow st = new LnStatus().getLnStatusByID("B1C1", Loans.Config("2024-08-01"), DbFixture.Location, "2020-04-01").Tables[0].Rows[0];
      Assert.Equal(10000m, Convert.ToDecimal(st["Bal"]));
      Assert.Equal(0m, Convert.ToDecimal(st["TotOD"]));
    }

    [Fact]
    public void InterestMovedToPrincipalAfterTheScheduleIsPayableOnce()
    {
      Loans.Loan(db, "B1T1");
      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue) VALUES ('B1T1', '#CM747', 'B1T1H', 1)");
      Loans.Voucher(db, "B1T1BT", "B1T1", new DateTime(2024, 3, 15), "#LNINTTOPRINCE", 300, 0);
      // The flag is set on the voucher detail after posting, marking the 300 as interest moved to
      // principal.
      db.Sql("UPDATE VoLoanDet SET TrIntPrince = 1 WHERE VoLoanDetId = 'B1T1BT'");

      DataRow st = new LnStatus().getLnStatusByID("B1T1", Loans.Config("2024-03-31"), DbFixture.Location, "2020-04-01").Tables[0].Rows[0];
      // 10000 plus the 300 moved; the repayable amount and TotOD of 2300 are the 2000 overdue plus
      // that 300, counted once.
      Assert.Equal(10300m, Convert.ToDecimal(st["Bal"]));
      Assert.Equal(2300m, Convert.ToDecimal(st["TotRepaybleAmt"]));
      Assert.Equal(2300m, Convert.ToDecimal(st["TotOD"]));

      // Two transfers on one date: the penal interest chart repays each once on that date.
      Loans.Loan(db, "B1T2");
      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue) VALUES ('B1T2', '#CM747', 'B1T2H', 1)");
      Loans.Voucher(db, "B1T2BT", "B1T2", new DateTime(2024, 3, 15), "#LNINTTOPRINCE", 300, 0);
      Loans.Voucher(db, "B1T2BU", "B1T2", new DateTime(2024, 3, 15), "#LNINTTOPRINCE", 200, 0);
      db.Sql("UPDATE VoLoanDet SET TrIntPrince = 1 WHERE VoLoanDetId IN ('B1T2BT', 'B1T2BU')");

      DataTable chart = new LnStatus().getLoanIntCalcChart("B1T2H", "B1T2", "2024-03-31", null, "2020-04-01").Tables["PIntChart"];
      // The chart row for that date repays 500, the two transfers of 300 and 200 each counted
      // once.
      Assert.Equal(500m, Convert.ToDecimal(chart.Select("Dt = '2024-03-15'")[0]["RepayAmt"]));
    }
  }
}
