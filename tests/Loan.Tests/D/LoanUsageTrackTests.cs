using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D18: loan-usage items (one per name) and the usage still to be tracked on a loan.</summary>
  [Collection("db")]
  public class LoanUsageTrackTests
  {
    readonly DbFixture db;
    public LoanUsageTrackTests(DbFixture db) { this.db = db; }

    static LnUsedMastDS item(string id, string name)
    {
      LnUsedMastDS ds = new LnUsedMastDS();
      DataRow r = ds.Tables["LnUsedMast"].NewRow();
      r["LnUsedMastID"] = id; r["LocID"] = DbFixture.Location; r["PhID"] = DbFixture.Location; r["MID"] = "U1";
      r["EDt"] = DateTime.Now; r["Name"] = name; r["LnUsedClassCode"] = "D18C";
      ds.Tables["LnUsedMast"].Rows.Add(r);
      return ds;
    }

    [Fact]
    public void UsageItemsAndPendingTrack()
    {
      db.Sql("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, Type, StrCode, PLCodeName) VALUES ('D18P', '#LNLUC', 2, 'D18C', 'Crop inputs')");
      Assert.True(new LnUsedMast().insert(item("D18U1", "D18 Seeds"), new ErrorData()));
      Exception dup = Assert.Throws<Exception>(() => new LnUsedMast().insert(item("D18U2", "D18 Seeds"), new ErrorData()));
      Assert.Equal("DUPLICATE LOAN USAGE TRACK ITEM NAME", dup.Message);
      DataRow listed = new LnUsedMast().getLnUsedMastNameList("LnUsedMast.LnUsedClassCode = 'D18C'").Tables[0].Rows[0];
      Assert.Equal("Crop inputs", listed["LnUsedClassCodeName"]);

      db.Sql("INSERT INTO VoLnUsedDet (VoLnUsedDetId, LocID, EDt, PhID, VoMastId, AcSubId, LnUsedMastID, Dr, Cr) VALUES ('D18D1', 'LOC1', now(), 'LOC1', 'D18M1', 'D18L1', 'D18U1', 1000, 0), ('D18D2', 'LOC1', now(), 'LOC1', 'D18M2', 'D18L1', 'D18U1', 0, 400)");
      DataRow pending = Assert.Single(new LnUsedMast().getPendingLnUsedDetTrackList("D18L1").Tables[0].Select());
      Assert.Equal("D18 Seeds", pending["LnUsedMastName"]);
      Assert.Equal(600m, pending["BALANCE"]);
      Assert.Equal(400m, new LnUsedMast().getLnUsedTrackListByVoMastId("D18M2").Tables[0].Rows[0]["Cr"]);
      Assert.True(new LnUsedMast().isCropTranFound("D18L1", "D18U1"));
      Assert.False(new LnUsedMast().isCropTranFound("D18L2", "D18U1"));
    }
  }
}
