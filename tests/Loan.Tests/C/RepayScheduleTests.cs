/*
 * Checks RepayMast: entering, changing and deleting a repayment schedule, the queries that read
 * its dues, and a reschedule that replaces later instalments. The schedule helper builds a
 * RepayMastDS with one master row and n monthly detail rows for insert to store. fillByID or
 * fillBylnAddsancMID loads them back for update and delete. noSchedule is passed as the more
 * callback of Loans.Loan so a loan opens with no schedule rows of its own.
 */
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
      // The master row holds RPayAmt n × amount on head CH1, dated 10/04/2024, with amendment id
      // id + "A". Detail i falls due on 10/05/2024 plus i months and covers from 10/04/2024 plus i
      // months, so with n = 12 the last due is 10/04/2025.
      RepayMastDS ds = new RepayMastDS();
      Loans.Row(ds.Tables["RPayMast"], id, "AcmastId", acmastId, "AcParentId", "CH1", "RPayAmt", n * amount, "IntwlAmt", amount,
        "NoOfInstment", n, "Dt", new DateTime(2024, 4, 10), "Mid", "U1", "LnAddsancMId", id + "A");
      for (int i = 0; i < n; i++)
        Loans.Row(ds.Tables["RPayDet"], id + "D" + i, "RPayMastId", id, "AcmastId", acmastId, "Dt", new DateTime(2024, 5, 10).AddMonths(i),
          "Amount", amount, "IntAmt", 100m, "FromDt", new DateTime(2024, 4, 10).AddMonths(i), "SLNo", i + 1, "FactAcmastId", acmastId);
      return ds;
    }

    /// <summary>A loan opened without a schedule, which RepayMast's own entry then gives it.</summary>
    internal static void noSchedule(LoanMastDS ds)
    {
      // Emptying both tables before the loan is saved leaves it without any schedule.
      ds.Tables["RPayDet"].Clear();
      ds.Tables["RPayMast"].Clear();
    }

    [Fact]
    public void EnterChangeAndDeleteSchedule()
    {
      RepayMast repayMast = new RepayMast();
      // 12 × 1000 = 12000, whether asked for by loan or by amendment id C5R1A.
      Assert.True(repayMast.insert(schedule("C5R1", "C5L1", 12, 1000), new ErrorData()));
      Assert.Equal(12000m, repayMast.getRepayAmount("C5L1"));
      Assert.Equal(12000m, repayMast.getRepayAmount("C5L1", "C5R1A"));

      RepayMastDS ds = new RepayMastDS();
      repayMast.fillByID(ds, "C5R1");
      Assert.Single(ds.Tables["RPayMast"].Rows);
      Assert.Equal(12, ds.Tables["RPayDet"].Rows.Count);
      // FactAcmastId, which the helper sets on every detail, reads back as DBNull after insert.
      Assert.Equal(DBNull.Value, ds.Tables["RPayDet"].Rows[0]["FactAcmastId"]);
      // Raising the twelfth instalment to 1500 and removing the eleventh gives 10 × 1000 + 1500 =
      // 11500 after update.
      ds.Tables["RPayDet"].Rows[11]["Amount"] = 1500m;
      ds.Tables["RPayDet"].Rows[10].Delete();
      Assert.True(repayMast.update(ds, new ErrorData()));
      Assert.Equal(11500m, repayMast.getRepayAmount("C5L1"));

      RepayMastDS byAmend = new RepayMastDS();
      repayMast.fillBylnAddsancMID(byAmend, "C5R1A", "C5L1");
      Assert.Equal(11, byAmend.Tables["RPayDet"].Rows.Count);

      // Deleting the set loaded by amendment id removes the whole schedule, so the amount is 0 and
      // no property rows remain.
      Assert.True(repayMast.delete(byAmend, new ErrorData()));
      Assert.Equal(0m, repayMast.getRepayAmount("C5L1"));
      Assert.Equal(0, repayMast.getentityproperty("C5R1").Tables[0].Rows.Count);
    }
  
    [Fact]
    public void ScheduleAndDuesForOneLoan()
    {
      RepayMast repayMast = new RepayMast();
      Assert.True(repayMast.insert(schedule("C6R1", "C6L1", 12, 1000), new ErrorData()));
      LnStatusConfig config = new LnStatusConfig();
      config.lnAcmastId = "CH1";
      config.lnAcSubId = "C6L1";
      Assert.Equal(12, repayMast.getRpayShedule(config).Tables[0].Rows.Count);
      Assert.Equal(new DateTime(2025, 4, 10), DateTime.Parse(repayMast.getLastIntSheduleDate("AcmastId = 'C6L1'")));
      // Between 01/06 and 31/08/2024 the dues are 10/06, 10/07 and 10/08, giving three rows.
      Assert.Equal(3, repayMast.getRepayDetList("C6L1", "2024-06-01", "2024-08-31").Tables[0].Rows.Count);
      Assert.Equal(12, repayMast.getRepayDetList("C6L1").Tables[0].Rows.Count);
      Assert.Equal(new DateTime(2025, 4, 10), DateTime.Parse(repayMast.getLastDueDate("C6L1")));
      Assert.Equal(1000m, repayMast.getFirstDueDateAmount("C6L1").Tables[0].Rows[0]["Amount"]);
      // The due that follows 10/06/2024 is 10/07/2024.
      Assert.Equal(new DateTime(2024, 7, 10), (DateTime)repayMast.getNextRepaySheduleDate("C6L1", "2024-06-10"));
      Assert.Equal(1000m, repayMast.getRepayLimitAmount("C6L1", "2024-06-15"));
      // The first three instalments carry 3 × 100 = 300 of interest.
      Assert.Equal(300m, repayMast.getTopTotIntAmount("C6L1", 3));
      // The dues of 10/05, 10/06 and 10/07 sum to 3 × (1000 + 100) = 3300. This schedule is not of
      // EMI type, so its EMI total is 0.
      Assert.Equal(3300m, repayMast.getTotInstlAmount("C6L1", "2024-05-01", "2024-07-31"));
      Assert.Equal(0m, repayMast.getTotEMIAmount("C6L1", "2024-05-01", "2024-07-31"));
      Assert.False(repayMast.isEMIRepayType("C6L1"));
      Assert.Equal("C6R1", repayMast.getLastRepaySheduleMastId("C6L1", "2024-12-31"));
      Assert.Equal(1000m, repayMast.getInstallmentOrEMIAmount("C6R1"));
      Assert.Equal(12, repayMast.getTotInstallments("C6R1"));
      // For 10/05 to 10/08/2024 the sums expected are 3000 principal and 300 interest, which is
      // three instalments.
      DataRow due = repayMast.getTotAmountAndIntAmount("C6L1", "2024-05-10", "2024-08-10").Tables[0].Rows[0];
      Assert.Equal(3000m, due["amount"]);
      Assert.Equal(300m, due["IntAmt"]);
    }
  
    [Fact]
    public void RescheduleReversesLaterInstalments()
    {
      // The loan is for 12000 at 10% on head CH1, dated 01/04/2024, and has no schedule of its
      // own.
      Loans.Loan(db, "C5L2", head: "CH1", sancDt: new DateTime(2024, 4, 1), amount: 12000m, rate: 10m, more: noSchedule);
      RepayMast repayMast = new RepayMast();
      Assert.True(repayMast.insert(schedule("C5R2", "C5L2", 12, 1000), new ErrorData()));

      // Credits of 6000 up to the reschedule date: as scheduled by then, so no balancing row.
      Loans.Voucher(db, "C5V1", "C5L2", new DateTime(2024, 10, 15), "#LNRECEIPT", 0, 6000);
      // The reschedule is flagged IsReShedule and dated 31/10/2024. Its three instalments of 2000
      // are moved six months later, to 10/11/2024, 10/12/2024 and 10/01/2025.
      RepayMastDS ds = schedule("C5R3", "C5L2", 3, 2000);
      ds.Tables["RPayMast"].Rows[0]["IsReShedule"] = 1;
      ds.Tables["RPayMast"].Rows[0]["Dt"] = new DateTime(2024, 10, 31);
      foreach (DataRow det in ds.Tables["RPayDet"].Rows)
        det["Dt"] = ((DateTime)det["Dt"]).AddMonths(6);
      Assert.True(repayMast.insert(ds, new ErrorData()));

      // The total stays at 12000 = 6 × 1000 kept before the reschedule date + 3 × 2000.
      Assert.Equal(12000m, repayMast.getRepayAmount("C5L2"));
      DataTable dues = repayMast.getRpaySheduleByCondi("AcmastId = 'C5L2'", null).Tables[0];
      // The six earlier dues plus the three new ones make nine rows. Row 6 is the first new due,
      // at 2000 with 100 interest.
      Assert.Equal(9, dues.Rows.Count);
      Assert.Equal(2000m, dues.Rows[6]["AMOUNT"]);
      Assert.Equal(100m, dues.Rows[6]["INTAMT"]);
    }
  }
}
