/*
 * Seeds three parties, a relation, a share account and a loan with two sureties, a nominee and an
 * operator. It then checks how LoanMast's lists split and join these rows. A surety with an
 * account (AcSubId) comes from the member list with that account's number, and one without comes
 * only from the non-member list. The by-party list returns both.
 */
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
      // Each party's number equals its id and its name is "Name " plus the id; the name assertions
      // rely on this.
      foreach (string p in new[] { "A7P1", "A7P2", "A7P3" })
        db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES (@p0, @p0, @p1)", p, "Name " + p);
      db.Sql("INSERT INTO AllMast (AllMastId, ParentId, Name) VALUES ('A7REL', '#RELATION', 'Wife')");
      // A member surety (by the account A7S1 of A7P2), a non-member one (A7P3), a nominee and an operator.
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, PartyMastId) VALUES ('A7S1', 'LOC1', @p0, 'LOC1', 'A7SH', 'SH-7', 'Name A7P2', 'A7P2')", d);
      Loans.Loan(db, "A7L1", party: "A7P1", sancDt: d, more: ds =>
      {
        Loans.Add(ds, "Surity", "A7U1", "A7L1", "PartyMastId", "A7P2", "AcHeadId", "A7SH", "AcSubId", "A7S1", "SurOrder", 1);
        Loans.Add(ds, "Surity", "A7U2", "A7L1", "PartyMastId", "A7P3", "SurOrder", 2);
        Loans.Add(ds, "Nominee", "A7N1", "A7L1", "Name", "Sita", "RelationId", "A7REL");
        Loans.Add(ds, "AcMem", "A7M1", "A7L1", "PartyMastId", "A7P1");
      });

      LoanMast loan = new LoanMast();
      DataTable sureties = loan.getSurityList("Surity.AcmastId = 'A7L1'").Tables[0];
      // Only A7U1 has an account, so the member list holds one row.
      Assert.Single(sureties.Rows);
      Assert.Equal("SH-7", sureties.Rows[0]["Account"]);
      DataTable nonMembers = loan.getSurityNonMemList("Surity.AcmastId = 'A7L1'").Tables[0];
      Assert.Single(nonMembers.Rows);
      Assert.Equal("Name A7P3", nonMembers.Rows[0]["Name"]);
      Assert.Equal(2, loan.getSurityNoAndNameValuelistByPartyMastID("A7L1").Tables[0].Rows.Count);

      // RelationName is taken from the AllMast row A7REL that the nominee refers to.
      Assert.Equal("Wife", loan.getNomineeList("Nominee.AcmastId = 'A7L1'").Tables[0].Rows[0]["RelationName"]);
      Assert.Equal("Name A7P1", loan.getAccountOperatorList("AcMem.AcmastId = 'A7L1'").Tables[0].Rows[0]["Name"]);
    }
  }
}
