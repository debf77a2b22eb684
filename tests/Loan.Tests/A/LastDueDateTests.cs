/*
 * Checks LoanXtn's last-due-date lookups on a loan with two instalments, only the first carrying
 * interest.
 */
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
      // Instalments of 1000 on 01/05 and 01/06/2024, interest 100 with the first.
      Loans.Loan(db, "A14L1", sancDt: new DateTime(2024, 4, 1), more: ds => ds.Tables["RPayDet"].Rows[0]["IntAmt"] = 100m);

      // Only the 01/05 instalment has interest, so it is the last interest date.
      Assert.Equal(new DateTime(2024, 5, 1), LoanXtn.getLastIntSheduleDate("A14L1"));
      Assert.Equal(new DateTime(2024, 6, 1), LoanXtn.getLastDueDate("A14L1"));
      // Read as at 15/05/2024, only the 01/05 instalment is due yet.
      Assert.Equal(new DateTime(2024, 5, 1), LoanXtn.getLastDueDate("A14L1", new DateTime(2024, 5, 15)));
      Assert.Equal(1000m, LoanXtn.getLastDueDateAmount("A14L1", "2024-05-15"));
      // A loan with no schedule gives null.
      Assert.Null(LoanXtn.getLastDueDate("A14NONE"));
      // On 15/04/2024 nothing is due yet, so the amount is 0.
      Assert.Equal(0m, LoanXtn.getLastDueDateAmount("A14L1", "2024-04-15"));
    }
  }
}
