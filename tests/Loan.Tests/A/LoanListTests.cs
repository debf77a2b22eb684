/*
 * Covers LoanMast's list queries, each of which takes a SQL condition string on a view such as
 * LoanViewAll or AcSubAll. The tests seed party and loan rows, then count and read rows of the
 * first returned table. One test checks the derived loan-period columns, and one the regional
 * names joined from AllMast and PartyMastK.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A5: listing and searching loans, and a loan's details for print.</summary>
  [Collection("db")]
  public class LoanListTests
  {
    readonly DbFixture db;
    public LoanListTests(DbFixture db) { this.db = db; }

    [Fact]
    public void OpenLoansOfAHead()
    {
      DateTime d = new DateTime(2024, 4, 1);
      db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES ('A5P1', 'A5-1', 'Ravi')");
      Loans.Loan(db, "A5L1", head: "A5H1", party: "A5P1", sancDt: d);
      Loans.Loan(db, "A5L2", head: "A5H1", party: "A5P1", sancDt: d, amount: 5000m);
      // Closing A5L2 leaves A5L1 as the only loan of head A5H1 still pending closure. The
      // all-detail and by-condition lists still return both loans.
      db.Sql("UPDATE Acmast SET IsClosed = 1 WHERE AcmastId = 'A5L2'");

      LoanMast loan = new LoanMast();
      DataTable pending = loan.getLoanMastClosePendingList("AcParentId = 'A5H1'").Tables[0];
      Assert.Single(pending.Rows);
      Assert.Equal("A5L1", pending.Rows[0]["AcMastId"]);

      DataTable all = loan.getLoanMastAllDetail("LoanViewAll.AcParentId = 'A5H1'").Tables[0];
      Assert.Equal(2, all.Rows.Count);
      // Both loans belong to party A5P1, so whichever row comes first carries PartyNo A5-1.
      Assert.Equal("A5-1", all.Rows[0]["PartyNo"]);
      Assert.Equal(2, loan.getLoanListByCondi("AcSubAll.PartyMastId = 'A5P1'").Tables[0].Rows.Count);
    }

    [Fact]
    public void LoanPeriodInYearsAndMonths()
    {
      // The sanction date of 01/04/2024 and the end date of 01/10/2026 are 30 months apart, which
      // the period columns below split up.
      Loans.Loan(db, "A5L3", sancDt: new DateTime(2024, 4, 1), more: ds => ds.Tables["RPayMast"].Rows[0]["EndDt"] = new DateTime(2026, 10, 1));

      DataRow row = new LoanMast().getLoanMastDetailByCondi("LoanViewAll.AcmastId = 'A5L3'", "2024-12-31", "A5SC", "2024-04-01").Tables[0].Rows[0];
      // 30 months gives 2 whole years (30 / 12) and 6 months left over (30 mod 12).
      Assert.Equal(30, Convert.ToInt32(row["LnPeriodtotMonths"]));
      Assert.Equal(2, Convert.ToInt32(row["lnPeriodMYrs"]));
      Assert.Equal(6, Convert.ToInt32(row["lnPeriodMonths"]));
    }

    [Fact]
    public void RegionalNamesOfPurposeAndSource()
    {
      DateTime d = new DateTime(2024, 4, 1);
      // Each AllMast row sits under the parent that marks it as a purpose or a source, and carries
      // the regional name in NameK.
      db.Sql("INSERT INTO AllMast (AllMastId, ParentId, Name, NameK) VALUES ('A5PURP', '#LOANPURPOSE', 'Dairy', 'Hainu'), ('A5SRC', '#LOANSOURCE', 'NABARD', 'Nabard-K')");
      // The customer's regional name, which the loan takes as it is opened.
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name) VALUES ('A5P4', 'Ravi')");
      // The regional name is stored under the configured language, so the lookup by that setting
      // finds it.
      db.Sql("INSERT INTO PartyMastK (PartyMastId, Lang, NameK) VALUES ('A5P4', @p0, 'Ravi-K')", Common.Settings.generalSetting.lang);
      Loans.Loan(db, "A5L4", party: "A5P4", sancDt: d, more: ds =>
      {
        ds.Tables["Loan"].Rows[0]["LnPurpId"] = "A5PURP";
        ds.Tables["Loan"].Rows[0]["LnSourceId"] = "A5SRC";
      });

      DataRow row = new LoanMast().getLoanMastDetailInKannada("A5L4").Tables[0].Rows[0];
      Assert.Equal("Ravi-K", row["NameK"]);
      Assert.Equal("Hainu", row["LnPurposeK"]);
      Assert.Equal("Nabard-K", row["LnSourceK"]);
    }
  }
}
