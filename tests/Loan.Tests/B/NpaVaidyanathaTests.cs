/*
 * Builds four loans in different states on the shared test database (an overdue term loan, one
 * carrying recovery codes, a cash credit with a stale last credit and an overdrawn cash credit),
 * plus a period-slab table and the #CM494 day limit. It then reads the Vaidyanatha NPA list and
 * the DCB-based NPA list as on 30/06/2024 and checks each loan's NPA flag, NPA date and slab. The
 * finally block removes the #CM494 row, so the other tests of the "db" collection, which share one
 * database, never see it.
 */
using System;
using System.Data;
using Common;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B8: NPA by the Vaidyanatha rule (overdue beyond #CM494 days), and the recovery codes
  /// that put a loan among the loss or unsecured assets.</summary>
  [Collection("db")]
  public class NpaVaidyanathaTests
  {
    readonly DbFixture db;
    public NpaVaidyanathaTests(DbFixture db) { this.db = db; }

    [Fact]
    public void NpaByOverdueDays()
    {
      Loans.Loan(db, "B8L1");
      Loans.Loan(db, "B8L2");
      // Three dated recovery-code rows for B8L2; the list is expected to put B8L2 under #LOSSAC
      // rather than under a slab of B8S.
      db.Sql("INSERT INTO AcActiveState (AcActiveStateId, AcSubId, Dt, TNo, LnRecoveryCode) VALUES ('B8A1', 'B8L2', '2024-03-01', '1', 'U'), ('B8A2', 'B8L2', '2024-05-01', '2', 'L'), ('B8A3', 'B8L2', '2024-07-15', '3', 'N')");
      // A cash credit (LoanType 1) whose interest is paid till 06/01 but whose last credit is of 02/01.
      Loans.Loan(db, "B8L3", "#LCC", ds => { ds.Tables["Loan"].Rows[0]["LoanType"] = 1; ds.Tables["RPayDet"].Clear(); });
      Loans.Voucher(db, "B8E2", "B8L3", new DateTime(2024, 2, 1), "#LNRECEIPT", 0, 500);
      Loans.Voucher(db, "B8E3", "B8L3", new DateTime(2024, 6, 1), "#LNRECEIPT", 0, 300, "#INT-NORMAL");
      // Sets interest paid till 1 June on the voucher row itself; the NPA date of B8L3 is still
      // expected to be 1 February, its last credit.
      db.Sql("UPDATE VoLoanDet SET TillDt = '2024-06-01' WHERE VoLoanDetId = 'B8E3'");
      // A cash credit drawn past its limit of 8000 on 02/01, with nothing overdue and nothing received.
      Loans.Loan(db, "B8L4", "#LCC", ds => { ds.Tables["Loan"].Rows[0]["LoanType"] = 1; ds.Tables["RPayDet"].Clear(); }, amount: 5000m);
      Loans.Voucher(db, "B8E4", "B8L4", new DateTime(2024, 2, 1), "#LNISSUE", 5000, 0);
      Assert.True(new DrawCCL().insert(DrawCCLTests.drawing("B8D4", "B8L4", Loans.Issued, 10000m, 8000m), new ErrorData()));
      db.Sql("INSERT INTO PrdSlabTr (PrdSlabTrId, PrdSlabTypeId, Dt, IntwlPrd, IntwlPrdtype) VALUES ('B8S', '#LNSTATUSPRD6', '2024-06-29', 3, 1)");
      // B8L1 is expected to fall in the first row, B8S1, and to take its Provision1 of 10.
      db.Sql("INSERT INTO PrdSlabTrDet (PrdSlabTrDetId, PrdSlabTrId, SlNo, Name, PrdSlSubType, UptoValue, IntwlPrdtype, Provision1, Provision2) VALUES ('B8S1', 'B8S', 1, 'Sub-standard', 2, 12, 1, 10, 10), ('B8S2', 'B8S', 2, 'Doubtful', 3, 36, 1, 20, 100)");
      // At 90, a loan overdue since 1 Feb 2024 is past the limit on 30 Jun 2024, 150 days later,
      // so B8L1, B8L3 and B8L4 are each expected to be NPA.
      db.Sql("INSERT INTO ConfigMast (ConfigMastId, NumValue) VALUES ('#CM494', 90)");
      try
      {
        DataTable t = new LnNpa().getVaidyaNathaNPAList("LOANVIEWALL.AcParentId IN ('B8L1H','B8L2H','B8L3H','B8L4H')", "06/30/2024", DbFixture.Location, "04/01/2024", "04/01/2020").Tables[0];
        DataRow r = t.Select("AcmastId='B8L1'")[0];
        Assert.Equal(10000m, r["BAL"]);
        Assert.Equal(1, r["IsNpa"]);
        Assert.Equal(new DateTime(2024, 2, 1), r["NpaDueDt"]);
        Assert.Equal("B8S1", r["PRDSLABID"]);
        Assert.Equal(10m, Convert.ToDecimal(r["Provision1"]));
        DataRow loss = t.Select("AcmastId='B8L2'")[0];
        Assert.Equal("#LOSSAC", loss["PRDSLABID"]);
        DataRow cc = t.Select("AcmastId='B8L3'")[0];
        Assert.Equal(1, cc["IsNpa"]);
        Assert.Equal(new DateTime(2024, 2, 1), cc["NpaDueDt"]);
        DataRow overLimit = t.Select("AcmastId='B8L4'")[0];
        Assert.Equal(1, overLimit["IsNpa"]);
        Assert.Equal(new DateTime(2024, 2, 1), overLimit["NpaDueDt"]);

        LnStatusConfig cfg = Loans.Config("06/30/2024");
        cfg.lnDcbFromDate = "06/01/2024";
        cfg.lnDcbToDate = "06/30/2024";
        cfg.prdSlabTrID = "B8S";
        // The same loan is read through the DCB list, with the DCB period set to June 2024 and
        // slab table B8S, and must agree with the first list on NPA flag, date and slab.
        DataRow d = new LnNpa().getNonRBINpaWithDCBList("LoanViewAll.AcmastId='B8L1'", null, cfg, DbFixture.Location, "04/01/2024", "04/01/2020").Tables[0].Rows[0];
        Assert.Equal(2000m, d["DEMANDOD"]);
        Assert.Equal(1, d["IsNpa"]);
        Assert.Equal(new DateTime(2024, 2, 1), d["NpaDueDt"]);
        Assert.Equal("B8S1", d["PRDSLABID"]);
      }
      finally
      {
        db.Sql("DELETE FROM ConfigMast WHERE ConfigMastId = '#CM494'");
      }
    }
  }
}
