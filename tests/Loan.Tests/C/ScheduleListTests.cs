/*
 * Checks the reports of loans whose schedule does not match their sanction or their issued amount,
 * plus schedule list queries and filling in a last due date. Two loans under head C7H are opened
 * with no schedule and nothing issued. Each is then given a 12 × 1000 schedule, and only the first
 * receives a 12000 issue voucher.
 */
using System;
using System.Data;
using Common;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C7: schedule lists and the loans whose schedule does not add up to the sanction or the issue.</summary>
  [Collection("db")]
  public class ScheduleListTests
  {
    readonly DbFixture db;
    public ScheduleListTests(DbFixture db) { this.db = db; }

    [Fact]
    public void ScheduleMismatchReports()
    {
      // Accounts C7H0001 and C7H0002, sanctioned 15000 and 12000; 12000 of the first paid out.
      Loans.Loan(db, "C7L1", head: "C7H", amount: 15000m, rate: 10m, more: RepayScheduleTests.noSchedule, issue: false);
      Loans.Loan(db, "C7L2", head: "C7H", amount: 12000m, rate: 10m, more: RepayScheduleTests.noSchedule, issue: false);
      RepayMast repayMast = new RepayMast();
      Assert.True(repayMast.insert(RepayScheduleTests.schedule("C7R1", "C7L1", 12, 1000), new ErrorData()));
      Assert.True(repayMast.insert(RepayScheduleTests.schedule("C7R2", "C7L2", 12, 1000), new ErrorData()));
      Loans.Voucher(db, "C7B1", "C7L1", new DateTime(2024, 3, 1), "#LNISSUE", 12000, 0);

      LoanBase loanBase = new LoanBase();
      string condi = "LoanViewAll.AcmastId IN ('C7L1', 'C7L2')";
      // C7L1's 12000 schedule falls short of its 15000 sanction, while C7L2's matches its 12000,
      // so only the first account is listed.
      DataTable sanc = loanBase.getInsuffiecientRepaySheduleAcsForSancAmt(condi).Tables[0];
      Assert.Single(sanc.Rows);
      Assert.Equal("C7H0001", sanc.Rows[0]["Account"]);
      Assert.Equal(12000m, sanc.Rows[0]["RepayAmount"]);
      // C7L2 has a 12000 schedule but nothing issued, so it is listed with LnIssueAmt 0. C7L1's
      // 12000 issue matches its schedule.
      DataTable issue = loanBase.getInsuffiecientRepaySheduleAcsForIssueAmt(condi).Tables[0];
      Assert.Single(issue.Rows);
      Assert.Equal("C7H0002", issue.Rows[0]["Account"]);
      Assert.Equal(0m, issue.Rows[0]["LnIssueAmt"]);

      Assert.Equal(12, repayMast.getLnRepaySheduleQuery("LoanViewAll.AcmastId = 'C7L1'", "#ALL", null).Tables[0].Rows.Count);
      // Dues up to 31/07/2024 are 10/05, 10/06 and 10/07.
      Assert.Equal(3, repayMast.getLnRepaySheduleQuery("LoanViewAll.AcmastId = 'C7L1'", "RPayDetAll.Dt <= '2024-07-31'", null).Tables[0].Rows.Count);
      // The loan filter is reused by swapping its table prefix to RPayMast, which finds both
      // schedule masters.
      Assert.Equal(2, repayMast.getRepayMastListByCondi(condi.Replace("LoanViewAll.", "RPayMast.")).Tables[0].Rows.Count);

      DataSet loans = loanBase.getLoanMastFeature("C7L2");
      // Fills LastDueDt on C7L2's feature row with its twelfth due, 10/04/2025.
      repayMast.fillLoanLastDueDate(loans, condi);
      DataRow[] rows = loans.Tables[0].Select();
      Assert.Single(rows);
      Assert.Equal(new DateTime(2025, 4, 10), rows[0]["LastDueDt"]);
    }
  }
}
