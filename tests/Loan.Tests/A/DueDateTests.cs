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
      db.Sql("INSERT INTO RPayMast (RPayMastID, AcmastId, RPayAmt, FirstDt, EndDt, IntwlPrd, IntwlPrdtype, NoOfInstment, LocId, EDT, PhId, AcParentId, Mid) VALUES ('A3R1', 'A3L1', 10000, @p0, @p0, 6, 1, 1, 'LOC1', @p0, 'LOC1', 'A3H1', 'M')", d);
      db.Sql("INSERT INTO RPayDet (RPayDetID, RPayMastId, AcmastId, Dt, Amount, LocId, EDT, PhId) VALUES ('A3D1', 'A3R1', 'A3L1', @p0, 10000, 'LOC1', @p0, 'LOC1')", d);
      db.Sql("INSERT INTO LimitCCLMast (LimitCCLMastID, LocID, EDt, PhID, MID, AcmastId) VALUES ('A3C1', 'LOC1', @p0, 'LOC1', 'M', 'A3L2')", d);
      db.Sql("INSERT INTO LimitCCLDet (LimitCCLDetID, LimitCCLMastID, AcmastId, LocID, EDt, PhID, DueDt, Amount) VALUES ('A3CD1', 'A3C1', 'A3L2', 'LOC1', @p0, 'LOC1', @p0, 50000)", d);

      LoanMast loan = new LoanMast();
      Assert.True(loan.updateSingleRepaymentDate("A3R1", 12, 1, "2025-03-31"));
      Assert.True(loan.updateLimitCClDate("A3C1", 3, 1, "2025-06-30"));

      DataSet repay = new DAL.LoanMastDB().getRepayDs("A3R1");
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
      LoanStatusData.Loan(db, "A3L5");
      Assert.True(new LoanMast().updateRePaymentSheduleDt("A3L5H", "2024-02-01", "2024-03-01", 1, "1", "2023-12-01", "2024-01-31", DbFixture.Location, "2020-04-01"));

      DataTable rows = new DAL.LoanMastDB().getRepayDs("A3L5").Tables["RPAYDET"];
      Assert.Equal(2, rows.Rows.Count);
      foreach (DataRow row in rows.Rows)
        Assert.Equal(new DateTime(2024, 4, 1), row["Dt"]);
      Assert.Equal(new DateTime(2024, 2, 1), rows.Compute("MIN(PreviousDt)", ""));
      Assert.Equal(new DateTime(2024, 3, 1), rows.Compute("MAX(PreviousDt)", ""));
    }
  }
}
