using System;
using System.Data;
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
      LoanRows.loan(db, "A9L1", "A9H1", null, 10000, d);
      LoanRows.voucher(db, "A9V1", "A9L1", "A9H1", d, 10000, 0, "#LNISSUE");
      LoanRows.voucher(db, "A9V2", "A9L1", "A9H1", paid, 0, 2000, "#LNRECEIPT");
      LoanRows.detail(db, "A9V2I", "A9V2", "A9L1", "A9H1", paid, 0, 300, "#INT-NORMAL");

      LoanMast loan = new LoanMast();
      DataSet issues = loan.loanIssueList("ACSUBSUM.ACMASTID='A9H1'", "1=1", "ACSUBSUM.DT>='2024-04-01'", "#ALL", "2024-12-31", "", "2024-04-01");
      Assert.Single(issues.Tables["LNMASTTRAN"].Rows);
      Assert.Equal(-8000m, issues.Tables["LNMASTTRAN"].Rows[0]["CLBAL"]);
      Assert.Equal(new DateTime(2024, 6, 1), issues.Tables["LNMASTTRAN"].Rows[0]["LnLastReceiptDt"]);
      Assert.Single(issues.Tables["LNTRAN"].Rows);
      Assert.Equal(10000m, issues.Tables["LNTRAN"].Rows[0]["DR"]);

      DataTable receipts = loan.loanReceivedList("ACSUBSUM.ACMASTID='A9H1'", "1=1", "ACSUBSUM.DT>='2024-04-01'", "#ALL", "2024-12-31", "", "2024-04-01").Tables["LNTRAN"];
      Assert.Single(receipts.Rows);
      Assert.Equal(2000m, receipts.Rows[0]["CR"]);
      Assert.Equal(300m, receipts.Rows[0]["INTCR"]);

      DataTable query = loan.getLoanReceivedQueryList("ACSUBSUM.ACMASTID='A9H1'", "1=1", "ACSUBSUM.DT>='2024-04-01'", "#ALL", "2024-12-31", "", "2024-04-01").Tables[0];
      Assert.Single(query.Rows);
      Assert.Equal(2000m, query.Rows[0]["CR"]);
      Assert.Equal(d, query.Rows[0]["GetIssuedtForBal"]);
      // With the period: receipts in it are marked C, with the opening balance at its start.
      query = loan.getLoanReceivedQueryList("ACSUBSUM.ACMASTID='A9H1'", "1=1", "ACSUBSUM.DT>='2024-05-01'", "#ALL", "2024-12-31", "", "2024-04-01", "ACSUBSUM.DT<'2024-05-01'", "2024-05-01", "2024-12-31").Tables[0];
      Assert.Single(query.Rows);
      Assert.Equal("C", query.Rows[0]["PRD"]);
      Assert.Equal(300m, query.Rows[0]["INTCR"]);
      Assert.Equal(-10000m, query.Rows[0]["OPBAL"]);

      // The issue by its use.
      db.Sql("INSERT INTO LnUsedMast (LnUsedMastID, LocID, EDt, PhID, MID, Name) VALUES ('A9U1', 'LOC1', @p0, 'LOC1', 'M', 'Dairy')", d);
      db.Sql("INSERT INTO VoLnUsedDet (VoLnUsedDetId, LocID, EDt, PhID, BillMastId, AcmastId, AcSubId, Dt, LnUsedMastID, Dr) VALUES ('A9UD1', 'LOC1', @p0, 'LOC1', 'A9V1', 'A9H1', 'A9L1', @p0, 'A9U1', 10000)", d);
      DataTable byUse = loan.getLoanUsagewiseIssueList("ACSUBSUM.ACMASTID='A9H1'", "1=1", "ACSUBSUM.DT>='2024-04-01'", "#ALL", "2024-12-31", "", "2024-04-01").Tables["LNTRAN"];
      Assert.Single(byUse.Rows);
      Assert.Equal("Dairy", byUse.Rows[0]["LnUsedMastName"]);
      Assert.Equal(10000m, byUse.Rows[0]["DR"]);
    }
  }
}
