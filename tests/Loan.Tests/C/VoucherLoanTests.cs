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

    /// <summary>A receipt voucher crediting cr to the loan's principal.</summary>
    static DataSet receipt(decimal cr)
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
      det["AcMastID"] = "C12H1";
      det["AcHeadID"] = "C12H1";
      det["AcSubID"] = "C12L1";
      det["ElementID"] = "#PRINCIPLE";
      det["Cr"] = cr;
      det["Dr"] = 0m;
      det["TrIntPrince"] = 1;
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
      Assert.False(voucherLN.voucherLoanTranValidate(receipt(6000m), null, EntryEnum.Add, errorData, "2024-04-01"));
      Assert.Contains("Receipt Amount greater than Balance", errorData.errorMessages);
      Assert.True(voucherLN.voucherLoanTranValidate(receipt(5000m), null, EntryEnum.Add, new ErrorData(), "2024-04-01"));
    }
  }
}
