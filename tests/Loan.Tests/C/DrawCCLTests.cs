using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C8: a cash-credit drawing power entered and looked up.</summary>
  [Collection("db")]
  public class DrawCCLTests
  {
    readonly DbFixture db;
    public DrawCCLTests(DbFixture db) { this.db = db; }

    static DrawCCLDS drawing(string id, string acmastId, DateTime dt, decimal amount, decimal limit)
    {
      DrawCCLDS ds = new DrawCCLDS();
      DataRow mast = ds.Tables["DrawCCLMast"].NewRow();
      mast["DrawCCLMastID"] = id;
      mast["AcmastId"] = acmastId;
      mast["AcHeadId"] = "C8H1";
      mast["Dt"] = dt;
      mast["LocID"] = DbFixture.Location;
      mast["PhID"] = DbFixture.Location;
      mast["EDt"] = DateTime.Today;
      mast["MID"] = "U1";
      ds.Tables["DrawCCLMast"].Rows.Add(mast);
      DataRow det = ds.Tables["DrawCCLDet"].NewRow();
      det["DrawCCLDetID"] = id + "D";
      det["DrawCCLMastID"] = id;
      det["LocID"] = DbFixture.Location;
      det["PhID"] = DbFixture.Location;
      det["EDt"] = DateTime.Today;
      det["Amount"] = amount;
      det["DrawRate"] = 75m;
      det["DrawLimit"] = limit;
      ds.Tables["DrawCCLDet"].Rows.Add(det);
      return ds;
    }

    [Fact]
    public void EnterDrawingPowerAndLookItUp()
    {
      CData.loan(db, "C8H1", "C8L1", 3, new DateTime(2024, 4, 1), 100000m, 11m, "#LCCL");
      DrawCCL drawCCL = new DrawCCL();
      Assert.True(drawCCL.insert(drawing("C8D1", "C8L1", new DateTime(2024, 5, 1), 80000m, 60000m), new ErrorData()));
      Assert.Equal(80000m, DbFixture.Value("SELECT TotSecuAmt FROM Loan WHERE AcmastId = @p0", "C8L1"));
      Assert.Equal((short)3, DbFixture.Value("SELECT LoanType FROM DrawCCLDet WHERE DrawCCLMastID = @p0", "C8D1"));
      Assert.Equal(60000m, drawCCL.getCCLDrawLimitAmount("C8L1", "2024-05-31"));
      Assert.Equal(0m, drawCCL.getCCLDrawLimitAmount("C8L1", "2024-04-30"));
      Assert.Equal("U1", drawCCL.getDrawCCLList("C8L1").Tables[0].Rows[0]["MID"]);
      Assert.Equal("C8D1", drawCCL.getCCLRenewalList("DrawCCLMast.AcmastId = 'C8L1'").Tables[0].Rows[0]["DrawCCLMastID"]);
      Assert.Single(drawCCL.getLastDrawSecurity("C8L1", "2024-06-01").Tables[0].Rows);

      ErrorData errorData = new ErrorData();
      Assert.False(drawCCL.insert(drawing("C8D2", "C8L1", new DateTime(2024, 5, 1), 90000m, 70000m), errorData));
      Assert.Contains("Invalid Effect Date", errorData.errorMessages);

      DrawCCLDS ds = new DrawCCLDS();
      drawCCL.fillByID(ds, "C8D1");
      Assert.Single(ds.Tables["DrawCCLDet"].Rows);
      Assert.True(drawCCL.delete(ds, new ErrorData()));
      Assert.Equal(0, drawCCL.getEntityproperty("C8D1").Tables[0].Rows.Count);
      Assert.Equal(0m, drawCCL.getCCLDrawLimitAmount("C8L1", "2024-05-31"));
    }
  }
}
