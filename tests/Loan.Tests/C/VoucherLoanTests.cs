using System;
using System.Data;
using Common;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C12: a loan voucher checked against the loan's balance.</summary>
  [Collection("db")]
  public class VoucherLoanTests
  {
    readonly DbFixture db;
    public VoucherLoanTests(DbFixture db) { this.db = db; }

    /// <summary>A voucher on the loan's principal (trIntPrince 1: not a disbursal).</summary>
    static DataSet voucher(string headId, string acSubId, decimal dr, decimal cr, int trIntPrince)
    {
      Common.Schema schema = new Common.Schema();
      DataSet ds = new DataSet();
      ds.Tables.Add(schema.billMast());
      ds.Tables.Add(schema.voMast());
      ds.Tables.Add(schema.voucher());
      ds.Tables.Add(schema.voLoanDet());
      DataRow bill = ds.Tables["BillMast"].NewRow();
      bill["BillMastId"] = "C12B1";
      bill["LocID"] = DbFixture.Location;
      bill["PhID"] = DbFixture.Location;
      bill["EDt"] = DateTime.Today;
      bill["MID"] = "U1";
      bill["Dt"] = new DateTime(2024, 6, 1);
      bill["VoFormType"] = 1;
      ds.Tables["BillMast"].Rows.Add(bill);
      DataRow det = ds.Tables["VoLoanDet"].NewRow();
      det["VoLoanDetId"] = "C12D1";
      det["LocID"] = DbFixture.Location;
      det["PhID"] = DbFixture.Location;
      det["EDt"] = DateTime.Today;
      det["BillMastId"] = "C12B1";
      det["AcMastID"] = headId;
      det["AcHeadID"] = headId;
      det["AcSubID"] = acSubId;
      det["ElementID"] = "#PRINCIPLE";
      det["Cr"] = cr;
      det["Dr"] = dr;
      det["TrIntPrince"] = trIntPrince;
      ds.Tables["VoLoanDet"].Rows.Add(det);
      return ds;
    }

    [Fact]
    public void ReceiptNotAboveBalance()
    {
      CData.loan(db, "C12H1", "C12L1", 1, new DateTime(2024, 1, 1), 5000m, 10m);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES ('C12V1', 'LOC1', @p0, 'LOC1', @p0, 'C12H1', 'C12H1', 'C12L1', 5000, 0)", new DateTime(2024, 1, 1));
      VoucherLN voucherLN = new VoucherLN();
      ErrorData errorData = new ErrorData();
      Assert.False(voucherLN.voucherLoanTranValidate(voucher("C12H1", "C12L1", 0m, 6000m, 1), null, EntryEnum.Add, errorData, "2024-04-01"));
      Assert.Contains("Receipt Amount greater than Balance", errorData.errorMessages);
      Assert.True(voucherLN.voucherLoanTranValidate(voucher("C12H1", "C12L1", 0m, 5000m, 1), null, EntryEnum.Add, new ErrorData(), "2024-04-01"));

      // A closing (contra, #ACCLOSE) must leave exactly nothing.
      DataSet closing = voucher("C12H1", "C12L1", 0m, 4000m, 1);
      closing.Tables["BillMast"].Rows[0]["VoFormType"] = (int)VoucherForm.Contra;
      closing.Tables["VoLoanDet"].Rows[0]["VoMastId"] = "C12M1";
      DataRow voMast = closing.Tables["VoMast"].NewRow();
      voMast["VoMastId"] = "C12M1";
      voMast["LocID"] = DbFixture.Location;
      voMast["PhID"] = DbFixture.Location;
      voMast["EDt"] = DateTime.Today;
      voMast["VoTrTypeId"] = "#ACCLOSE";
      closing.Tables["VoMast"].Rows.Add(voMast);
      errorData = new ErrorData();
      Assert.False(voucherLN.voucherLoanTranValidate(closing, null, EntryEnum.Add, errorData, "2024-04-01"));
      Assert.Equal("#CM326", errorData[0].errorID);
      closing.Tables["VoLoanDet"].Rows[0]["Cr"] = 5000m;
      Assert.True(voucherLN.voucherLoanTranValidate(closing, null, EntryEnum.Add, new ErrorData(), "2024-04-01"));
    }

    [Fact]
    public void DisbursalNotAboveSanction()
    {
      CData.loan(db, "C12H1", "C12L2", 1, new DateTime(2024, 1, 1), 5000m, 10m);
      VoucherLN voucherLN = new VoucherLN();
      ErrorData errorData = new ErrorData();
      Assert.False(voucherLN.voucherLoanTranValidate(voucher("C12H1", "C12L2", 6000m, 0m, 0), null, EntryEnum.Add, errorData, "2024-04-01"));
      Assert.Contains("Current Loan Amount is greater than Total Demand", errorData.errorMessages);
      Assert.True(voucherLN.voucherLoanTranValidate(voucher("C12H1", "C12L2", 5000m, 0m, 0), null, EntryEnum.Add, new ErrorData(), "2024-04-01"));
    }
  
    [Fact]
    public void DisbursalNeedsMinimumShare()
    {
      CData.loan(db, "C12H3", "C12L3", 1, new DateTime(2024, 1, 1), 10000m, 10m);
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name) VALUES ('C12P3', 'Member')");
      db.Sql("UPDATE Acmast SET PartyMastId = 'C12P3' WHERE AcmastId = 'C12L3'");
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId) VALUES ('C12SH', 'Shares', '#ACMASSHARE')");
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, PartyMastId, AcOpenDt) VALUES ('C12S3', 'LOC1', @p0, 'LOC1', 'C12SH', 'C12P3', @p0)", new DateTime(2023, 1, 1));
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES ('C12V3', 'LOC1', @p0, 'LOC1', @p0, 'C12SH', 'C12SH', 'C12S3', 0, 200)", new DateTime(2023, 1, 1));
      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId) VALUES ('C12U1', '#CM650', 'C12H3')");
      db.Sql("INSERT INTO ConfigMast (ConfigMastId, StrValue, NumValue) VALUES ('#CM651', 'C12SH', 0), ('#CM652', '', 1), ('#CM653', '', 5)");
      try
      {
        VoucherLN voucherLN = new VoucherLN();
        ErrorData errorData = new ErrorData();
        DataSet ds = voucher("C12H3", "C12L3", 10000m, 0m, 0);
        Assert.False(voucherLN.voucherLoanTranValidate(ds, null, EntryEnum.Add, errorData, "2024-04-01"));
        Assert.Contains("First you have to Credit Rs.300", errorData.errorMessages);

        DataRow share = ds.Tables["Voucher"].NewRow();
        share["VoucherId"] = "C12V4";
        share["LocID"] = DbFixture.Location;
        share["PhID"] = DbFixture.Location;
        share["EDt"] = DateTime.Today;
        share["AcMastId"] = "C12SH";
        share["AcSubId"] = "C12S3";
        share["Cr"] = 300m;
        share["Dr"] = 0m;
        ds.Tables["Voucher"].Rows.Add(share);
        Assert.True(voucherLN.voucherLoanTranValidate(ds, null, EntryEnum.Add, new ErrorData(), "2024-04-01"));
      }
      finally
      {
        db.Sql("DELETE FROM ConfigMast WHERE ConfigMastId IN ('#CM651', '#CM652', '#CM653')");
      }
    }
  }
}
