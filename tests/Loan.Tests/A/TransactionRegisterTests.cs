/*
 * Checks LoanMast's issue and receipt registers for one loan under head A9L1H. Each register call
 * takes the same seven arguments: the head condition, an extra condition, a date condition,
 * "#ALL", the as-on date, an empty string and the start date. Each returns LNMASTTRAN with one row
 * per loan and LNTRAN with its transactions. A second receipt query adds a period, and a
 * usage-wise issue list joins a use saved through LnUsedMast.insert.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A9: the registers of loan issues and receipts.</summary>
  [Collection("db")]
  public class TransactionRegisterTests
  {
    readonly DbFixture db;
    public TransactionRegisterTests(DbFixture db) { this.db = db; }

    [Fact]
    public void IssuesAndReceiptsOfAHead()
    {
      DateTime d = new DateTime(2024, 4, 1), paid = new DateTime(2024, 6, 1);
      Loans.Loan(db, "A9L1", sancDt: d);
      // A receipt of 2000 principal and 300 interest (to the interest head A9INT).
      Loans.Voucher(db, "A9V2", "A9L1", paid, "#LNRECEIPT", 0, 2000);
      // The interest voucher names the interest head A9INT and the receipt A9V2. The receipts
      // register then shows the 300 in the same row as the 2000 principal.
      Loans.Voucher(db, "A9V2I", "A9L1", paid, "#LNRECEIPT", 0, 300, "#INT-NORMAL", "A9INT", "A9V2");

      LoanMast loan = new LoanMast();
      DataSet issues = loan.loanIssueList("ACSUBSUM.ACMASTID='A9L1H'", "1=1", "ACSUBSUM.DT>='2024-04-01'", "#ALL", "2024-12-31", "", "2024-04-01");
      Assert.Single(issues.Tables["LNMASTTRAN"].Rows);
      // 10000 issued less 2000 repaid leaves -8000; the 300 of interest doesn't enter the
      // principal balance.
      Assert.Equal(-8000m, issues.Tables["LNMASTTRAN"].Rows[0]["CLBAL"]);
      Assert.Equal(new DateTime(2024, 6, 1), issues.Tables["LNMASTTRAN"].Rows[0]["LnLastReceiptDt"]);
      Assert.Single(issues.Tables["LNTRAN"].Rows);
      Assert.Equal(10000m, issues.Tables["LNTRAN"].Rows[0]["DR"]);

      DataTable receipts = loan.loanReceivedList("ACSUBSUM.ACMASTID='A9L1H'", "1=1", "ACSUBSUM.DT>='2024-04-01'", "#ALL", "2024-12-31", "", "2024-04-01").Tables["LNTRAN"];
      Assert.Single(receipts.Rows);
      Assert.Equal(2000m, receipts.Rows[0]["CR"]);
      Assert.Equal(300m, receipts.Rows[0]["INTCR"]);

      DataTable query = loan.getLoanReceivedQueryList("ACSUBSUM.ACMASTID='A9L1H'", "1=1", "ACSUBSUM.DT>='2024-04-01'", "#ALL", "2024-12-31", "", "2024-04-01").Tables[0];
      Assert.Single(query.Rows);
      Assert.Equal(2000m, query.Rows[0]["CR"]);
      // The balance date is expected to be the issue date d.
      Assert.Equal(d, query.Rows[0]["GetIssuedtForBal"]);
      // With the period: receipts in it are marked C, with the opening balance at its start.
      query = loan.getLoanReceivedQueryList("ACSUBSUM.ACMASTID='A9L1H'", "1=1", "ACSUBSUM.DT>='2024-05-01'", "#ALL", "2024-12-31", "", "2024-04-01", "ACSUBSUM.DT<'2024-05-01'", "2024-05-01", "2024-12-31").Tables[0];
      Assert.Single(query.Rows);
      Assert.Equal("C", query.Rows[0]["PRD"]);
      Assert.Equal(300m, query.Rows[0]["INTCR"]);
      // At 01/05/2024 the receipt hasn't yet happened, so the opening balance is the full issue of
      // -10000.
      Assert.Equal(-10000m, query.Rows[0]["OPBAL"]);

      // The issue by its use.
      LnUsedMastDS use = new LnUsedMastDS();
      Loans.Row(use.Tables["LnUsedMast"], "A9U1", "MID", "M", "Name", "Dairy");
      Assert.True(new LnUsedMast().insert(use, new ErrorData()));
      // Links the issue bill A9L1BI to use A9U1 for the whole 10000, which is what the usage-wise
      // list reports.
      db.Sql("INSERT INTO VoLnUsedDet (VoLnUsedDetId, LocID, EDt, PhID, BillMastId, AcmastId, AcSubId, Dt, LnUsedMastID, Dr) VALUES ('A9UD1', 'LOC1', @p0, 'LOC1', 'A9L1BI', 'A9L1H', 'A9L1', @p0, 'A9U1', 10000)", d);
      DataTable byUse = loan.getLoanUsagewiseIssueList("ACSUBSUM.ACMASTID='A9L1H'", "1=1", "ACSUBSUM.DT>='2024-04-01'", "#ALL", "2024-12-31", "", "2024-04-01").Tables["LNTRAN"];
      Assert.Single(byUse.Rows);
      Assert.Equal("Dairy", byUse.Rows[0]["LnUsedMastName"]);
      Assert.Equal(10000m, byUse.Rows[0]["DR"]);
    }
  }
}
