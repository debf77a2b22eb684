using System;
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
      LoanRows.loan(db, "A4L1", "A4H1", "A4P1", 10000, d);
      db.Sql("UPDATE Loan SET TotSancAmt = 15000, IntType = 1, IsMultiDisp = 1 WHERE AcmastId = 'A4L1'");
      db.Sql("INSERT INTO RPayMast (RPayMastID, AcmastId, RPayAmt, FirstDt, IntwlAmt, LocId, EDT, PhId, AcParentId, Mid) VALUES ('A4R1', 'A4L1', 10000, @p0, 1000, 'LOC1', @p1, 'LOC1', 'A4H1', 'M')",
        new DateTime(2025, 3, 31), d);
      LoanRows.voucher(db, "A4V1", "A4L1", "A4H1", d, 10000, 0, "#LNISSUE");
      LoanRows.voucher(db, "A4V2", "A4L1", "A4H1", new DateTime(2024, 6, 1), 0, 2000, "#LNRECEIPT");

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
      Assert.Equal(1000m, loan.getInstalAmtByAcMastID("A4L1"));
      Assert.Equal("A4V1", loan.getPaymentNo("A4L1"));
      Assert.Equal(new DateTime(2024, 6, 1), DateTime.Parse(loan.getLastReceiptDt("A4L1", "2024-12-31").ToString()));
      Assert.Equal(0m, loan.getLoanSancAmt("A4NONE"));
    }
  }
}
