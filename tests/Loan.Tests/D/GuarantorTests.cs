using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D21: a guarantor's liability (the loans a party stands surety for) and the counts of
  /// the open loans a member guarantees.</summary>
  [Collection("db")]
  public class GuarantorTests
  {
    readonly DbFixture db;
    public GuarantorTests(DbFixture db) { this.db = db; }

    [Fact]
    public void LiabilityAndCountsOfAGuarantor()
    {
      // Member D21P2 (share account D21G1) stands surety for three loans: D21L2 repaid, D21L3 closed.
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, PartyMastId) VALUES ('D21G1', 'LOC1', now(), 'LOC1', 'D21MH', '7', 'Guarantor', 'D21P2')");
      foreach (string id in new[] { "D21L1", "D21L2", "D21L3" })
        Loans.Loan(db, id, more: ds => Loans.Add(ds, "Surity", id + "S", id, "PartyMastId", "D21P2", "AcHeadId", "D21MH", "AcSubId", "D21G1"));
      Loans.Voucher(db, "D21L2BR", "D21L2", new System.DateTime(2024, 4, 2), "#LNRECEIPT", 0, 10000);
      db.Sql("UPDATE Acmast SET IsClosed = 1 WHERE AcmastId = 'D21L3'");

      // The open loans the member guarantees, other than the loan in hand; by party, the borrowers.
      Assert.Equal(2, new LnSuirty().getSurityCount("D21G1", "X"));
      Assert.Equal(1, new LnSuirty().getSurityCount("D21G1", "D21L1"));
      Assert.Equal(2, new LnSuirty().getSurityMemberCount("D21G1", "X"));

      DataTable owed = new LnSuirty().getLoanSurityHolderLiabiltyBalanceStatusByCondi("SurityWithBaseLoan.PartyMastId = 'D21P2' AND SurityWithBaseLoan.IsClosed = 0", "2024-04-30", "LEDGBALANCE.BAL <> 0", "1=1", "2024-04-01").Tables[0];
      DataRow loan = Assert.Single(owed.Select());
      Assert.Equal("D21L1", loan["AcmastId"]);
      Assert.Equal(10000m, loan["BAL"]);
      Assert.Equal(2, new LnSuirty().getSurityLiabilityByPartyMastID("D21P2", "2024-04-30", DbFixture.Location, "2024-04-01", "2020-04-01").Tables[0].Rows.Count);
      Assert.Equal(3, new LnSuirty().getLoanSurityHolderLiabiltyBalanceStatusByCondi("SurityWithBaseLoan.AcSubID = 'D21G1'", "2024-04-30", "#ALL", "", "2024-04-01").Tables[0].Rows.Count);
    }
  }
}
