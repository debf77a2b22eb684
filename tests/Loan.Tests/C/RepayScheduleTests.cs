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

    /// <summary>A schedule of n monthly instalments of amount each (and 100 interest), from 10-May-2024.</summary>
    internal static RepayMastDS schedule(string id, string acmastId, int n, decimal amount)
    {
      RepayMastDS ds = new RepayMastDS();
      DataRow mast = ds.Tables["RPayMast"].NewRow();
      mast["RPayMastID"] = id;
      mast["AcmastId"] = acmastId;
      mast["AcParentId"] = "CH1";
      mast["RPayAmt"] = n * amount;
      mast["IntwlAmt"] = amount;
      mast["NoOfInstment"] = n;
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
        det["IntAmt"] = 100m;
        det["FromDt"] = new DateTime(2024, 4, 10).AddMonths(i);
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
  
    [Fact]
    public void ScheduleAndDuesForOneLoan()
    {
      RepayMast repayMast = new RepayMast();
      Assert.True(repayMast.insert(schedule("C6R1", "C6L1", 12, 1000), new ErrorData()));
      Assert.Equal(12, repayMast.getRpaySheduleByCondi("AcmastId = 'C6L1'", null).Tables[0].Rows.Count);
      Assert.Equal(3, repayMast.getRepayDetList("C6L1", "2024-06-01", "2024-08-31").Tables[0].Rows.Count);
      Assert.Equal(new DateTime(2025, 4, 10), DateTime.Parse(repayMast.getLastDueDate("C6L1")));
      Assert.Equal(1000m, repayMast.getFirstDueDateAmount("C6L1").Tables[0].Rows[0]["Amount"]);
      Assert.Equal(new DateTime(2024, 7, 10), (DateTime)repayMast.getNextRepaySheduleDate("C6L1", "2024-06-10"));
      Assert.Equal(1000m, repayMast.getRepayLimitAmount("C6L1", "2024-06-15"));
      Assert.Equal(300m, repayMast.getTopTotIntAmount("C6L1", 3));
      Assert.Equal(3300m, repayMast.getTotInstlAmount("C6L1", "2024-05-01", "2024-07-31"));
      Assert.Equal(0m, repayMast.getTotEMIAmount("C6L1", "2024-05-01", "2024-07-31"));
      Assert.False(repayMast.isEMIRepayType("C6L1"));
      Assert.Equal("C6R1", repayMast.getLastRepaySheduleMastId("C6L1", "2024-12-31"));
      Assert.Equal(1000m, repayMast.getInstallmentOrEMIAmount("C6R1"));
      Assert.Equal(12, repayMast.getTotInstallments("C6R1"));
      DataRow due = repayMast.getTotAmountAndIntAmount("C6L1", "2024-05-10", "2024-08-10").Tables[0].Rows[0];
      Assert.Equal(3000m, due["amount"]);
      Assert.Equal(300m, due["IntAmt"]);
    }
  
    [Fact]
    public void RescheduleReversesLaterInstalments()
    {
      CData.loan(db, "CH1", "C5L2", 1, new DateTime(2024, 4, 1), 12000m, 10m);
      db.Sql("UPDATE Loan SET IsMultiRepay = 1 WHERE AcmastId = 'C5L2'");
      RepayMast repayMast = new RepayMast();
      Assert.True(repayMast.insert(schedule("C5R2", "C5L2", 12, 1000), new ErrorData()));

      // Credits of 6000 up to the reschedule date: as scheduled by then, so no balancing row.
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcSubId, Dr, Cr) VALUES ('C5V1', 'LOC1', @p0, 'LOC1', @p0, 'CH1', 'C5L2', 0, 6000)", new DateTime(2024, 10, 15));
      RepayMastDS ds = schedule("C5R3", "C5L2", 3, 2000);
      ds.Tables["RPayMast"].Rows[0]["IsReShedule"] = 1;
      ds.Tables["RPayMast"].Rows[0]["Dt"] = new DateTime(2024, 10, 31);
      foreach (DataRow det in ds.Tables["RPayDet"].Rows)
        det["Dt"] = ((DateTime)det["Dt"]).AddMonths(6);
      Assert.True(repayMast.insert(ds, new ErrorData()));

      Assert.Equal(12000m, repayMast.getRepayAmount("C5L2"));
      DataTable dues = repayMast.getRpaySheduleByCondi("AcmastId = 'C5L2'", null).Tables[0];
      Assert.Equal(9, dues.Rows.Count);
      Assert.Equal(2000m, dues.Rows[6]["AMOUNT"]);
      Assert.Equal(100m, dues.Rows[6]["INTAMT"]);
    }
  }
}
