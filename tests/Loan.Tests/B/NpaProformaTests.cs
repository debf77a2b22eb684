/*
 * Checks the NPA provision proforma built from the NPA list for loans made by the Loans helpers.
 * Each test adds period-slab rows and their names in PLCodeMast, reads the list with
 * getVaidyaNathaNPAList for a date, then passes it with the same account filter and date to
 * getLnNpaProforma or getLnNpaProformaold and looks up result rows by PARTICULARS. Dates go to
 * these calls as month/day/year strings, while the rows are inserted with ISO dates.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>B9: the NPA provision proforma drawn from the NPA list (standard, sub-standard and
  /// loss assets, gross NPA).</summary>
  [Collection("db")]
  public class NpaProformaTests
  {
    readonly DbFixture db;
    public NpaProformaTests(DbFixture db) { this.db = db; }

    [Fact]
    public void ProformaOfTheNpaList()
    {
      foreach (string id in new[] { "B9L1", "B9L2", "B9L3" })
        Loans.Loan(db, id);
      // The 2000 receipt brings B9L1 to 8000, the amount later asserted for standard assets.
      Loans.Voucher(db, "B9L1BC", "B9L1", new DateTime(2024, 3, 15), "#LNRECEIPT", 0, 2000);
      // Recovery code 'L' on B9L3 puts it among the loss assets, whose provision is asserted below
      // as its whole 10000.
      db.Sql("INSERT INTO AcActiveState (AcActiveStateId, AcSubId, Dt, TNo, LnRecoveryCode) VALUES ('B9A1', 'B9L3', '2024-05-01', '1', 'L')");
      db.Sql("INSERT INTO PrdSlabTr (PrdSlabTrId, PrdSlabTypeId, Dt, IntwlPrd, IntwlPrdtype) VALUES ('B9S', '#LNSTATUSPRD6', '2024-07-31', 3, 1)");
      db.Sql("INSERT INTO PrdSlabTrDet (PrdSlabTrDetId, PrdSlabTrId, SlNo, Name, PrdSlSubType, UptoValue, IntwlPrdtype, Provision1, Provision2) VALUES ('B9S1', 'B9S', 1, 'Sub-standard', 2, 12, 1, 10, 10)");
      db.Sql("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, IntCode, PLCodeName) VALUES ('B9C1', '#PRDSLSUBTYPE', 1, 'Standard Assets'), ('B9C2', '#PRDSLSUBTYPE', 2, 'Sub-standard Assets')");
      // ConfigMast is not tied to a loan, so this row is deleted in the finally block even if a
      // call throws.
      db.Sql("INSERT INTO ConfigMast (ConfigMastId, NumValue) VALUES ('#CM494', 90)");
      DataTable t;
      try
      {
        // An SQL condition limiting the list and the proforma to the three loans' heads.
        string filter = "LOANVIEWALL.AcParentId IN ('B9L1H','B9L2H','B9L3H')";
        LnNpa npa = new LnNpa();
        DataSet list = npa.getVaidyaNathaNPAList(filter, "07/31/2024", DbFixture.Location, "04/01/2024", "04/01/2020");
        t = npa.getLnNpaProforma(list, filter, "07/31/2024").Tables[0];
      }
      finally
      {
        db.Sql("DELETE FROM ConfigMast WHERE ConfigMastId = '#CM494'");
      }
      // Select returns the rows matching the filter; indexing [0] throws if no row has that name.
      DataRow row(string name) => t.Select("PARTICULARS = '" + name + "'")[0];
      Assert.Equal("Total Loans And Advances", t.Rows[0]["PARTICULARS"]);
      Assert.Equal(3, t.Rows[0]["TOTACS"]);
      // 28000 = 8000 standard + 10000 sub-standard + 10000 loss.
      Assert.Equal(28000m, t.Rows[0]["TOTAMOUNT"]);
      Assert.Equal(8000m, row("Standard Assets")["TOTAMOUNT"]);
      DataRow sub = row("Sub-standard Assets");
      Assert.Equal(10000m, sub["TOTAMOUNT"]);
      Assert.Equal(10m, sub["PROVPRCNT"]);
      // The slab's 10 percent of 10000.
      Assert.Equal(1000m, sub["PROVAMOUNT"]);
      Assert.Equal(10000m, row("9.Loss Assets")["PROVAMOUNT"]);
      DataRow gross = t.Rows[t.Rows.Count - 1];
      Assert.Equal("Gross Npa", gross["PARTICULARS"]);
      Assert.Equal(2, gross["TOTACS"]);
      // Gross NPA counts the two non-standard loans of 10000 each and leaves out the standard
      // 8000.
      Assert.Equal(20000m, gross["TOTAMOUNT"]);
    }

    [Fact]
    public void OldProformaSplitsDoubtfulAssetsByTheHeadsOfItsReportItems()
    {
      foreach (string id in new[] { "B9M1", "B9M2" })
        Loans.Loan(db, id);
      db.Sql("INSERT INTO PrdSlabTr (PrdSlabTrId, PrdSlabTypeId, Dt, IntwlPrd, IntwlPrdtype) VALUES ('B9T', '#LNSTATUSPRD6', '2024-08-31', 3, 1)");
      db.Sql("INSERT INTO PrdSlabTrDet (PrdSlabTrDetId, PrdSlabTrId, SlNo, Name, PrdSlSubType, UptoValue, IntwlPrdtype) VALUES ('B9T1', 'B9T', 1, 'Doubtful', 3, 12, 1)");
      db.Sql("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, IntCode, PLCodeName) VALUES ('B9C3', '#PRDSLSUBTYPE', 3, 'Doubtful up to 1 year')");
      // Report item #167 lists the secured heads, #168 the unsecured.
      db.Sql("INSERT INTO RepItemDet (RepItemDetId, RepItemMastID, AcmastId) VALUES ('B9R1', '#167', 'B9M1H'), ('B9R2', '#168', 'B9M2H')");

      string filter = "LOANVIEWALL.AcParentId IN ('B9M1H','B9M2H')";
      LnNpa npa = new LnNpa();
      DataSet list = npa.getVaidyaNathaNPAList(filter, "08/31/2024", DbFixture.Location, "04/01/2024", "04/01/2020");
      DataTable t = npa.getLnNpaProformaold(list, filter, "08/31/2024").Tables[0];
      // These rows follow the report items: B9M1's head is listed under #167 (secured), B9M2's
      // under #168 (unsecured), one account each.
      DataRow secured = t.Select("PARTICULARS = '(a)Secured'")[0], unsecured = t.Select("PARTICULARS = '(b)UnSecured'")[0];
      Assert.Equal(1, secured["TOTACS"]);
      Assert.Equal(10000m, secured["TOTAMOUNT"]);
      Assert.Equal(1, unsecured["TOTACS"]);
    }

    [Fact]
    public void UnsecuredDoubtfulAboveThreeYearsTakesTheUnsecuredProvision()
    {
      // A loan with no security, overdue since 01/02/2020.
      Loans.Loan(db, "B9N1", sancDt: new DateTime(2020, 1, 1));
      db.Sql("INSERT INTO PrdSlabTr (PrdSlabTrId, PrdSlabTypeId, Dt, IntwlPrd, IntwlPrdtype) VALUES ('B9U', '#LNSTATUSPRD6', '2024-09-30', 3, 1)");
      db.Sql("INSERT INTO PrdSlabTrDet (PrdSlabTrDetId, PrdSlabTrId, SlNo, Name, PrdSlSubType, UptoValue, IntwlPrdtype, Provision1, Provision2) VALUES ('B9U1', 'B9U', 1, 'Doubtful above 3 years', 5, 120, 1, 50, 100)");
      db.Sql("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, IntCode, PLCodeName) VALUES ('B9C5', '#PRDSLSUBTYPE', 5, 'Doubtful above 3 years')");

      string filter = "LOANVIEWALL.AcParentId = 'B9N1H'";
      LnNpa npa = new LnNpa();
      DataTable t = npa.getLnNpaProforma(npa.getVaidyaNathaNPAList(filter, "09/30/2024", DbFixture.Location, "04/01/2024", "04/01/2020"), filter, "09/30/2024").Tables[0];
      // SLABCODE 5 picks the slab inserted above; the unsecured row takes Provision2 (100) rather
      // than Provision1 (50), so the provision is the whole 10000.
      DataRow unsecured = t.Select("SLABCODE = 5 AND PARTICULARS = '(b)UnSecured'")[0];
      Assert.Equal(1, unsecured["TOTACS"]);
      Assert.Equal(100m, unsecured["PROVPRCNT"]);
      Assert.Equal(10000m, unsecured["PROVAMOUNT"]);
    }
  }
}
