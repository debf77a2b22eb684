/*
 * Checks the pledge-loan item master PLItMast and its group master PLItGroupMast. An item is saved
 * with a unit, refused for a repeated code or a blank unit, and kept from deletion once a loan
 * pledges it. A group is saved, and a second group with the same name is refused. The helper item
 * builds an ItMast row under group D7G1.
 */
using System;
using System.Data;
using Common;
using Inventory.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D7, D8: the pledge-loan item master and its groups.</summary>
  [Collection("db")]
  public class PLItemTests
  {
    readonly DbFixture db;
    public PLItemTests(DbFixture db) { this.db = db; }

    static ItMastItemDS item(string id, string code, string name, string unit)
    {
      ItMastItemDS ds = new ItMastItemDS();
      Loans.Row(ds.Tables["ItMast"], id, "CitCode", code, "ItName", name, "ItAliasName", name, "ItParentId", "D7G1", "UnitId", unit);
      return ds;
    }

    [Fact]
    public void ItemIsSavedWithItsBasicUnitAndKeptWhilePledged()
    {
      db.Sql("INSERT INTO Unit (UnitId, Name, UnitTypeId) VALUES ('D7KG', 'Kg', '')");
      ItMastItemDS ds = item("D7I1", "D7C1", "D7 Paddy", "D7KG");
      Assert.True(new PLItMast().insert(ds, new ErrorData()));
      DataRow saved = new PLItMast().getPLItemList("ItMastId = 'D7I1'").Tables[0].Rows[0];
      Assert.Equal("D7 Paddy", saved["ItName"]);
      // insert writes back into the passed dataset: BasicUnitId takes the UnitId, and ConvQty
      // becomes 1.
      Assert.Equal("D7KG", ds.Tables["ItMast"].Rows[0]["BasicUnitId"]);
      Assert.Equal(1m, Convert.ToDecimal(ds.Tables["ItMast"].Rows[0]["ConvQty"]));

      // Code D7C1 repeats while the names differ, and insert throws rather than returning false.
      Exception dup = Assert.Throws<Exception>(() => new PLItMast().insert(item("D7I2", "D7C1", "D7 Other", "D7KG"), new ErrorData()));
      Assert.Equal("DUPLICATE ITEM CODE", dup.Message);
      ErrorData err = new ErrorData();
      // A blank unit makes insert return false, with error id #CMITEMBASICUNITBLANK as the first
      // entry.
      Assert.False(new PLItMast().insert(item("D7I3", "D7C3", "D7 Ragi", ""), err));
      Assert.Equal("#CMITEMBASICUNITBLANK", err[0].errorID);

      Loans.Loan(db, "D7L1", amount: 1000m, more: ds =>
      {
        // The PledgePL row names item D7I1, and its PledgePlDet row refers to that PledgePL, so
        // the item is in use by loan D7L1.
        Loans.Add(ds, "PledgePL", "D7P1", "D7L1", "MID", "M", "ItMastId", "D7I1", "PledgePLBaseId", "D7P1");
        Loans.Add(ds, "PledgePlDet", "D7Q1", "D7L1", "PledgePLId", "D7P1", "PledgePLbaseId", "D7P1", "Qty", 10, "Amount", 1000m);
      });
      ItMastItemDS pledged = new ItMastItemDS();
      new PLItMast().fillByID(pledged, "D7I1");
      // delete returns false for the item now pledged.
      Assert.False(new PLItMast().delete(pledged, new ErrorData()));
    }

    [Fact]
    public void GroupTakesItsIdAsCodeAndItsNameOnce()
    {
      ItMastGroupDS ds = new ItMastGroupDS();
      // No CitCode is set here; after insert the saved group's code equals its id, D8G1.
      DataRow r = Loans.Row(ds.Tables["ItMast"], "D8G1", "ItName", "D8 Oilseeds", "ItParentId", "D8ROOT");
      Assert.True(new PLItGroupMast().insert(ds, new ErrorData()));

      DataTable saved = new PLItGroupMast().getentityproperty("D8G1").Tables[0];
      Assert.Equal("D8G1", saved.Rows[0]["CitCode"]);

      ItMastGroupDS again = new ItMastGroupDS();
      DataRow a = again.Tables["ItMast"].NewRow();
      // Copies every value of the first group, name included, under the new id D8G2, so only the
      // name clashes.
      a.ItemArray = r.ItemArray; a["ItMastId"] = "D8G2";
      again.Tables["ItMast"].Rows.Add(a);
      Exception dup = Assert.Throws<Exception>(() => new PLItGroupMast().insert(again, new ErrorData()));
      Assert.Equal("DUPLICATE GROUP NAME", dup.Message);
    }
  }
}
