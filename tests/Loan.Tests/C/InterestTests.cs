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

    void interestLine(string id, string billId, string element, DateTime tillDt, decimal dr, decimal cr)
    {
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, Dt, VcTypeSubId, BillNo) VALUES (@p0, 'LOC1', @p1, 'LOC1', @p1, 'C1T1', @p0)", billId, tillDt);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, BillMastId, Dt, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, 'LOC1', @p1, 'LOC1', @p2, @p1, 'C1H1', 'C1H1', 'C1L1', @p3, @p4)",
        id, tillDt, billId, dr, cr);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, TillDt, Dr, Cr) VALUES (@p0, 'LOC1', @p1, 'LOC1', @p2, @p0, 'C1H1', 'C1H1', 'C1L1', @p3, @p1, @p1, @p4, @p5)",
        id, tillDt, billId, element, dr, cr);
    }

    [Fact]
    public void InterestDataForOneLoan()
    {
      CData.loan(db, "C1H1", "C1L1", 1, new DateTime(2024, 4, 1), 100000m, 12m);
      db.Sql("INSERT INTO IntTran (IntTranId, AcParentId, AcmastId, WefDt, IntRate, ElementID, LocId, EDT, PhId) VALUES ('C1R1', 'C1H1', 'C1L1', @p0, 12, '#INT-NORMAL', 'LOC1', @p0, 'LOC1'), ('C1R2', 'C1H1', 'C1L1', @p1, 13, '#INT-NORMAL', 'LOC1', @p1, 'LOC1')",
        new DateTime(2024, 4, 1), new DateTime(2024, 9, 1));
      db.Sql("INSERT INTO VoucherBillType (VoucherBillTypeId, Name, Pfix) VALUES ('C1T1', 'Interest', 'INT')");
      interestLine("C1V1", "C1B1", "#INT-NORMAL", new DateTime(2024, 6, 30), 1000m, 0m);
      interestLine("C1V2", "C1B2", "#INT-NORMAL", new DateTime(2024, 7, 15), 0m, 400m);
      interestLine("C1V3", "C1B3", "#INT-ODINT", new DateTime(2024, 6, 30), 50m, 0m);
      interestLine("C1V4", "C1B4", "#INT-REBATE", new DateTime(2024, 8, 15), 0m, 100m);

      LnStatusConfig config = new LnStatusConfig();
      config.lnAcmastId = "C1H1";
      config.lnAcSubId = "C1L1";
      config.lnIntUpToDate = "2024-07-31";
      config.lnStatusUpToDate = "2024-07-31";
      LnInterest lnInterest = new LnInterest();
      Assert.Single(lnInterest.getIntRateTran(config).Tables[0].Rows);
      Assert.Equal(2, lnInterest.getIntTran(config).Tables[0].Rows.Count);
      Assert.Single(lnInterest.getODIntTran(config).Tables[0].Rows);
      config.lnExcludingBillMastId = "C1B2";
      Assert.Single(lnInterest.getIntTran(config).Tables[0].Rows);

      Assert.Equal(new DateTime(2024, 6, 30), DateTime.Parse(lnInterest.getLastNormalIntUptoDate("C1H1", "C1L1", "2024-07-10", null)));
      Assert.Equal(-600m, lnInterest.getTotReceivedNormalIntAmount("C1H1", "C1L1", null));
      Assert.Equal(new DateTime(2024, 7, 15), DateTime.Parse(lnInterest.getIntRcptDate("C1H1", "C1L1", null)));
      Assert.Equal(12m, lnInterest.getNormalIntRate("C1L1", "2024-08-31"));
      Assert.Equal(13m, lnInterest.getNormalIntRate("C1L1", "2024-09-01"));

      DataTable ledger = lnInterest.getLoanInterestTransaction("VoLoanDetInt.AcSubId = 'C1L1'").Tables[0];
      Assert.Equal(3, ledger.Rows.Count);
      Assert.Equal(1000m, ledger.Rows[0]["Dr"]);
      Assert.Equal("INT", ledger.Rows[0]["VcSubTypePfix"]);
      Assert.Single(lnInterest.getLoanOtherInterestTransaction("VoLoanDetOtrInt.AcSubId = 'C1L1'").Tables[0].Rows);
      DataTable rebate = lnInterest.getLoanRebateAccountWiseSummerisedIntDrCrList("VoLoanDetInt.AcSubId = 'C1L1'").Tables[0];
      Assert.Single(rebate.Rows);
      Assert.Equal(100m, rebate.Rows[0]["Cr"]);
      Assert.Single(lnInterest.getLoanRebateAccountWiseDetailedIntDrCrList("VoLoanDetInt.AcSubId = 'C1L1'").Tables[0].Rows);
    }
  }
}
