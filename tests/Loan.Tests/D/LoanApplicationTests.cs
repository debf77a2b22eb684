/*
 * Builds one loan with a pledged land, a surety and a note. It then gives the borrower party
 * D22L1P a share account, a machine, a house and two crop statements. It checks that
 * getLoanApplicationDetailByAcMastId returns eight tables, each with the expected single row.
 * Names such as Hosur, Tractor and Paddy are looked up from their masters into the result columns.
 */
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D22: the loan application print – the loan and its borrower, lands, machinery,
  /// houses, sureties, notes, crop statements and repayment schedule, a table each.</summary>
  [Collection("db")]
  public class LoanApplicationTests
  {
    readonly DbFixture db;
    public LoanApplicationTests(DbFixture db) { this.db = db; }

    [Fact]
    public void ApplicationGathersTheLoanAndItsBorrowersHoldings()
    {
      // The land row refers to this place by VillageId, and the result shows its PlaceName as
      // VillageName.
      db.Sql("INSERT INTO PlaceMast (PlaceMastId, PlaceName) VALUES ('D22V1', 'Hosur')");
      // The loan, with the borrower's land at Hosur pledged, a surety and a note.
      Loans.Loan(db, "D22L1", more: ds =>
      {
        Loans.Add(ds, "PledgeLand", "D22PL", "D22L1", "SarveNo", "12/3", "VillageId", "D22V1");
        Loans.Add(ds, "Surity", "D22SU", "D22L1", "PartyMastId", "D22P2");
        Loans.Add(ds, "AcNote", "D22AN", "D22L1", "Note", "Seen");
      });
      // MemId ties the borrower's party to the share account D22S1, under which the crop
      // statements are filed.
      db.Sql("UPDATE PartyMast SET MemId = 'D22S1' WHERE PartyMastId = 'D22L1P'");
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, PartyMastId) VALUES ('D22S1', 'LOC1', now(), 'LOC1', 'D22SH', '9', 'Borrower', 'D22L1P')");
      db.Sql("INSERT INTO AllMast (AllMastId, Name) VALUES ('D22M', 'Tractor')");
      db.Sql("INSERT INTO PartyMachine (PartyMachineId, PartyMastId, MachItemId) VALUES ('D22PM', 'D22L1P', 'D22M')");
      db.Sql("INSERT INTO PartyHouse (PartyHouseId, PartyMastId) VALUES ('D22PH', 'D22L1P')");
      db.Sql("INSERT INTO NcsCrop (NcsCropId, Name) VALUES ('D22C', 'Paddy')");
      db.Sql("INSERT INTO NcsUnit (NcsUnitId, Name) VALUES ('D22U', 'Acre')");
      // There are two statements for the same account, one for 2023 and one for 2024. The
      // application dated 2024-04-30 lists only one NCS row.
      db.Sql("INSERT INTO NcsMast (NcsMastId, AcSubId, FromDt, ToDt, Acres) VALUES ('D22NM', 'D22S1', '2024-01-01', '2024-12-31', 2), ('D22NX', 'D22S1', '2023-01-01', '2023-12-31', 2)");
      db.Sql("INSERT INTO NcsDet (NcsDetId, NcsMastId, NcsCropId, NcsUnitId, Qty, Rate, Amount) VALUES ('D22ND', 'D22NM', 'D22C', 'D22U', 2, 30000, 60000), ('D22NY', 'D22NX', 'D22C', 'D22U', 2, 30000, 60000)");

      DataSet ds = new LnApplication().getLoanApplicationDetailByAcMastId("D22L1", "2024-04-30");
      // No amount is passed to Loans.Loan, and 10000 is expected as SancAmt.
      Assert.Equal(8, ds.Tables.Count);
      Assert.Equal(10000m, ds.Tables[0].Rows[0]["SancAmt"]);
      Assert.Equal("Hosur", Assert.Single(ds.Tables["Land"].Select())["VillageName"]);
      Assert.Equal("Tractor", Assert.Single(ds.Tables["Machine"].Select())["MachItem"]);
      // RePaymentMast has one row although none is added in this test, so it comes from the loan
      // that Loans.Loan sets up.
      foreach (string t in new[] { "House", "Surity", "Note", "RePaymentMast" })
        Assert.Single(ds.Tables[t].Select());
      Assert.Equal("Paddy", Assert.Single(ds.Tables["NCS"].Select())["CropName"]);
    }
  }
}
