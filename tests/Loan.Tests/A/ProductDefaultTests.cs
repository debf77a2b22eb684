using System;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A12: a loan product's defaults from the settings of its account head.</summary>
  [Collection("db")]
  public class ProductDefaultTests
  {
    readonly DbFixture db;
    public ProductDefaultTests(DbFixture db) { this.db = db; }

    void config(string id, decimal num, string str)
    {
      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue, StrValue) VALUES (@p0, @p1, 'A12H1', @p2, @p3)",
        "A12" + id, id, num, str);
    }

    [Fact]
    public void HeadSettingsGiveTheLoanDefaults()
    {
      config("#CM227", 12, "");
      config("#CM232", 1, "");
      config("#CM670", 0, "A12SRC");
      config("#CM237", 9, "");
      db.Sql("INSERT INTO Account (AcMastId, Account, NpaLnCode) VALUES ('A12H1', 'A12 Jewel loans', 'A12NPA')");

      // The head id is upper-cased before the settings are read.
      Model.LoanAct act = new LoanMast().getLoanAct("a12h1");
      Assert.Equal(12m, act.intRate);
      Assert.Equal(1, act.rpayType);
      Assert.Equal(0m, act.pintRate);
      Assert.Equal("A12SRC", act.lnSourceId);
      // The head itself is found whatever the case of its id, as on SQL Server.
      Assert.Equal("A12NPA", act.npaLnCode);

      Assert.Equal(9m, new LnBorrowingMast().getLnBorrowingAct("a12h1").intRate);
    }
  }
}
