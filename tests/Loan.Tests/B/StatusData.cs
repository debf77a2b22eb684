using System;

namespace Loan.Tests
{
  /// <summary>Rows the B8-B13 tests post: a loan head, a loan account (Acmast + Loan) and its
  /// voucher lines (BillMast, Voucher, VoLoanDet).</summary>
  static class StatusData
  {
    public static void Head(DbFixture db, string id, string superId, string actId)
    {
      db.Sql("INSERT INTO Account (AcMastId, Account, AcSuperId, AcActId) VALUES (@p0, @p0, @p1, @p2)", id, superId, actId);
    }

    public static void Loan(DbFixture db, string id, string head, string loc, DateTime sancDt, decimal sancAmt, decimal rate)
    {
      db.Sql("INSERT INTO Acmast (AcmastId, LocID, EDt, PhID, AcParentId, Account, Pfix, Vcno, Name, AcOpenDt) VALUES (@p0, @p2, @p3, @p2, @p1, @p0, @p0, 1, @p0, @p3)",
        id, head, loc, sancDt);
      db.Sql("INSERT INTO Loan (LoanId, AcmastId, LocId, EDT, PhId, SancDt, Dt, IntRate, SancAmt, TotSancAmt, IsMultiRepay) VALUES (@p0, @p0, @p1, @p2, @p1, @p2, @p2, @p3, @p4, @p4, 1)",
        id, loc, sancDt, rate, sancAmt);
    }

    /// <summary>A repayment schedule of the loan: one instalment of principal on each date.</summary>
    public static void Schedule(DbFixture db, string loan, string head, string loc, decimal amount, params DateTime[] dates)
    {
      db.Sql("INSERT INTO RPayMast (RPayMastID, AcmastId, FirstDt, FirstAmt, IntwlPrd, IntwlPrdtype, IntwlAmt, LocId, EDT, PhId, NoOfInstment, AcParentId, Mid, Dt) VALUES (@p0, @p0, @p3, @p4, 1, 1, @p4, @p2, @p3, @p2, @p5, @p1, @p0, @p3)",
        loan, head, loc, dates[0], amount, dates.Length);
      for (int i = 0; i < dates.Length; i++)
        db.Sql("INSERT INTO RPayDet (RPayDetID, RPayMastId, AcmastId, Dt, Amount, LocId, EDT, PhId, SLNo) VALUES (@p0, @p1, @p1, @p2, @p3, @p4, @p2, @p4, @p5)",
          loan + "R" + i, loan, dates[i], amount, loc, i + 1);
    }

    /// <summary>One voucher line of the loan: the head's voucher (AcMastId = AcHeadId = head) and
    /// its loan detail for the element.</summary>
    public static void Entry(DbFixture db, string id, string loan, string head, string loc, DateTime dt, string trType, string element, decimal dr, decimal cr)
    {
      db.Sql("INSERT INTO BillMast (BillMastId, LocID, EDt, PhID, BillNo, Dt, AcHeadId, AcSubId) VALUES (@p0, @p1, @p2, @p1, @p0, @p2, @p3, @p4)",
        id, loc, dt, head, loan);
      db.Sql("INSERT INTO Voucher (VoucherId, LocID, EDt, PhID, BillMastId, Dt, VoTrTypeId, AcMastId, AcHeadId, AcSubId, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p2, @p3, @p4, @p4, @p5, @p6, @p7)",
        id, loc, dt, trType, head, loan, dr, cr);
      db.Sql("INSERT INTO VoLoanDet (VoLoanDetId, LocID, EDt, PhID, BillMastId, VoucherID, AcMastID, AcHeadID, AcSubID, ElementID, EffectDt, Dr, Cr) VALUES (@p0, @p1, @p2, @p1, @p0, @p0, @p3, @p3, @p4, @p5, @p2, @p6, @p7)",
        id, loc, dt, head, loan, element, dr, cr);
    }
  }
}
