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
      LoanRows.loan(db, "A5L1", "A5H1", "A5P1", 10000, d);
      LoanRows.loan(db, "A5L2", "A5H1", "A5P1", 5000, d, 1);

      LoanMast loan = new LoanMast();
      DataTable pending = loan.getLoanMastClosePendingList("AcParentId = 'A5H1'").Tables[0];
      Assert.Single(pending.Rows);
      Assert.Equal("A5L1", pending.Rows[0]["AcMastId"]);

      DataTable all = loan.getLoanMastAllDetail("LoanViewAll.AcParentId = 'A5H1'").Tables[0];
      Assert.Equal(2, all.Rows.Count);
      Assert.Equal("A5-1", all.Rows[0]["PartyNo"]);
      Assert.Equal(2, loan.getLoanListByCondi("AcSubAll.PartyMastId = 'A5P1'").Tables[0].Rows.Count);
    }

    [Fact]
    public void LoanPeriodInYearsAndMonths()
    {
      LoanRows.loan(db, "A5L3", "A5H3", null, 10000, new DateTime(2024, 4, 1));
      db.Sql("INSERT INTO RPayMast (RPayMastID, AcmastId, RPayAmt, EndDt, LocId, EDT, PhId, AcParentId, Mid) VALUES ('A5R3', 'A5L3', 10000, @p0, 'LOC1', @p0, 'LOC1', 'A5H3', 'M')",
        new DateTime(2026, 10, 1));

      DataRow row = new LoanMast().getLoanMastDetailByCondi("LoanViewAll.AcmastId = 'A5L3'", "2024-12-31", "A5SC", "2024-04-01").Tables[0].Rows[0];
      Assert.Equal(30, Convert.ToInt32(row["LnPeriodtotMonths"]));
      Assert.Equal(2, Convert.ToInt32(row["lnPeriodMYrs"]));
      Assert.Equal(6, Convert.ToInt32(row["lnPeriodMonths"]));
    }

    [Fact]
    public void RegionalNamesOfPurposeAndSource()
    {
      DateTime d = new DateTime(2024, 4, 1);
      LoanRows.loan(db, "A5L4", "A5H4", null, 10000, d);
      db.Sql("INSERT INTO AllMast (AllMastId, ParentId, Name, NameK) VALUES ('A5PURP', '#LOANPURPOSE', 'Dairy', 'Hainu'), ('A5SRC', '#LOANSOURCE', 'NABARD', 'Nabard-K')");
      db.Sql("UPDATE Loan SET LnPurpId = 'A5PURP', LnSourceId = 'A5SRC' WHERE AcmastId = 'A5L4'");
      db.Sql("INSERT INTO AcmastK (AcmastKId, LocID, EDt, PhID, AcMastId, Lang, NameK) VALUES ('A5K4', 'LOC1', @p0, 'LOC1', 'A5L4', 'K', 'Ravi-K')", d);

      DataRow row = new LoanMast().getLoanMastDetailInKannada("A5L4").Tables[0].Rows[0];
      Assert.Equal("Ravi-K", row["NameK"]);
      Assert.Equal("Hainu", row["LnPurposeK"]);
      Assert.Equal("Nabard-K", row["LnSourceK"]);
    }
  }
}
