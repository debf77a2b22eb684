using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C5, C6: a repayment schedule entered, changed and deleted; its dues read back.</summary>
  [Collection("db")]
  public class RepayScheduleTests
  {
    readonly DbFixture db;
    public RepayScheduleTests(DbFixture db) { this.db = db; }

    /// <summary>A schedule of n monthly instalments of amount each, from 10-May-2024.</summary>
    internal static RepayMastDS schedule(string id, string acmastId, int n, decimal amount)
    {
      RepayMastDS ds = new RepayMastDS();
      DataRow mast = ds.Tables["RPayMast"].NewRow();
      mast["RPayMastID"] = id;
      mast["AcmastId"] = acmastId;
      mast["AcParentId"] = "CH1";
      mast["RPayAmt"] = n * amount;
      mast["Dt"] = new DateTime(2024, 4, 10);
      mast["LocId"] = DbFixture.Location;
      mast["PhId"] = DbFixture.Location;
      mast["EDT"] = DateTime.Today;
      mast["Mid"] = "U1";
      mast["LnAddsancMId"] = id + "A";
      ds.Tables["RPayMast"].Rows.Add(mast);
      for (int i = 0; i < n; i++)
      {
        DataRow det = ds.Tables["RPayDet"].NewRow();
        det["RPayDetID"] = id + "D" + i;
        det["RPayMastId"] = id;
        det["AcmastId"] = acmastId;
        det["Dt"] = new DateTime(2024, 5, 10).AddMonths(i);
        det["Amount"] = amount;
        det["SLNo"] = i + 1;
        det["LocId"] = DbFixture.Location;
        det["PhId"] = DbFixture.Location;
        det["EDT"] = DateTime.Today;
        det["FactAcmastId"] = acmastId;
        ds.Tables["RPayDet"].Rows.Add(det);
      }
      return ds;
    }

    [Fact]
    public void EnterChangeAndDeleteSchedule()
    {
      RepayMast repayMast = new RepayMast();
      Assert.True(repayMast.insert(schedule("C5R1", "C5L1", 12, 1000), new ErrorData()));
      Assert.Equal(12000m, repayMast.getRepayAmount("C5L1"));
      Assert.Equal(12000m, repayMast.getRepayAmount("C5L1", "C5R1A"));

      RepayMastDS ds = new RepayMastDS();
      repayMast.fillByID(ds, "C5R1");
      Assert.Single(ds.Tables["RPayMast"].Rows);
      Assert.Equal(12, ds.Tables["RPayDet"].Rows.Count);
      Assert.Equal(DBNull.Value, ds.Tables["RPayDet"].Rows[0]["FactAcmastId"]);
      ds.Tables["RPayDet"].Rows[11]["Amount"] = 1500m;
      ds.Tables["RPayDet"].Rows[10].Delete();
      Assert.True(repayMast.update(ds, new ErrorData()));
      Assert.Equal(11500m, repayMast.getRepayAmount("C5L1"));

      RepayMastDS byAmend = new RepayMastDS();
      repayMast.fillBylnAddsancMID(byAmend, "C5R1A", "C5L1");
      Assert.Equal(11, byAmend.Tables["RPayDet"].Rows.Count);

      Assert.True(repayMast.delete(byAmend, new ErrorData()));
      Assert.Equal(0m, repayMast.getRepayAmount("C5L1"));
      Assert.Equal(0, repayMast.getentityproperty("C5R1").Tables[0].Rows.Count);
    }
  }
}
