using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D1, D2: the issue and receipt lists and the balance registers of the pledge loans.</summary>
  [Collection("db")]
  public class PledgeListTests
  {
    readonly DbFixture db;
    public PledgeListTests(DbFixture db) { this.db = db; }

    delegate DataSet Register(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt);
    delegate DataSet List(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt);

    /// <summary>One loan issued 1000 on 10 April, pledged with one security of every kind.</summary>
    void pledgeEverything(string p)
    {
      string loan = p + "L1";
      LoanRows.loan(db, loan, p + "H1", null, 1000, new DateTime(2024, 4, 10));
      LoanRows.voucher(db, p + "V1", loan, p + "H1", new DateTime(2024, 4, 10), 1000, 0, "#LNISSUE");
      DLoans.gold(db, p + "G1", loan, 9, 1000);
      db.Sql("INSERT INTO PledgeDP (PledgeDPId, LocID, EDt, PhID, AcmastId, DpAcHeadId, DpAcSubId) VALUES (@p0, 'LOC1', now(), 'LOC1', @p1, 'DH', 'D1')", p + "DP", loan);
      db.Sql("INSERT INTO PledgeLand (PledgeLandID, AcmastId, LocId, EDT, PhId) VALUES (@p0, @p1, 'LOC1', now(), 'LOC1')", p + "LD", loan);
      db.Sql("INSERT INTO PledgeOthr (PledgeOthrId, LocID, EDt, PhID, AcmastId) VALUES (@p0, 'LOC1', now(), 'LOC1', @p1)", p + "OT", loan);
      db.Sql("INSERT INTO PledgeSalary (PledgeSalaryID, LocID, EDt, PhID, AcmastId) VALUES (@p0, 'LOC1', now(), 'LOC1', @p1)", p + "SL", loan);
      db.Sql("INSERT INTO PledgeVL (PledgeVLId, AcmastId, LocId, EDT, PhId, VehicleNo) VALUES (@p0, @p1, 'LOC1', now(), 'LOC1', 'KA01')", p + "VL", loan);
      db.Sql("INSERT INTO ItMast (ItMastId, LocID, EDt, PhID, Type, ItName) VALUES (@p0, 'LOC1', now(), 'LOC1', 6, 'Paddy')", p + "IT");
      db.Sql("INSERT INTO PledgePL (PledgePLID, LocID, EDt, PhID, MID, AcmastId, ItMastId, PledgePLBaseId) VALUES (@p0, 'LOC1', now(), 'LOC1', 'M', @p1, @p2, @p0)", p + "PL", loan, p + "IT");
      db.Sql("INSERT INTO PledgePlDet (PledgePLDetID, LocID, EDt, PhID, PledgePLId, AcmastId, FactAcmastId, PledgePLbaseId, ItMastId, Qty) VALUES (@p0, 'LOC1', now(), 'LOC1', @p0, @p1, @p1, @p0, @p2, 12)", p + "PL", loan, p + "IT");
    }

    [Fact]
    public void IssueListsShowTheLoanItsPledgeAndItsIssue()
    {
      pledgeEverything("D1");
      var lists = new (List issue, List received, string pledgeTable)[]
      {
        (new PledgeGoldBL().jlIssueList, new PledgeGoldBL().jlReceivedList, "PLEDGEGOLD"),
        (new PledgeDPBL().dlIssueList, new PledgeDPBL().dlReceivedList, "PLEDGEDPALL"),
        (new PledgeLandBL().pledgeLandLnIssueList, new PledgeLandBL().pledgeLandLnReceivedList, "PLEDGELANDALL"),
        (new PledgeOthrBL().nscIssueList, new PledgeOthrBL().nscReceivedList, "PLEDGEOTHRALL"),
        (new PledgePLBL().plIssueList, new PledgePLBL().plReceivedList, "PLEDGEPLALL"),
        (new PledgeSalaryBL().pledgeSalaryLnIssueList, new PledgeSalaryBL().pledgeSalaryLnReceivedList, "PLEDGESALARYALL"),
        (new PledgeVLBL().vlIssueList, new PledgeVLBL().vlReceivedList, "PLEDGEVLALL"),
      };
      foreach (var l in lists)
      {
        DataSet ds = l.issue("ACSUBSUM.ACHEADID='D1H1'", "1=1", "ACSUBSUM.DT<='2024-04-30'", "#ALL", "2024-04-30", "", "2024-04-01");
        Assert.Equal(1, ds.Tables["LNMASTTRAN"].Rows.Count);
        Assert.True(1 == ds.Tables[l.pledgeTable].Rows.Count, l.pledgeTable);
        Assert.Equal(1000m, ds.Tables["LNTRAN"].Rows[0]["DR"]);
        ds = l.received("ACSUBSUM.ACHEADID='D1H1'", "1=1", "ACSUBSUM.DT<='2024-04-30'", "#ALL", "2024-04-30", "", "2024-04-01");
        Assert.Equal(0, ds.Tables["LNMASTTRAN"].Rows.Count);
      }
      DataRow pl = new PledgePLBL().plIssueList("ACSUBSUM.ACHEADID='D1H1'", "1=1", "ACSUBSUM.DT<='2024-04-30'", "#ALL", "2024-04-30", "", "2024-04-01").Tables["PLEDGEPLALL"].Rows[0];
      Assert.Equal("Paddy", pl["PLItName"]);
      Assert.Equal(12m, pl["PLQty"]);
    }

    [Fact]
    public void BalanceRegistersShowTheOutstandingLoanWithItsPledge()
    {
      pledgeEverything("D2");
      var registers = new (Register register, string pledgeColumn, string pledgeId)[]
      {
        (new PledgeGoldBL().jlBalanceRegister, "PledgeGoldId", "D2G1"),
        (new PledgeDPBL().dlBalanceRegister, "PledgeDPId", "D2DP"),
        (new PledgeLandBL().landPledgeLnBalanceRegister, "PledgeLandID", "D2LD"),
        (new PledgeOthrBL().nscBalanceRegister, "PledgeOthrId", "D2OT"),
        (new PledgePLBL().plBalanceRegister, "PledgePLId", "D2PL"),
        (new PledgeSalaryBL().salaryPledgeLnBalanceRegister, "PledgeSalaryID", "D2SL"),
        (new PledgeVLBL().vlBalanceRegister, "PledgeVLId", "D2VL"),
      };
      foreach (var r in registers)
      {
        DataTable t = r.register("ACSUBSUM.ACHEADID='D2H1'", "LEDGBALANCE.BAL<>0", "2024-04-30", "", "2024-04-01").Tables[0];
        Assert.True(1 == t.Rows.Count, r.pledgeColumn);
        Assert.Equal(1000m, t.Rows[0]["BAL"]);
        Assert.Equal(r.pledgeId, t.Rows[0][r.pledgeColumn]);
      }
    }
  }
}
