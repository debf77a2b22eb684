/*
 * Checks LnStatus's loan statement for 01/01/2024 to 01/03/2024. It also checks two ledger queries
 * for a loan that has a principal receipt, an interest receipt, a voucher type and a narration.
 * Dates are passed as month-first strings.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B10: the loan statement (balances of a period with the overdue status) and the ledgers.</summary>
  [Collection("db")]
  public class LoanStatementTests
  {
    readonly DbFixture db;
    public LoanStatementTests(DbFixture db) { this.db = db; }

    [Fact]
    public void StatementOfAPeriod()
    {
      Loans.Loan(db, "B10L1");

      DataSet ds = new LnStatus().getLoanStatementStatus("LoanViewAll.AcmastId='B10L1'", "01/01/2024", "03/01/2024", DbFixture.Location, "B10S1", "04/01/2023", "04/01/2020");
      DataRow r = ds.Tables[0].Rows[0];
      // The opening balance is 0 and the 10000 shows as a debit in the period.
      Assert.Equal(0m, r["OPBAL"]);
      Assert.Equal(10000m, r["DR"]);
      Assert.Equal(10000m, r["BAL"]);
      Assert.Equal(2000m, r["TOTOD"]);
      Assert.Equal(0m, r["BALINT"]);
    }

    [Fact]
    public void LedgerOfAPeriod()
    {
      Loans.Loan(db, "B10L2");
      Loans.Voucher(db, "B10E22", "B10L2", new DateTime(2024, 4, 10), "#LNRECEIPT", 0, 1000);
      Loans.Voucher(db, "B10E23", "B10L2", new DateTime(2024, 4, 12), "#LNRECEIPT", 0, 120, "#INT-NORMAL");
      db.Sql("INSERT INTO VoucherBillType (VoucherBillTypeId, Name, Pfix) VALUES ('B10VT', 'Cash receipt', 'CR')");
      // Gives the loan's bills the voucher type B10VT, whose prefix CR the summary then shows.
      db.Sql("UPDATE BillMast SET VcTypeSubId = 'B10VT' WHERE AcSubId = 'B10L2'");
      db.Sql("INSERT INTO Narration (NarrationId, BillMastId, Narration) VALUES ('B10N1', 'B10E22', 'First instalment')");

      DataTable t = new LnStatus().getLnMultiAcSubLedger("04/01/2024", "06/30/2024", DbFixture.Location, "#ALL", "LoanViewAll.AcmastId='B10L2'", "04/01/2024").Tables[0];
      Assert.Equal(2, t.Rows.Count);
      // The ledger opens at -10000 and shows each receipt on its own row: the 1000 principal
      // first, then the 120 of interest.
      Assert.Equal(-10000m, t.Rows[0]["OPBAL"]);
      Assert.Equal(1000m, t.Rows[0]["CR"]);
      Assert.Equal("First instalment", t.Rows[0]["Narration"]);
      Assert.Equal(120m, t.Rows[1]["INTCR"]);

      DataTable p = new LnStatus().getLoanPrincipleSummerisedTransaction("VoLoanDetPr.AcSubId='B10L2'").Tables[0];
      Assert.Equal(2, p.Rows.Count);
      // The second row is the 1000 receipt, which carries the prefix CR from B10VT.
      Assert.Equal(1000m, p.Rows[1]["Cr"]);
      Assert.Equal("CR", p.Rows[1]["VcSubTypePfix"]);
    }
  }
}
