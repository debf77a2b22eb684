using System;

namespace Loan.Tests
{
  /// <summary>Voucher lines the B8-B13 tests post on a loan of LoanStatusData (head {loan}H): the
  /// bill, the head's voucher line and its loan detail for the element.</summary>
  static class StatusData
  {
    public static void Entry(DbFixture db, string id, string loan, DateTime dt, string trType, string element, decimal dr, decimal cr)
    {
      string loc = DbFixture.Location, head = loan + "H";
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, BillNo, Dt, AcHeadId, AcSubId) VALUES (@p0, @p1, @p2, @p1, @p0, @p2, @p3, @p4)",
        id, loc, dt, head, loan);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, BillMastId, Dt, VoTrTypeId, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p2, @p3, @p4, @p4, @p5, @p6, @p7)",
        id, loc, dt, trType, head, loan, dr, cr);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p0, @p3, @p3, @p4, @p5, @p2, @p6, @p7)",
        id, loc, dt, head, loan, element, dr, cr);
    }
  }
}
