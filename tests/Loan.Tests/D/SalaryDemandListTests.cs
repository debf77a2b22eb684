using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D14: a salary-demand list – its elements, and the employees' accounts linked to it
  /// with their balances, departments and deposit instalments.</summary>
  [Collection("db")]
  public class SalaryDemandListTests
  {
    readonly DbFixture db;
    public SalaryDemandListTests(DbFixture db) { this.db = db; }

    [Fact]
    public void DemandElementsAndEmployeeAccounts()
    {
      db.Sql("INSERT INTO PaySalDmdMast (PaySalDmdMastID, LocID, EDt, PhID, MID, PayOrgMastId, Name) VALUES ('D14D1', 'LOC1', now(), 'LOC1', 'U1', 'D14O1', 'D14 April')");
      db.Sql("INSERT INTO AllMast (AllMastId, Name, ParentId) VALUES ('D14C1', 'Due', NULL), ('D14DG', 'Clerk', '#DESIGNATION')");
      db.Sql("INSERT INTO Account (AcMastId, Account, AcActId) VALUES ('D14H1', 'Recurring deposits', '#DRD')");
      db.Sql("INSERT INTO PaySalDmdDet (PaySalDmdDetID, LocID, EDt, PhID, PaySalDmdMastId, PaySalDmdColId, AcmastId, PrintOrder) VALUES ('D14T1', 'LOC1', now(), 'LOC1', 'D14D1', 'D14C1', 'D14H1', 1)");
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, PartyMastId) VALUES ('D14A1', 'LOC1', now(), 'LOC1', 'D14H1', '5', 'Employee', 'D14P1')");
      db.Sql("INSERT INTO PledgeSalary (PledgeSalaryID, LocID, EDt, PhID, AcmastId, PaySalDmdMastID) VALUES ('D14S1', 'LOC1', now(), 'LOC1', 'D14A1', 'D14D1')");
      db.Sql("INSERT INTO PayDepartMent (PayDepartMentId, Name) VALUES ('D14DP', 'Accounts')");
      db.Sql("INSERT INTO PaySubDepartMent (PaySubDepartMentId, Name) VALUES ('D14SD', 'Payroll')");
      db.Sql("INSERT INTO PayOrgEmp (PayOrgEmpID, LocID, EDt, PhID, PayOrgMastID, PartyMastId, EmpNo, PayDeptId, PaySubDeptId, DesignationId) VALUES ('D14E1', 'LOC1', now(), 'LOC1', 'D14O1', 'D14P1', '77', 'D14DP', 'D14SD', 'D14DG')");
      db.Sql("INSERT INTO Deposit (DepositId, AcmastId, DpAmt) VALUES ('D14DP1', 'D14A1', 500)");
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcHeadId, AcSubId, Cr) VALUES ('D14V1', 'LOC1', now(), 'LOC1', '2024-04-05', 'D14H1', 'D14H1', 'D14A1', 1500)");

      PaySalDmdMast demand = new PaySalDmdMast();
      Assert.Equal("D14O1", demand.getPayOrgMastID("D14D1"));
      Assert.Equal("D14D1", demand.getPaySalDmdMastID("D14O1"));
      Assert.Equal("D14 April", demand.getEntityProperty("D14D1").Tables[0].Rows[0]["Name"]);
      DataRow element = Assert.Single(demand.getPaySalDmdDetList("D14D1", null).Tables[0].Select());
      Assert.Equal("Due", element["DmdColName"]);
      Assert.Equal("#DRD", element["AcActId"]);

      DataTable employees = demand.getPayDemandEmpMastList("2024-04-30", "PledgeSalary.PaySalDmdMastID = 'D14D1'", "PayOrgEmp.PrintOrder", "2024-04-01").Tables[0];
      DataRow emp = Assert.Single(employees.Select());
      Assert.Equal(1500m, emp["BAL"]);
      Assert.Equal(500m, emp["DpAmt"]);
      Assert.Equal("77", emp["EmpNo"]);
      Assert.Equal("Accounts", emp["PayDepartMentName"]);
      Assert.Equal("Clerk", emp["EmpDesignationName"]);
    }
  }
}
