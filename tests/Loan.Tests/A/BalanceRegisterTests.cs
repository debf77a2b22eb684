/*
 * Checks the loan status registers against rows the tests put in the shared database: balances by
 * amount slab and by period slab, the address list with balances, and the group members and
 * sureties of a loan. Each test builds its loan through the Loans helpers and DbFixture.Sql, then
 * calls a LoanMast report with a condition on LoanViewAll.AcParentId that narrows it to the test's
 * own loan, and asserts on the returned rows.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace Loan.Tests
{
  /// <summary>A10: the status (balance) registers of loans, by amount and period slab.</summary>
  [Collection("db")]
  public class BalanceRegisterTests
  {
    readonly DbFixture db;
    public BalanceRegisterTests(DbFixture db) { this.db = db; }

    [Fact]
    public void BalancesByAmountSlab()
    {
      // Serves both as the sanction date and as the date of the amount slab set.
      DateTime d = new DateTime(2024, 4, 1);
      // Repayable in one instalment on 31/03/2025: 12 months from the issue.
      Loans.Loan(db, "A10L1", sancDt: d, more: ds =>
      {
        // Clearing the default schedule leaves the one instalment added next as the loan's only
        // due date, which the period slab below is measured against.
        ds.Tables["RPayDet"].Clear();
        Loans.Add(ds, "RPayDet", "A10D1", "A10L1", "RPayMastId", "A10L1", "Dt", new DateTime(2025, 3, 31), "Amount", 10000m);
      });
      // The receipt of 2000 on 01/06/2024 takes the 10000 loan down to the 8000 balance asserted
      // below.
      Loans.Voucher(db, "A10V2", "A10L1", new DateTime(2024, 6, 1), "#LNRECEIPT", 0, 2000);
      db.Sql("INSERT INTO PrdSlabTr (PrdSlabTrId, Name, Dt) VALUES ('A10S', 'Amount', @p0)", d);
      // The outstanding 8000 is within the 50000 of slab 1, so the row lands in '0-50k' with SlNo
      // 1.
      db.Sql("INSERT INTO PrdSlabTrDet (PrdSlabTrDetId, PrdSlabTrId, SlNo, Name, UptoValue) VALUES ('A10S1', 'A10S', 1, '0-50k', 50000), ('A10S2', 'A10S', 2, 'Above 50k', 999999999)");

      LnStatusConfig config = new LnStatusConfig();
      config.prdSlabTrID = "A10S";
      // The balance condition BAL <> 0 keeps the loan in the register, since 8000 remains at
      // 2024-12-31.
      DataTable reg = new LoanMast().getLoanMastStatusAmountWiseByCondi("LoanViewAll.AcParentId = 'A10L1H'", "LEDGBALANCE.BAL <> 0", "2024-12-31", "", config, "2024-04-01").Tables[0];
      DataRow row = Assert.Single(reg.Rows.Cast<DataRow>());
      Assert.Equal(8000m, Convert.ToDecimal(row["BAL"]));
      Assert.Equal(d, row["LnIssueDt"]);
      Assert.Equal("0-50k", row["PRDSLABNAME"]);
      Assert.Equal(1, row["PRDSLABSLNO"]);

      // By the period from issue to the last due date (12 months): the first slab reaching it.
      db.Sql("INSERT INTO PrdSlabTrDet (PrdSlabTrDetId, PrdSlabTrId, SlNo, Name, UptoValue, IntwlPrdtype) VALUES ('A10T1', 'A10T', 1, 'Short', 6, 1), ('A10T2', 'A10T', 2, 'Medium', 36, 1)");
      // The same config object is reused, so the period report now reads the A10T details instead
      // of A10S.
      config.prdSlabTrID = "A10T";
      config.showLnPeriodSlab = true;
      row = new LoanMast().getLoanMastStatusPeriodWiseByCondi("LoanViewAll.AcParentId = 'A10L1H'", "LEDGBALANCE.BAL <> 0", "2024-12-31", "", config, "2024-04-01").Tables[0].Rows[0];
      // RepayDt is the single instalment's date. From 01/04/2024 it is 12 months away: 'Short'
      // reaches only 6, 'Medium' reaches 36, so 'Medium' is expected.
      Assert.Equal(new DateTime(2025, 3, 31), row["RepayDt"]);
      Assert.Equal("Medium", row["PRDSLABNAME"]);
    }

    [Fact]
    public void AddressListWithBalances()
    {
      DateTime d = new DateTime(2024, 4, 1);
      // One party with a permanent (#PA) and an office (#CA) address; asking for "#PA" below must
      // return only the Main Road row.
      db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES ('A10P2', 'A10-2', 'Ravi')");
      db.Sql("INSERT INTO Address (AddressId, PartyMastId, AddCategoryId, Name, Add1) VALUES ('A10AD1', 'A10P2', '#PA', 'Ravi', 'Main Road'), ('A10AD2', 'A10P2', '#CA', 'Ravi', 'Office')");
      Loans.Loan(db, "A10L2", party: "A10P2", sancDt: d);

      DataRow row = Assert.Single(new LoanMast().getLoanAddQueryByCondi("LoanViewAll.AcParentId = 'A10L2H'", "1=1", "#ALL", "", "#PA").Tables[0].Rows.Cast<DataRow>());
      Assert.Equal("Main Road", row["Add1"]);
      Assert.Equal("A10-2", row["PartyNo"]);
      // A loan of 10000 with no receipts is expected to read as -10000 on a head with the default
      // sign.
      Assert.Equal(-10000m, Convert.ToDecimal(row["BAL"]));

      // A head whose balances read with the other sign.
      Loans.Loan(db, "A10L3", party: "A10P2", sancDt: d);
      // With DrCr set to 1 the same 10000 is expected to read as +10000 at 271.
      db.Sql("UPDATE Account SET DrCr = 1 WHERE AcMastId = 'A10L3H'");
      row = new LoanMast().getLoanAddQueryByCondi("LoanViewAll.AcParentId = 'A10L3H'", "1=1", "#ALL", "", "#PA").Tables[0].Rows[0];
      Assert.Equal(10000m, Convert.ToDecimal(row["BAL"]));
    }

    [Fact]
    public void MembersAndSuretiesOfTheLoans()
    {
      DateTime d = new DateTime(2024, 4, 1);
      db.Sql("INSERT INTO PartyMast (PartyMastId, PartyNo, Name) VALUES ('A10P4', 'A10-4', 'Group'), ('A10P5', 'A10-5', 'Lakshmi'), ('A10P6', 'A10-6', 'Surety')");
      // Members of the borrowing group: one a customer (A10P5), one named only here.
      db.Sql("INSERT INTO PartyMem (PartyMemId, PartyMastId, PartyChildId, Code) VALUES ('A10M1', 'A10P4', 'A10P5', 1)");
      // This member has no PartyChildId, so its name can come only from PartyMem.Name.
      db.Sql("INSERT INTO PartyMem (PartyMemId, PartyMastId, Name, Code) VALUES ('A10M2', 'A10P4', 'Gowri', 2)");
      // Account A10S6 under head A10SH belongs to the surety party A10P6; the Surity row added
      // next links the loan to it.
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Name, PartyMastId) VALUES ('A10S6', 'LOC1', @p0, 'LOC1', 'A10SH', 'SH-6', 'Surety', 'A10P6')", d);
      Loans.Loan(db, "A10L4", party: "A10P4", sancDt: d,
        more: ds => Loans.Add(ds, "Surity", "A10U1", "A10L4", "PartyMastId", "A10P6", "AcHeadId", "A10SH", "AcSubId", "A10S6"));

      LoanMast loan = new LoanMast();
      DataSet lists = new DataSet();
      loan.fillLoanPartyMemByCondi(lists, "LoanViewAll.AcParentId = 'A10L4H'", "");
      loan.fillLoanSurityBalStatusByCondi(lists, "LoanViewAll.AcParentId = 'A10L4H'", "#ALL", "2024-12-31", "");
      DataTable members = lists.Tables["PARTYMEMALL"];
      // Expected in Code order 1, 2: the linked member takes its name from PartyMast (Lakshmi),
      // the other from its own row (Gowri).
      Assert.Equal(new[] { "Lakshmi", "Gowri" }, members.Rows.Cast<DataRow>().Select(r => r["name"].ToString()).ToArray());
      // PartyNo comes from the linked customer A10P5.
      Assert.Equal("A10-5", members.Rows[0]["PartyNo"]);
      DataRow surety = Assert.Single(lists.Tables["SURITYALL"].Rows.Cast<DataRow>());
      Assert.Equal("Surety", surety["Name"]);
      // BaseAcmstId ties the surety row back to loan A10L4.
      Assert.Equal("A10L4", surety["BaseAcmstId"]);
    }
  }
}
