/*
 * Checks the loan-usage item master LnUsedMast and the tool master LnToolMast. The first test
 * saves an item and has a second item with the same name refused. It then writes a debit and a
 * credit usage row for loan D18L1 and reads the pending balance, one voucher's rows, and whether
 * any usage exists. The second test inserts tools directly and reads the sorted name lists.
 */
using System;
using System.Data;
using System.Linq;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D18: loan-usage items (one per name), the usage still to be tracked on a loan, and the tool lists.</summary>
  [Collection("db")]
  public class LoanUsageTrackTests
  {
    readonly DbFixture db;
    public LoanUsageTrackTests(DbFixture db) { this.db = db; }

    static LnUsedMastDS item(string id, string name)
    {
      LnUsedMastDS ds = new LnUsedMastDS();
      Loans.Row(ds.Tables["LnUsedMast"], id, "MID", "U1", "Name", name, "LnUsedClassCode", "D18C");
      return ds;
    }

    [Fact]
    public void UsageItemsAndPendingTrack()
    {
      // The PLCodeMast row of entity #LNLUC with StrCode D18C supplies the class name, which is
      // read back as LnUsedClassCodeName.
      db.Sql("INSERT INTO PLCodeMast (PLCodeMastId, PLEntityId, Type, StrCode, PLCodeName) VALUES ('D18P', '#LNLUC', 2, 'D18C', 'Crop inputs')");
      Assert.True(new LnUsedMast().insert(item("D18U1", "D18 Seeds"), new ErrorData()));
      // The id differs, so only the name clashes; the duplicate is reported by throwing rather
      // than by returning false.
      Exception dup = Assert.Throws<Exception>(() => new LnUsedMast().insert(item("D18U2", "D18 Seeds"), new ErrorData()));
      Assert.Equal("DUPLICATE LOAN USAGE TRACK ITEM NAME", dup.Message);
      DataRow listed = new LnUsedMast().getLnUsedMastNameList("LnUsedMast.LnUsedClassCode = 'D18C'").Tables[0].Rows[0];
      Assert.Equal("Crop inputs", listed["LnUsedClassCodeName"]);

      // 1000 debited and 400 credited against item D18U1 leave 600 pending, shown on one row.
      db.Sql("INSERT INTO VoLnUsedDet (VoLnUsedDetId, LocID, EDt, PhID, VoMastId, AcSubId, LnUsedMastID, Dr, Cr) VALUES ('D18D1', 'LOC1', now(), 'LOC1', 'D18M1', 'D18L1', 'D18U1', 1000, 0), ('D18D2', 'LOC1', now(), 'LOC1', 'D18M2', 'D18L1', 'D18U1', 0, 400)");
      DataRow pending = Assert.Single(new LnUsedMast().getPendingLnUsedDetTrackList("D18L1").Tables[0].Select());
      Assert.Equal("D18 Seeds", pending["LnUsedMastName"]);
      Assert.Equal(600m, pending["BALANCE"]);
      // D18M2 is the credit voucher, so its row carries Cr 400.
      Assert.Equal(400m, new LnUsedMast().getLnUsedTrackListByVoMastId("D18M2").Tables[0].Rows[0]["Cr"]);
      Assert.True(new LnUsedMast().isCropTranFound("D18L1", "D18U1"));
      // D18L2 has no usage rows.
      Assert.False(new LnUsedMast().isCropTranFound("D18L2", "D18U1"));
    }

    [Fact]
    public void ToolNamesComeBackSortedAndFilteredByClass()
    {
      // D18T4 has R 5 and appears in neither list. Names come back alphabetically, and Lathe, of
      // class IND, is dropped by the AGRI filter.
      db.Sql("INSERT INTO LnToolMast (LnToolMastID, LnToolName, LnUsedClassCode, R) VALUES ('D18T1', 'Tractor', 'AGRI', 0), ('D18T2', 'Harrow', 'AGRI', 0), ('D18T3', 'Lathe', 'IND', 0), ('D18T4', 'Plough', 'AGRI', 5)");

      Assert.Equal(new[] { "Harrow", "Lathe", "Tractor" }, names(new LnToolMast().getLnToolNames().Tables[0]));
      Assert.Equal(new[] { "Harrow", "Tractor" }, names(new LnToolMast().getLnToolNamesByClassCode("AGRI").Tables[0]));
    }

    static string[] names(DataTable t)
    {
      return t.Rows.Cast<DataRow>().Select(r => r["LnToolName"].ToString()).ToArray();
    }
  }
}
