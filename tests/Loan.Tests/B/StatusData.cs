using System;

namespace Loan.Tests
{
  /// <summary>Rows the B8-B13 tests post: a loan head, a loan account (Acmast + Loan) of 10000
  /// at 12% sanctioned on 01/01/2024, and its voucher lines (BillMast, Voucher, VoLoanDet).</summary>
  static class StatusData
  {
    public static void Head(DbFixture db, string id, string superId, string actId)
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId, AcActId) VALUES (@p0, @p0, @p1, @p2)", id, superId, actId);
    }

    public static void Loan(DbFixture db, string id, string head)
    {
      db.Sql("INSERT INTO LocSec (LocSecId, BrName, BookBeginDt) VALUES (@p0, 'Main', '2020-04-01') ON CONFLICT DO NOTHING", DbFixture.Location);
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Pfix, Vcno, Name, AcOpenDt) VALUES (@p0, @p2, '2024-01-01', @p2, @p1, @p0, @p0, 1, @p0, '2024-01-01')",
        id, head, DbFixture.Location);
      db.Sql("INSERT INTO Loan (LoanId, AcmastId, LocId, EDT, PhId, SancDt, Dt, IntRate, SancAmt, TotSancAmt, IsMultiRepay) VALUES (@p0, @p0, @p1, '2024-01-01', @p1, '2024-01-01', '2024-01-01', 12, 10000, 10000, 1)",
        id, DbFixture.Location);
    }

    /// <summary>One voucher line of the loan: the head's voucher (AcMastId = AcHeadId = head) and
    /// its loan detail for the element.</summary>
    public static void Entry(DbFixture db, string id, string loan, string head, DateTime dt, string trType, string element, decimal dr, decimal cr)
    {
      string loc = DbFixture.Location;
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, BillNo, Dt, AcHeadId, AcSubId) VALUES (@p0, @p1, @p2, @p1, @p0, @p2, @p3, @p4)",
        id, loc, dt, head, loan);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, BillMastId, Dt, VoTrTypeId, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p2, @p3, @p4, @p4, @p5, @p6, @p7)",
        id, loc, dt, trType, head, loan, dr, cr);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p0, @p3, @p3, @p4, @p5, @p2, @p6, @p7)",
        id, loc, dt, head, loan, element, dr, cr);
    }
  }
}
