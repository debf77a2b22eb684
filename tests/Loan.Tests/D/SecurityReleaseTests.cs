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

    static DataSet release(string id, string loan, string type)
    {
      DataSet ds = new DataSet();
      new SecurityOutTable().addSecurityOutTables(ds);
      DataRow r = ds.Tables["SecurityOut"].NewRow();
      r["SecurityOutID"] = id; r["LocID"] = DbFixture.Location; r["PhID"] = DbFixture.Location; r["MID"] = "U1";
      r["EDt"] = DateTime.Now; r["AcmastId"] = loan; r["AcHeadId"] = "D19H1"; r["Dt"] = new DateTime(2024, 4, 15);
      r["IsSecuirtyOut"] = 1; r["SecurityType"] = type;
      ds.Tables["SecurityOut"].Rows.Add(r);
      return ds;
    }

    void voucher(string id, string loan, decimal dr, decimal cr)
    {
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, Dt, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, 'LOC1', now(), 'LOC1', '2024-04-10', 'D19H1', 'D19H1', @p1, @p2, @p3)", id, loan, dr, cr);
    }

    [Fact]
    public void ReleaseOnceAtZeroBalance()
    {
      voucher("D19V1", "D19L1", 1000, 1000);
      voucher("D19V2", "D19L2", 500, 0);
      ErrorData err = new ErrorData();

      Assert.True(new LnSecurityOut().insert(release("D19R1", "D19L1", "#GL"), err));
      Assert.Equal(1, new LnSecurityOut().isSecurityOut("D19L1"));
      db.Sql("INSERT INTO Account (AcMastId, Account) VALUES ('D19H1', 'Jewel loans')");
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account) VALUES ('D19L1', 'LOC1', now(), 'LOC1', 'D19H1', '19')");
      DataRow listed = Assert.Single(new LnSecurityOut().getSecurityOutList("SecurityOut.AcmastId = 'D19L1'").Tables[0].Select());
      Assert.Equal("Jewel loans", listed["AcParentName"]);
      Exception dup = Assert.Throws<Exception>(() => new LnSecurityOut().insert(release("D19R2", "D19L1", "#GL"), err));
      Assert.StartsWith("DUPLICATE ACCOUNT NUMBER", dup.Message);

      Assert.False(new LnSecurityOut().insert(release("D19R3", "D19L2", "#GL"), err));
      Assert.Contains("Amount : -500", err.errorMessages);
      Assert.Equal(0, new LnSecurityOut().isSecurityOut("D19L2"));
    }

    [Fact]
    public void DepositReleaseStampsAndDeleteClearsThePledge()
    {
      db.Sql("INSERT INTO PledgeDP (PledgeDPId, LocID, EDt, PhID, AcmastId) VALUES ('D19PD1', 'LOC1', now(), 'LOC1', 'D19L4')");
      DataSet released = new DataSet();
      released.Tables.Add().Columns.Add("PledgeDPId");
      released.Tables[0].Columns.Add("ReleaseDt", typeof(DateTime));
      released.Tables[0].Rows.Add("D19PD1", new DateTime(2024, 4, 15));
      voucher("D19V4", "D19L4", 700, 0);

      DataSet ds = release("D19R4", "D19L4", "#DL");
      Assert.True(new LnSecurityOut().insert(ds, new ErrorData(), released));
      Assert.Equal("D19R4", pledge("SecurityOutId"));
      Assert.Equal(new DateTime(2024, 4, 15), pledge("ReleaseDt"));

      Assert.True(new LnSecurityOut().delete(ds, new ErrorData(), released));
      Assert.Equal(DBNull.Value, pledge("SecurityOutId"));
      Assert.Equal(DBNull.Value, pledge("ReleaseDt"));
      Assert.Equal(0, new LnSecurityOut().isSecurityOut("D19L4"));
    }

    object pledge(string column)
    {
      DataAccess.DataBase dataBase = new DataAccess.DataBase();
      using (IDbConnection conn = dataBase.GetConnection())
        return dataBase.ExecuteScalar(conn, CommandType.Text, "SELECT " + column + " FROM PledgeDP WHERE PledgeDPId = 'D19PD1'");
    }
  }
}
