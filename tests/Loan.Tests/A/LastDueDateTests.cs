using System;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A14: a loan's last due dates from its repayment schedule.</summary>
  [Collection("db")]
  public class LastDueDateTests
  {
    readonly DbFixture db;
    public LastDueDateTests(DbFixture db) { this.db = db; }

    [Fact]
    public void LastInterestAndPrincipalDueDates()
    {
      DateTime d = new DateTime(2024, 4, 1);
      db.Sql("INSERT INTO RPayMast (RPayMastID, AcmastId, RPayAmt, LocId, EDT, PhId, AcParentId, Mid) VALUES ('A14R1', 'A14L1', 2000, 'LOC1', @p0, 'LOC1', 'A14H1', 'M')", d);
      int n = 0;
      foreach (var (dt, amount, intAmt) in new[] { (new DateTime(2024, 5, 1), 1000m, 100m), (new DateTime(2024, 6, 1), 1000m, 0m) })
        db.Sql("INSERT INTO RPayDet (RPayDetID, RPayMastId, AcmastId, Dt, Amount, IntAmt, LocId, EDT, PhId) VALUES (@p0, 'A14R1', 'A14L1', @p1, @p2, @p3, 'LOC1', @p1, 'LOC1')",
          "A14D" + ++n, dt, amount, intAmt);

      Assert.Equal(new DateTime(2024, 5, 1), LoanXtn.getLastIntSheduleDate("A14L1"));
      Assert.Equal(new DateTime(2024, 6, 1), LoanXtn.getLastDueDate("A14L1"));
      Assert.Equal(new DateTime(2024, 5, 1), LoanXtn.getLastDueDate("A14L1", new DateTime(2024, 5, 15)));
      Assert.Equal(1000m, LoanXtn.getLastDueDateAmount("A14L1", "2024-05-15"));
      Assert.Null(LoanXtn.getLastDueDate("A14NONE"));
      Assert.Equal(0m, LoanXtn.getLastDueDateAmount("A14L1", "2024-04-15"));
    }
  }
}
