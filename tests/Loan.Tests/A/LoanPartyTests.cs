using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A7: the nominees, sureties and operators of a loan.</summary>
  [Collection("db")]
  public class LoanPartyTests
  {
    readonly DbFixture db;
    public LoanPartyTests(DbFixture db) { this.db = db; }

    [Fact]
    public void NomineesSuretiesAndOperators()
    {
      DateTime d = new DateTime(2024, 4, 1);
      foreach (string p in new[] { "A7P1", "A7P2", "A7P3" })
        db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES (@p0, @p0, @p1)", p, "Name " + p);
      db.Sql("INSERT INTO AllMast (AllMastId, ParentId, Name) VALUES ('A7REL', '#RELATION', 'Wife')");
      LoanRows.loan(db, "A7L1", "A7H1", "A7P1", 10000, d);
      // A member surety (by the account A7S1 of A7P2) and a non-member one (A7P3).
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, PartyMastId) VALUES ('A7S1', 'LOC1', @p0, 'LOC1', 'A7SH', 'SH-7', 'Name A7P2', 'A7P2')", d);
      db.Sql("INSERT INTO Surity (SurityId, LocID, EDt, PhID, AcmastId, PartyMastId, AcHeadId, AcSubId, SurOrder) VALUES ('A7U1', 'LOC1', @p0, 'LOC1', 'A7L1', 'A7P2', 'A7SH', 'A7S1', 1)", d);
      db.Sql("INSERT INTO Surity (SurityId, LocID, EDt, PhID, AcmastId, PartyMastId, SurOrder) VALUES ('A7U2', 'LOC1', @p0, 'LOC1', 'A7L1', 'A7P3', 2)", d);
      db.Sql("INSERT INTO Nominee (NomineeId, LocID, EDt, PhID, AcmastId, Name, RelationId) VALUES ('A7N1', 'LOC1', @p0, 'LOC1', 'A7L1', 'Sita', 'A7REL')", d);
      db.Sql("INSERT INTO AcMem (AcMemId, LocID, EDt, PhID, AcmastId, PartyMastId) VALUES ('A7M1', 'LOC1', @p0, 'LOC1', 'A7L1', 'A7P1')", d);

      LoanMast loan = new LoanMast();
      DataTable sureties = loan.getSurityList("Surity.AcmastId = 'A7L1'").Tables[0];
      Assert.Single(sureties.Rows);
      Assert.Equal("SH-7", sureties.Rows[0]["Account"]);
      DataTable nonMembers = loan.getSurityNonMemList("Surity.AcmastId = 'A7L1'").Tables[0];
      Assert.Single(nonMembers.Rows);
      Assert.Equal("Name A7P3", nonMembers.Rows[0]["Name"]);
      Assert.Equal(2, loan.getSurityNoAndNameValuelistByPartyMastID("A7L1").Tables[0].Rows.Count);

      Assert.Equal("Wife", loan.getNomineeList("Nominee.AcmastId = 'A7L1'").Tables[0].Rows[0]["RelationName"]);
      Assert.Equal("Name A7P1", loan.getAccountOperatorList("AcMem.AcmastId = 'A7L1'").Tables[0].Rows[0]["Name"]);
    }
  }
}
