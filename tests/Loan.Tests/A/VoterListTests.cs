/*
 * Checks that the voter list with old ShareVoter entries adds the borrowers to it, and that the
 * non-borrower list holds the remaining members. Three members are seeded with share accounts
 * under head A11SH. One has an open loan, one has an old voter entry and the third has neither.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A11: the voter lists of members, with and without the borrowers.</summary>
  [Collection("db")]
  public class VoterListTests
  {
    readonly DbFixture db;
    public VoterListTests(DbFixture db) { this.db = db; }

    static string[] parties(DataSet ds)
    {
      // The ids are sorted so that the comparison doesn't depend on the order of the query's rows.
      return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["PartyMastId"].ToString()).OrderBy(p => p).ToArray();
    }

    [Fact]
    public void BorrowersJoinTheOldVoterList()
    {
      DateTime d = new DateTime(2024, 4, 1);
      // Members A11P1 (a borrower), A11P2 (on the old voter list) and A11P3 (neither).
      for (int i = 1; i <= 3; i++)
      {
        db.Sql("INSERT INTO PartyMast (PartyMastId, Name, MemId) VALUES (@p0, @p0, @p1)", "A11P" + i, "A11M" + i);
        // Each share account uses the member id as its id, account and name, and the loop index as
        // Vcno.
        db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, PartyMastId, Vcno) VALUES (@p0, 'LOC1', @p1, 'LOC1', 'A11SH', @p0, @p0, @p2, @p3)",
          "A11M" + i, d, "A11P" + i, i);
      }
      Loans.Loan(db, "A11L1", party: "A11P1", sancDt: d);
      db.Sql("INSERT INTO ShareVoter (ShareVoterId, PartyMastId) VALUES ('A11V2', 'A11P2')");

      LoanMast loan = new LoanMast();
      // Borrower A11P1 joins old voter A11P2, and the non-borrower list below leaves out both.
      Assert.Equal(new[] { "A11P1", "A11P2" }, parties(loan.getVoterBorrowerListWithOld("ShareViewAll.AcParentId = 'A11SH'", "#ALL", "LoanViewAll.IsClosed = 0", "2024-12-31", "", "2024-04-01")));
      Assert.Equal(new[] { "A11P3" }, parties(loan.getVoterNonBorrowerListWithOld("ShareViewAll.AcParentId = 'A11SH'", "#ALL", "LoanViewAll.IsClosed = 0", "2024-12-31", "", "2024-04-01")));
    }
  }
}
