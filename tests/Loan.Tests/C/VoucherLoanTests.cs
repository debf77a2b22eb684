/*
 * Checks VoucherLN.voucherLoanTranValidate on loan vouchers built in memory. The cases are a
 * receipt above the balance, a closing contra that must clear the balance exactly, a disbursal
 * above the sanction, and a disbursal that first needs a share credit. The voucher helper builds
 * BillMast, VoMast, Voucher and VoLoanDet tables from Common.Schema with one bill and one
 * principal line, and tests alter or add rows before validating. A failed check returns false and
 * records messages or error ids in the ErrorData passed in, so each check gets a fresh ErrorData.
 */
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
      // The tests pass trIntPrince 1 with a credit for receipts and 0 with a debit for disbursals.
      // The bill is dated 01/06/2024 and entered by U1.
      Common.Schema schema = new Common.Schema();
      DataSet ds = new DataSet();
      ds.Tables.Add(schema.billMast());
      ds.Tables.Add(schema.voMast());
      ds.Tables.Add(schema.voucher());
      ds.Tables.Add(schema.voLoanDet());
      Loans.Row(ds.Tables["BillMast"], "C12B1", "MID", "U1", "Dt", new DateTime(2024, 6, 1), "VoFormType", 1);
      Loans.Row(ds.Tables["VoLoanDet"], "C12D1", "BillMastId", "C12B1", "AcMastID", headId, "AcHeadID", headId, "AcSubID", acSubId,
        "ElementID", "#PRINCIPLE", "Cr", cr, "Dr", dr, "TrIntPrince", trIntPrince);
      return ds;
    }

    [Fact]
    public void ReceiptNotAboveBalance()
    {
      Loans.Loan(db, "C12L1", head: "C12H1", amount: 5000m, rate: 10m);
      VoucherLN voucherLN = new VoucherLN();
      ErrorData errorData = new ErrorData();
      // On a 5000 balance, a 6000 receipt fails with a balance message and a 5000 receipt passes.
      Assert.False(voucherLN.voucherLoanTranValidate(voucher("C12H1", "C12L1", 0m, 6000m, 1), null, EntryEnum.Add, errorData, "2024-04-01"));
      Assert.Contains("Receipt Amount greater than Balance", errorData.errorMessages);
      Assert.True(voucherLN.voucherLoanTranValidate(voucher("C12H1", "C12L1", 0m, 5000m, 1), null, EntryEnum.Add, new ErrorData(), "2024-04-01"));

      // A closing (contra, #ACCLOSE) must leave exactly nothing.
      DataSet closing = voucher("C12H1", "C12L1", 0m, 4000m, 1);
      // Turns the voucher into a contra and links its loan line to a VoMast row of type #ACCLOSE.
      // A 4000 credit on the 5000 balance then fails with error id #CM326, while a 5000 credit
      // passes.
      closing.Tables["BillMast"].Rows[0]["VoFormType"] = (int)VoucherForm.Contra;
      closing.Tables["VoLoanDet"].Rows[0]["VoMastId"] = "C12M1";
      Loans.Row(closing.Tables["VoMast"], "C12M1", "VoTrTypeId", "#ACCLOSE");
      errorData = new ErrorData();
      Assert.False(voucherLN.voucherLoanTranValidate(closing, null, EntryEnum.Add, errorData, "2024-04-01"));
      Assert.Equal("#CM326", errorData[0].errorID);
      closing.Tables["VoLoanDet"].Rows[0]["Cr"] = 5000m;
      Assert.True(voucherLN.voucherLoanTranValidate(closing, null, EntryEnum.Add, new ErrorData(), "2024-04-01"));
    }

    [Fact]
    public void DisbursalNotAboveSanction()
    {
      Loans.Loan(db, "C12L2", head: "C12H1", amount: 5000m, rate: 10m, issue: false);
      VoucherLN voucherLN = new VoucherLN();
      ErrorData errorData = new ErrorData();
      // On a 5000 sanction with nothing issued, a 6000 disbursal fails and a 5000 disbursal
      // passes.
      Assert.False(voucherLN.voucherLoanTranValidate(voucher("C12H1", "C12L2", 6000m, 0m, 0), null, EntryEnum.Add, errorData, "2024-04-01"));
      Assert.Contains("Current Loan Amount is greater than Total Demand", errorData.errorMessages);
      Assert.True(voucherLN.voucherLoanTranValidate(voucher("C12H1", "C12L2", 5000m, 0m, 0), null, EntryEnum.Add, new ErrorData(), "2024-04-01"));
    }
  
    [Fact]
    public void DisbursalNeedsMinimumShare()
    {
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name) VALUES ('C12P3', 'Member')");
      Loans.Loan(db, "C12L3", head: "C12H3", party: "C12P3", rate: 10m, issue: false);
      // Gives member C12P3 a share account C12S3 under C12SH, whose super is #ACMASSHARE, holding
      // a 200 credit from 01/01/2023. It then sets #CM650 on loan head C12H3 and adds three
      // ConfigMast rows, which the finally block deletes.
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
        // The 10000 disbursal fails, asking for a share credit of 300 first. Adding a 300 credit
        // to the member's share account in the same voucher lets it pass.
        Assert.Contains("First you have to Credit Rs.300", errorData.errorMessages);

        Loans.Row(ds.Tables["Voucher"], "C12V4", "AcMastId", "C12SH", "AcSubId", "C12S3", "Cr", 300m, "Dr", 0m);
        Assert.True(voucherLN.voucherLoanTranValidate(ds, null, EntryEnum.Add, new ErrorData(), "2024-04-01"));

        // The loan lines after it are still checked: a receipt above another loan's balance fails.
        Loans.Loan(db, "C12L4", head: "C12H4", amount: 1000m, rate: 10m);
        // Adds a second loan line that receives 2000 against a 1000 loan on another head.
        // Validation still checks that line after the share rule is met and fails with the balance
        // message for that account.
        Loans.Row(ds.Tables["VoLoanDet"], "C12D2", "BillMastId", "C12B1", "AcMastID", "C12H4", "AcHeadID", "C12H4", "AcSubID", "C12L4",
          "ElementID", "#PRINCIPLE", "Cr", 2000m, "Dr", 0m, "TrIntPrince", 1);
        errorData = new ErrorData();
        Assert.False(voucherLN.voucherLoanTranValidate(ds, null, EntryEnum.Add, errorData, "2024-04-01"));
        Assert.Contains("Receipt Amount greater than Balance A/c : ", errorData.errorMessages);
      }
      finally
      {
        db.Sql("DELETE FROM ConfigMast WHERE ConfigMastId IN ('#CM651', '#CM652', '#CM653')");
      }
    }
  }
}
