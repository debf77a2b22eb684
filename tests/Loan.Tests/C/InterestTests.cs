/*
 * Checks LnInterest's rate and posting queries for one loan, and its interest ledger reports. The
 * first test adds a 13% rate from 01/09/2024 and three vouchers, then reads them through an
 * LnStatusConfig naming the head, the sub-account and 31/07/2024. The second test ties its bills
 * to a bill type so the ledger shows that type's prefix, and adds a rebate credit.
 */
using System;
using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>C1, C2: a loan's interest rates and postings, and its interest ledger.</summary>
  [Collection("db")]
  public class InterestTests
  {
    readonly DbFixture db;
    public InterestTests(DbFixture db) { this.db = db; }

    [Fact]
    public void InterestDataForOneLoan()
    {
      Loans.Loan(db, "C1L1", head: "C1H1", sancDt: new DateTime(2024, 4, 1), amount: 100000m);
      // The rate raised to 13% from 01/09/2024.
      db.Sql("INSERT INTO IntTran (IntTranId, AcParentId, AcmastId, WefDt, IntRate, ElementID, LocId, EDT, PhId) VALUES ('C1R2', 'C1H1', 'C1L1', @p0, 13, '#INT-NORMAL', 'LOC1', @p0, 'LOC1')",
        new DateTime(2024, 9, 1));
      // Normal interest of 1000 charged on 30/06, 400 of it received on 15/07, and 50 over-due
      // interest charged on 30/06.
      Loans.Voucher(db, "C1B1", "C1L1", new DateTime(2024, 6, 30), "#LNINTEREST", 1000m, 0m, "#INT-NORMAL");
      Loans.Voucher(db, "C1B2", "C1L1", new DateTime(2024, 7, 15), "#LNRECEIPT", 0m, 400m, "#INT-NORMAL");
      Loans.Voucher(db, "C1B3", "C1L1", new DateTime(2024, 6, 30), "#LNINTEREST", 50m, 0m, "#INT-ODINT");

      LnStatusConfig config = new LnStatusConfig();
      config.lnAcmastId = "C1H1";
      config.lnAcSubId = "C1L1";
      config.lnIntUpToDate = "2024-07-31";
      config.lnStatusUpToDate = "2024-07-31";
      LnInterest lnInterest = new LnInterest();
      // The normal and penal rates of the sanction; the raise comes later.
      Assert.Equal(2, lnInterest.getIntRateTran(config).Tables[0].Rows.Count);
      // getIntTran returns the two normal-interest postings and getODIntTran the single #INT-ODINT
      // one. Naming C2B2's counterpart C1B2 as the excluded bill drops the receipt, leaving one
      // row.
      Assert.Equal(2, lnInterest.getIntTran(config).Tables[0].Rows.Count);
      Assert.Single(lnInterest.getODIntTran(config).Tables[0].Rows);
      config.lnExcludingBillMastId = "C1B2";
      Assert.Single(lnInterest.getIntTran(config).Tables[0].Rows);

      // Asked as at 10/07/2024, normal interest is charged up to 30/06/2024, the date of the 1000
      // charge.
      Assert.Equal(new DateTime(2024, 6, 30), DateTime.Parse(lnInterest.getLastNormalIntUptoDate("C1H1", "C1L1", "2024-07-10", null)));
      // 400 received less 1000 charged gives −600.
      Assert.Equal(-600m, lnInterest.getTotReceivedNormalIntAmount("C1H1", "C1L1", null));
      Assert.Equal(new DateTime(2024, 7, 15), DateTime.Parse(lnInterest.getIntRcptDate("C1H1", "C1L1", null)));
      // The rate is 12% up to 31/08/2024 and 13% from the IntTran row's effective date of
      // 01/09/2024.
      Assert.Equal(12m, lnInterest.getNormalIntRate("C1L1", "2024-08-31"));
      Assert.Equal(13m, lnInterest.getNormalIntRate("C1L1", "2024-09-01"));
    }

    [Fact]
    public void InterestLedgerAndRebates()
    {
      Loans.Loan(db, "C2L1", head: "C2H1", sancDt: new DateTime(2024, 4, 1), amount: 100000m);
      db.Sql("INSERT INTO VoucherBillType (VoucherBillTypeId, Name, Pfix) VALUES ('C1T1', 'Interest', 'INT')");
      Loans.Voucher(db, "C2B1", "C2L1", new DateTime(2024, 6, 30), "#LNINTEREST", 1000m, 0m, "#INT-NORMAL");
      Loans.Voucher(db, "C2B2", "C2L1", new DateTime(2024, 7, 15), "#LNRECEIPT", 0m, 400m, "#INT-NORMAL");
      Loans.Voucher(db, "C2B3", "C2L1", new DateTime(2024, 6, 30), "#LNINTEREST", 50m, 0m, "#INT-ODINT");
      Loans.Voucher(db, "C2B4", "C2L1", new DateTime(2024, 8, 15), "#LNRECEIPT", 0m, 100m, "#INT-REBATE");
      // Ties every C2 bill to bill type C1T1, so ledger rows carry its prefix INT.
      db.Sql("UPDATE BillMast SET VcTypeSubId = 'C1T1' WHERE BillMastId LIKE 'C2B%'");

      LnInterest lnInterest = new LnInterest();
      DataTable ledger = lnInterest.getLoanInterestTransaction("VoLoanDetInt.AcSubId = 'C2L1'").Tables[0];
      // Three rows come back for the sub-account, and the first is the 1000 interest debit.
      Assert.Equal(3, ledger.Rows.Count);
      Assert.Equal(1000m, ledger.Rows[0]["Dr"]);
      Assert.Equal("INT", ledger.Rows[0]["VcSubTypePfix"]);
      Assert.Single(lnInterest.getLoanOtherInterestTransaction("VoLoanDetOtrInt.AcSubId = 'C2L1'").Tables[0].Rows);
      // The rebate summary holds a single row, with Cr 100 from the #INT-REBATE receipt.
      DataTable rebate = lnInterest.getLoanRebateAccountWiseSummerisedIntDrCrList("VoLoanDetInt.AcSubId = 'C2L1'").Tables[0];
      Assert.Single(rebate.Rows);
      Assert.Equal(100m, rebate.Rows[0]["Cr"]);
      Assert.Single(lnInterest.getLoanRebateAccountWiseDetailedIntDrCrList("VoLoanDetInt.AcSubId = 'C2L1'").Tables[0].Rows);
    }
  }
}
