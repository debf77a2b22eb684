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
      DataRow r = ds.Tables["LnInsuMast"].NewRow();
      r["LnInsuMastID"] = id; r["LocID"] = DbFixture.Location; r["PhID"] = DbFixture.Location; r["MID"] = "U1";
      r["EDt"] = DateTime.Now; r["AcmastId"] = "D16L1"; r["AcHeadId"] = "D16L1H"; r["ParentID"] = parentId;
      r["Dt"] = new DateTime(2024, 4, 1); r["MatDt"] = matDt; r["PolicyNo"] = "P-" + id; r["FactAcmastId"] = "D16L1";
      ds.Tables["LnInsuMast"].Rows.Add(r);
      return ds;
    }

    [Fact]
    public void RenewalAfterParentDueDatePostsAndEarlierIsRejected()
    {
      Loans.Loan(db, "D16L1");
      db.Sql("INSERT INTO LnInsuMast (LnInsuMastID, LocID, EDt, PhID, MID, AcmastId, AcHeadId, MatDt) VALUES ('D16N0', 'LOC1', now(), 'LOC1', 'U1', 'D16L1', 'D16L1H', @p0)", new DateTime(2024, 3, 31));

      ErrorData err = new ErrorData();
      Assert.True(new LnInsuMast().insert(renewal("D16N1", "D16N0", new DateTime(2025, 3, 31)), err));
      DataRow posted = new LnInsuMast().getByLnInsuMastID("D16N1").Tables[0].Rows[0];
      Assert.Equal(Loans.Section, posted["SecID"]);
      Assert.Equal(DBNull.Value, posted["FactAcmastId"]);
      Assert.Equal(0, new LnInsuMast().getParentRefByCondi("AcmastId = 'D16L1' AND LnInsuMastId = 'D16N0'").Tables[0].Rows.Count);
      DataTable due = new LnInsuMast().getLnInsuMastStatus("LnInsuMast.AcmastId = 'D16L1'", "LnInsuMast.MatDt <= '2025-04-30'", "").Tables[0];
      Assert.Equal("D16N1", Assert.Single(due.Select())["LnInsuMastID"]);

      Assert.False(new LnInsuMast().insert(renewal("D16N2", "D16N0", new DateTime(2024, 3, 31)), err));
      Assert.Contains("31/03/2024", err.errorMessages);
      Assert.Empty(new LnInsuMast().getByLnInsuMastID("D16N2").Tables[0].Rows);

      Assert.False(new LnInsuMast().validateDelete(renewal("D16N0", null, new DateTime(2024, 3, 31))));
      Assert.True(new LnInsuMast().validateDelete(renewal("D16N1", null, new DateTime(2025, 3, 31))));
    }
  }
}
