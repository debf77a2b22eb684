using System.Data;
using Common;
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
      // Two employees of organisation D15001 borrow against its April demand; the second has repaid.
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name) VALUES ('D15L1P', 'Borrower'), ('D15L2P', 'Borrower')");
      Assert.True(new PayOrgMast().insert(PayOrgTests.org(db, "D15 Mill", "D15", 1, "D15L1P", "D15L2P"), new ErrorData()));
      Assert.True(new PaySalDmdMast().insert(SalaryDemandTests.demand("D15D1", "D15 April", "D15001"), new ErrorData()));
      foreach (string id in new[] { "D15L1", "D15L2" })
        Loans.Loan(db, id, party: id + "P", more: ds => Loans.Add(ds, "PledgeSalary", id + "S", id, "PaySalDmdMastID", "D15D1"));
      Loans.Voucher(db, "D15L2BR", "D15L2", new System.DateTime(2024, 4, 2), "#LNRECEIPT", 0, 10000);

      DataTable loans = new PaySalDmdMast().getPayDemandLoanMastStatusByCondi("PledgeSalary.PaySalDmdMastID = 'D15D1'", "LEDGBALANCE.BAL <> 0", "2024-04-30", "", "LOC1", "2020-04-01", "2024-04-01").Tables[0];
      DataRow loan = Assert.Single(loans.Select());
      Assert.Equal("D15L1", loan["AcmastId"]);
      Assert.Equal(10000m, loan["BAL"]);
      Assert.Equal("D15 April", loan["PaySalDmdMastNAME"]);
    }
  }
}
