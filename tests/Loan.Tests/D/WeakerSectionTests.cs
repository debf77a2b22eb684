/*
 * FillWeakerSection sets an isweeker flag on each borrower row from sex and caste, and the test
 * expects 1 for women and for castes whose ActId is #SC or #st.
 */
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D26: the weaker-section flag – women and borrowers of a scheduled caste or tribe.</summary>
  [Collection("db")]
  public class WeakerSectionTests
  {
    readonly DbFixture db;
    public WeakerSectionTests(DbFixture db) { this.db = db; }

    [Fact]
    public void WomenAndScheduledCastesAndTribesAreFlagged()
    {
      // '#st' is in lower case yet its row is expected to be flagged; General has an empty ActId.
      db.Sql("INSERT INTO AllMast (AllMastId, Name, ActId) VALUES ('D26SC', 'Scheduled caste', '#SC'), ('D26ST', 'Scheduled tribe', '#st'), ('D26GEN', 'General', '')");
      DataSet ds = new DataSet();
      DataTable t = ds.Tables.Add();
      t.Columns.Add("sex"); t.Columns.Add("CasteId");
      t.Rows.Add("F", "D26GEN");
      t.Rows.Add("M", "D26SC");
      t.Rows.Add("M", "D26ST");
      t.Rows.Add("M", "D26GEN");
      // A man with no caste is expected to get 0.
      t.Rows.Add("M", null);

      new LnPriority().FillWeakerSection(ds);
      int[] flags = new int[t.Rows.Count];
      // Unboxing to int, so the flag column must hold int values.
      for (int i = 0; i < flags.Length; i++) flags[i] = (int)t.Rows[i]["isweeker"];
      Assert.Equal(new[] { 1, 1, 1, 0, 0 }, flags);
    }
  }
}
