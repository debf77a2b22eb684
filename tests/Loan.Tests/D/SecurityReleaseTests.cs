/*
 * Releases pledged securities through LnSecurityOut and checks which releases are accepted. A
 * general (#GL) release is accepted at a zero balance, is refused by an exception when repeated,
 * and returns false while the loan owes money. A deposit (#DL) release takes a table of released
 * pledges that insert stamps onto the PledgeDP row and delete clears again.
 */
using System;
using System.Data;
using Common;
using Loan.DS;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D19: releasing a pledged security – once per account, only at a zero balance; a
  /// deposit (#DL) release stamps and clears the released deposits.</summary>
  [Collection("db")]
  public class SecurityReleaseTests
  {
    readonly DbFixture db;
    public SecurityReleaseTests(DbFixture db) { this.db = db; }

    /// <summary>
    /// A SecurityOut DataSet with one row marking the loan's security as released on 15 April under
    /// head D19H1, of the given type.
    /// </summary>
    static DataSet release(string id, string loan, string type)
    {
      DataSet ds = new DataSet();
      new SecurityOutTable().addSecurityOutTables(ds);
      Loans.Row(ds.Tables["SecurityOut"], id, "MID", "U1", "AcmastId", loan, "AcHeadId", "D19H1", "Dt", new DateTime(2024, 4, 15),
        "IsSecuirtyOut", 1, "SecurityType", type);
      return ds;
    }

    [Fact]
    public void ReleaseOnceAtZeroBalance()
    {
      // D19L1 paid out 1000 and repaid; D19L2 owes 500.
      Loans.Loan(db, "D19L1", head: "D19H1", amount: 1000m);
      // Repaying the full 1000 brings D19L1 to zero; D19L2 is left owing its 500.
      Loans.Voucher(db, "D19V1", "D19L1", new DateTime(2024, 4, 10), "#LNRECEIPT", 0, 1000);
      Loans.Loan(db, "D19L2", head: "D19H1", amount: 500m);
      ErrorData err = new ErrorData();

      Assert.True(new LnSecurityOut().insert(release("D19R1", "D19L1", "#GL"), err));
      Assert.Equal(1, new LnSecurityOut().isSecurityOut("D19L1"));
      // AcParentName is "D19H1" because NewLoan creates the head with its name equal to its id.
      DataRow listed = Assert.Single(new LnSecurityOut().getSecurityOutList("SecurityOut.AcmastId = 'D19L1'").Tables[0].Select());
      Assert.Equal("D19H1", listed["AcParentName"]);
      // A second release of the same account throws instead of returning false.
      Exception dup = Assert.Throws<Exception>(() => new LnSecurityOut().insert(release("D19R2", "D19L1", "#GL"), err));
      Assert.StartsWith("DUPLICATE ACCOUNT NUMBER", dup.Message);

      // D19L2 owes 500, so validation fails, the balance appears as -500 in the messages, and the
      // account is not marked released.
      Assert.False(new LnSecurityOut().insert(release("D19R3", "D19L2", "#GL"), err));
      Assert.Contains("Amount : -500", err.errorMessages);
      Assert.Equal(0, new LnSecurityOut().isSecurityOut("D19L2"));
    }

    [Fact]
    public void DepositReleaseStampsAndDeleteClearsThePledge()
    {
      // D19L4 owes 700 against the pledged deposit D19D4.
      Loans.Loan(db, "D19L4", head: "D19H1", amount: 700m, more: ds => Loans.Add(ds, "PledgeDP", "D19PD1", "D19L4", "DpAcHeadId", "D19DH", "DpAcSubId", "D19D4"));
      // One row per released deposit pledge: the pledge id and the release date stamped on it.
      DataSet released = new DataSet();
      released.Tables.Add().Columns.Add("PledgeDPId");
      released.Tables[0].Columns.Add("ReleaseDt", typeof(DateTime));
      released.Tables[0].Rows.Add("D19PD1", new DateTime(2024, 4, 15));

      DataSet ds = release("D19R4", "D19L4", "#DL");
      // Accepted though D19L4 still owes 700; the third argument stamps SecurityOutId and
      // ReleaseDt on pledge D19PD1.
      Assert.True(new LnSecurityOut().insert(ds, new ErrorData(), released));
      Assert.Equal("D19R4", pledge("SecurityOutId"));
      Assert.Equal(new DateTime(2024, 4, 15), pledge("ReleaseDt"));

      // A change to the release posts without the released deposits and leaves their stamp.
      ds.Tables["SecurityOut"].Rows[0]["Dt"] = new DateTime(2024, 4, 16);
      // Update takes no released table, and the stamp from the insert stays.
      Assert.True(new LnSecurityOut().update(ds, new ErrorData()));
      Assert.Equal("D19R4", pledge("SecurityOutId"));

      // Passing the same released table to delete clears both stamps and un-marks the account.
      Assert.True(new LnSecurityOut().delete(ds, new ErrorData(), released));
      Assert.Equal(DBNull.Value, pledge("SecurityOutId"));
      Assert.Equal(DBNull.Value, pledge("ReleaseDt"));
      Assert.Equal(0, new LnSecurityOut().isSecurityOut("D19L4"));
    }

    /// <summary>
    /// Reads one column of pledge D19PD1 straight from the database.
    /// </summary>
    static object pledge(string column)
    {
      return DbFixture.Value("SELECT " + column + " FROM PledgeDP WHERE PledgeDPId = 'D19PD1'");
    }
  }
}
