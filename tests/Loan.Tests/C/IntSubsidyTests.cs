/*
 * Checks the interest-subsidy statement for a loan disbursed on 10/04/2024 and fully repaid on
 * 10/10/2024, read up to 31/03/2025. It expects one loan row in the first table and one interest
 * row in the second.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C3: the interest-subsidy statement: interest on each disbursement until it is repaid.</summary>
  [Collection("db")]
  public class IntSubsidyTests
  {
    readonly DbFixture db;
    public IntSubsidyTests(DbFixture db) { this.db = db; }

    [Fact]
    public void InterestOnDisbursementUntilRepaid()
    {
      // Paid out on 10/04/2024 and repaid on 10/10/2024.
      Loans.Loan(db, "C3L1", head: "C3H1", sancDt: new DateTime(2024, 4, 10), amount: 100000m, rate: 7m);
      Loans.Voucher(db, "C3B2", "C3L1", new DateTime(2024, 10, 10), "#LNRECEIPT", 0m, 100000m);

      LnIntSubSidy subsidy = new LnIntSubSidy();
      subsidy.RecoverDtType = 1;
      subsidy.issueUptodate = "2025-03-31";
      subsidy.rcptUptoDate = "2025-03-31";
      DataSet ds = subsidy.loanIntSubSidyList("ACSUBSUM.ACPARENTID='C3H1'", "ACSUBSUM.DT<='2025-03-31'", "2024-04-01", null, "2024-04-01");
      Assert.Single(ds.Tables[0].Rows);
      DataTable interest = ds.Tables[1];
      Assert.Single(interest.Rows);
      // 10/04/2024 to 10/10/2024 is 183 days, and 100000 × 7% × 183/365 = 3509.589…, which rounds
      // to 3509.59.
      Assert.Equal(183, interest.Rows[0]["DiffDays"]);
      Assert.Equal(100000m, interest.Rows[0]["AdjustedAmt"]);
      Assert.Equal(3509.59m, Math.Round((decimal)interest.Rows[0]["IntAmount"], 2));
    }
  }
}
