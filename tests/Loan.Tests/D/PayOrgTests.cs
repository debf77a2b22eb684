using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D9, D10, D11: pay organisations, finding them, their employees' print order.</summary>
  [Collection("db")]
  public class PayOrgTests
  {
    readonly DbFixture db;
    public PayOrgTests(DbFixture db) { this.db = db; }

    static PayOrgMastDS org(string name, int vcNo)
    {
      PayOrgMastDS ds = new PayOrgMastDS();
      DataRow m = ds.PayOrgMast.NewRow();
      m["PayOrgMastID"] = "NEW"; m["LocID"] = DbFixture.Location; m["PhID"] = DbFixture.Location; m["MID"] = "M"; m["EDt"] = DateTime.Now;
      m["SecID"] = "D9S1"; m["Name"] = name; m["Dt"] = new DateTime(2024, 4, 1); m["Pfix"] = "D9O"; m["Vcno"] = vcNo;
      ds.PayOrgMast.Rows.Add(m);
      DataRow k = ds.PayOrgMastK.NewRow();
      k["PayOrgMastKID"] = Guid.NewGuid().ToString(); k["PayOrgMastID"] = "NEW";
      k["LocID"] = DbFixture.Location; k["PhID"] = DbFixture.Location; k["EDt"] = DateTime.Now;
      ds.PayOrgMastK.Rows.Add(k);
      return ds;
    }

    [Fact]
    public void OrganisationIsNumberedOnceByItsTypedNumber()
    {
      db.Sql("DELETE FROM Nomast WHERE NomastId = '#PAYORGMAST'");
      db.Sql("INSERT INTO Nomast (NomastId, NoEntryType, NoWidth) VALUES ('#PAYORGMAST', 1, 3)");
      PayOrgMastDS ds = org("D9 Sugar Mill", 7);
      Assert.True(new PayOrgMast().insert(ds, new ErrorData()));
      Assert.Equal("D9O007", ds.PayOrgMast.Rows[0]["PayOrgNo"]);

      DataSet saved = new PayOrgMastDS();
      new PayOrgMast().fillByID((PayOrgMastDS)saved, "D9O007");
      Assert.Equal("D9 Sugar Mill", saved.Tables["PayOrgMast"].Rows[0]["Name"]);
      Assert.Single(saved.Tables["PayOrgMastK"].Rows);

      Exception dup = Assert.Throws<Exception>(() => new PayOrgMast().insert(org("D9 Other Mill", 7), new ErrorData()));
      Assert.Equal("DUPLICATE REF.NUMBER", dup.Message);
    }
  }
}
