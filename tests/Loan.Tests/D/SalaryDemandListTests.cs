/*
 * Builds a pay organisation with one employee, a recurring-deposit account of 500 an instalment
 * holding 1500, and a one-element salary-demand list, then links the employee's account to the
 * list. It then checks the lookups between list and organisation and the employee row the list
 * returns. The order matters: the organisation and employee come before the list, and the #CM451
 * config row must exist before bulkUpdatePayDmdRefToSubAc links accounts.
 */
using System.Data;
using Common;
using Loan.DS;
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
      // D14C1 is the demand column read back as DmdColName "Due"; D14DG sits under #DESIGNATION
      // and is read back as EmpDesignationName "Clerk".
      db.Sql("INSERT INTO AllMast (AllMastId, Name, ParentId) VALUES ('D14C1', 'Due', NULL), ('D14DG', 'Clerk', '#DESIGNATION')");
      // The #DRD act id of this head is what the element row reports as AcActId.
      db.Sql("INSERT INTO Account (AcMastId, Account, AcActId) VALUES ('D14H1', 'Recurring deposits', '#DRD')");
      db.Sql("INSERT INTO PayDepartMent (PayDepartMentId, Name) VALUES ('D14DP', 'Accounts')");
      db.Sql("INSERT INTO PaySubDepartMent (PaySubDepartMentId, Name) VALUES ('D14SD', 'Payroll')");
      // Employee 77 of organisation D14001 saves in a recurring deposit (D14A1) of 500 an instalment.
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name) VALUES ('D14P1', 'Employee')");
      // The organisation's first employee row is filled in before insert, so the stored employee
      // carries the number, department and designation asserted at the end.
      PayOrgMastDS org = PayOrgTests.org(db, "D14 Mill", "D14", 1, "D14P1");
      DataRow employee = org.Tables["PayOrgEmp"].Rows[0];
      employee["EmpNo"] = "77"; employee["PayDeptId"] = "D14DP"; employee["PaySubDeptId"] = "D14SD"; employee["DesignationId"] = "D14DG";
      Assert.True(new PayOrgMast().insert(org, new ErrorData()));
      // The deposit account sits under head D14H1 and belongs to party D14P1, the same party as
      // the employee.
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, PartyMastId) VALUES ('D14A1', 'LOC1', now(), 'LOC1', 'D14H1', '5', 'Employee', 'D14P1')");
      db.Sql("INSERT INTO AcExtra (AcExtraId, LocID, EDt, PhID, AcMastId) VALUES ('D14X1', 'LOC1', now(), 'LOC1', 'D14A1')");
      db.Sql("INSERT INTO Deposit (DepositId, AcmastId, DpAmt) VALUES ('D14DP1', 'D14A1', 500)");
      // Credited 1500 on 5 April, within the 1 April to 30 April window, so the employee row
      // reports BAL 1500.
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcHeadId, AcSubId, Cr) VALUES ('D14V1', 'LOC1', now(), 'LOC1', '2024-04-05', 'D14H1', 'D14H1', 'D14A1', 1500)");
      // The April demand collects the deposit's dues, and links the employee's deposit on the configured head.
      PaySalDmdMastDS list = SalaryDemandTests.demand("D14D1", "D14 April", "D14001", "D14H1", "P", AmountTypeEnum.Due);
      // demand sets no demand column on its detail rows, so it is set here before insert.
      list.PaySalDmdDet.Rows[0]["PaySalDmdColId"] = "D14C1";
      Assert.True(new PaySalDmdMast().insert(list, new ErrorData()));
      // Names D14H1 as a configured head under #CM451 with NumValue 1; it must be in place before
      // the bulk update.
      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue) VALUES ('D14U1', '#CM451', 'D14H1', 1)");
      // After this link, the employee list's filter on PledgeSalary.PaySalDmdMastID can find the
      // employee.
      Assert.True(new PaySalDmdMast().bulkUpdatePayDmdRefToSubAc("D14001", "D14D1"));

      PaySalDmdMast demand = new PaySalDmdMast();
      Assert.Equal("D14001", demand.getPayOrgMastID("D14D1"));
      Assert.Equal("D14D1", demand.getPaySalDmdMastID("D14001"));
      Assert.Equal("D14 April", demand.getEntityProperty("D14D1").Tables[0].Rows[0]["Name"]);
      // Assert.Single both checks that the list has one element and returns its row.
      DataRow element = Assert.Single(demand.getPaySalDmdDetList("D14D1", null).Tables[0].Select());
      Assert.Equal("Due", element["DmdColName"]);
      Assert.Equal("#DRD", element["AcActId"]);

      // Filters on the demand id and orders by PayOrgEmp.PrintOrder, with 30 April as the balance
      // date and 1 April as the year start.
      DataTable employees = demand.getPayDemandEmpMastList("2024-04-30", "PledgeSalary.PaySalDmdMastID = 'D14D1'", "PayOrgEmp.PrintOrder", "2024-04-01").Tables[0];
      DataRow emp = Assert.Single(employees.Select());
      Assert.Equal(1500m, emp["BAL"]);
      // DpAmt comes from the Deposit row, not from the voucher.
      Assert.Equal(500m, emp["DpAmt"]);
      Assert.Equal("77", emp["EmpNo"]);
      Assert.Equal("Accounts", emp["PayDepartMentName"]);
      Assert.Equal("Clerk", emp["EmpDesignationName"]);
    }
  }
}
