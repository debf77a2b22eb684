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
      LoanStatusData.Loan(db, "B10L1");

      DataSet ds = new LnStatus().getLoanStatementStatus("LoanViewAll.AcmastId='B10L1'", "01/01/2024", "03/01/2024", DbFixture.Location, "B10S1", "04/01/2023", "04/01/2020");
      DataRow r = ds.Tables[0].Rows[0];
      Assert.Equal(0m, r["OPBAL"]);
      Assert.Equal(10000m, r["DR"]);
      Assert.Equal(10000m, r["BAL"]);
      Assert.Equal(2000m, r["TOTOD"]);
      Assert.Equal(0m, r["BALINT"]);
    }
  }
}
