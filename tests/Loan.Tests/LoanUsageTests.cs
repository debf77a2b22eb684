using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D18: loan-usage items and tracking (the tool lists).</summary>
  [Collection("db")]
  public class LoanUsageTests
  {
    readonly DbFixture db;
    public LoanUsageTests(DbFixture db) { this.db = db; }

    [Fact]
    public void ToolNamesComeBackSortedAndFilteredByClass()
    {
      db.Sql("INSERT INTO LnToolMast (LnToolMastID, LnToolName, LnUsedClassCode, R) VALUES ('D18T1', 'Tractor', 'AGRI', 0), ('D18T2', 'Harrow', 'AGRI', 0), ('D18T3', 'Lathe', 'IND', 0), ('D18T4', 'Plough', 'AGRI', 5)");

      DataTable all = new LnToolMast().getLnToolNames().Tables[0];
      Assert.Equal(new[] { "Harrow", "Lathe", "Tractor" }, names(all));

      DataTable agri = new LnToolMast().getLnToolNamesByClassCode("AGRI").Tables[0];
      Assert.Equal(new[] { "Harrow", "Tractor" }, names(agri));
    }

    static string[] names(DataTable t)
    {
      string[] s = new string[t.Rows.Count];
      for (int i = 0; i < s.Length; i++) s[i] = t.Rows[i]["LnToolName"].ToString();
      return s;
    }
  }
}
