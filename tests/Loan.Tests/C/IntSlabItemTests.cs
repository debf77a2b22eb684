/*
 * Checks that the loan interest-slab pick-list keeps only items under #ISLBLOAN with R = 0. Of the
 * three seeded items, the one with R 5 and the deposit item are expected to be left out.
 */
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C4: the pick-list of loan interest-slab items.</summary>
  [Collection("db")]
  public class IntSlabItemTests
  {
    readonly DbFixture db;
    public IntSlabItemTests(DbFixture db) { this.db = db; }

    [Fact]
    public void LoanSlabItemsOnly()
    {
      db.Sql("INSERT INTO IntSlabItem (IntSlabItemID, IntSlabItemName, IntSlabParentID, Type, R) VALUES ('C4I1', 'Upto one lakh', '#ISLBLOAN', 2, 0), ('C4I2', 'Removed', '#ISLBLOAN', 2, 5), ('C4I3', 'Deposit', '#ISLBDEP', 2, 0)");
      DataRow[] rows = new LnIntSlabItem().getLNIntSlabItemList().Tables[0].Select("IntSlabItemID LIKE 'C4%'");
      Assert.Single(rows);
      Assert.Equal("Upto one lakh", rows[0]["IntSlabItemName"]);
    }
  }
}
