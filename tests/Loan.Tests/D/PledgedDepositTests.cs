/*
 * Raises loans against a pledged deposit and checks the pledged-deposit queries of PledgeDPBL. It
 * then shows that, with #CM499 set to 1, a loan pledging a deposit that holds nothing is refused
 * on insert. The #CM499 row is removed in a finally block so the shared database is left as
 * before.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D3: the loans raised against a pledged deposit.</summary>
  [Collection("db")]
  public class PledgedDepositTests
  {
    readonly DbFixture db;
    public PledgedDepositTests(DbFixture db) { this.db = db; }

    [Fact]
    public void LoansAgainstADepositWithTheirBalance()
    {
      // Two loans against deposit D3D1: D3L2 not yet paid out, D3L1 paid out 4000.
      Loans.Loan(db, "D3L2", head: "D3H1", sancDt: new DateTime(2024, 4, 2), amount: 1000m, issue: false,
        more: ds => Loans.Add(ds, "PledgeDP", "D3P2", "D3L2", "DpAcHeadId", "D3DH", "DpAcSubId", "D3D1"));
      Loans.Loan(db, "D3L1", head: "D3H1", sancDt: new DateTime(2024, 4, 2), amount: 4000m,
        more: ds => Loans.Add(ds, "PledgeDP", "D3P1", "D3L1", "DpAcHeadId", "D3DH", "DpAcSubId", "D3D1"));

      PledgeDPBL dp = new PledgeDPBL();
      // Only D3L1, the loan paid out, is listed, and its 4000 shows as a BAL of -4000.
      DataTable bal = dp.getDpLeanedLoanBalStatus("D3DH", "D3D1", "2024-04-30", "2024-04-01").Tables[0];
      Assert.Equal(1, bal.Rows.Count);
      Assert.Equal("D3L1", bal.Rows[0]["AcmastId"]);
      Assert.Equal(-4000m, bal.Rows[0]["BAL"]);

      // These two queries list both loans, whether paid out or not.
      DataTable loans = dp.getDpLeanedLoanQuery("PledgeDpAll.DpAcSubId = 'D3D1'", "2024-04-30", "2024-04-01").Tables[0];
      Assert.Equal(2, loans.Rows.Count);
      DataTable others = dp.getDpLeanedOtherAcQuery("PledgeDp.DpAcSubId = 'D3D1'", "2024-04-30", "2024-04-01").Tables[0];
      Assert.Equal(2, others.Rows.Count);

      // As with the balance status, only the loan paid out comes back.
      DataTable open = dp.getDpLeanedLoanAllStatus("PledgeDpAll.DpAcSubId = 'D3D1'", "2024-04-30", "LOC1", "2024-04-01", "2020-04-01").Tables[0];
      Assert.Equal(1, open.Rows.Count);
      Assert.Equal("D3L1", open.Rows[0]["AcMastId"]);
    }

    [Fact]
    public void ADepositWithNoBalanceIsNoSecurity()
    {
      // With #CM499 at 1 each pledged deposit is checked in turn; deposit D3D9 holds nothing.
      LoanMastDS ds = Loans.NewLoan(db, "D3L9", sancDt: new DateTime(2024, 4, 2), amount: 1000m);
      Loans.Add(ds, "PledgeDP", "D3P9", "D3L9", "DpAcHeadId", "D3DH", "DpAcSubId", "D3D9");
      db.Sql("INSERT INTO ConfigMast (ConfigMastId, NumValue) VALUES ('#CM499', 1)");
      ErrorData errorData = new ErrorData();
      try
      {
        // The refusal shows up as a false return with its reason added to errorData, which is
        // checked after the config row is gone.
        Assert.False(new LoanMast().insert(ds, errorData, DbFixture.Location, "2024-01-01", 1, "2020-04-01"));
      }
      finally
      {
        db.Sql("DELETE FROM ConfigMast WHERE ConfigMastId = '#CM499'");
      }
      Assert.Contains("Pledged Deposit is not a valid Security", errorData.errorMessages);
    }
  }
}
