/*
 * Checks a borrower's liability by party id B4L1P. The first query gives one row per loan with
 * balance, overdue, interest and charges, and the second gives the party's sanction, issue and
 * balance.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B4: a borrower's liability: the status of each of his loans.</summary>
  [Collection("db")]
  public class LiabilityTests
  {
    readonly DbFixture db;
    public LiabilityTests(DbFixture db) { this.db = db; }

    [Fact]
    public void BorrowerLiability()
    {
      Loans.Loan(db, "B4L1");

      DataRow ln = Assert.Single(new LnStatus().getLiabilityByPartyMastID("B4L1P", "2024-03-01", DbFixture.Location, "2023-04-01", "2020-04-01").Tables[0].Rows.Cast<DataRow>());
      Assert.Equal("B4L1", ln["AcmastId"]);
      Assert.Equal(10000m, Convert.ToDecimal(ln["BAL"]));
      Assert.Equal(2000m, Convert.ToDecimal(ln["TOTOD"]));
      // The interest of 197.26 in the interest chart appears here as 197.
      Assert.Equal(197m, Convert.ToDecimal(ln["BALINT"]));
      Assert.Equal(0m, Convert.ToDecimal(ln["TOTOTHCHARGE"]));

      // Assert.Single also proves that the party has only this one loan row.
      DataRow amt = Assert.Single(new LnStatus().getLoanSancIssueAndBalAmtByParty("B4L1P", null, "2024-03-01", "2023-04-01").Tables[0].Rows.Cast<DataRow>());
      Assert.Equal(10000m, Convert.ToDecimal(amt["TotSancAmt"]));
      Assert.Equal(10000m, Convert.ToDecimal(amt["LnIssueAmt"]));
      Assert.Equal(10000m, Convert.ToDecimal(amt["BAL"]));
    }
  }
}
