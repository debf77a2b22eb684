using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D12, D13: salary-demand lists and the employees' accounts linked to them.</summary>
  [Collection("db")]
  public class SalaryDemandTests
  {
    readonly DbFixture db;
    public SalaryDemandTests(DbFixture db) { this.db = db; }

    /// <summary>A salary-demand list of the organisation: each element is a head, its element code and its amount type.</summary>
    internal static PaySalDmdMastDS demand(string id, string name, string org, params object[] rows)
    {
      PaySalDmdMastDS ds = new PaySalDmdMastDS();
      Loans.Row(ds.Tables["PaySalDmdMast"], id, "Name", name, "PayOrgMastId", org, "MID", "M");
      for (int i = 0; i < rows.Length; i += 3)
        Loans.Row(ds.PaySalDmdDet, id + "-" + i, "PaySalDmdMastId", id, "AcmastId", rows[i], "DmdElementCode", rows[i + 1],
          "AmountType", (short)(AmountTypeEnum)rows[i + 2]);
      return ds;
    }

    [Fact]
    public void DemandListIsSavedOnceByName()
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId) VALUES ('D12H1', 'D12 Jewel loans', '#ACMASLOANSASSET')");
      PaySalDmdMastDS ds = demand("D12D1", "D12 April", "D12O1", "D12H1", "P", AmountTypeEnum.Due, "D12H1", "I", AmountTypeEnum.Interest);
      Assert.True(new PaySalDmdMast().insert(ds, new ErrorData()));
      Assert.Equal("D12 April", new PaySalDmdMast().getEntityProperty("D12D1").Tables[0].Rows[0]["Name"]);

      Exception dup = Assert.Throws<Exception>(() => new PaySalDmdMast().insert(demand("D12D2", "D12 April", "D12O1"), new ErrorData()));
      Assert.Equal("DUPLICATE NAME", dup.Message);

      // Interest is taken on a loan head only under element I, and an element once per head.
      ErrorData errors = new ErrorData();
      Assert.False(new PaySalDmdMast().insert(demand("D12D3", "D12 May", "D12O1", "D12H1", "P", AmountTypeEnum.Due,
        "D12H1", "P", AmountTypeEnum.Interest), errors));
      Assert.Equal(2, errors.errorMessages.Split(Environment.NewLine).Length);
    }

    [Fact]
    public void EmployeesOpenAccountsOnConfiguredHeadsAreLinkedOnce()
    {
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name) VALUES ('D13P1', 'D13 Anu')");
      Assert.True(new PayOrgMast().insert(PayOrgTests.org(db, "D13 Mill", "D13", 1, "D13P1"), new ErrorData()));
      // D13A1: a salary loan taken while the organisation had no demand list; its pledge row names none.
      Loans.Loan(db, "D13A1", head: "D13H1", party: "D13P1", issue: false, more: ds =>
      {
        ds.Tables["AcExtra"].Rows[0]["IgnorePayD"] = 0;
        Loans.Add(ds, "PledgeSalary", "D13A1S", "D13A1", "Remark", "Salary");
      });
      foreach (string[] a in new[] { new[] { "D13A2", "D13H2", "0" }, new[] { "D13A3", "D13H1", "1" } })
      {
        db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, PartyMastId, IsClosed) VALUES (@p0, 'LOC1', now(), 'LOC1', @p1, 'D13P1', @p2)", a[0], a[1], short.Parse(a[2]));
        db.Sql("INSERT INTO AcExtra (AcExtraId, LocID, EDt, PhID, AcMastId) VALUES (@p0, 'LOC1', now(), 'LOC1', @p0)", a[0]);
      }
      // No head set in #CM451 yet: no account is linked.
      Assert.True(new PaySalDmdMast().bulkUpdatePayDmdRefToSubAc("D13001", "D13D0"));
      Assert.Equal(1L, Convert.ToInt64(DbFixture.Value("SELECT COUNT(*) FROM PledgeSalary WHERE AcmastId LIKE 'D13%' AND PaySalDmdMastID IS NULL")));

      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue) VALUES ('D13C1', '#CM451', 'D13H1', 1), ('D13C2', '#CM451', 'D13H2', 0)");

      Assert.True(new PaySalDmdMast().bulkUpdatePayDmdRefToSubAc("D13001", "D13D1"));
      Assert.True(new PaySalDmdMast().bulkUpdatePayDmdRefToSubAc("D13001", "D13D2"));

      // Linked once, the open account on the configured head only; its earlier row is replaced.
      Assert.Equal(1L, Convert.ToInt64(DbFixture.Value("SELECT COUNT(*) FROM PledgeSalary WHERE AcmastId LIKE 'D13%' AND R = 0")));
      Assert.Equal("D13D1", DbFixture.Value("SELECT PaySalDmdMastID FROM PledgeSalary WHERE AcmastId = 'D13A1' AND R = 0"));
    }
  }
}
