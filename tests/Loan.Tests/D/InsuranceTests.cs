/*
 * Checks insurance renewals saved through LnInsuMast against the parent policy D16N0 on loan
 * D16L1. A renewal maturing after the parent's 31/03/2024 posts, one maturing on that date is
 * refused, and deleting the renewed parent is refused while the renewal itself may be deleted. The
 * helper renewal builds each entry in memory, pointing at its parent.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D16: insurance renewal – a renewal's due date must pass its parent's.</summary>
  [Collection("db")]
  public class InsuranceTests
  {
    readonly DbFixture db;
    public InsuranceTests(DbFixture db) { this.db = db; }

    static LnInsuMastDS renewal(string id, string parentId, DateTime matDt)
    {
      LnInsuMastDS ds = new LnInsuMastDS();
      // FactAcmastId is set here, yet the saved row holds DBNull; SecID is filled with
      // Loans.Section.
      Loans.Row(ds.Tables["LnInsuMast"], id, "MID", "U1", "AcmastId", "D16L1", "AcHeadId", "D16L1H", "ParentID", parentId,
        "Dt", new DateTime(2024, 4, 1), "MatDt", matDt, "PolicyNo", "P-" + id, "FactAcmastId", "D16L1");
      return ds;
    }

    [Fact]
    public void RenewalAfterParentDueDatePostsAndEarlierIsRejected()
    {
      // The loan's policy, due on 31/03/2024.
      Loans.Loan(db, "D16L1", more: ds => Loans.Add(ds, "LnInsuMast", "D16N0", "D16L1", "MID", "U1", "AcHeadId", "D16L1H", "PolicyNo", "P-D16N0", "MatDt", new DateTime(2024, 3, 31)));

      ErrorData err = new ErrorData();
      Assert.True(new LnInsuMast().insert(renewal("D16N1", "D16N0", new DateTime(2025, 3, 31)), err));
      DataRow posted = new LnInsuMast().getByLnInsuMastID("D16N1").Tables[0].Rows[0];
      Assert.Equal(Loans.Section, posted["SecID"]);
      Assert.Equal(DBNull.Value, posted["FactAcmastId"]);
      // Once D16N1 renews D16N0, this query returns no row for the parent.
      Assert.Equal(0, new LnInsuMast().getParentRefByCondi("AcmastId = 'D16L1' AND LnInsuMastId = 'D16N0'").Tables[0].Rows.Count);
      // D16N0 also matures before 2025-04-30, yet only D16N1 is listed.
      DataTable due = new LnInsuMast().getLnInsuMastStatus("LnInsuMast.AcmastId = 'D16L1'", "LnInsuMast.MatDt <= '2025-04-30'", "").Tables[0];
      Assert.Equal("D16N1", Assert.Single(due.Select())["LnInsuMastID"]);

      // A due date equal to the parent's is refused, the message carries the parent's date, and no
      // row is saved.
      Assert.False(new LnInsuMast().insert(renewal("D16N2", "D16N0", new DateTime(2024, 3, 31)), err));
      Assert.Contains("31/03/2024", err.errorMessages);
      Assert.Empty(new LnInsuMast().getByLnInsuMastID("D16N2").Tables[0].Rows);

      Assert.False(new LnInsuMast().validateDelete(renewal("D16N0", null, new DateTime(2024, 3, 31))));
      Assert.True(new LnInsuMast().validateDelete(renewal("D16N1", null, new DateTime(2025, 3, 31))));
    }
  }
}
