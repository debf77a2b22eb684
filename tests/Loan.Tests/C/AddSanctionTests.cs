/*
 * Checks additional sanctions through LnAddsancM: insert, update and delete, and the totals and
 * linked rows each step moves. The amendment helper builds a one-row LnAddsancMDS for insert.
 * fillByID then reloads the stored row, so update and delete work on what was saved. After each
 * step the test reads TotSancAmt on Loan, the amendment's RPayDet and DispTrack rows, and
 * RepayMast's repayment amount for it.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C10: an additional sanction recorded on a loan.</summary>
  [Collection("db")]
  public class AddSanctionTests
  {
    readonly DbFixture db;
    public AddSanctionTests(DbFixture db) { this.db = db; }

    /// <summary>An additional sanction of the loan acmastId (of head {acmastId}H).</summary>
    internal static LnAddsancMDS amendment(string id, string acmastId, DateTime dt, decimal amount, DateTime? rpayDt)
    {
      // The head id is always the loan id plus "H". Location, MID and entry date are fixed, and a
      // null rpayDt is stored as DBNull so an amendment can carry no repayment date.
      LnAddsancMDS ds = new LnAddsancMDS();
      DataRow row = ds.Tables["LnAddsancM"].NewRow();
      row["LnAddsancMID"] = id;
      row["AcmastId"] = acmastId;
      row["AcParentId"] = acmastId + "H";
      row["Dt"] = dt;
      row["SancAmt"] = amount;
      row["RpayDt"] = rpayDt.HasValue ? (object)rpayDt.Value : DBNull.Value;
      row["LocID"] = DbFixture.Location;
      row["PhID"] = DbFixture.Location;
      row["EDt"] = DateTime.Today;
      row["MID"] = "U1";
      ds.Tables["LnAddsancM"].Rows.Add(row);
      return ds;
    }

    [Fact]
    public void RecordAdditionalSanction()
    {
      Loans.Loan(db, "C10L1", amount: 100000m, rate: 10m);
      LnAddsancM lnAddsancM = new LnAddsancM();
      // Adding 100000 to a 100000 loan gives TotSancAmt 200000. The RPayDet interest of 2000
      // matches 10% on 100000 for the 73 days from 01/03/2024 to 13/05/2024 on a 365-day year.
      // DispTrack records the 100000 at the fixture's location.
      Assert.True(lnAddsancM.insert(amendment("C10A1", "C10L1", new DateTime(2024, 3, 1), 100000m, new DateTime(2024, 5, 13)), new ErrorData()));
      Assert.Equal(200000m, DbFixture.Value("SELECT TotSancAmt FROM Loan WHERE AcmastId = @p0", "C10L1"));
      Assert.Equal(2000m, DbFixture.Value("SELECT IntAmt FROM RPayDet WHERE LnAddsancMId = @p0", "C10A1"));
      Assert.Equal(100000m, DbFixture.Value("SELECT Amount FROM DispTrack WHERE LnAddsancMId = @p0", "C10A1"));
      Assert.Equal(DbFixture.Location, DbFixture.Value("SELECT PhID FROM DispTrack WHERE LnAddsancMId = @p0", "C10A1"));
      Assert.Equal(100000m, new RepayMast().getRepayAmount("C10L1", "C10A1"));
      Assert.Single(lnAddsancM.getLnAddSancMList("lnAddsancM.AcmastId = 'C10L1'").Tables[0].Rows);

      LnAddsancMDS ds = new LnAddsancMDS();
      lnAddsancM.fillByID(ds, "C10A1");
      ds.Tables["LnAddsancM"].Rows[0]["SancAmt"] = 150000m;
      // Raising this amendment from 100000 to 150000 moves the loan total to 100000 + 150000 =
      // 250000, and the repayment amount follows to 150000.
      Assert.True(lnAddsancM.update(ds, new ErrorData()));
      Assert.Equal(250000m, DbFixture.Value("SELECT TotSancAmt FROM Loan WHERE AcmastId = @p0", "C10L1"));
      Assert.Equal(150000m, new RepayMast().getRepayAmount("C10L1", "C10A1"));

      // Deleting the amendment returns the total to the original 100000 and leaves no amendment
      // row for the loan.
      Assert.True(lnAddsancM.delete(ds, new ErrorData()));
      Assert.Equal(100000m, DbFixture.Value("SELECT TotSancAmt FROM Loan WHERE AcmastId = @p0", "C10L1"));
      Assert.Equal(0, lnAddsancM.getLnSancAddMByAcmastID("C10L1").Tables[0].Rows.Count);

      ErrorData errorData = new ErrorData();
      // An amendment dated 01/01/2024 is rejected. insert returns false and the message lands in
      // errorData.errorMessages.
      Assert.False(lnAddsancM.insert(amendment("C10A2", "C10L1", new DateTime(2024, 1, 1), 5000m, null), errorData));
      Assert.Contains("Amendment Date should be greater", errorData.errorMessages);
    }
  
    [Fact]
    public void ChangeSecondSanction()
    {
      Loans.Loan(db, "C10L2", amount: 100000m, rate: 10m);
      LnAddsancM lnAddsancM = new LnAddsancM();
      // Two amendments of 100000 and 50000 on a 100000 loan give 250000.
      Assert.True(lnAddsancM.insert(amendment("C10B1", "C10L2", new DateTime(2024, 3, 1), 100000m, null), new ErrorData()));
      Assert.True(lnAddsancM.insert(amendment("C10B2", "C10L2", new DateTime(2024, 4, 1), 50000m, null), new ErrorData()));
      Assert.Equal(250000m, DbFixture.Value("SELECT TotSancAmt FROM Loan WHERE AcmastId = @p0", "C10L2"));

      LnAddsancMDS ds = new LnAddsancMDS();
      lnAddsancM.fillByID(ds, "C10B2");
      ds.Tables["LnAddsancM"].Rows[0]["SancAmt"] = 60000m;
      // Only the changed amendment's difference is applied: 250000 − 50000 + 60000 = 260000.
      Assert.True(lnAddsancM.update(ds, new ErrorData()));
      Assert.Equal(260000m, DbFixture.Value("SELECT TotSancAmt FROM Loan WHERE AcmastId = @p0", "C10L2"));
    }
  }
}
