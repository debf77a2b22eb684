/*
 * Makes a loan head a borrowings head, posts two borrowings received (#LNBRPAYMENT) and two
 * repayments (#LNBRRECEIPT), and checks LnBrStatus's reports. The received list, the payment list
 * and the balance register all cover the year 01/04/2024 to 31/03/2025, with dates given as
 * month-first strings.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B13: the borrowings register (LnBrStatus): borrowings received and repaid in a period.</summary>
  [Collection("db")]
  public class BorrowingsTests
  {
    readonly DbFixture db;
    public BorrowingsTests(DbFixture db) { this.db = db; }

    [Fact]
    public void BorrowingsReceivedAndPaid()
    {
      Loans.Loan(db, "B13L1");
      // Moving the head under #ACMASLOANSBORROWINGS makes its loan count as a borrowing in these
      // reports.
      db.Sql("UPDATE Account SET AcSuperId = '#ACMASLOANSBORROWINGS' WHERE AcMastId = 'B13L1H'");
      Loans.Voucher(db, "B13E1", "B13L1", new DateTime(2024, 5, 1), "#LNBRPAYMENT", 0, 50000);
      Loans.Voucher(db, "B13E2", "B13L1", new DateTime(2024, 6, 1), "#LNBRPAYMENT", 0, 30000);
      Loans.Voucher(db, "B13E3", "B13L1", new DateTime(2024, 9, 1), "#LNBRRECEIPT", 20000, 0);
      // Dated after the year end, so every report here leaves it out.
      Loans.Voucher(db, "B13E4", "B13L1", new DateTime(2025, 5, 1), "#LNBRRECEIPT", 5000, 0);

      LnBrStatus br = new LnBrStatus();
      DataSet got = br.loanBorrowingReceivedList("ACSUBSUM.ACMASTID='B13L1H'", "1=1",
        "ACSUBSUM.DT>='04/01/2024' AND ACSUBSUM.DT<='03/31/2025'", "#ALL", "03/31/2025", null, "04/01/2024");
      DataRow m = got.Tables["LNMASTTRAN"].Rows[0];
      Assert.Single(got.Tables["LNMASTTRAN"].Rows);
      Assert.Equal("B13L1", m["AcmastId"]);
      Assert.Equal(new DateTime(2024, 6, 1), m["VODT"]);
      // The received list shows 50000 here, and the balance register below gives the same amount
      // as -50000.
      Assert.Equal(50000m, m["CLBAL"]);
      Assert.Equal(new DateTime(2024, 6, 1), m["LnLastReceiptDt"]);
      DataTable tr = got.Tables["LNTRAN"];
      Assert.Equal(2, tr.Rows.Count);
      // The two #LNBRPAYMENT vouchers appear as credits: 50000 + 30000 = 80000.
      Assert.Equal(80000m, tr.Compute("SUM(CR)", ""));

      DataSet paid = br.loanBorrowingPaymentList("ACSUBSUM.ACMASTID='B13L1H'", "1=1",
        "ACSUBSUM.DT>='04/01/2024' AND ACSUBSUM.DT<='03/31/2025'", "#ALL", "03/31/2025", null, "04/01/2024");
      Assert.Single(paid.Tables["LNTRAN"].Rows);
      // Only the September repayment of 20000 falls in the year; the one in May 2025 doesn't.
      Assert.Equal(20000m, paid.Tables["LNTRAN"].Rows[0]["DR"]);

      DataRow bal = br.getLoanBorrowingBalanceRegister("LoanViewAll.AcParentId='B13L1H'", "#ALL", "03/31/2025", null, "04/01/2024").Tables[0].Rows[0];
      Assert.Equal(-50000m, bal["BAL"]);
    }
  }
}
