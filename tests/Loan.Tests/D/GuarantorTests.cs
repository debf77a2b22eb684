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
      db.Sql("INSERT INTO Account (AcMastId, Account, AcActId) VALUES ('D21H1', 'Term loans', '#LTL')");
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, PartyMastId, IsClosed) VALUES"
        + " ('D21L1', 'LOC1', now(), 'LOC1', 'D21H1', '1', 'Borrower one', 'D21P1', 0), ('D21L2', 'LOC1', now(), 'LOC1', 'D21H1', '2', 'Borrower two', 'D21P3', 0),"
        + " ('D21L3', 'LOC1', now(), 'LOC1', 'D21H1', '3', 'Closed loan', 'D21P1', 1), ('D21G1', 'LOC1', now(), 'LOC1', 'D21MH', '7', 'Guarantor', 'D21P2', 0)");
      db.Sql("INSERT INTO Loan (LoanId, AcmastId, LocId, EDT, PhId) VALUES ('D21N1', 'D21L1', 'LOC1', now(), 'LOC1'), ('D21N2', 'D21L2', 'LOC1', now(), 'LOC1')");
      db.Sql("INSERT INTO Surity (SurityId, LocID, EDt, PhID, AcmastId, PartyMastId, AcHeadId, AcSubId) VALUES"
        + " ('D21S1', 'LOC1', now(), 'LOC1', 'D21L1', 'D21P2', 'D21MH', 'D21G1'), ('D21S2', 'LOC1', now(), 'LOC1', 'D21L2', 'D21P2', 'D21MH', 'D21G1'),"
        + " ('D21S3', 'LOC1', now(), 'LOC1', 'D21L3', 'D21P2', 'D21MH', 'D21G1')");
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcHeadId, AcSubId, Dr) VALUES ('D21V1', 'LOC1', now(), 'LOC1', '2024-04-05', 'D21H1', 'D21H1', 'D21L1', 1000)");

      // The open loans the member guarantees, other than the loan in hand; by party, the borrowers.
      Assert.Equal(2, new LnSuirty().getSurityCount("D21G1", "X"));
      Assert.Equal(1, new LnSuirty().getSurityCount("D21G1", "D21L1"));
      Assert.Equal(2, new LnSuirty().getSurityMemberCount("D21G1", "X"));

      DataTable owed = new LnSuirty().getLoanSurityHolderLiabiltyBalanceStatusByCondi("SurityWithBaseLoan.PartyMastId = 'D21P2'", "2024-04-30", "LEDGBALANCE.BAL <> 0", "1=1", "2024-04-01").Tables[0];
      DataRow loan = Assert.Single(owed.Select());
      Assert.Equal("D21L1", loan["AcmastId"]);
      Assert.Equal(1000m, loan["BAL"]);
      Assert.Equal(2, new LnSuirty().getLoanSurityHolderLiabiltyBalanceStatusByCondi("SurityWithBaseLoan.AcSubID = 'D21G1'", "2024-04-30", "#ALL", "", "2024-04-01").Tables[0].Rows.Count);
    }
  }
}
