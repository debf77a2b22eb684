using System;

namespace Loan.Tests
{
  /// <summary>
  /// The loan the B tests report on: a term loan under head {id}H of 10000 issued on 01/01/2024
  /// at 12%, repayable in two instalments of 1000 on 01/02 and 01/03/2024 (more can be added).
  /// </summary>
  static class LoanStatusData
  {
    public static readonly DateTime Issued = new DateTime(2024, 1, 1);

    public static void Loan(DbFixture db, string id, string acActId = "#LTL")
    {
      string head = id + "H", loc = DbFixture.Location;
      db.Sql("INSERT INTO LocSec (LocSecId, BrName, BookBeginDt) VALUES (@p0, 'Main', '2020-04-01') ON CONFLICT DO NOTHING", loc);
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId, AcActId) VALUES (@p0, @p0, '#ACMASLOANSASSET', @p1)", head, acActId);
      db.Sql("INSERT INTO PartyMast (PartyMastId, Name, PinCode) VALUES (@p0, 'Borrower', '560001')", id + "P");
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Name, PartyMastId, AcOpenDt) VALUES (@p0, @p1, @p2, @p1, @p3, 'Borrower', @p4, @p2)",
        id, loc, Issued, head, id + "P");
      db.Sql("INSERT INTO Loan (LoanId, AcmastId, LocId, EDT, PhId, SancDt, Dt, IntRate, SancAmt, TotSancAmt, IsMultiRepay) VALUES (@p0, @p0, @p1, @p2, @p1, @p2, @p2, 12, 10000, 10000, 1)",
        id, loc, Issued);
      db.Sql("INSERT INTO IntTran (IntTranId, AcParentId, AcmastId, WefDt, IntRate, LocId, EDT, PhId, ElementID) VALUES (@p0, @p1, @p0, @p2, 12, @p3, @p2, @p3, '#INT-NORMAL')",
        id, head, Issued, loc);
      db.Sql("INSERT INTO RPayMast (RPayMastID, AcmastId, LocId, EDT, PhId, AcParentId, Mid) VALUES (@p0, @p0, @p1, @p2, @p1, @p3, @p1)", id, loc, Issued, head);
      Instalment(db, id, 1, new DateTime(2024, 2, 1), 1000);
      Instalment(db, id, 2, new DateTime(2024, 3, 1), 1000);
      Voucher(db, id, "I", "#LNISSUE", Issued, 10000, 0);
    }

    public static void Instalment(DbFixture db, string id, int no, DateTime dt, decimal amount)
    {
      db.Sql("INSERT INTO RPayDet (RPayDetID, RPayMastId, AcmastId, Dt, Amount, LocId, EDT, PhId) VALUES (@p0, @p1, @p1, @p2, @p3, @p4, @p2, @p4)",
        id + "R" + no, id, dt, amount, DbFixture.Location);
    }

    /// <summary>A principal voucher on the loan: the bill, its voucher line and the loan detail.</summary>
    public static void Voucher(DbFixture db, string id, string no, string trType, DateTime dt, decimal dr, decimal cr)
    {
      string head = id + "H", bill = id + "B" + no, loc = DbFixture.Location;
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, Dt, AcHeadId, AcSubId, TotDr, TotCr) VALUES (@p0, @p1, @p2, @p1, @p2, @p3, @p4, @p5, @p6)",
        bill, loc, dt, head, id, dr, cr);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, BillMastId, Dt, VoTrTypeId, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p2, @p3, @p4, @p4, @p5, @p6, @p7)",
        bill, loc, dt, trType, head, id, dr, cr);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p0, @p3, @p3, @p4, '#PRINCIPLE', @p2, @p5, @p6)",
        bill, loc, dt, head, id, dr, cr);
    }

    public static LnStatusConfig Config(string upTo)
    {
      LnStatusConfig cfg = new LnStatusConfig();
      cfg.processInterest = true;
      cfg.lnStatusUpToDate = upTo;
      return cfg;
    }
  }
}
