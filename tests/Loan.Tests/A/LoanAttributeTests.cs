/*
 * Checks that LoanMast's single-value readers each return one attribute of a loan. The setup edits
 * the loan's DataSet rows before the helper saves it. It then changes the total sanction by SQL
 * and posts one receipt voucher, and the assertions read each value back.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A4: reading one attribute of a loan.</summary>
  [Collection("db")]
  public class LoanAttributeTests
  {
    readonly DbFixture db;
    public LoanAttributeTests(DbFixture db) { this.db = db; }

    [Fact]
    public void AttributesOfALoan()
    {
      DateTime d = new DateTime(2024, 4, 1);
      // Penal rate 2, interest type 1, paid out in parts, repayable at once on 31/03/2025.
      Loans.Loan(db, "A4L1", sancDt: d, more: ds =>
      {
        DataRow l = ds.Tables["Loan"].Rows[0];
        l["PintRate"] = 2; l["IntType"] = 1; l["IsMultiDisp"] = 1; l["IsMultiRepay"] = 0;
        // With the instalment rows cleared and IsMultiRepay set to 0, the repayment rests on
        // FirstDt alone, which getSingleRepayDate reads back.
        ds.Tables["RPayDet"].Clear();
        ds.Tables["RPayMast"].Rows[0]["FirstDt"] = new DateTime(2025, 3, 31);
      });
      // Set by SQL after the save, so the total sanction (15000) differs from the sanction amount
      // (10000) and the two getters can be told apart.
      db.Sql("UPDATE Loan SET TotSancAmt = 15000 WHERE AcmastId = 'A4L1'");
      Loans.Voucher(db, "A4V2", "A4L1", new DateTime(2024, 6, 1), "#LNRECEIPT", 0, 2000);

      LoanMast loan = new LoanMast();
      Assert.Equal(10000m, loan.getLoanSancAmt("A4L1"));
      Assert.Equal(15000m, loan.getTotLoanSancAmt("A4L1"));
      Assert.Equal("2024-04-01", loan.getLoanSancDate("A4L1"));
      Assert.Equal(12m, loan.getLoanMastIntRate("A4L1"));
      Assert.Equal(2m, loan.getLoanMastPintRate("A4L1"));
      Assert.Equal(1, loan.getLoanIntType("A4L1"));
      Assert.Equal(1, loan.getIsMultipleDisbursment("A4L1"));
      Assert.Equal(0, loan.getRepayType("A4L1"));
      Assert.Equal(new DateTime(2025, 3, 31), DateTime.Parse(loan.getSingleRepayDate("A4L1")));
      // With a single repayment, the instalment the test expects is the whole sanction of 10000.
      Assert.Equal(10000m, loan.getInstalAmtByAcMastID("A4L1"));
      Assert.Equal("A4L1BI", loan.getPaymentNo("A4L1"));
      // The receipt of 01/06/2024 falls before the as-on date of 31/12/2024, so it is the last
      // receipt.
      Assert.Equal(new DateTime(2024, 6, 1), DateTime.Parse(loan.getLastReceiptDt("A4L1", "2024-12-31").ToString()));
      // An unknown loan id is expected to give 0 rather than throw.
      Assert.Equal(0m, loan.getLoanSancAmt("A4NONE"));
    }
  }
}
