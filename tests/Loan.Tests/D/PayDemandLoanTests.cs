using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D15: the pay-demand loan register – the loans pledged to a salary demand, with their
  /// outstanding.</summary>
  [Collection("db")]
  public class PayDemandLoanTests
  {
    readonly DbFixture db;
    public PayDemandLoanTests(DbFixture db) { this.db = db; }

    [Fact]
    public void LoansOfADemandWithTheirBalance()
    {
      db.Sql("INSERT INTO PaySalDmdMast (PaySalDmdMastID, LocID, EDt, PhID, MID, PayOrgMastId, Name) VALUES ('D15D1', 'LOC1', now(), 'LOC1', 'U1', 'D15O1', 'D15 April')");
      Loans.Loan(db, "D15L1");
      Loans.Loan(db, "D15L2");
      Loans.Voucher(db, "D15L2BR", "D15L2", new System.DateTime(2024, 4, 2), "#LNRECEIPT", 0, 10000);
      db.Sql("INSERT INTO PledgeSalary (PledgeSalaryID, LocID, EDt, PhID, AcmastId, PaySalDmdMastID) VALUES ('D15S1', 'LOC1', now(), 'LOC1', 'D15L1', 'D15D1'), ('D15S2', 'LOC1', now(), 'LOC1', 'D15L2', 'D15D1')");

      DataTable loans = new PaySalDmdMast().getPayDemandLoanMastStatusByCondi("PledgeSalary.PaySalDmdMastID = 'D15D1'", "LEDGBALANCE.BAL <> 0", "2024-04-30", "", "LOC1", "2020-04-01", "2024-04-01").Tables[0];
      DataRow loan = Assert.Single(loans.Select());
      Assert.Equal("D15L1", loan["AcmastId"]);
      Assert.Equal(10000m, loan["BAL"]);
      Assert.Equal("D15 April", loan["PaySalDmdMastNAME"]);
    }
  }
}
