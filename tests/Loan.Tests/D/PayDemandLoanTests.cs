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
      db.Sql("INSERT INTO Account (AcMastId, Account, AcActId, AcSuperId) VALUES ('D15H1', 'Salary loans', '#LTL', '#ACMASLOANSASSET')");
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name) VALUES ('D15L1', 'LOC1', now(), 'LOC1', 'D15H1', '1', 'Employee one'), ('D15L2', 'LOC1', now(), 'LOC1', 'D15H1', '2', 'Employee two')");
      db.Sql("INSERT INTO Loan (LoanId, AcmastId, LocId, EDT, PhId, SancDt, SancAmt) VALUES ('D15N1', 'D15L1', 'LOC1', now(), 'LOC1', '2024-04-02', 1000), ('D15N2', 'D15L2', 'LOC1', now(), 'LOC1', '2024-04-02', 1000)");
      db.Sql("INSERT INTO PledgeSalary (PledgeSalaryID, LocID, EDt, PhID, AcmastId, PaySalDmdMastID) VALUES ('D15S1', 'LOC1', now(), 'LOC1', 'D15L1', 'D15D1'), ('D15S2', 'LOC1', now(), 'LOC1', 'D15L2', 'D15D1')");
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES ('D15V1', 'LOC1', now(), 'LOC1', '2024-04-02', 'D15H1', 'D15H1', 'D15L1', 1000, 0), ('D15V2', 'LOC1', now(), 'LOC1', '2024-04-02', 'D15H1', 'D15H1', 'D15L2', 1000, 1000)");

      DataTable loans = new PaySalDmdMast().getPayDemandLoanMastStatusByCondi("PledgeSalary.PaySalDmdMastID = 'D15D1'", "LEDGBALANCE.BAL <> 0", "2024-04-30", "", "LOC1", "2020-04-01", "2024-04-01").Tables[0];
      DataRow loan = Assert.Single(loans.Select());
      Assert.Equal("D15L1", loan["AcmastId"]);
      Assert.Equal(1000m, loan["BAL"]);
      Assert.Equal("D15 April", loan["PaySalDmdMastNAME"]);
    }
  }
}
