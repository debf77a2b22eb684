/*
 * Saves a gold-verification entry through LnVerifyMast and checks several results: the master
 * totals it stores, the account found from the head, which entry counts as last, the lines read
 * back, and the refusal of an unknown head. The helper verification builds the dataset in memory
 * with three lines, and line fills each line with weights derived from its gross weight.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D17: gold verification – the master's totals are the sums of the verified lines.</summary>
  [Collection("db")]
  public class GoldVerificationTests
  {
    readonly DbFixture db;
    public GoldVerificationTests(DbFixture db) { this.db = db; }

    /// <summary>
    /// Columns.Add would throw if these columns already existed, so the typed LnVerifyDet table
    /// does not have them.
    /// </summary>
    static LnVerifyMastDS verification(string id, string headId)
    {
      LnVerifyMastDS ds = new LnVerifyMastDS();
      DataTable det = ds.Tables["LnVerifyDet"];
      // The screen shows each line with its pledge's weights and value (getLnVerifyDetWithAddress).
      foreach (string c in new[] { "GrossWt", "NetWt", "PuritWt", "Amount" })
        det.Columns.Add(c, typeof(decimal));
      Loans.Row(ds.Tables["LnVerifyMast"], id, "MID", "U1", "AcHeadId", headId, "Dt", new DateTime(2024, 4, 20), "StatusDt", new DateTime(2024, 4, 20));
      line(det, id, "1", "D17L1", 1, 10m);
      line(det, id, "2", "D17L2", 0, 5m);
      line(det, id, "3", "D17L3", 1, 2.5m);
      return ds;
    }

    static void line(DataTable det, string id, string n, string loan, int verified, decimal grossWt)
    {
      Loans.Row(det, id + n, "LnVerifyMastID", id, "AcmastId", loan, "PledgeGoldId", "G" + loan, "AcHeadId", "D17H1",
        "IsVerified", verified, "GrossWt", grossWt, "NetWt", grossWt - 1, "PuritWt", 0m, "Amount", grossWt * 100);
    }

    [Fact]
    public void TotalsOfVerifiedLinesAndHeadCheck()
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcActId) VALUES ('D17H1', 'Jewel loans', 'D17ACT')");

      ErrorData err = new ErrorData();
      Assert.True(new LnVerifyMast().insert(verification("D17V1", "D17H1"), err));
      LnVerifyMastDS saved = new LnVerifyMastDS();
      new LnVerifyMast().fillByID(saved, "D17V1");
      DataRow m = saved.Tables["LnVerifyMast"].Rows[0];
      Assert.Equal(12.5m, m["TotGWt"]);
      Assert.Equal(10.5m, m["TotNWt"]);
      Assert.Equal(1250m, m["TotAmount"]);
      Assert.Equal(3, saved.Tables["LnVerifyDet"].Rows.Count);
      // AcActId D17ACT comes from the Account row inserted for head D17H1.
      Assert.Equal("D17ACT", new LnVerifyMast().getentityproperty("D17V1").Tables[0].Rows[0]["AcActId"]);
      // Entries are numbered as they are posted: the last is the one posted last.
      Assert.True(new LnVerifyMast().insert(verification("D17V0", "D17H1"), err));
      // D17V0 is inserted after D17V1 and is returned as last, although its id sorts first.
      Assert.Equal("D17V0", new LnVerifyMast().getLastLnVerifyMastID("AcHeadId = 'D17H1'"));

      // The lines as the screen shows them again, with their pledge's weights.
      Loans.Loan(db, "D17L1", head: "D17H1", more: ds => Loans.Add(ds, "PledgeGold", "GD17L1", "D17L1", "GoldDesc", "Chain", "GrossWt", 10, "NetWt", 9));
      // A single row comes back for entry D17V1, whose lines name three loans; only D17L1 is given
      // a loan and a pledge row.
      DataRow shown = Assert.Single(new LnVerifyMast().getLnVerifyDetWithAddress("LnVerifyDet.LnVerifyMastID = 'D17V1'").Tables[0].Select());
      Assert.Equal(10m, shown["GrossWt"]);

      // D17H2 has no Account row, and insert returns false with a message naming the verified
      // account head.
      Assert.False(new LnVerifyMast().insert(verification("D17V2", "D17H2"), err));
      Assert.Contains("Verified A/c Head", err.errorMessages);
    }
  }
}
