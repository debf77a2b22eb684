/*
 * Posts charge and receipt vouchers for loan D25L1 against charge account D25C1 and checks the
 * LnOtherCharges readings. These are the balance by charge account up to a date, the total
 * received, all transactions, and the day-wise rows used for interest. Dates matter: the charge of
 * 20 May lies after the 30 April status date.
 */
using System;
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

    [Fact]
    public void ChargeBalanceReceiptsAndTransactions()
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcActId) VALUES ('D25C1', 'Legal charges', '#OTH')");
      // Legal charges on loan D25L1, to the charge account D25C1.
      Loans.Loan(db, "D25L1", head: "D25H1", sancDt: new DateTime(2024, 4, 1));
      Loans.Voucher(db, "D25B1", "D25L1", new DateTime(2024, 4, 10), "#LNCHARGE", 100, 0, "#OTHER-CH", "D25C1");
      Loans.Voucher(db, "D25B2", "D25L1", new DateTime(2024, 4, 20), "#LNRECEIPT", 0, 30, "#OTHER-CH", "D25C1");
      Loans.Voucher(db, "D25B3", "D25L1", new DateTime(2024, 5, 20), "#LNCHARGE", 50, 0, "#OTHER-CH", "D25C1");

      // Up to 30 April the charge of 100 less the receipt of 30 gives BAL -70; the May charge
      // falls outside.
      DataRow bal = Assert.Single(new LnOtherCharges().getLnOthrChargeStatusByID("D25H1", "D25L1", "2024-04-30", null).Tables[0].Select());
      Assert.Equal("Legal charges", bal["Account"]);
      Assert.Equal(-70m, bal["BAL"]);
      // With bill D25B1 given as the last argument, no row comes back.
      Assert.Empty(new LnOtherCharges().getLnOthrChargeStatusByID("D25H1", "D25L1", "2024-04-30", "D25B1").Tables[0].Rows);
      Assert.Equal(30m, new LnOtherCharges().getTotOthChargeReceived("D25L1", "2024-04-30", null));
      // All three vouchers are listed, since the condition sets no date.
      Assert.Equal(3, new LnOtherCharges().getLoanOtherChargesTransaction("VoLoanDetOTR.AcSubId = 'D25L1'").Tables[0].Rows.Count);

      // Config #CM436 is set to 1 for charge account D25C1 before the day-wise read.
      db.Sql("INSERT INTO UserConfig (UserConfigId, ConfigMastId, AcmastId, NumValue) VALUES ('D25U1', '#CM436', 'D25C1', 1)");
      LnStatusConfig config = new LnStatusConfig();
      config.lnAcmastId = "D25H1"; config.lnAcSubId = "D25L1"; config.lnStatusUpToDate = "2024-04-30"; config.lnIntUpToDate = "2024-05-31";
      // Interest runs to 31 May, past the 30 April status date, so all three vouchers give rows.
      // The last balance is -100 + 30 - 50 = -120, marked DR.
      DataTable days = new LnOtherCharges().getLoanOtherChargesIntApplicableAcTotIntTranDayWise(config).Tables[0];
      Assert.Equal(3, days.Rows.Count);
      Assert.Equal(-120m, days.Rows[2]["BALANCE"]);
      Assert.Equal("DR", days.Rows[2]["DRCR"]);
    }
  }
}
