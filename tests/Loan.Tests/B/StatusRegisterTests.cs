/*
 * Checks the status register that getLnStatusALL builds for loans picked by a head filter. It
 * covers a loan's balance, overdue and interest figures; the circle and centre columns that appear
 * when the customer id setting is 5; and over-due interest enabled for one head staying on that
 * head's row. Common.Settings is static and the database is shared by the db collection, so tests
 * that change a setting or ConfigMast restore it in a finally block.
 */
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
      Loans.Loan(db, "B2L1");

      LnStatusConfig cfg = Loans.Config("2024-03-01");
      cfg.processOtherCharges = true;
      // The second filter, LEDGBALANCE.BAL <> 0, keeps this loan because its balance is 10000.
      // processOtherCharges is switched on, yet the other-charges total is still expected to be 0.
      DataTable reg = new LnStatus().getLnStatusALL("LoanViewAll.AcParentId='B2L1H'", "LEDGBALANCE.BAL <> 0", "2024-03-01", "1=1", "1=1", cfg, DbFixture.Location, "2023-04-01", "2020-04-01").Tables[0];
      DataRow st = Assert.Single(reg.Rows.Cast<DataRow>());
      Assert.Equal(10000m, Convert.ToDecimal(st["BAL"]));
      Assert.Equal(2000m, Convert.ToDecimal(st["TOTOD"]));
      Assert.Equal(new DateTime(2024, 2, 1), Convert.ToDateTime(st["ODDT"]));
      // BALINT is the whole-rupee rounding of BALINTB4ROUND: 197.26 becomes 197.
      Assert.Equal(197m, Convert.ToDecimal(st["BALINT"]));
      Assert.Equal(197.26m, Math.Round(Convert.ToDecimal(st["BALINTB4ROUND"]), 2));
      Assert.Equal(0m, Convert.ToDecimal(st["TOTOTHCHARGE"]));
    }

    [Fact]
    public void StatusRegisterOfABankWithSelfHelpGroups()
    {
      Loans.Loan(db, "B2S1");
      db.Sql("INSERT INTO ShgCentre (ShgCentreID, Name) VALUES ('B2N1', 'B2 Centre')");
      db.Sql("INSERT INTO ShgCircle (ShgCircleID, Code, ShgCentreID) VALUES ('B2C1', 'C-1', 'B2N1')");
      // Links the loan's AcExtra row to circle B2C1, which sits under centre B2N1, so the register
      // can show C-1 and B2 Centre.
      db.Sql("UPDATE AcExtra SET ShgCircleId = 'B2C1' WHERE AcMastId = 'B2S1'");
      // Customer id 5 is the case that brings in the circle and centre columns. The finally block
      // sets it back to 1 so later tests in the collection see the usual value.
      Common.Settings.companyInfo.aiscustomerID = "5";
      try
      {
        DataRow st = new LnStatus().getLnStatusALL("LoanViewAll.AcParentId='B2S1H'", "#ALL", "2024-03-01", "1=1", "1=1",
          Loans.Config("2024-03-01"), DbFixture.Location, "2023-04-01", "2020-04-01").Tables[0].Rows[0];
        Assert.Equal("C-1", st["CircleCode"]);
        Assert.Equal("B2 Centre", st["ShgCentreName"]);
      }
      finally
      {
        Common.Settings.companyInfo.aiscustomerID = "1";
      }
    }

    [Fact]
    public void OneHeadsInterestOnOverduesDoesNotCarryToTheNextLoan()
    {
      Loans.Loan(db, "B2A1");
      Loans.Loan(db, "B2B1");
      // #CM427 and #CM487 are set only for head B2A1H, and #CM489 is added globally. The finally
      // block deletes #CM489 so it cannot affect later tests.
      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue) VALUES ('B2A1a', '#CM427', 'B2A1H', 1), ('B2A1b', '#CM487', 'B2A1H', 3)");
      db.Sql("INSERT INTO ConfigMast (ConfigMastId, NumValue) VALUES ('#CM489', 1)");
      try
      {
        DataTable reg = new LnStatus().getLnStatusALL("LoanViewAll.AcParentId IN ('B2A1H', 'B2B1H')", "#ALL", "2024-03-01", "1=1", "1=1",
          Loans.Config("2024-03-01"), DbFixture.Location, "2023-04-01", "2020-04-01").Tables[0];
        // Rows come back in the order B2A1, then B2B1. Only the first has non-zero BALODINT, so a
        // per-head setting must not carry into the next loan's row.
        Assert.Equal(new[] { "B2A1", "B2B1" }, reg.Rows.Cast<DataRow>().Select(r => r["AcmastId"].ToString()));
        Assert.NotEqual(0m, Convert.ToDecimal(reg.Rows[0]["BALODINT"]));
        Assert.Equal(0m, Convert.ToDecimal(reg.Rows[1]["BALODINT"]));
      }
      finally
      {
        db.Sql("DELETE FROM ConfigMast WHERE ConfigMastId = '#CM489'");
      }
    }
  }
}
