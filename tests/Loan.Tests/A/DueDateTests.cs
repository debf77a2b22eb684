/*
 * Exercises the LoanMast calls that move a loan's due dates, then reads the stored schedules back
 * through LoanMastDB. One test resets a single-repayment loan's date and a cash-credit limit's due
 * date; the other moves unpaid instalments to a later date and keeps their old dates in
 * PreviousDt.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A3: changing a loan's due dates (single-instalment schedule, cash-credit limit).</summary>
  [Collection("db")]
  public class DueDateTests
  {
    readonly DbFixture db;
    public DueDateTests(DbFixture db) { this.db = db; }

    [Fact]
    public void SingleRepaymentAndLimitDueDates()
    {
      DateTime d = new DateTime(2024, 4, 1);
      // Repayable at once after 6 months; a cash credit whose limit falls due on its sanction date.
      Loans.Loan(db, "A3L1", sancDt: d, more: ds =>
      {
        // IsMultiRepay 0 with the details cleared and FirstDt equal to EndDt marks a single
        // repayment after 6 periods of type 1.
        ds.Tables["Loan"].Rows[0]["IsMultiRepay"] = 0;
        ds.Tables["RPayDet"].Clear();
        DataRow m = ds.Tables["RPayMast"].Rows[0];
        m["FirstDt"] = m["EndDt"] = new DateTime(2024, 10, 1); m["IntwlPrd"] = 6; m["IntwlPrdtype"] = 1;
      });
      Loans.Loan(db, "A3L2", "#LCCL", sancDt: d, more: ds =>
      {
        Loans.Add(ds, "LimitCCLMast", "A3C1", "A3L2", "MID", "M", "Dt", d);
        Loans.Add(ds, "LimitCCLDet", "A3CD1", "A3L2", "LimitCCLMastID", "A3C1", "Dt", d, "EffectDt", d, "DueDt", d, "Amount", 10000m);
      });

      LoanMast loan = new LoanMast();
      // The setup cleared RPayDet, so the detail row read at 336 has to be written by this call,
      // with the new 12 periods and 31/03/2025.
      Assert.True(loan.updateSingleRepaymentDate("A3L1", 12, 1, "2025-03-31"));
      // Takes the limit master id A3C1, not the loan id, and sets its detail's due date and a
      // 3-period interval.
      Assert.True(loan.updateLimitCClDate("A3C1", 3, 1, "2025-06-30"));

      DataSet repay = new DAL.LoanMastDB().getRepayDs("A3L1");
      DataRow mast = repay.Tables["RPAYMAST"].Rows[0], det = repay.Tables["RPAYDET"].Rows[0];
      DateTime due = new DateTime(2025, 3, 31);
      Assert.Equal(due, mast["FirstDt"]);
      Assert.Equal(due, mast["EndDt"]);
      Assert.Equal(12, Convert.ToInt32(mast["IntwlPrd"]));
      Assert.Equal(due, det["Dt"]);
      DataRow limit = new DAL.LoanMastDB().getLimitcclDs("A3C1").Tables["LIMITCCLDET"].Rows[0];
      Assert.Equal(new DateTime(2025, 6, 30), limit["DueDt"]);
      Assert.Equal(3, Convert.ToInt32(limit["IntwlPrd"]));
    }

    [Fact]
    public void OverdueInstalmentsMoveAfterTheLastDueDate()
    {
      // Instalments of 1000 due 01/02 and 01/03/2024, unpaid: overdue on 01/03/2024.
      Loans.Loan(db, "A3L5");
      // Moves the instalments due 01/02 and 01/03/2024; both are expected on 01/04/2024
      // afterwards.
      Assert.True(new LoanMast().updateRePaymentSheduleDt("A3L5H", "2024-02-01", "2024-03-01", 1, "1", "2023-12-01", "2024-01-31", DbFixture.Location, "2020-04-01"));

      DataTable rows = new DAL.LoanMastDB().getRepayDs("A3L5").Tables["RPAYDET"];
      // Moving dates adds and removes no instalment: both rows remain.
      Assert.Equal(2, rows.Rows.Count);
      foreach (DataRow row in rows.Rows)
        Assert.Equal(new DateTime(2024, 4, 1), row["Dt"]);
      // PreviousDt keeps each instalment's former date, so the minimum and maximum give back the
      // two old dates.
      Assert.Equal(new DateTime(2024, 2, 1), rows.Compute("MIN(PreviousDt)", ""));
      Assert.Equal(new DateTime(2024, 3, 1), rows.Compute("MAX(PreviousDt)", ""));
    }
  }
}
