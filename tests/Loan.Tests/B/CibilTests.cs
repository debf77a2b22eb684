/*
 * Checks LnStatus's two credit-bureau (CIBIL) extracts: one for a live loan, and one for a loan
 * closed by a receipt voucher on 15/03/2024. Each extract is built with Loans.Config for its as-on
 * date.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B3: the credit-bureau (CIBIL) extract of live and of closed loans.</summary>
  [Collection("db")]
  public class CibilTests
  {
    readonly DbFixture db;
    public CibilTests(DbFixture db) { this.db = db; }

    [Fact]
    public void CibilExtractOfLiveAndClosedLoans()
    {
      Loans.Loan(db, "B3L1");
      Loans.Loan(db, "B3L2");
      Loans.Voucher(db, "B3L2BC", "B3L2", new DateTime(2024, 3, 15), "#LNRECEIPT", 0, 10000);
      // The loan is closed and linked to its closing voucher, and the closed extract is expected
      // to give that voucher's date as DateClosed.
      db.Sql("UPDATE Acmast SET IsClosed = 1, BillMastId = 'B3L2BC' WHERE AcmastId = 'B3L2'");

      // Assert.Single fails unless the extract has exactly one row, and returns that row.
      DataRow live = Assert.Single(new LnStatus().getLnStatusALLCIBIL("LoanViewAll.AcParentId='B3L1H'", "LEDGBALANCE.BAL <> 0", "2024-03-01", "1=1", "1=1",
        Loans.Config("2024-03-01"), DbFixture.Location, "2023-04-01", "2020-04-01").Tables[0].Rows.Cast<DataRow>());
      Assert.Equal(29, Convert.ToInt32(live["StateCode1"]));
      Assert.Equal(2, Convert.ToInt32(live["AccountType"]));
      Assert.Equal("560001", live["PinCode1"]);
      Assert.Equal(10000m, Convert.ToDecimal(live["BAL"]));
      Assert.Equal(2000m, Convert.ToDecimal(live["TOTOD"]));

      DataRow closed = Assert.Single(new LnStatus().getClosedLnStatusALLCIBIL("LoanViewAll.AcParentId='B3L2H'", "#ALL", "2024-03-31", "1=1", "1=1",
        Loans.Config("2024-03-31"), DbFixture.Location, "2023-04-01", "2020-04-01", "2024-03-01", "2024-03-31").Tables[0].Rows.Cast<DataRow>());
      Assert.Equal(new DateTime(2024, 3, 15), Convert.ToDateTime(closed["DateClosed"]));
      // The 10000 receipt settles the loan, so the closed extract shows a balance of 0.
      Assert.Equal(0m, Convert.ToDecimal(closed["BAL"]));
    }
  }
}
