/*
 * Posts a loan's opening balance through LnOpBal and reads it back, checking the bill number, the
 * voucher, the loan lines and the disbursement fulfilment. It then checks two refusals: a second
 * opening for the same loan, and an opening for a loan at another location. The helper opening
 * builds the whole entry in memory, one row per table, linked by BillMastId. The test first seeds
 * the numbering, the two tranches, the interest account and the loan at the other location.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D24: a loan's opening balance – its voucher, issue/receipt/interest lines and the
  /// fulfilment of its disbursement plan; one per account, own location only.</summary>
  [Collection("db")]
  public class OpeningBalanceTests
  {
    readonly DbFixture db;
    public OpeningBalanceTests(DbFixture db) { this.db = db; }

    static LnOpBalDS opening(string id, string loan)
    {
      LnOpBalDS ds = new LnOpBalDS();
      // AcHeadId and AcSubId are left empty on the bill; the loan is named only on the BillOp row.
      Loans.Row(ds.Tables["Billmast"], id, "VcTypeSubId", "D24VS", "VcTypeId", "D24VT", "Dt", new DateTime(2024, 4, 1), "AcHeadId", "", "AcSubId", "",
        "TotDr", 600m, "MID", "U1");
      Loans.Row(ds.Tables["Vomast"], id + "M", "BillMastId", id);
      Loans.Row(ds.Tables["BillExtra"], id + "X", "BillMastId", id);
      // From these BillOp figures (1000 issued, 600 outstanding, 50 interest) the saved voucher
      // and loan lines are derived.
      Loans.Row(ds.Tables["BillOp"], id + "O", "BillMastId", id, "AcmastId", "D24L1H", "AcSubId", loan, "Amount", 600m, "IssueAmt", 1000m,
        "IntAmt", 50m, "DrCrType", 1, "UptoIntDt", new DateTime(2024, 3, 31), "LastTranDt", new DateTime(2024, 2, 10));
      return ds;
    }

    [Fact]
    public void OpeningBalancePostsVoucherLoanLinesAndFulfilment()
    {
      // The bill number comes from Nomast D24N, reached through the voucher sub-type D24VS: prefix
      // OB and LastNo 0 give OB1.
      db.Sql("INSERT INTO Nomast (NomastId, Pfix, LastNo) VALUES ('D24N', 'OB', 0)");
      db.Sql("INSERT INTO AllMast (AllMastId, NoMastId) VALUES ('D24VS', 'D24N')");
      // Disbursed in two parts, 700 and 9300.
      Loans.Loan(db, "D24L1", "#LTL", ds => {
        ds.Tables["DispMast"].Rows[0]["Amount"] = 700m;
        Loans.Add(ds, "DispMast", "D24L1D2", "D24L1", "DispName", "2", "Amount", 9300m);
      });
      // The interest line is posted to D24INT, the account this row maps for element #INT-NORMAL
      // under head D24L1H.
      db.Sql("INSERT INTO AcElement (AcElementId, AcMastId, ElementId, ElementAcMastId) VALUES ('D24E1', 'D24L1H', '#INT-NORMAL', 'D24INT')");
      // D24L2 lies at LOC2, whereas the loans built here are at LOC1.
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account) VALUES ('D24L2', 'LOC2', now(), 'LOC2', 'D24L1H', '25')");

      ErrorData err = new ErrorData();
      Assert.True(new LnOpBal().insert(opening("D24B1", "D24L1"), err, DbFixture.Location), err.errorMessages);

      LnOpBalDS saved = new LnOpBalDS();
      new LnOpBal().fillByID(saved, "D24B1");
      Assert.Equal("OB1", saved.Tables["Billmast"].Rows[0]["BillNo"]);
      DataRow voucher = Assert.Single(saved.Tables["Voucher"].Select());
      Assert.Equal(600m, voucher["Dr"]);
      Assert.Equal("D24L1", voucher["AcSubId"]);
      DataTable lines = saved.Tables["VoLoanDet"];
      // There are three lines: the issue of 1000 as a principal debit, the receipt of 1000 - 600 =
      // 400 as a principal credit, and the interest of 50 as a debit.
      Assert.Equal(3, lines.Rows.Count);
      DataRow issue = lines.Select("ElementID = '#PRINCIPLE' AND Issuetype = 2")[0];
      Assert.Equal(1000m, issue["Dr"]);
      // The issue line takes Loans.Issued as its effect date.
      Assert.Equal(Loans.Issued, issue["EffectDt"]);
      Assert.Equal(400m, lines.Select("ElementID = '#PRINCIPLE' AND Issuetype = 0")[0]["Cr"]);
      DataRow interest = lines.Select("ElementID = '#INT-NORMAL'")[0];
      Assert.Equal(50m, interest["Dr"]);
      Assert.Equal("D24INT", interest["AcMastID"]);
      DataTable fulfilled = saved.Tables["DispTrack"];
      // The 1000 issued fills the first tranche of 700 and puts the remaining 300 on the second
      // tranche of 9300.
      Assert.Equal(new object[] { 700m, 300m }, new[] { fulfilled.Select("DispMastId = 'D24L1D'")[0]["FulfillAmount"], fulfilled.Select("DispMastId = 'D24L1D2'")[0]["FulfillAmount"] });
      Assert.Equal("D24B1", new LnOpBal().getBillMastID("D24L1"));

      // A second opening for the same loan throws; the other-location case instead returns false
      // with a message.
      Exception dup = Assert.Throws<Exception>(() => new LnOpBal().insert(opening("D24B2", "D24L1"), new ErrorData(), DbFixture.Location));
      Assert.Equal("DUPLICATE ACCOUNT NUMBER", dup.Message);
      err = new ErrorData();
      Assert.False(new LnOpBal().insert(opening("D24B3", "D24L2"), err, DbFixture.Location));
      Assert.Contains("Other Locations", err.errorMessages);
    }
  }
}
