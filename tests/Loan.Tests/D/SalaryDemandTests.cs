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

    static PaySalDmdMastDS demand(string id, string name, params object[] rows)
    {
      PaySalDmdMastDS ds = new PaySalDmdMastDS();
      DataRow m = ds.Tables["PaySalDmdMast"].NewRow();
      m["PaySalDmdMastID"] = id; m["Name"] = name; m["PayOrgMastId"] = "D12O1";
      m["LocID"] = DbFixture.Location; m["PhID"] = DbFixture.Location; m["MID"] = "M"; m["EDt"] = DateTime.Now;
      ds.Tables["PaySalDmdMast"].Rows.Add(m);
      for (int i = 0; i < rows.Length; i += 3)
      {
        DataRow d = ds.PaySalDmdDet.NewRow();
        d["PaySalDmdDetID"] = id + "-" + i; d["PaySalDmdMastId"] = id; d["AcmastId"] = rows[i];
        d["DmdElementCode"] = rows[i + 1]; d["AmountType"] = (short)(AmountTypeEnum)rows[i + 2];
        d["LocID"] = DbFixture.Location; d["PhID"] = DbFixture.Location; d["EDt"] = DateTime.Now;
        ds.PaySalDmdDet.Rows.Add(d);
      }
      return ds;
    }

    [Fact]
    public void DemandListIsSavedOnceByName()
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId) VALUES ('D12H1', 'D12 Jewel loans', '#ACMASLOANSASSET')");
      PaySalDmdMastDS ds = demand("D12D1", "D12 April", "D12H1", "P", AmountTypeEnum.Due, "D12H1", "I", AmountTypeEnum.Interest);
      Assert.True(new PaySalDmdMast().insert(ds, new ErrorData()));
      Assert.Equal("D12 April", new PaySalDmdMast().getEntityProperty("D12D1").Tables[0].Rows[0]["Name"]);

      Exception dup = Assert.Throws<Exception>(() => new PaySalDmdMast().insert(demand("D12D2", "D12 April"), new ErrorData()));
      Assert.Equal("DUPLICATE NAME", dup.Message);

      // Interest is taken on a loan head only under element I, and an element once per head.
      ErrorData errors = new ErrorData();
      Assert.False(new PaySalDmdMast().insert(demand("D12D3", "D12 May", "D12H1", "P", AmountTypeEnum.Due,
        "D12H1", "P", AmountTypeEnum.Interest), errors));
      Assert.Equal(2, errors.errorMessages.Split(Environment.NewLine).Length);
    }

    [Fact]
    public void EmployeesOpenAccountsOnConfiguredHeadsAreLinkedOnce()
    {
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name) VALUES ('D13P1', 'D13 Anu')");
      db.Sql("INSERT INTO PayOrgEmp (PayOrgEmpID, LocID, EDt, PhID, PayOrgMastID, PartyMastId) VALUES ('D13E1', 'LOC1', now(), 'LOC1', 'D13O1', 'D13P1')");
      foreach (string[] a in new[] { new[] { "D13A1", "D13H1", "0" }, new[] { "D13A2", "D13H2", "0" }, new[] { "D13A3", "D13H1", "1" } })
      {
        db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, PartyMastId, IsClosed) VALUES (@p0, 'LOC1', now(), 'LOC1', @p1, 'D13P1', @p2)", a[0], a[1], short.Parse(a[2]));
        db.Sql("INSERT INTO AcExtra (AcExtraId, LocID, EDt, PhID, AcMastId) VALUES (@p0, 'LOC1', now(), 'LOC1', @p0)", a[0]);
      }
      // No head set in #CM451 yet: no account is linked.
      Assert.True(new PaySalDmdMast().bulkUpdatePayDmdRefToSubAc("D13O1", "D13D0"));
      Assert.Null(DbFixture.Value("SELECT AcmastId FROM PledgeSalary WHERE AcmastId LIKE 'D13%'"));

      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue) VALUES ('D13C1', '#CM451', 'D13H1', 1), ('D13C2', '#CM451', 'D13H2', 0)");

      Assert.True(new PaySalDmdMast().bulkUpdatePayDmdRefToSubAc("D13O1", "D13D1"));
      Assert.True(new PaySalDmdMast().bulkUpdatePayDmdRefToSubAc("D13O1", "D13D2"));

      DataAccess.DataBase dataBase = new DataAccess.DataBase();
      using (IDbConnection conn = dataBase.GetConnection())
      {
        DataTable links = dataBase.ExecuteDataset(conn, CommandType.Text, "SELECT AcmastId, PaySalDmdMastID FROM PledgeSalary WHERE AcmastId LIKE 'D13%' AND R = 0").Tables[0];
        Assert.Single(links.Rows);
        Assert.Equal("D13A1", links.Rows[0]["AcmastId"]);
        Assert.Equal("D13D1", links.Rows[0]["PaySalDmdMastID"]);
      }
    }
  }
}
