using System.Data;
using Xunit;

namespace Loan.Tests
{
  /// <summary>D25: a loan's other charges – their balance by charge account, what was received, the
  /// transactions, and the day-wise charges interest is counted on.</summary>
  [Collection("db")]
  public class OtherChargesTests
  {
    readonly DbFixture db;
    public OtherChargesTests(DbFixture db) { this.db = db; }

    void charge(string id, string dt, decimal dr, decimal cr)
    {
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, Dt, BillNo) VALUES (@p0, 'LOC1', now(), 'LOC1', CAST(@p1 AS timestamp), @p0)", id, dt);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, BillMastId, Dt, AcMastId, AcHeadId, AcSubId, Dr, Cr, Remark) VALUES (@p0, 'LOC1', now(), 'LOC1', @p0, CAST(@p1 AS timestamp), 'D25C1', 'D25H1', 'D25L1', @p2, @p3, 'Legal notice')", id, dt, dr, cr);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, Amount, Dr, Cr) VALUES (@p0, 'LOC1', now(), 'LOC1', @p0, @p0, 'D25C1', 'D25H1', 'D25L1', '#OTHER-CH', CAST(@p1 AS timestamp), @p2 + @p3, @p2, @p3)", id, dt, dr, cr);
    }

    [Fact]
    public void ChargeBalanceReceiptsAndTransactions()
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcActId) VALUES ('D25C1', 'Legal charges', '#OTH'), ('D25H1', 'Term loans', '#LTL')");
      charge("D25B1", "2024-04-10", 100, 0);
      charge("D25B2", "2024-04-20", 0, 30);
      charge("D25B3", "2024-05-20", 50, 0);

      DataRow bal = Assert.Single(new LnOtherCharges().getLnOthrChargeStatusByID("D25H1", "D25L1", "2024-04-30", null).Tables[0].Select());
      Assert.Equal("Legal charges", bal["Account"]);
      Assert.Equal(-70m, bal["BAL"]);
      Assert.Empty(new LnOtherCharges().getLnOthrChargeStatusByID("D25H1", "D25L1", "2024-04-30", "D25B1").Tables[0].Rows);
      Assert.Equal(30m, new LnOtherCharges().getTotOthChargeReceived("D25L1", "2024-04-30", null));
      Assert.Equal(3, new LnOtherCharges().getLoanOtherChargesTransaction("VoLoanDetOTR.AcSubId = 'D25L1'").Tables[0].Rows.Count);

      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue) VALUES ('D25U1', '#CM436', 'D25C1', 1)");
      LnStatusConfig config = new LnStatusConfig();
      config.lnAcmastId = "D25H1"; config.lnAcSubId = "D25L1"; config.lnStatusUpToDate = "2024-04-30"; config.lnIntUpToDate = "2024-05-31";
      DataTable days = new LnOtherCharges().getLoanOtherChargesIntApplicableAcTotIntTranDayWise(config).Tables[0];
      Assert.Equal(3, days.Rows.Count);
      Assert.Equal(-120m, days.Rows[2]["BALANCE"]);
      Assert.Equal("DR", days.Rows[2]["DRCR"]);
    }
  }
}
