/*
 * Builds one loan pledged with a security of each of the seven kinds, then reads it back through
 * each kind's issue list, receipt list and balance register. The delegates give the seven methods
 * of each group one shape, so a single loop asserts all of them. Each test passes its own prefix
 * (D1, D2) to pledgeEverything, so the head filter in every query matches only that test's loan in
 * the shared database. The loan must be built before any list is read.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D1, D2: the issue and receipt lists and the balance registers of the pledge loans.</summary>
  [Collection("db")]
  public class PledgeListTests
  {
    /// <summary>
    /// Shared by every test class in the "db" collection, so keys carry a per-test prefix to stay
    /// apart.
    /// </summary>
    readonly DbFixture db;
    public PledgeListTests(DbFixture db) { this.db = db; }

    /// <summary>
    /// Matches every balance register method, so they can sit in one array: account condition,
    /// balance condition, closing-balance date, order string, year start.
    /// </summary>
    delegate DataSet Register(string paraCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt);
    /// <summary>
    /// Matches every issue and receipt list; it adds a transaction condition and a date condition
    /// to the register's parameters.
    /// </summary>
    delegate DataSet List(string paraCondi, string paraTranCondi, string paraDtCondi, string paraBalCondi, string paraClBalDate, string paraOrderString, string yrStartDt);

    /// <summary>One loan issued 1000 on 10 April, pledged with one security of every kind, 400 of it repaid on 20 April.</summary>
    void pledgeEverything(string p)
    {
      // The loan's head is p + "H1", which is what the lists and registers filter on through
      // ACSUBSUM.ACHEADID.
      string loan = p + "L1";
      // Must exist before the loan, since the produce pledge rows name item p + "IT" and the list
      // later reads its name back as PLItName.
      db.Sql("INSERT INTO ItMast (ItMastId, LocID, EDt, PhID, Type, ItName) VALUES (@p0, 'LOC1', now(), 'LOC1', 6, 'Paddy')", p + "IT");
      // Issue is left at its default, so Loans.Loan also posts the 1000 payout on 10 April; that
      // is the DR the issue lists assert.
      Loans.Loan(db, loan, head: p + "H1", sancDt: new DateTime(2024, 4, 10), amount: 1000m, more: ds =>
      {
        // Column names and values alternate after the key; Add links each row to the loan through
        // AcmastId.
        Loans.Add(ds, "PledgeGold", p + "G1", loan, "GoldDesc", "Chain", "GrossWt", 10, "NetWt", 9, "Amount", 1000m);
        Loans.Add(ds, "PledgeDP", p + "DP", loan, "DpAcHeadId", "DH", "DpAcSubId", p + "D");
        Loans.Add(ds, "PledgeLand", p + "LD", loan, "SarveNo", "12/3");
        Loans.Add(ds, "PledgeOthr", p + "OT", loan, "PledgeType", 1);
        Loans.Add(ds, "PledgeSalary", p + "SL", loan, "Remark", "Salary");
        Loans.Add(ds, "PledgeVL", p + "VL", loan, "VehicleName", "Van", "VehicleNo", "KA01");
        Loans.Add(ds, "PledgePL", p + "PL", loan, "MID", "U1", "ItMastId", p + "IT", "PledgePLBaseId", p + "PL");
        // The detail row shares key p + "PL" with its header and points back through PledgePLId
        // and PledgePLbaseId; its quantity of 12 is asserted as PLQty.
        Loans.Add(ds, "PledgePlDet", p + "PL", loan, "PledgePLId", p + "PL", "PledgePLbaseId", p + "PL", "ItMastId", p + "IT", "Qty", 12);
      });
      // The 400 repayment credited on 20 April leaves 1000 - 400 = 600 outstanding, the balance
      // the registers expect.
      Loans.Voucher(db, p + "V2", loan, new DateTime(2024, 4, 20), "#LNRECEIPT", 0, 400);
    }

    [Fact]
    public void IssueListsShowTheLoanItsPledgeAndItsIssue()
    {
      pledgeEverything("D1");
      // Each entry pairs a kind's issue and receipt lists with the table in the returned DataSet
      // that holds its pledge rows.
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
        // The date condition and the closing date of 30 April take in both the 10 April issue and
        // the 20 April repayment.
        DataSet ds = l.issue("ACSUBSUM.ACHEADID='D1H1'", "1=1", "ACSUBSUM.DT<='2024-04-30'", "#ALL", "2024-04-30", "", "2024-04-01");
        Assert.Equal(1, ds.Tables["LNMASTTRAN"].Rows.Count);
        // Assert.True is used here because it can carry the table name, showing which kind failed.
        Assert.True(1 == ds.Tables[l.pledgeTable].Rows.Count, l.pledgeTable);
        Assert.Equal(1000m, ds.Tables["LNTRAN"].Rows[0]["DR"]);
        ds = l.received("ACSUBSUM.ACHEADID='D1H1'", "1=1", "ACSUBSUM.DT<='2024-04-30'", "#ALL", "2024-04-30", "", "2024-04-01");
        Assert.Equal(1, ds.Tables["LNMASTTRAN"].Rows.Count);
        Assert.Equal(400m, ds.Tables["LNTRAN"].Rows[0]["CR"]);
      }
      // The produce list is read once more to check the columns it joins from the item master and
      // the pledge detail.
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
        // LEDGBALANCE.BAL<>0 keeps only loans still owing, so the row found shows the loan is
        // outstanding at 600.
        DataTable t = r.register("ACSUBSUM.ACHEADID='D2H1'", "LEDGBALANCE.BAL<>0", "2024-04-30", "", "2024-04-01").Tables[0];
        Assert.True(1 == t.Rows.Count, r.pledgeColumn);
        Assert.Equal(600m, t.Rows[0]["BAL"]);
        // The pledge id in the row shows the register joined this loan's own pledge of that kind.
        Assert.Equal(r.pledgeId, t.Rows[0][r.pledgeColumn]);
      }
    }
  }
}
