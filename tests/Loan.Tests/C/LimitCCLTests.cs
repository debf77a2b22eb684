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

    static LimitCCLDS renewal(string id, string acmastId, decimal amount)
    {
      LimitCCLDS ds = new LimitCCLDS();
      DataRow mast = ds.Tables["LimitCCLMast"].NewRow();
      mast["LimitCCLMastID"] = id;
      mast["AcmastId"] = acmastId;
      mast["AcHeadId"] = "C9H1";
      mast["Dt"] = new DateTime(2024, 3, 31);
      mast["LocID"] = DbFixture.Location;
      mast["PhID"] = DbFixture.Location;
      mast["EDt"] = DateTime.Today;
      mast["MID"] = "U1";
      ds.Tables["LimitCCLMast"].Rows.Add(mast);
      DataRow det = ds.Tables["LimitCCLDet"].NewRow();
      det["LimitCCLDetID"] = id + "D";
      det["LimitCCLMastID"] = id;
      det["LocID"] = DbFixture.Location;
      det["PhID"] = DbFixture.Location;
      det["EDt"] = DateTime.Today;
      det["RenwalType"] = 2;
      det["EffectDt"] = new DateTime(2024, 1, 1);
      det["DueDt"] = new DateTime(2024, 3, 31);
      det["Amount"] = amount;
      ds.Tables["LimitCCLDet"].Rows.Add(det);
      return ds;
    }

    [Fact]
    public void RenewLimitAndLookItUp()
    {
      DateTime sancDt = new DateTime(2023, 4, 1);
      CData.loan(db, "C9H1", "C9L1", 9, sancDt, 500000m, 12m, "#LCCL");
      db.Sql("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, Type, IntCode, PLCodeName) VALUES ('C9P1', '#CCLLOANSUBTYPE', 2, 9, 'Cash credit')");
      db.Sql("INSERT INTO LimitCCLMast (LimitCCLMastID, LocID, EDt, PhID, MID, AcmastId, FactAcmastId, Dt) VALUES ('C9M0', 'LOC1', @p0, 'LOC1', 'U1', 'C9L1', 'C9L1', @p0)", sancDt);
      db.Sql("INSERT INTO LimitCCLDet (LimitCCLDetID, LocID, EDt, PhID, LimitCCLMastID, AcmastId, FactAcmastId, Dt, EffectDt, DueDt, Amount) VALUES ('C9M0D', 'LOC1', @p0, 'LOC1', 'C9M0', 'C9L1', 'C9L1', @p0, @p0, @p1, 500000)",
        sancDt, new DateTime(2024, 3, 31));
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcSubId, Dr, Cr) VALUES ('C9V1', 'LOC1', @p0, 'LOC1', @p0, 'C9H1', 'C9L1', 500000, 0)", new DateTime(2023, 5, 1));

      LimitCCL limitCCL = new LimitCCL();
      Assert.False(limitCCL.isCCLRenewed("C9L1"));
      ErrorData errorData = new ErrorData();
      Assert.False(limitCCL.insert(renewal("C9M1", "C9L1", 400000m), errorData, "1"));
      Assert.Contains("Amount Should greater than Balance Amount: 500000", errorData.errorMessages);

      Assert.True(limitCCL.insert(renewal("C9M2", "C9L1", 600000m), new ErrorData(), "1"));
      Assert.Equal(600000m, limitCCL.getCCLLimitAmount("C9L1", "2024-02-01"));
      Assert.Equal(500000m, limitCCL.getCCLLimitAmount("C9L1", "2023-12-31"));
      Assert.True(limitCCL.isCCLRenewed("C9L1"));
      Assert.Equal(2, limitCCL.getCCLSheduleListByID("C9L1").Tables[0].Rows.Count);
      Assert.Equal(new DateTime(2024, 3, 31), DateTime.Parse(limitCCL.getCCLMastRepayDt("C9L1")));
    }
  }
}
