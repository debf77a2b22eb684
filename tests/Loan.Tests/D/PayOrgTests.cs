/*
 * Checks the pay-organisation master PayOrgMast. It covers numbering from prefix and typed number,
 * reading back, duplicate refusal, lookups by condition, number, employee and inactive flag, list
 * orders, and saving employees' print-order names. The helper org is also used by other test
 * classes. It makes sure the #PAYORGMAST numbering row exists and builds an organisation with id
 * NEW, one key row, and one employee row per given party, all linked to NEW by PayOrgMastID. After
 * insert the organisation is read by its number, such as D9O007.
 */
using System;
using System.Data;
using System.Linq;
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

    /// <summary>A pay organisation numbered by hand (pfix, vcNo) with the given customers as its employees (ids {party}E).</summary>
    internal static PayOrgMastDS org(DbFixture db, string name, string pfix, int vcNo, params string[] employees)
    {
      // ON CONFLICT DO NOTHING lets every call run this insert; only the first call creates the
      // row.
      db.Sql("INSERT INTO Nomast (NomastId, NoEntryType, NoWidth) VALUES ('#PAYORGMAST', 1, 3) ON CONFLICT DO NOTHING");
      PayOrgMastDS ds = new PayOrgMastDS();
      Loans.Row(ds.PayOrgMast, "NEW", "MID", "M", "SecID", "D9S1", "Name", name, "Dt", new DateTime(2024, 4, 1), "Pfix", pfix, "Vcno", vcNo);
      // The key row gets a fresh Guid id on each call.
      Loans.Row(ds.PayOrgMastK, Guid.NewGuid().ToString(), "PayOrgMastID", "NEW");
      foreach (string party in employees)
        Loans.Row(ds.Tables["PayOrgEmp"], party + "E", "PayOrgMastID", "NEW", "PartyMastId", party);
      return ds;
    }

    [Fact]
    public void OrganisationIsNumberedOnceByItsTypedNumber()
    {
      PayOrgMastDS ds = org(db, "D9 Sugar Mill", "D9O", 7);
      Assert.True(new PayOrgMast().insert(ds, new ErrorData()));
      // Pfix D9O plus Vcno 7 padded to three digits gives PayOrgNo D9O007, which is written back
      // to the passed row.
      Assert.Equal("D9O007", ds.PayOrgMast.Rows[0]["PayOrgNo"]);

      DataSet saved = new PayOrgMastDS();
      new PayOrgMast().fillByID((PayOrgMastDS)saved, "D9O007");
      Assert.Equal("D9 Sugar Mill", saved.Tables["PayOrgMast"].Rows[0]["Name"]);
      // Exactly one key row is read back.
      Assert.Single(saved.Tables["PayOrgMastK"].Rows);

      // The same prefix and number under a different name throws.
      Exception dup = Assert.Throws<Exception>(() => new PayOrgMast().insert(org(db, "D9 Other Mill", "D9O", 7), new ErrorData()));
      Assert.Equal("DUPLICATE REF.NUMBER", dup.Message);
    }

    [Fact]
    public void OrganisationsAreFoundByConditionNumberAndEmployee()
    {
      // Entered one after another: the mill, the depot (inactive), then the yard.
      db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES ('D10P1', 'D10-P1', 'D10 Ravi')");
      PayOrgMastDS mill = org(db, "D10 Mill", "D10", 3, "D10P1");
      // Only the mill is given an officer name, POfName.
      mill.PayOrgMast.Rows[0]["POfName"] = "D10 Officer";
      Assert.True(new PayOrgMast().insert(mill, new ErrorData()));
      PayOrgMastDS depot = org(db, "D10 Depot", "D10", 1);
      // T = 1 on the depot makes isInActive return 1 for D10001.
      depot.PayOrgMast.Rows[0]["T"] = 1;
      Assert.True(new PayOrgMast().insert(depot, new ErrorData()));
      Assert.True(new PayOrgMast().insert(org(db, "D10 Yard", "D10", 2), new ErrorData()));

      // D10002, the yard, is returned as last because it was entered last, although D10003 is
      // higher.
      Assert.Equal("D10002", new PayOrgMast().getLastPayOrgMastID("Pfix = 'D10'"));
      // The mill, number 3, is found through its employee D10P1.
      Assert.Equal("D10003", new PayOrgMast().getPayOrgMastIDByPartyMastID("D10P1"));
      Assert.Equal(1, new PayOrgMast().isInActive("D10001"));
      // This list puts the most recently entered first: yard, depot, mill.
      Assert.Equal(new[] { "D10002", "D10001", "D10003" }, ids(new PayOrgMast().getPayOrgMastListByCondi("Pfix = 'D10'").Tables[0]));

      Assert.Equal(3, new PayOrgMast().getPayOrgALL("Pfix = 'D10'").Tables[0].Rows.Count);
      // The officer name is found on row 2, which is the mill's row.
      Assert.Equal("D10 Officer", new PayOrgMast().getPayOrgDispOfALL("Pfix = 'D10'").Tables[0].Rows[2]["POfName"]);
      Assert.Equal("D10 Mill", new PayOrgMast().getentityproperty("D10003").Tables[0].Rows[0]["Name"]);

      DataTable both = new PayOrgMast().getPayOrgAndDispOfALL("PayOrgAll.Pfix = 'D10'").Tables[0];
      // The joined list runs by number, D10001 to D10003, with the mill's officer on its last row.
      Assert.Equal(new[] { "D10001", "D10002", "D10003" }, ids(both));
      Assert.Equal("D10 Officer", both.Rows[2]["POfName"]);
    }

    [Fact]
    public void EmployeesPrintOrderNameIsSaved()
    {
      db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES ('D11P1', 'D11-P1', 'D11 Sita')");
      PayOrgMastDS ds = org(db, "D11 Mill", "D11", 1, "D11P1");
      // The employee is saved with print-order name SITA, which is later changed to A SITA.
      ds.Tables["PayOrgEmp"].Rows[0]["PrintOrdName"] = "SITA";
      Assert.True(new PayOrgMast().insert(ds, new ErrorData()));
      // Account D11A1 and its AcExtra row give party D11P1 a sub-account, which
      // getPayOrgEmpListWithSubAc returns.
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Name, PartyMastId) VALUES ('D11A1', 'LOC1', now(), 'LOC1', 'D11H1', 'D11 Sita', 'D11P1')");
      db.Sql("INSERT INTO AcExtra (AcExtraId, LocID, EDt, PhID, AcMastId) VALUES ('D11X1', 'LOC1', now(), 'LOC1', 'D11A1')");

      DataSet list = new DataSet();
      // D11001 is the number this organisation gets from prefix D11 and number 1.
      new PayOrgMast().fillPayOrgEmpList(list, "PayOrgEmp.PayOrgMastID = 'D11001'");
      // Name comes from the party, D11 Sita.
      Assert.Equal("D11 Sita", list.Tables["PayOrgEmp"].Rows[0]["Name"]);
      list.Tables["PayOrgEmp"].Rows[0]["PrintOrdName"] = "A SITA";
      // updatePrintOrdName saves the edited row of the filled dataset, and a fresh fill then shows
      // A SITA.
      Assert.True(new PayOrgMast().updatePrintOrdName(list));

      list = new DataSet();
      new PayOrgMast().fillPayOrgEmpList(list, "PayOrgEmp.PayOrgMastID = 'D11001'");
      Assert.Equal("A SITA", list.Tables["PayOrgEmp"].Rows[0]["PrintOrdName"]);
      DataTable accounts = new PayOrgMast().getPayOrgEmpListWithSubAc("PayOrgEmp.PayOrgMastID = 'D11001'").Tables[0];
      Assert.Equal("D11A1", accounts.Rows[0]["AcMastId"]);
    }

    static string[] ids(DataTable t)
    {
      return t.Rows.Cast<DataRow>().Select(r => r["PayOrgMastID"].ToString()).ToArray();
    }
  }
}
