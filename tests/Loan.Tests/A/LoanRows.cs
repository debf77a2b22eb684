using System;

namespace Loan.Tests
{
  /// <summary>Rows the group A tests make: a loan account (Acmast + Loan) and voucher lines on it.</summary>
  static class LoanRows
  {
    /// <summary>A loan account of head `head` for customer `party`, sanctioned on sancDt at 12%.</summary>
    public static void loan(DbFixture db, string id, string head, string party, decimal sancAmt, DateTime sancDt, int isClosed = 0)
    {
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, SecID, AcParentId, Type, Account, Name, PartyMastId, AcOpenDt, IsClosed) VALUES (@p0, 'LOC1', @p1, 'LOC1', 'SEC1', @p2, 3, @p0, @p0, @p3, @p1, @p4)",
        id, sancDt, head, party, (short)isClosed);
      db.Sql("INSERT INTO Loan (LoanId, AcmastId, LocId, EDT, PhId, SancDt, Dt, SancAmt, TotSancAmt, IntRate, PintRate) VALUES (@p0, @p0, 'LOC1', @p1, 'LOC1', @p1, @p1, @p2, @p2, 12, 2)",
        id, sancDt, sancAmt);
    }

    /// <summary>A voucher line on the loan (the head's line, AcMastId = AcHeadId) with its bill and
    /// its loan-detail line for the element.</summary>
    public static void voucher(DbFixture db, string id, string loan, string head, DateTime dt, decimal dr, decimal cr, string voTrType, string element = "#PRINCIPLE")
    {
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, SecID, BillNo, Dt) VALUES (@p0, 'LOC1', @p1, 'LOC1', 'SEC1', @p0, @p1)", id, dt);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, SecID, BillMastId, Dt, VoTrTypeId, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, 'LOC1', @p1, 'LOC1', 'SEC1', @p0, @p1, @p2, @p3, @p3, @p4, @p5, @p6)",
        id, dt, voTrType, head, loan, dr, cr);
      detail(db, id, id, loan, head, dt, dr, cr, element);
    }

    /// <summary>A loan-detail line of the voucher `voucherId` (and its bill) for the element.</summary>
    public static void detail(DbFixture db, string id, string voucherId, string loan, string head, DateTime dt, decimal dr, decimal cr, string element)
    {
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, SecID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, Dr, Cr) VALUES (@p0, 'LOC1', @p1, 'LOC1', 'SEC1', @p2, @p2, @p3, @p3, @p4, @p5, @p6, @p7)",
        id, dt, voucherId, head, loan, element, dr, cr);
    }
  }
}
