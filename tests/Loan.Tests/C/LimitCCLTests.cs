/*
 * Sets up a cash credit with an original limit of 500000 due on 31/03/2024, then renews it. It
 * checks the rules an insert enforces, the limit in force on a date, the schedule, an update, and
 * a delete that brings the original limit back. A last case inserts limits of another account
 * straight into LimitCCLDet to check which one getTopRenewalList picks.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C9: a cash-credit limit renewed and looked up.</summary>
  [Collection("db")]
  public class LimitCCLTests
  {
    readonly DbFixture db;
    public LimitCCLTests(DbFixture db) { this.db = db; }

    /// <summary>
    /// Builds a renewal of type 2, in force from 01/01/2024 and due 31/03/2024; only the id and the
    /// amount vary between calls.
    /// </summary>
    static LimitCCLDS renewal(string id, string acmastId, decimal amount)
    {
      LimitCCLDS ds = new LimitCCLDS();
      Loans.Row(ds.Tables["LimitCCLMast"], id, "AcmastId", acmastId, "AcHeadId", acmastId + "H", "Dt", new DateTime(2024, 3, 31), "MID", "U1");
      Loans.Row(ds.Tables["LimitCCLDet"], id + "D", "LimitCCLMastID", id, "RenwalType", 2, "EffectDt", new DateTime(2024, 1, 1),
        "DueDt", new DateTime(2024, 3, 31), "Amount", amount);
      return ds;
    }

    [Fact]
    public void RenewLimitAndLookItUp()
    {
      DateTime sancDt = new DateTime(2023, 4, 1);
      // Adds a #CCLLOANSUBTYPE code with IntCode 9, the same value the loan gets as its LoanType
      // below.
      db.Sql("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, Type, IntCode, PLCodeName) VALUES ('C9P1', '#CCLLOANSUBTYPE', 2, 9, 'Cash credit')");
      // A cash credit of 500000, its limit due on 31/03/2024, drawn in full.
      Loans.Loan(db, "C9L1", "#LCCL", ds =>
      {
        ds.Tables["Loan"].Rows[0]["LoanType"] = 9;
        Loans.Add(ds, "LimitCCLMast", "C9M0", "C9L1", "MID", "U1", "Dt", sancDt);
        Loans.Add(ds, "LimitCCLDet", "C9M0D", "C9L1", "LimitCCLMastID", "C9M0", "Dt", sancDt, "EffectDt", sancDt, "DueDt", new DateTime(2024, 3, 31), "Amount", 500000m);
      }, sancDt: sancDt, amount: 500000m);

      LimitCCL limitCCL = new LimitCCL();
      Assert.False(limitCCL.isCCLRenewed("C9L1"));
      ErrorData errorData = new ErrorData();
      // A renewal of 400000 is below the balance of 500000 and is refused, with that balance in
      // the message.
      Assert.False(limitCCL.insert(renewal("C9M1", "C9L1", 400000m), errorData, "1"));
      Assert.Contains("Amount Should greater than Balance Amount: 500000", errorData.errorMessages);

      Assert.True(limitCCL.insert(renewal("C9M2", "C9L1", 600000m), new ErrorData(), "1"));
      Assert.Equal(600000m, limitCCL.getCCLLimitAmount("C9L1", "2024-02-01"));
      // 1 Feb 2024 is on or after the renewal's EffectDt of 1 Jan 2024 and gets 600000; 31 Dec
      // 2023 falls before it and still gets the original 500000.
      Assert.Equal(500000m, limitCCL.getCCLLimitAmount("C9L1", "2023-12-31"));
      Assert.True(limitCCL.isCCLRenewed("C9L1"));
      Assert.Equal(2, limitCCL.getCCLSheduleListByID("C9L1").Tables[0].Rows.Count);
      Assert.Equal(new DateTime(2024, 3, 31), DateTime.Parse(limitCCL.getCCLMastRepayDt("C9L1")));
      DataTable shedule = limitCCL.getCCLShedule("C9L1", "2024-02-01").Tables[0];
      Assert.Equal(2, shedule.Rows.Count);
      // Schedule rows come back in EffectDt order, with the original limit first.
      Assert.Equal(sancDt, shedule.Rows[0]["EffectDt"]);
      Assert.Equal(new DateTime(2024, 1, 1), shedule.Rows[1]["EffectDt"]);
      Assert.Equal("C9M2", limitCCL.getCCLRenewalList("LimitCCLMast.AcmastId = 'C9L1'").Tables[0].Rows[0]["LimitCCLMastID"]);

      LimitCCLDS ds = new LimitCCLDS();
      limitCCL.fillByID(ds, "C9M2");
      ds.Tables["LimitCCLDet"].Rows[0]["Amount"] = 700000m;
      Assert.True(limitCCL.update(ds, new ErrorData(), "1"));
      Assert.Equal(700000m, limitCCL.getCCLLimitAmount("C9L1", "2024-02-01"));

      LimitCCLDS single = renewal("C9M3", "C9L1", 600000m);
      single.Tables["LimitCCLDet"].Rows[0]["RenwalType"] = 1;
      errorData = new ErrorData();
      // Renewal type 1 asks for a zero balance, and this loan is drawn in full, so the insert
      // fails.
      Assert.False(limitCCL.insert(single, errorData, "1"));
      Assert.Contains("A/c.Balance Should be Zero", errorData.errorMessages);

      Assert.True(limitCCL.delete(ds, new ErrorData()));
      // Deleting the renewal brings back the original limit for the same date.
      Assert.Equal(500000m, limitCCL.getCCLLimitAmount("C9L1", "2024-02-01"));

      // Limits of C9L2 entered latest first: the first due on or after a date is the one in force then.
      db.Sql("INSERT INTO LimitCCLDet (LimitCCLDetID, LocID, EDt, PhID, AcmastId, EffectDt, DueDt) VALUES ('C9N2', @p0, now(), @p0, 'C9L2', '2025-04-01', '2026-03-31'), ('C9N1', @p0, now(), @p0, 'C9L2', '2024-04-01', '2025-03-31')", DbFixture.Location);
      // For 1 Jun 2024 the row due 31/03/2025 is picked, although it was inserted after the row
      // due 31/03/2026.
      Assert.Equal(new DateTime(2025, 3, 31), limitCCL.getTopRenewalList("C9L2", "2024-06-01").Tables[0].Rows[0]["DueDt"]);
    }
  }
}
