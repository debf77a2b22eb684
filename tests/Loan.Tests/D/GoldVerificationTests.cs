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

    static LnVerifyMastDS verification(string id, string headId)
    {
      LnVerifyMastDS ds = new LnVerifyMastDS();
      DataTable det = ds.Tables["LnVerifyDet"];
      // The screen shows each line with its pledge's weights and value (getLnVerifyDetWithAddress).
      foreach (string c in new[] { "GrossWt", "NetWt", "PuritWt", "Amount" })
        det.Columns.Add(c, typeof(decimal));
      DataRow m = ds.Tables["LnVerifyMast"].NewRow();
      m["LnVerifyMastID"] = id; m["LocID"] = DbFixture.Location; m["PhID"] = DbFixture.Location; m["MID"] = "U1";
      m["EDt"] = DateTime.Now; m["AcHeadId"] = headId; m["Dt"] = new DateTime(2024, 4, 20); m["StatusDt"] = new DateTime(2024, 4, 20);
      ds.Tables["LnVerifyMast"].Rows.Add(m);
      line(det, id, "1", "D17L1", 1, 10m);
      line(det, id, "2", "D17L2", 0, 5m);
      line(det, id, "3", "D17L3", 1, 2.5m);
      return ds;
    }

    static void line(DataTable det, string id, string n, string loan, int verified, decimal grossWt)
    {
      DataRow d = det.NewRow();
      d["LnVerifyDetID"] = id + n; d["LnVerifyMastID"] = id; d["LocID"] = DbFixture.Location; d["PhID"] = DbFixture.Location;
      d["EDt"] = DateTime.Now; d["AcmastId"] = loan; d["PledgeGoldId"] = "G" + loan; d["AcHeadId"] = "D17H1";
      d["IsVerified"] = verified; d["GrossWt"] = grossWt; d["NetWt"] = grossWt - 1; d["PuritWt"] = 0m; d["Amount"] = grossWt * 100;
      det.Rows.Add(d);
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
      Assert.Equal("D17ACT", new LnVerifyMast().getentityproperty("D17V1").Tables[0].Rows[0]["AcActId"]);
      // Entries are numbered as they are posted: the last is the one posted last.
      Assert.True(new LnVerifyMast().insert(verification("D17V0", "D17H1"), err));
      Assert.Equal("D17V0", new LnVerifyMast().getLastLnVerifyMastID("AcHeadId = 'D17H1'"));

      // The lines as the screen shows them again, with their pledge's weights.
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account) VALUES ('D17L1', 'LOC1', now(), 'LOC1', 'D17H1', '17')");
      db.Sql("INSERT INTO PledgeGold (PledgeGoldId, AcmastId, LocId, EDT, PhId, GrossWt, NetWt) VALUES ('GD17L1', 'D17L1', 'LOC1', now(), 'LOC1', 10, 9)");
      DataRow shown = Assert.Single(new LnVerifyMast().getLnVerifyDetWithAddress("LnVerifyDet.LnVerifyMastID = 'D17V1'").Tables[0].Select());
      Assert.Equal(10m, shown["GrossWt"]);

      Assert.False(new LnVerifyMast().insert(verification("D17V2", "D17H2"), err));
      Assert.Contains("Verified A/c Head", err.errorMessages);
    }
  }
}
